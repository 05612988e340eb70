/*
 * Holds a key, a name, an owning StyleOverlay and an item list; GetItems returns null until
 * GetOrCreateItems first creates the list.
 */
using System.Collections;

internal sealed class ChartSettings
{
	internal string Key;
	internal string Name;
	private ArrayList items;
	internal StyleOverlay owner;

	internal ArrayList GetItems()
	{
		return items;
	}

	internal ArrayList GetOrCreateItems()
	{
		if (items == null)
		{
			items = new ArrayList();
		}

		return items;
	}
}
