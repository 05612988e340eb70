/*
 * Stores eyf items, returning them as a List and adding one at a time.
 */
using System.Collections.Generic;

internal interface IItemStore
{
	List<eyf> GetItems();

	void AddItem(eyf item);
}
