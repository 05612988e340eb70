/*
 * Base contract for document objects: a parent link through an IDataCursor, a content stream and
 * content type, boolean state queries such as loaded, visible and dirty, and getters for
 * attributes, children, styles, events, order and a clone. SetParentNode is its only setter.
 */
using System.IO;

internal interface IDocumentObject
{
    IDataCursor GetParentNode();
    void SetParentNode(IDataCursor parent);
    Stream GetContentStream();
    string GetContentType();
    bool IsLoaded();
    bool IsVisible();
    bool IsLocked();
    bool IsHidden();
    bool IsReadOnly();
    bool IsSelected();
    bool IsExpanded();
    bool IsFocused();
    bool IsDirty();
    bool IsValid();
    IAttributeMap GetAttributeMap();
    ITextBuffer GetStyleSheet2();
    ITextRun GetChildren();
    PdfDictionary GetAttributes();
    IOwnedList GetNamedMap();
    IHolder GetEvents();
    IToggleable GetComputedStyles();
    IDataCursor GetPreviousSibling();
    IStringValue GetOwner();
    INumeric GetOrder();
    IDocumentObject GetClone();
    qhq GetRange();
    IStreamCopier GetSelection();
    string ToString();
}
