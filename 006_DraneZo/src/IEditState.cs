/// <summary>
/// Ordered list of IDocumentState2 entries with enabled, locked and mode settings. Entries are
/// added, read by position or from either end, and cleared. The whole state can be cloned or copied
/// from another IEditState.
/// </summary>
internal interface IEditState {
    int GetCount();
    bool IsEnabled();
    void SetEnabled(bool enabled);
    bool IsLocked();
    void SetLocked(bool locked);
    PdfObjectType GetMode();
    void SetMode(PdfObjectType mode);
    void AddEntry(IDocumentState2 entry);
    IDocumentState2 GetFirst();
    IDocumentState2 GetLast();
    IDocumentState2 GetAt(int index);
    void Clear();
    IEditState Clone();
    void CopyFrom(IEditState source);
}
