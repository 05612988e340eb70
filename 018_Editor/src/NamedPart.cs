/// <summary>
/// A node holding a read-only name fixed at construction.
/// </summary>
internal sealed class NamedPart : ElementNodeBase
{
    internal readonly string name;

    public NamedPart(string name)
    {
        this.name = name;
    }
}
