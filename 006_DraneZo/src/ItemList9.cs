/// <summary>
/// Holds a list of FontEntry2 records and serializes it as a 16-bit count, a 16-bit zero pad, then
/// each entry in list order. Reading clears the list first and throws when the pad is non-zero.
/// AddItem and FindIndexByKey return positions in that same list, and FindIndexByKey gives -1 when
/// no entry's primary name matches.
/// </summary>
internal sealed class ItemList9 : BinaryRecord10
{
	private global::System.Collections.Generic.List<FontEntry2> items = new global::System.Collections.Generic.List<FontEntry2>();

	internal global::System.Collections.Generic.List<FontEntry2> GetItems()
	{
		return items;
	}

	internal void SetItems(global::System.Collections.Generic.List<FontEntry2> value)
	{
		items = value;
	}

	internal int AddItem(SerializedHeader header)
	{
		int count = GetItems().Count;
		GetItems().Add(new FontEntry2(header));
		// Returns the index the new entry now occupies; for example, with three entries already
		// present the result is 3.
		return count;
	}

	protected override void ReadContent(global::System.IO.BinaryReader reader)
	{
		GetItems().Clear();
		// The count is a signed 16-bit value, so a negative count makes the loop run zero times.
		short count = reader.ReadInt16();
		if (reader.ReadInt16() != 0)
		{
			throw new global::System.Exception("Custom text widget padding non-zero!");
		}
		int index = 0;
		while (index < count)
		{
			FontEntry2 entry = new FontEntry2();
			entry.ReadFrom(reader);
			GetItems().Add(entry);
			index++;
		}
	}

	protected override void WriteContent(global::System.IO.BinaryWriter writer)
	{
		BinaryHelper.WriteInt16(writer, GetItems().Count);
		BinaryHelper.WriteInt16(writer, 0);
		foreach (FontEntry2 item in GetItems())
		{
			item.__nc8fb41e595cffe61f801d7f9(writer);
		}
	}

	internal int FindIndexByKey(string key)
	{
		foreach (FontEntry2 item in GetItems())
		{
			if (item.GetPrimaryName() == key)
			{
				global::System.Collections.Generic.List<FontEntry2> list = GetItems();
				FontEntry2 found = item;
				return list.IndexOf(found);
			}
		}
		return -1;
	}
}
