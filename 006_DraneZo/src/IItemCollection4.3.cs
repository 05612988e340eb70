/// <summary>
/// Keeps a list of IBufferProvider items that callers can read or append to.
/// </summary>
internal interface IItemCollection4 {
    System.Collections.Generic.List<IBufferProvider> GetItems();
    void AddItem(IBufferProvider item);
}
