/// <summary>
/// Base for HTML nodes that carry a name and a boolean flag, both fixed at construction and exposed
/// through GetIdentifier and IsFlagged.
/// </summary>
internal abstract class NamedCssValue2 : HtmlNode2
{
    private readonly string _name;
    private readonly bool _isFlagged;

    protected NamedCssValue2(TextSpan span, HtmlNode2 parent, string name, bool isFlagged) : base(span, parent)
    {
        _name = name;
        _isFlagged = isFlagged;
    }

    public string GetIdentifier()
    {
        return _name;
    }

    public bool IsFlagged()
    {
        return _isFlagged;
    }
}
