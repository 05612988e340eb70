/*
 * Enumerable list of IListItem values with a count, access by index, export to an array, and add
 * and remove operations.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IItemCollection4 : IEnumerable<IListItem>
{
	int GetCount();
	IListItem this[int slot] {get;}
	IListItem[] ToArray();
	void Add(IListItem item);
	void Remove(IListItem item);
	void RemoveAt(int idx);
}
