/// <summary>
/// Pool of reference-type items that supports acquiring an item and checking membership.
/// </summary>
internal interface IObjectPool<T> where T : class
{
    T Acquire();

    bool Contains(T item);
}
