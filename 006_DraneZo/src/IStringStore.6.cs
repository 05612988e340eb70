/// <summary>
/// String key-value store readable by long position or by name, with set, remove and clear.
/// </summary>
internal interface IStringStore
{
	long GetCount();

	string GetKeyAt(long index);

	string GetItemByName(string name);

	void SetItem(string name, string value);

	void RemoveItem(string name);

	void Clear();
}
