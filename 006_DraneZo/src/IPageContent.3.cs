/// <summary>
/// Table of graphics nodes addressable by list position, by object number plus generation, or by
/// ObjectReference. One number-and-generation lookup takes a load flag, and GetValue and SetValue
/// read and write document nodes under the same key. Add, Insert, RemoveItem, RemoveAt, Clear and
/// Trim change membership or capacity. Sort, the sorted flag, and the read-only and locked flags
/// describe its state. It also returns brush, pen and bounds stores and its owning Document.
/// </summary>
internal interface IPageContent {
    IKeyedStore GetBrush();
    XrefEntries GetPen();
    void AddItem(IGraphicsNode node);
    IGraphicsNode Pick(IGraphicsNode node);
    void Insert(IGraphicsNode node, int index);
    void RemoveItem(IGraphicsNode node);
    void AddItem(IItemList items);
    void Clear();
    IGraphicsNode GetItemAt(int number, int generation);
    IGraphicsNode GetItemAt(int number, int generation, bool load);
    IItemList GetEntry(int index);
    void Sort();
    void RemoveAt(int index);
    bool Contains(IGraphicsNode node);
    int GetCount();
    int GetCapacity();
    void Trim();
    DraneZo.Document GetDocument();
    int IndexOf(int number);
    ObjectReference GetRange(int number, int generation);
    ObjectReference GetRange(IGraphicsNode node);
    IGraphicsNode GetItemAt(ObjectReference reference);
    void Insert(int number, int generation, int index);
    void RemoveItem(ObjectReference reference);
    bool Precedes(IGraphicsNode node);
    void SetEnabled(IGraphicsNode node, bool enabled);
    ObjectReference[] ToArray();
    bool IsSorted();
    void SetSorted(bool sorted);
    bool IsReadOnly();
    void SetReadOnly(bool readOnly);
    bool IsLocked();
    void SetLocked(bool locked);
    XrefEntries GetBounds();
    void Assign(ObjectReference reference);
    void Flush();
    IDocumentNode GetValue(int number, int generation);
    void SetValue(int number, int generation, IDocumentNode value);
}
