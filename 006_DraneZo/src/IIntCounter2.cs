/// <summary>
/// A disposable document reader and entry provider that exposes a count and a limit, each readable
/// and writable.
/// </summary>
internal interface IIntCounter2 : IDocumentReader, INode2, System.IDisposable, IEntryProvider {
    int GetCount();
    void SetCount(int value);
    int GetLimit();
    void SetLimit(int value);
}
