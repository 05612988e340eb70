/// <summary>
/// Gets and replaces a list of ItemEntry values.
/// </summary>
internal interface IItemHolder
{
    System.Collections.Generic.List<ItemEntry> GetItems();
    void SetItems(System.Collections.Generic.List<ItemEntry> items);
}
