/*
 * Content node in a PDF object tree that gets its parent, owner, bounds, index and count. It also
 * reads and sets its visibility, selection and owner, while its lock state can only be read.
 */
using DraneZo;

internal interface IContentNode
    : PdfObject,
    IDocumentNode3
{
    PdfObject GetParent();
    bool IsVisibleItem();
    void SetVisible(bool visible);
    uht GetBounds();
    int GetIndex();
    int GetCount();
    PdfObject GetOwner();
    void SetOwner(PdfObject owner);
    bool IsSelected();
    void SetSelected(bool selected);
    bool IsLocked();
}
