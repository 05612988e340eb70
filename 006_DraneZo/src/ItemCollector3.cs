/*
 * A sink that keeps every ItemRecord passed to Add in one list, in arrival order; CssStyleRule
 * overloads are ignored, and GetItems returns the live list.
 */
using System.Collections.Generic;

internal sealed class ItemCollector3 : IOverloadSink
{
	private System.Collections.Generic.List<ItemRecord> items;

	internal ItemCollector3()
	{
		SetItems(new System.Collections.Generic.List<ItemRecord>());
	}

	internal System.Collections.Generic.List<ItemRecord> GetItems()
	{
		return items;
	}

	private void SetItems(System.Collections.Generic.List<ItemRecord> value)
	{
		items = value;
	}

	public void Add(CssStyleRule rule)
	{
	}

	public void Add(ItemRecord record)
	{
		List<ItemRecord> list = GetItems();
		ItemRecord item = record;
		list.Add(item);
	}
}
