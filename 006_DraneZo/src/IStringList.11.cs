/*
 * Enumerates strings and adds a first item, a long count, an int indexer, and adding and removing
 * by string.
 */
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Exposed)]
internal interface IStringList : IEnumerable<string>
{
	string GetFirstItem();

	long GetCount();

	string this[int index] { get; }

	void AddItem(string family);

	void RemoveItem(string family);
}
