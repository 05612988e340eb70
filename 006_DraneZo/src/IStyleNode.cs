/// <summary>
/// Style node with getters for size, position, spacing, font, alignment, header, footer and
/// container, tree access through parent, owner and first and last child, HasChildren, a visibility
/// flag and a by-name attribute check.
/// </summary>
internal interface IStyleNode : IStyleNodeBase, IDocumentNode2
{
    IntegerValue2 GetHeight();
    IntegerValue2 GetWidth();
    IStateSet GetBox();
    IntegerValue2 GetLineSpacing();
    INamedValue GetFontFamily();
    IToggleable3 GetFontStyle();
    IDocumentNode2 GetParent();
    PdfArray GetHeader();
    PdfArray GetFooter();
    IToggleable3 GetAlignment();
    PdfArray GetContainer();
    IStyleSource2 GetPosition();
    IntegerValue2 GetTop();
    INamedValue GetName2();
    IntegerValue2 GetLeft();
    ContentObject GetSelector();
    IObjectDictionary GetFirstChild();
    IObjectDictionary GetLastChild();
    bool HasChildren();
    SizeInfo GetSizeRef();
    bool IsVisible();
    IDocumentNode2 GetOwner();
    bool HasAttribute(string name);
}
