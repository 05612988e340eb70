/*
 * Holds the layout slots taken from a record list and uses a new empty list when no record list is
 * given.
 */
using System.Collections.Generic;

internal sealed class ItemSource2
{
	private List<LayoutSlot2> items;

	internal ItemSource2(RecordList2 records)
	{
		SetItems((records != null) ? records.GetItems() : new List<LayoutSlot2>());
	}

	internal List<LayoutSlot2> GetItems()
	{
		return items;
	}

	private void SetItems(List<LayoutSlot2> value)
	{
		items = value;
	}
}
