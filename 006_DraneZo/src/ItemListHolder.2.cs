/*
 * Keeps the list produced by the sink's cniv, or a new empty list when the sink is null; Items
 * returns that stored list itself.
 */
using System.Collections.Generic;

internal sealed class ItemListHolder
{
	private List<ctv> items;

	internal ItemListHolder(ContentSinkType sink)
	{
		SetItems(sink != null ? sink.cniv() : new List<ctv>());
	}

	internal List<ctv> Items()
	{
		return items;
	}

	private void SetItems(List<ctv> value)
	{
		items = value;
	}
}
