/// <summary>
/// Holds a name and a ShortValue2 parent. BuildLinkEntries exposes them as two keyed
/// ItemDescriptor4 entries. BuildEntries returns an empty array and Render writes nothing.
/// </summary>
internal sealed class NamedNode5 : IResources
{
    private string name;
    private ShortValue2 parent;
    public string GetName() { return name; }

    public void SetName(string value) { name = value; }

    public ShortValue2 GetParent() { return parent; }
    public void SetParent(ShortValue2 value) { parent = value; }

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[0];
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        System.Collections.Generic.List<ItemDescriptor4> entries = new System.Collections.Generic.List<ItemDescriptor4>();
        // Entries are rebuilt from the current fields on each call, name first and then parent.
        // Null fields are not filtered out.
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580697201), name));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663235), parent));
        return entries.ToArray();
    }
    internal void Render(RtfContainer container, StyleCatalog2 styles)
    {
    }
}
