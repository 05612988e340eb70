/// <summary>
/// Holds a count and a limit, each with its own getter and setter.
/// </summary>
internal interface IIndexedCounter
{
    int GetCount();
    void SetCount(int count);
    int GetLimit();
    void SetLimit(int limit);
}
