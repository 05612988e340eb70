/// <summary>
/// Holds IResourceSource items, which are returned as a List and added one at a time.
/// </summary>
internal interface IItemList2

{
	System.Collections.Generic.List<IResourceSource> GetItems();

	void AddItem(IResourceSource item);

}
