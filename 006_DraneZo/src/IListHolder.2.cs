/// <summary>
/// Exposes a List of IResourceHolder items and a method for adding one more.
/// </summary>
internal interface IListHolder
{
	System.Collections.Generic.List<IResourceHolder> GetItems();

	void AddItem(IResourceHolder item);
}
