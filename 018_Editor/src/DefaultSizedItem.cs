/// <summary>
/// An item marker that starts 300 wide and 150 high, with a title looked up from the string table.
/// </summary>
internal sealed class DefaultSizedItem : ElementNodeBase, IItemMarker
{
    internal int Width;
    internal int Height;
    internal string Title;

    public DefaultSizedItem()
    {
        Width = 300;
        Height = 150;
        Title = StringTable.Lookup(2080322222);
    }
}
