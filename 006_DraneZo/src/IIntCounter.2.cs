/// <summary>
/// Reads and replaces a single integer count value.
/// </summary>
internal interface IIntCounter
{
    int GetCount();
    void SetCount(int count);
}
