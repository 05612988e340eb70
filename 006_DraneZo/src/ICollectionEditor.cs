/// <summary>
/// Contract for adding and removing CollectionItem instances.
/// </summary>
internal interface ICollectionEditor
{
	void AddItem(CollectionItem item);
	void RemoveItem(CollectionItem item);
}
