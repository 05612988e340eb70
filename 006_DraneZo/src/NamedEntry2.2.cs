/// <summary>
/// Holds one mutable name, which GetImages reports as a single Dependency paired with a fixed
/// StringTable2 string; GetForms returns a new empty array on each call.
/// </summary>
internal sealed class NamedEntry2 : IResourceTables
{
    private string name;

    internal NamedEntry2(string name)
    {
        this.name = name;
    }

    internal string Name()
    {
        return this.name;
    }

    internal void SetName(string value)
    {
        this.name = value;
    }

    public Dependency[] GetImages()
    {
        return new Dependency[]
        {
            new Dependency(StringTable2.ezih(936642574), this.name)
        };
    }

    public NameValue[] GetForms()
    {
        return new NameValue[0];
    }
}
