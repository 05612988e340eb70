/// <summary>
/// Counter over class type T with a settable cache key and cached value.
/// </summary>
internal interface IGenericCache<T> : ICounter3<T> where T : class
{
	CacheKey<T> GetKey();

	void SetKey(CacheKey<T> key);

	CacheValue<T> GetCachedValue();

	void SetCachedValue(CacheValue<T> value);
}
