/// <summary>
/// Stores one ItemPair and returns it through a set and get pair.
/// </summary>
internal interface IItemProvider
{
    void SetItem(ItemPair item);
    ItemPair GetItem();
}
