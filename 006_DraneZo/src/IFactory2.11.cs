/// <summary>
/// Creates an ICache for a given CacheKey.
/// </summary>
internal interface IFactory2
{
	ICache Create(CacheKey key);
}
