/*
 * Holds a record payload made of a declared integer count followed by RecordItem entries. The
 * length must be set before ReadPayload runs, because reading stops at the byte position that
 * length gives, not after a given number of items. WritePayload writes the count unless OmitCount
 * is set, then writes every item. UpdateLength rebuilds length from the item sizes.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class RecordBase2 : RecordBase
{
	internal bool OmitCount;

	private int declaredCount;

	private int length;

	private List<RecordItem> items = new List<RecordItem>();

	internal List<RecordItem> GetItems()
	{
		return items;
	}

	internal int GetDeclaredCount()
	{
		return declaredCount;
	}

	internal void SetDeclaredCount(int value)
	{
		declaredCount = value;
	}

	internal int GetLength()
	{
		return length;
	}

	internal void SetLength(int value)
	{
		length = value;
	}

	protected override void ReadPayload(BinaryReader reader)
	{
		// The end is fixed before the count is read, so length covers the count bytes as well as
		// the items.
		long end = reader.BaseStream.Position + GetLength();
		SetDeclaredCount(BinaryIntegers.ReadInteger(reader));
		// The declared count is never checked against the number of items read.
		while (reader.BaseStream.Position < end)
		{
			RecordItem item = new RecordItem();
			item.Read(reader);
			GetItems().Add(item);
		}
	}

	protected override void WritePayload(BinaryWriter writer)
	{
		if (!OmitCount)
		{
			BinaryIntegers.WriteInteger(writer, GetDeclaredCount());
		}
		foreach (RecordItem item in GetItems())
		{
			item.Write(writer);
		}
	}

	public override bool Equals(object obj)
	{
		RecordBase2 other = obj as RecordBase2;
		if (other == null)
		{
			return false;
		}
		if (GetDeclaredCount() != other.GetDeclaredCount())
		{
			return false;
		}
		if (GetLength() != other.GetLength())
		{
			return false;
		}
		if (GetItems().Count != other.GetItems().Count)
		{
			return false;
		}
		for (int i = 0; i < GetItems().Count; i++)
		{
			if (!GetItems()[i].Equals(other.GetItems()[i]))
			{
				return false;
			}
		}
		return true;
	}

	internal void UpdateLength()
	{
		// Length starts at 2 and grows by each item's size; items of 4 and 6 bytes give 12.
		SetLength(2);
		foreach (RecordItem item in GetItems())
		{
			SetLength(GetLength() + item.GetSize());
		}
	}
}
