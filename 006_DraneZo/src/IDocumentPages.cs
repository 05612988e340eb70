/// <summary>
/// Page collection contract over IActivatable pages and the urp values that GetSections returns.
/// Pages are reached either by object or by a section index and page index pair, and can be added,
/// moved, removed, and checked for membership or visibility. Separate dri items are kept by flat
/// index. The collection also carries read-only, dirty and locked flags, a current index,
/// IDomElement margins for each page and the owning DraneZo.Document, and it offers Refresh,
/// Optimize and Compact.
/// </summary>
interface IDocumentPages
{
    IEntryTable GetPageCount();

    zpr GetPageSize();

    void AddPage(IActivatable page);

    IActivatable GetNextPage(IActivatable page);

    void MovePage(IActivatable page, int index);

    void RemovePage(IActivatable page);

    void AddItem(dri item);

    void Clear();

    IActivatable GetPageByIndex(int sectionIndex, int pageIndex);

    IActivatable GetPageByIndexChecked(int sectionIndex, int pageIndex, bool check);

    dri GetItemAt(int index);

    void Refresh();

    void SetCurrentIndex(int index);

    bool ContainsPage(IActivatable page);

    int GetCurrentIndex();

    int GetTotalCount();

    void Optimize();

    DraneZo.Document GetDocument();

    int GetPageNumber(int index);

    urp GetPageFromPair(int sectionIndex, int pageIndex);

    urp GetPageFromNode(IActivatable page);

    IActivatable GetPageOf(urp section);

    void MoveRange(int from, int to, int count);

    void RemoveSection(urp section);

    bool IsPageVisible(IActivatable page);

    void SetPageVisible(IActivatable page, bool visible);

    urp[] GetSections();

    bool IsReadOnly();

    void SetReadOnly(bool readOnly);

    bool IsDirty();

    void SetDirty(bool dirty);

    bool IsLocked();

    void SetLocked(bool locked);

    zpr GetPageSizeInfo();

    void RemoveAt(urp section);

    void Compact();

    IDomElement GetMargins(int sectionIndex, int pageIndex);

    void SetMargins(int sectionIndex, int pageIndex, IDomElement margins);
}
