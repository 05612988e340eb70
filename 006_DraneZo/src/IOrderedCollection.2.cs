/// <summary>
/// Count of a collection of reference-type T items, which can be read, set or reset.
/// </summary>
internal interface IOrderedCollection<T> where T : class
{
    int GetCount();
    void SetCount(int count);
    void Reset();
}
