/// <summary>
/// Collection of node containers for a document, addressed by object number and generation or by a
/// pgc reference. Nodes can be added, imported, inserted, removed, or looked up by number pair or
/// by reference, and one lookup overload takes a load flag. The loaded state of each node, the
/// release of references, caching, lazy loading and read-only mode are handled through paired
/// getters and setters or dedicated calls. Rebuild, Invalidate, Clear and ReleaseAll act on the
/// whole collection.
/// </summary>
internal interface IPageList
{
    IResourceLookup GetResourceLookup();

    fwa GetRoot();

    void Add(INodeContainer node);

    INodeContainer Import(INodeContainer node);

    void Insert(INodeContainer node, int index);

    void Remove(INodeContainer node);

    void Add(IItemList3 items);

    void Clear();

    INodeContainer GetObject(int number, int generation);

    INodeContainer GetObject(int number, int generation, bool load);

    IItemList3 GetList(int index);

    void Invalidate();

    void RemoveAt(int index);

    bool Contains(INodeContainer node);

    int GetCount();

    int GetTotalCount();

    void Rebuild();

    DraneZo.Document GetDocument();

    int GetPageNumber(int index);

    pgc GetReference(int number, int generation);

    pgc GetReference(INodeContainer node);

    INodeContainer GetObject(pgc reference);

    void Insert(int number, int generation, int index);

    void Remove(pgc reference);

    bool IsLoaded(INodeContainer node);

    void SetLoaded(INodeContainer node, bool loaded);

    pgc[] GetReferences();

    bool GetCacheEnabled();

    void SetCacheEnabled(bool enabled);

    bool GetLazyLoading();

    void SetLazyLoading(bool enabled);

    bool GetReadOnly();

    void SetReadOnly(bool readOnly);

    fwa GetTree();

    void Release(pgc reference);

    void ReleaseAll();

    IPdfElement GetElement(int number, int generation);

    void SetElement(int number, int generation, IPdfElement element);
}
