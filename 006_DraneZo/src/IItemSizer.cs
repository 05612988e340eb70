/// <summary>
/// Reports an item count and the size of each item by its index.
/// </summary>
internal interface IItemSizer
{
    int GetCount();

    int GetItemSize(int index);
}
