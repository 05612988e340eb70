/// <summary>
/// Image node lookup by position or key, a key presence test, the first item, and a numeric item
/// list.
/// </summary>
internal interface IItemIndex {
    IImageNode GetItemAt(int index);
    IImageNode GetItemByKey(int key);
    bool HasItem(int key);
    IImageNode GetFirstItem();
    INumericValue GetItemList();
}
