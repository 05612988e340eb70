/*
 * Builder contract that takes a record matcher as its document, creates items before or after
 * elements, and returns values.
 */
using System.Drawing.Drawing2D;

internal interface IDocumentBuilder {
    void SetDocument(IRecordMatcher matcher);
    uqq CreateBefore(Element2 element);
    uqq CreateAfter(Element2 element);
    DomNode.fbp GetNodeKind();
    IValueHolder6 GetRootValue();
    IValueHolder6 GetValue(Element2 element);
}
