/// <summary>
/// Base class of the style nodes.
/// </summary>
internal abstract class StyleBase : HtmlNode
{
    protected StyleBase()
    {
    }
}
