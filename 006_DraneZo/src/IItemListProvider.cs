/// <summary>
/// Exposes ItemProcessorBase items through an IList.
/// </summary>
internal interface IItemListProvider
{
    global::System.Collections.Generic.IList<ItemProcessorBase> GetItems();
}
