/// <summary>
/// A list contract with count, size, capacity and head, tail, offset and start positions. It also
/// has bulk add, remove and insert of other lists, slicing, and two copying methods. Items are read
/// as object by index, while SetItem takes an index, a count and a value.
/// </summary>
internal interface IMutableIntList
{
    int GetCount();
    IMutableIntList Clone();
    void AddAll(IMutableIntList other);
    int GetCapacity();
    void SetCapacity(int capacity);
    void Clear();
    bool IsEmpty();
    int GetHeadIndex();
    string GetLabel();
    int GetTailIndex();
    int GetSize();
    IMutableIntList Slice(int start);
    void RemoveAll(IMutableIntList other);
    void InsertAll(int index, IMutableIntList other);
    object GetItem(int index);
    void SetItem(int index, int count, object value);
    int GetOffset();
    void SetOffset(int offset);
    int GetStart();
    void SetStart(int start);
    IMutableIntList Copy();
    string GetDebugText();
    /// <summary>
    /// Every object already inherits ToString; declaring it here only makes it part of this
    /// interface's contract.
    /// </summary>
    string ToString();
}
