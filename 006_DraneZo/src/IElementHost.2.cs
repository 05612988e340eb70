/// <summary>
/// Geometry comes as getter and setter pairs, but the baseline has only a getter, so it cannot be
/// set here.
/// </summary>
internal interface IElementHost : IContentElement, IStyleContext2, IDocumentNode
{
    INumericValue GetBaseline();
    INumericValue GetWidth();
    void SetWidth(INumericValue value);
    INodeList GetChildren();
    void SetChildren(INodeList value);
    INumericValue GetHeight();
    void SetHeight(INumericValue value);
    INumericValue GetLeft();
    void SetLeft(INumericValue value);
    INumericValue GetTop();
    void SetTop(INumericValue value);
    INumericValue GetRight();
    void SetRight(INumericValue value);
    INumericValue GetBottom();
    void SetBottom(INumericValue value);
}
