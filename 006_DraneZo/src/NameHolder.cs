/// <summary>
/// Stores a name fixed at construction and returns it from GetName.
/// </summary>
internal sealed class NameHolder : NameBase3
{
    private readonly string name;

    public NameHolder(string name)
        : base(0, 6)
    {
        this.name = name;
    }

    public string GetName()
    {
        return name;
    }
}
