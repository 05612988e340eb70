/// <summary>
/// Paired getters and setters for a first index and a last index.
/// </summary>
interface IIndexedValue
{
    int GetFirstIndex();
    void SetFirstIndex(int p0);
    int GetLastIndex();
    void SetLastIndex(int p0);
}
