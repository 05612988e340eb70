/// <summary>
/// Config reader and ready notifier that hands out cached objects, one method being generic over
/// key and value types.
/// </summary>
interface IGenericCache : IConfigReader, IReadyNotifier2
{
    object GetOrCreate<TKey, TValue>();

    object GetCacheItem();
}
