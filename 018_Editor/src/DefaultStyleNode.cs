/// <summary>
/// TextItem with a styleName that both constructors set to the same looked-up string.
/// </summary>
internal sealed class DefaultStyleNode : TextItem, IItemMarker
{
    private string styleName;

    public DefaultStyleNode()
    {
        styleName = StringTable.Lookup(2080320890);
    }

    public DefaultStyleNode(string text) : base(text)
    {
        styleName = StringTable.Lookup(2080320890);
    }
}
