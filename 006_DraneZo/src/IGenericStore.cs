/// <summary>
/// Buffer pool for reference types that also gets and sets a BoundedCache listener.
/// </summary>
internal interface IGenericStore<T0> : IBufferPool<T0> where T0 : class {
    BoundedCache<T0> GetListener();
    void SetListener(BoundedCache<T0> listener);
}
