/// <summary>
/// Collection with settable length and capacity, per-index offsets and substrings taken by start
/// and length.
/// </summary>
internal interface IIndexedCollection : ISelectionState
{
    int GetLength();

    void SetLength(int length);

    int GetCapacity();

    void SetCapacity(int capacity);

    int GetOffset(int index);

    string GetSubstring(int start, int length);
}
