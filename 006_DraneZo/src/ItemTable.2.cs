/*
 * Reads key/value pairs from a FloatDecoder until reader.halb() returns true. For each pair it
 * takes two items through halx().favz(), cast first to PropertyKey and then to PropertyValue, and
 * stores them in order in a fixed array.
 */
using System;

internal sealed class ItemTable : ISelectable2
{
	private ItemTable.ItemPair[] items;

	/// <summary>
	/// Returns the stored array reference itself, so callers that change it change the table.
	/// </summary>
	public ItemTable.ItemPair[] GetItems()
	{
		return this.items;
	}

	public void SetItems(ItemTable.ItemPair[] value)
	{
		this.items = value;
	}

	public static ItemTable FromReader(FloatDecoder reader)
	{
		ItemTable table = new ItemTable();
		System.Collections.Generic.List<ItemTable.ItemPair> list = new System.Collections.Generic.List<ItemTable.ItemPair>();
		while (!reader.halb())
		{
			ItemTable.ItemPair item = default(ItemTable.ItemPair);
			item.SetKey((PropertyKey)reader.halx().favz());
			item.SetValue((PropertyValue)reader.halx().favz());
			list.Add(item);
		}
		// The array is sized exactly to the pairs read; input that is already finished gives an
		// empty array.
		ItemTable.ItemPair[] array = new ItemTable.ItemPair[list.Count];
		list.CopyTo(array);
		table.SetItems(array);
		return table;
	}

	public struct ItemPair
	{
		private PropertyKey key;

		private PropertyValue value;

		public PropertyKey GetKey()
		{
			return this.key;
		}

		public void SetKey(PropertyKey newKey)
		{
			this.key = newKey;
		}

		public PropertyValue GetValue()
		{
			return this.value;
		}

		public void SetValue(PropertyValue newValue)
		{
			this.value = newValue;
		}
	}
}
