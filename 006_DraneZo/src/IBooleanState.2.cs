/// <summary>
/// Active and locked flags with ContentFilter items that can be counted, indexed, cleared, cloned
/// or copied.
/// </summary>
internal interface IBooleanState
{
    int GetCount();
    bool IsActive();
    void SetActive(bool p0);
    bool IsLocked();
    void SetLocked(bool p0);
    void SetItem(ContentFilter p0);
    ContentFilter GetItem();
    ContentFilter GetItemAt(int p0);
    void Clear();
    IBooleanState Clone();
    void CopyFrom(IBooleanState p0);
}
