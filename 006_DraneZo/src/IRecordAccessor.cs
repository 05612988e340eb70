/// <summary>
/// Record accessor with getter and setter pairs for id, count, offset, length, flags and name.
/// </summary>
internal interface IRecordAccessor
{
    int GetId();
    void SetId(int id);
    int GetCount();
    void SetCount(int count);
    int GetOffset();
    void SetOffset(int offset);
    int GetLength();
    void SetLength(int length);
    int GetFlags();
    void SetFlags(int flags);
    string GetName();
    void SetName(string name);
}
