/*
 * Keeps an ordered list of GlyphIndexTable2 items under a record id, and lets callers count them,
 * index them, copy them out or look one up by a four-character label.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class NamedItemList2 : RecordBase
{
	private readonly List<GlyphIndexTable2> items;

	internal NamedItemList2(long id) : base(id)
	{
		items = new List<GlyphIndexTable2>();
	}

	internal int ItemCount()
	{
		return items.Count;
	}

	[IndexerName("hrgk")]
	internal GlyphIndexTable2 this[int index]
	{
		get { return items[index]; }
	}

	internal GlyphIndexTable2[] GetItems()
	{
		// Returns a new array, so changing it leaves the internal list untouched.
		return items.ToArray();
	}

	public GlyphIndexTable2 FindByKey(string key)
	{
		// A key that is not exactly four characters long throws before any search.
		if (key.Length != 4)
		{
			throw new ArgumentException(StringDecoder2.GetString(1580478547));
		}

		// Linear scan: the first item whose label equals key is returned, or null if none does.
		foreach (GlyphIndexTable2 item in items)
		{
			if (!item.GetLabel().Equals(key))
			{
				continue;
			}

			return item;
		}

		return null;
	}

	private sealed class ItemData
	{
		public ushort Code;

		public string Name = string.Empty;

		public ItemData()
		{
		}
	}
}
