/// <summary>
/// The class constraint limits T to reference types.
/// </summary>
internal interface IRefAccessor<T> : ICounter3<T> where T : class
{
    CacheValue<T> GetCache();
    void SetCache(CacheValue<T> value);
}
