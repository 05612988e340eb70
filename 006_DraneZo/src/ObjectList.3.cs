/*
 * Keeps an ordered list of entries and reads or writes it as a 16-bit count, then a 16-bit zero,
 * then each entry in order.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ObjectList : SerializedStateBase
{
	private List<ObjectEntry> items = new List<ObjectEntry>();

	internal List<ObjectEntry> GetItems()
	{
		return items;
	}

	internal void SetItems(List<ObjectEntry> items)
	{
		this.items = items;
	}

	internal int AddItem(ObjectData data)
	{
		int count = GetItems().Count;
		GetItems().Add(new ObjectEntry(data));
		// Returns the new entry's index, which is the count before the add.
		return count;
	}

	protected override void ReadPayload(BinaryReader reader)
	{
		GetItems().Clear();
		int num = reader.ReadInt16();
		// A nonzero second value is rejected; a negative count reads no entries.
		if (reader.ReadInt16() != 0)
		{
			throw new Exception(ResourceStrings.GetText(-923584620));
		}
		for (int i = 0; i < num; i++)
		{
			ObjectEntry entry = new ObjectEntry();
			entry.Read(reader);
			GetItems().Add(entry);
		}
	}

	protected override void WritePayload(BinaryWriter writer)
	{
		BinaryHelper.WriteInt16(writer, GetItems().Count);
		BinaryHelper.WriteInt16(writer, 0);
		foreach (ObjectEntry current in GetItems())
		{
			current.Write(writer);
		}
	}

	/// <summary>
	/// Returns the index of the first entry whose name matches, or -1.
	/// </summary>
	internal int FindIndexByName(string name)
	{
		foreach (ObjectEntry current in GetItems())
		{
			if (current.GetName() == name)
			{
				int result = GetItems().IndexOf(current);
				return result;
			}
		}
		return -1;
	}
}
