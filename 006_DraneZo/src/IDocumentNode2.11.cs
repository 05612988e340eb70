/*
 * DOM-like node view over its parent, child, sibling, tag, text buffer, box metrics, points,
 * transform, scale, origin and clip path. Only the child, transform and clip path have setters;
 * every other member is a getter or a query.
 */
using System.Drawing.Imaging;

interface IDocumentNode2 : IDataCursor, IDocumentObject, IDomNode
{
    ITextRun GetParent();
    ITextRun GetChild();
    void SetChild(ITextRun p0);
    string GetTag();
    ITextBuffer GetTextBuffer();
    ITextRun GetSibling();
    INumeric GetStyle();
    lsa GetDom();
    IBorderWidths GetRange2();
    INumeric GetFirst();
    INumeric GetLeft();
    INumeric GetRight();
    INumeric GetTop();
    INumeric GetBottom();
    INumeric GetWidth();
    INumeric GetHeight();
    INumeric GetMargin();
    INumeric GetPadding();
    INumeric GetBorder();
    INumeric GetOutline();
    /// <summary>
    /// The start, end and center points all come back as IAttributeMap values.
    /// </summary>
    IAttributeMap GetStartPoint();
    IAttributeMap GetEndPoint();
    IAttributeMap GetCenter();
    rlr GetTransform();
    void SetTransform(rlr p0);
    PdfDictionary GetScale();
    ITextRun GetParentNode2();
    PdfDictionary GetOrigin();
    gdq GetClipPath();
    void SetClipPath(gdq p0);
    bool IsVisible2();
}
