/// <summary>
/// A resource list that has no fonts and one XObject entry. The entry's name comes from the string
/// table, and it points at the current source identifier, which starts as an identifier built from
/// another table string and can be replaced.
/// </summary>
internal sealed class Source : IResourceLists {
    private Identifier2 source = new Identifier2(StringTable.GetString(-566613108));

    public Source()
    {
    }

    public Identifier2 GetSource()
    {
        return source;
    }

    public void SetSource(Identifier2 value)
    {
        source = value;
    }

    public Item[] GetFonts()
    {
        return new Item[0];
    }

    public ChildEntry[] GetXObjects()
    {
        ChildEntry[] array = new ChildEntry[1];
        string text = StringTable.GetString(-566592633);
        array[0] = new ChildEntry(text, source);
        return array;
    }
}
