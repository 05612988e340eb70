/// <summary>
/// Registers values that have a name, a category and a point, and reads them back by index or as a
/// collection.
/// </summary>
internal interface IRegistry2 : IIndexedValues
{
	int GetCount();

	void Register(string name, string category, string value, IPoint2 point);

	IRegistryItem GetItemAt(int index);

	ItemCollection2<object> GetItems(bool includeAll);
}
