/// <summary>
/// Store of pld records keyed by zgm. Four Load overloads take a key, an id or a name, and Build
/// combines a czt source, two keys and options. Merge, Prepend, Slice, RemoveAt and Copy return
/// records, while Replace, Swap, Insert and CopyRange return void. Accessors cover flags, name,
/// key, range, index, length and count.
/// </summary>
internal interface IRecordStore
{
    pld Load(zgm key);
    pld Unwrap(pld record);
    pld Duplicate(pld record);
    pld Create();
    pld Build(czt source, zgm first, zgm second, cwt options);
    bool Contains(pld record);
    void Replace(pld target, pld source);
    pld Merge(pld first, pld second);
    pld Normalize(pld record);
    int GetLength(pld record);
    pld Prepend(zgm key, pld record);
    pld Load(int id, zgm key);
    pld Load(int id, zgm key, string name);
    pld Load(int id, string name);
    int GetFlags(pld record);
    void SetFlags(pld record, int flags);
    string GetName(pld record);
    void SetName(pld record, string name);
    zgm GetKey(pld record);
    void SetRange(pld record, zgm start, zgm end);
    int GetStart(pld record);
    int GetEnd(pld record);
    pld Slice(pld record, int start);
    void Insert(pld record, int index, pld item);
    pld RemoveAt(pld record, int index);
    int GetCount(pld record);
    pld Copy(pld record);
    void Swap(pld first, pld second);
    int GetIndex(pld record);
    void SetIndex(pld record, int index);
    void CopyRange(pld source, int start, int count, pld target);
}
