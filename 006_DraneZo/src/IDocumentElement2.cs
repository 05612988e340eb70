/// <summary>
/// Document element contract that extends render, visual and PDF interfaces. It exposes a range, a
/// numeric value, lists of child, ancestor and descendant nodes, and attributes, along with a
/// settable layout and settable elements.
/// </summary>
internal interface IDocumentElement2 : IRenderContext2, IVisualElement, PdfObject, PdfContext
{
    IRangeElement GetRange();
    INumericValue GetNumericValue();
    INodeList2 GetChildNodes();
    INodeList2 GetAncestors();
    INodeList2 GetDescendants();
    nuu GetLayout();
    void SetLayout(nuu layout);
    IElementList GetElements();
    void SetElements(IElementList elements);
    aaqy GetAttributes();
}
