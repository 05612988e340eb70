/// <summary>
/// Wraps a mutable string for IBlockProvider: GetTables yields one QualifiedName2 pairing a fixed
/// lookup string with the text; GetGlyphs returns an empty array.
/// </summary>
internal sealed class TextSource2 : IBlockProvider
{
    private string text;

    internal TextSource2(string text)
    {
        this.text = text;
    }

    internal string GetText() { return text; }

    internal void SetText(string value) { text = value; }

    public QualifiedName2[] GetTables()
    {
        return new QualifiedName2[] { new QualifiedName2(StringTable5.Lookup(-844727135), text) };
    }

    public ChildNode[] GetGlyphs()
    {
        return new ChildNode[0];
    }
}
