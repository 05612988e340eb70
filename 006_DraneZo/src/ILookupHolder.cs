/// <summary>
/// Generic IItemSource extension, limited to reference types, that holds a settable ItemQueue and
/// ProgressReporter.
/// </summary>
internal interface ILookupHolder<T> : IItemSource<T> where T : class
{
    ItemQueue<T> GetQueue();
    void SetQueue(ItemQueue<T> queue);
    ProgressReporter<T> GetLookup();
    void SetLookup(ProgressReporter<T> lookup);
}
