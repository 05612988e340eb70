/// <summary>
/// A pool of reference-type items that also gets and sets a single keyed cei item.
/// </summary>
internal interface IKeyedStore<T> : IPool<T> where T : class
{
    cei<T> GetKeyedItem();

    void SetKeyedItem(cei<T> item);
}
