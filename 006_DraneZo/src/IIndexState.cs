/// <summary>
/// Holds an index, a length and an offset, with reset, lookup by position, and two Advance forms,
/// one of which takes a count.
/// </summary>
internal interface IIndexState
{
    void Reset();

    int GetIndexAt(int position);

    int GetIndex();

    int GetLength();

    void Advance(int count);

    void Advance();

    void SetLength(int length);

    void SetOffset(int offset);

    int GetOffset();

    string GetIndexName();
}
