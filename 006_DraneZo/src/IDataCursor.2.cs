/// <summary>
/// Document object and DOM node that sits inside an owner and exposes its field, index, count and
/// value, plus locked and dirty flags with setters and a validity check.
/// </summary>
internal interface IDataCursor : IDocumentObject, IDomNode {
    IDocumentObject GetOwner();
    bool IsLocked();
    void SetLocked(bool value);
    FieldEntry GetField();
    int GetIndex();
    int GetCount();
    IDocumentObject GetValue();
    void SetValue(IDocumentObject value);
    bool IsDirty();
    void SetDirty(bool value);
    bool IsValid();
}
