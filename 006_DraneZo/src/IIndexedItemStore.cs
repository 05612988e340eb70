/// <summary>
/// SetItem takes an index, an item and a replace flag; GetItem reads back by index.
/// </summary>
internal interface IIndexedItemStore
{
    void SetItem(int index, IndexedItem item, bool replace);
    IndexedItem GetItem(int index);
}
