/// <summary>
/// Works on an ordered set of content nodes. Nodes can be added, inserted at an index, removed,
/// transformed or moved in runs, and looked up by index, by start-end range or by uht span. A read
/// position is handled through Seek and GetPosition, alongside a count and offsets. Boolean
/// switches cover the active, enabled and locked states. PdfObject values can be created or bound
/// over a start-end range.
/// </summary>
internal interface IContentWriter
{
    tyr GetState();
    dns GetContext();
    void Add(IContentNode node);
    IContentNode Transform(IContentNode node);
    void InsertAt(IContentNode node, int index);
    void Remove(IContentNode node);
    void Add(IIntList values);
    void Reset();
    IContentNode GetNode(int start, int end);
    IContentNode GetNode(int start, int end, bool create);
    IIntList GetEntry(int index);
    void Flush();
    void Seek(int position);
    bool Contains(IContentNode node);
    int GetCount();
    int GetPosition();
    void Begin();
    DraneZo.Document GetDocument();
    int GetOffset(int index);
    uht GetSpan(int start, int end);
    uht GetSpan(IContentNode node);
    IContentNode GetNode(uht span);
    void Move(int from, int to, int count);
    void Write(uht span);
    bool IsEnabled(IContentNode node);
    void SetFlag(IContentNode node, bool value);
    uht[] GetSpans();
    bool HasNext();
    void SetActive(bool value);
    bool IsReady();
    void SetEnabled(bool value);
    bool IsClosed();
    void SetLocked(bool value);
    dns GetRoot();
    void Attach(uht span);
    void Detach();
    PdfObject CreateCursor(int start, int end);
    void Bind(int start, int end, PdfObject value);
}
