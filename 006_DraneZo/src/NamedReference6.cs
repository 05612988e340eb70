/// <summary>
/// Pairs an owning CyclicModule with a name; the constructor sets both once through private
/// setters, and afterwards they are only read.
/// </summary>
internal sealed class NamedReference6
{
    private CyclicModule owner;
    private string name;

    public NamedReference6(CyclicModule owner, string name)
    {
      SetOwner(owner);
      SetName(name);
    }

    internal CyclicModule GetOwner()
    {
      return owner;
    }

    private void SetOwner(CyclicModule value)
    {
      owner = value;
    }

    internal string GetName()
    {
      return name;
    }

    private void SetName(string value)
    {
      name = value;
    }
}
