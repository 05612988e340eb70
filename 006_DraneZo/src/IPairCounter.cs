/// <summary>
/// Reads and writes two separate int indexes.
/// </summary>
internal interface IPairCounter
{
    int GetFirstIndex();
    void SetFirstIndex(int index);
    int GetSecondIndex();
    void SetSecondIndex(int index);
}
