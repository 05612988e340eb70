/*
 * Reads and writes a block of SprmEntry items whose byte size is Length, padded to an even byte
 * count. Length must be set before ReadContent runs, and WriteContent does not update it.
 */
using System.Collections.Generic;
using System.IO;

sealed class RecordListBlock : BinaryRecord10
{
	private ushort length;
	private List<SprmEntry> items = new List<SprmEntry>();

	public RecordListBlock()
	{
	}

	public List<SprmEntry> GetItems()
	{
		return items;
	}

	public void SetItems(List<SprmEntry> value)
	{
		items = value;
	}

	internal ushort GetLength()
	{
		return length;
	}

	internal void SetLength(ushort value)
	{
		length = value;
	}

	protected override void ReadContent(BinaryReader reader)
	{
		long end = reader.BaseStream.Position + GetLength();
		while (reader.BaseStream.Position < end)
		{
			SprmEntry entry = new SprmEntry();
			entry.ReadFrom(reader);
			items.Add(entry);
		}
		// For example, Length 5 reads entries from five bytes and then skips one pad byte, six
		// bytes in all.
		if (GetLength() % 2 != 0)
		{
			reader.ReadByte();
		}
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		long start = writer.BaseStream.Position;
		foreach (SprmEntry entry in items)
		{
			entry.WriteTo(writer);
		}
		if ((writer.BaseStream.Position - start) % 2L != 0L)
		{
			writer.Write((byte)0);
		}
	}
}
