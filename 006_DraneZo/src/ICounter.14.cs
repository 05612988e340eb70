/// <summary>
/// An integer count that can be read and overwritten.
/// </summary>
internal interface ICounter
{
    int GetCount();

    void SetCount(int p0);
}
