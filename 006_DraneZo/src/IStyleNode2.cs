/// <summary>
/// Style tree node contract with a leaf test, a parent, the next node, and children returned as an
/// array or a list.
/// </summary>
internal interface IStyleNode2 : IDocumentNode, IVisualElement, PdfObject, PdfContext, ILineTable
{
    bool IsLeaf();
    IStyleNode2 GetParent2();
    IStyleNode2 GetNext();
    IStyleNode2[] GetChildArray();
    System.Collections.Generic.IList<IStyleNode2> GetChildList();
}
