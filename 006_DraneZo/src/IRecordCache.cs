/// <summary>
/// Counted store of reference-type records, with get and set access to its backing RecordStore.
/// </summary>
internal interface IRecordCache<T> : ICountedStore<T> where T : class
{
    RecordStore<T> GetStore();
    void SetStore(RecordStore<T> store);
}
