/*
 * Script Storage object: length and key use long rather than int, and getItem, setItem, removeItem
 * and clear work by string key.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[BindingName("Storage")]
[ComPolicy(CompatibilityMode.All)]
internal interface IWebStorage
{
	[BindingName("length")]
	long Length
	{
		get;
	}

	[BindingName("key")]
	string Key(long p0);

	[BindingName("getItem")]
	string GetItem(string p0);

	[BindingName("setItem")]
	void SetItem(string p0, string p1);

	[BindingName("removeItem")]
	void RemoveItem(string p0);

	[BindingName("clear")]
	void Clear();
}
