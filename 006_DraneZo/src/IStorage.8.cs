/// <summary>
/// Script-visible key-value store of strings. The length property counts stored items, and key
/// takes an index and returns the name stored there. getItem, setItem, removeItem and clear read,
/// write, delete and empty entries by key.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("Storage")]
[ComVisible((CompatibilityLevel)3)]
internal interface IStorage
{
	[DomName("length")]
	long Length
	{
		get;
	}

	[DomName("key")]
	string Key(long index);

	[DomName("getItem")]
	string GetItem(string key);

	[DomName("setItem")]
	void SetItem(string key, string value);

	[DomName("removeItem")]
	void RemoveItem(string key);

	[DomName("clear")]
	void Clear();
}
