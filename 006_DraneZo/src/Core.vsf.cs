/*
 * ApplyFilters adds a batch of items to the last ItemList17 in _lists, and CollectResults joins
 * every list's items, in list order, into a new list.
 */
using System.Collections.Generic;

internal sealed class ChainBuilder2
{
	private List<ItemList17> _lists;

	internal void ApplyFilters(List<NullVisitor2> items)
	{
		_lists[_lists.Count - 1].AddItems(items);
	}

	internal List<NullVisitor2> CollectResults()
	{
		List<NullVisitor2> list = new List<NullVisitor2>();
		foreach (var item in _lists)
		{
			list.AddRange(item.GetItems());
		}
		return list;
	}
}
