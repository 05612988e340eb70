/*
 * Holds content hosts plus a style set and a layout set. Each is created on first request, so the
 * getters never return null.
 */
using System.Collections.Generic;

internal sealed class ItemCollection13
{
	private List<ContentHost> items;

	private StyleSet2 styles;

	private LayoutSet layout;

	public void AddItem(ContentHost item)
	{
		// Attach runs first, so if it throws, the item is not listed.
		item.Attach(this);
		GetItems().Add(item);
	}

	public LayoutSet GetLayout()
	{
		if (layout == null)
		{
			layout = new LayoutSet();
		}
		return layout;
	}

	public StyleSet2 GetStyles()
	{
		if (styles == null)
		{
			styles = new StyleSet2();
		}
		return styles;
	}

	public List<ContentHost> GetItems()
	{
		if (items == null)
		{
			items = new List<ContentHost>();
		}
		return items;
	}
}
