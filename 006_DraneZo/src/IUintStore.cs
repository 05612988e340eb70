/// <summary>
/// Store of items addressed by a uint index, with add, range, fetch, copy and insert operations.
/// </summary>
internal interface IUintStore
{
    uint Add(IStoreItem item);
    void SetRange(uint start, uint end);
    IStoreItem GetItem(uint index);
    IStoreItem GetItemCopy(uint index);
    IStoreItem Insert(IStoreSlot slot, uint index);
}
