/// <summary>
/// Index cursor with a settable count and offset, lookup by position, and text for a given range.
/// </summary>
internal interface IRangeCounter : IIndexCursor
{
    int GetCount2();

    void SetCount(int count);

    int GetOffset();

    void SetOffset2(int offset);

    int GetAt(int position);

    string GetRange(int position, int length);
}
