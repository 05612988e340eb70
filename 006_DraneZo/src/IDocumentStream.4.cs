/// <summary>
/// Handle on a document file that reports its path and its open and read-only state, and registers
/// filters. It reads asynchronously, with EndRead completing a BeginRead started on the same
/// request. It also writes items and operators, gives operators by index, closes, and clones
/// itself.
/// </summary>
internal interface IDocumentStream {
    zia GetDocument();
    string GetPath();
    bool IsOpen();
    bool IsReadOnly();
    void AddFilter(wvi filter);
    void RemoveFilter(wvi filter);
    System.IAsyncResult BeginRead(krf request);
    void EndRead(krf request);
    void Close();
    void WriteItems(System.Collections.Generic.List<IPdfElement> items);
    void WriteOperator(IByteSink sink);
    bool CanRead();
    bool CanWrite();
    DraneZo.Operator GetOperator(int index);
    IDocumentStream Clone();
}
