/// <summary>
/// Bounded counter over reference type T, with a settable store and a settable cache.
/// </summary>
internal interface IRepository2<T> : IBoundedCounter<T> where T : class
{
    IndexedPageQueue<T> GetStore();
    void SetStore(IndexedPageQueue<T> store);
    IFrameSink<T> GetCache();
    void SetCache(IFrameSink<T> cache);
}
