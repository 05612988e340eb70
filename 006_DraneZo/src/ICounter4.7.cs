/// <summary>
/// Get and set access to a single integer count.
/// </summary>
internal interface ICounter4
{
    int GetCount();
    void SetCount(int p0);
}
