/// <summary>
/// Readable and writable start and end indices of a range.
/// </summary>
internal interface IIndexRange
{
    int GetStartIndex();

    void SetStartIndex(int index);

    int GetEndIndex();

    void SetEndIndex(int index);
}
