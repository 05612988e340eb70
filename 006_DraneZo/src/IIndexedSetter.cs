/// <summary>
/// Stores a page context under either an integer index or a string key.
/// </summary>
internal interface IIndexedSetter
{
    void Set(int p0, PageContext p1);
    void Set(string p0, PageContext p1);
}
