/// <summary>
/// Node in a document tree. GetParent2 and SetParent2 link it to an IElementNode2 parent, and other
/// accessors reach its sibling, ancestor, owner, children and content, and report its name, stream,
/// kind and codec. Ten bool queries expose state such as visible, shared, locked, dirty, valid,
/// empty and root. ToString is declared again here.
/// </summary>
internal interface IDocumentNode
{
    IElementNode2 GetParent2();
    void SetParent2(IElementNode2 p0);
    System.IO.Stream GetStream();
    string GetName();
    bool IsVisible();
    bool IsShared();
    bool IsReadOnly();
    bool IsLocked();
    bool IsHidden();
    bool IsDirty();
    bool IsValid();
    bool IsEmpty();
    bool IsRoot();
    bool IsDefault();
    IFieldCollection GetBounds3();
    ITextRun GetTextRun();
    ITextNode GetChildren();
    IPdfDictionary2 GetContent();
    IElementList GetOwner();
    jtr GetSettings2();
    IFlagged GetNodes();
    IElementNode2 GetAncestor();
    ILabeledValue GetMetadata2();
    AnnotationList GetItems();
    IDocumentNode GetSibling();
    PdfObjectKind GetKind();
    IRecordCodec GetCodec();
    string ToString();
}
