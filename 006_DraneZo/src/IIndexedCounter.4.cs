/// <summary>
/// Reads and writes a single int index.
/// </summary>
internal interface IIndexedCounter
{
    int GetIndex();
    void SetIndex(int index);
}
