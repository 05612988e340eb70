/// <summary>
/// Holds a queued pool and a bounded cache for the same T.
/// </summary>
internal interface ICollectionHolder<T> : IBufferPool<T> where T : class
{
    QueuedPool<T> GetCollection();

    void SetCollection(QueuedPool<T> collection);

    BoundedCache<T> GetEntries();

    void SetEntries(BoundedCache<T> entries);
}
