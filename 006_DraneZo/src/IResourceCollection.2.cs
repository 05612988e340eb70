/*
 * Element list that holds a settable resource bag and an array of font entries, and removes
 * entries by name.
 */
using System.Collections.Generic;

internal interface IResourceCollection : IElementNode, IXmlNodeHandler, IItemList, IEnumerable<IElementNode>, System.Collections.IEnumerable
{
	ResourceBag GetResources();

	void SetResources(ResourceBag resources);

	FontEntry[] GetFontEntries();

	void RemoveByName2(string name);
}
