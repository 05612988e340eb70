/// <summary>
/// A text item whose Label comes from one string-table entry in both constructors, plus a static
/// three-entry Labels array filled once by the type initializer.
/// </summary>
internal sealed class LocalizedLabel : TextItem, IItemMarker
{
    internal static string[] Labels;
    internal string Label;

    public LocalizedLabel()
    {
        Label = StringTable.Lookup(2080137991);
    }

    public LocalizedLabel(string text) : base(text)
    {
        Label = StringTable.Lookup(2080137991);
    }

    static LocalizedLabel()
    {
        Labels = new string[] { StringTable.Lookup(2080189236), StringTable.Lookup(2080165809), StringTable.Lookup(2080117887) };
    }
}
