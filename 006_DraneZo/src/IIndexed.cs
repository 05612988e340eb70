/// <summary>
/// Reads and writes a single int index.
/// </summary>
internal interface IIndexed
{
    int GetIndex();
    void SetIndex(int index);
}
