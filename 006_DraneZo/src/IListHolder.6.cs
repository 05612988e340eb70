/// <summary>
/// Keeps a list of IResultProvider items that callers can read or append to.
/// </summary>
internal interface IListHolder {
    System.Collections.Generic.List<IResultProvider> GetItems();
    void AddItem(IResultProvider item);
}
