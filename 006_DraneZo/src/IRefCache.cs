/// <summary>
/// Adds getting and setting of a cache slot for T to the counter contract.
/// </summary>
internal interface IRefCache<T> : ICounter4<T> where T : class
{
CacheSlot<T> GetItem();
void SetItem(CacheSlot<T> slot);
} // END interface
