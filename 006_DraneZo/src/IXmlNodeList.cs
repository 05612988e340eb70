/*
 * Enumerable entry collection that is indexable by name, returns items as an Address2 array and
 * removes entries by name.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IXmlNodeList : IEntryCollection, IXmlNodeHolder, IItemCollection, IEnumerable<IEntryCollection>, IEnumerable
{
	IEntryCollection this[string name]
	{
		get;
	}

	Address2[] GetItems();
	void RemoveByName(string name);
}
