/// <summary>
/// Content nodes looked up by index, after an index, or first, with a numeric count.
/// </summary>
internal interface IIndexedCollection2
{
    IContentNode GetItem(int index);
    IContentNode GetItemAfter(int index);
    bool HasItem(int index);
    IContentNode GetFirstItem();
    INumericValue2 GetCount();
}
