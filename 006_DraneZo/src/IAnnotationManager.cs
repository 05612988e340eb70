/*
 * Declares a page-indexed manager of IListNode items. Nodes are found by page and index, by
 * ObjectEntry, or mapped between the two, and can be added, inserted, moved, hidden or removed.
 * Alongside, it keeps loaded, modified and locked flags as getter and setter pairs, exposes field
 * collections and the owning Document, and offers Refresh, Update and Reload calls whose order the
 * interface does not fix.
 */
using DraneZo;

internal interface IAnnotationManager
{
    IValueStore GetStore();

    FieldCollection GetFields();

    void Add(IListNode node);

    IListNode GetParent(IListNode node);

    void Insert(IListNode node, int index);

    void Remove(IListNode node);

    void Add(IItemCollection items);

    void Clear();

    IListNode GetNode(int page, int index);

    /// <summary>
    /// Same lookup as the two-argument overload, with an extra create flag passed through to the
    /// implementation.
    /// </summary>
    IListNode GetNode(int page, int index, bool create);

    IItemCollection GetPageItems(int page);

    void Refresh();

    void RemovePage(int page);

    bool Contains(IListNode node);

    int GetCount();

    int GetPageCount();

    void Update();

    Document GetDocument();

    int GetPageIndex(int number);

    ObjectEntry GetEntry(int page, int index);

    ObjectEntry GetEntry(IListNode node);

    IListNode GetNode(ObjectEntry entry);

    /// <summary>
    /// Works within one page, taking a source index and a target index.
    /// </summary>
    void Move(int page, int from, int to);

    void Remove(ObjectEntry entry);

    bool IsHidden(IListNode node);

    void SetHidden(IListNode node, bool hidden);

    ObjectEntry[] GetEntries();

    bool IsLoaded();

    void SetLoaded(bool value);

    bool IsModified();

    void SetModified(bool value);

    bool IsLocked();

    void SetLocked(bool value);

    FieldCollection GetAllFields();

    void Register(ObjectEntry entry);

    void Reload();

    IPdfObject GetObject(int page, int index);

    void SetObject(int page, int index, IPdfObject value);
}
