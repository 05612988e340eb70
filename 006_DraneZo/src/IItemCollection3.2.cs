/// <summary>
/// Returns a list of Item objects and accepts new ones through AddItem.
/// </summary>
internal interface IItemCollection3
{
    System.Collections.Generic.List<Item> GetItems();
    void AddItem(Item item);
}
