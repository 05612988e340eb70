/// <summary>
/// Immutable name and value pair. The base is always built with 9 and 1.
/// </summary>
internal sealed class ResourceKey3 : Pair6
{
    private readonly string name;

    private readonly string value;

    public ResourceKey3(string name, string value)
        : base(9, 1)
    {
        this.name = name;
        this.value = value;
    }

    public string GetValue()
    {
        return this.value;
    }

    public string GetName()
    {
        return this.name;
    }
}
