/*
 * Collects item entries and returns the gathered item data as a list.
 */
using System.Collections.Generic;

internal interface IItemCollector
{
	void Add(IItemEntryBase item);

	List<IItemData> GetItems();
}
