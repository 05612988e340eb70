/*
 * Same shape as IEntryCollection2: a List of vhx items plus a method to add one item.
 */
using System.Collections.Generic;

internal interface IEntryList
{
	List<vhx> GetItems();

	void AddItem(vhx item);
}
