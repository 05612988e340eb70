/// <summary>
/// Getter and setter for a single integer count.
/// </summary>
internal interface ICounter
{
    int GetCount();

    void SetCount(int count);
}
