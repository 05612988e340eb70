/*
 * Keeps a list of offsets parallel to a list of page frame records, stored as 32-bit entries and
 * fixed 26-byte child slots, and can drop all but the last pair from the front.
 */
using System;
using System.Collections.Generic;

internal sealed class EntryTable15 : DataBlock6
{
	public EntryTable15(long offset) : base(offset)
	{
		SetExtraSize(26L);
	}

	public EntryTable15()
	{
		SetExtraSize(26L);
	}

	internal void MarkPending()
	{
		markedCount = Entries.Count - 1;
	}

	internal void RemoveMarked()
	{
		removedCount += markedCount;
		Entries.RemoveRange(0, markedCount);
		Children.RemoveRange(0, markedCount);
	}

	internal List<long> GetOffsets()
	{
		return Entries;
	}

	internal List<BinaryRecord10> GetEntries()
	{
		return Children;
	}

	protected override object ReadEntry(System.IO.BinaryReader reader)
	{
		return BinaryHelper.ReadUInt32(reader);
	}

	protected override object ReadChild(System.IO.BinaryReader reader)
	{
		long position = reader.BaseStream.Position;
		PageFrameRecord record = new PageFrameRecord();
		record.ReadFrom(reader);
		// Seeking to the slot end puts the reader at the next record however many bytes ReadFrom
		// consumed.
		reader.BaseStream.Position = position + GetExtraSize();
		return record;
	}

	protected override void WriteEntry(System.IO.BinaryWriter writer, object value)
	{
		BinaryHelper.WriteInt32(writer, (long)value);
	}

	protected override void WriteChild(System.IO.BinaryWriter writer, object value)
	{
		long position = writer.BaseStream.Position;
		((PageFrameRecord)value).WriteTo(writer);
		long written = writer.BaseStream.Position - position;
		// Short records are padded with zeros up to the fixed record size, so a 11-byte
		// record becomes 26.
		if (written < GetExtraSize())
		{
			writer.Write(new byte[GetExtraSize() - written]);
		}
	}

	internal PageFrameRecord FindEntry(long offset)
	{
		// Relies on both lists staying index-aligned.
		int index = Entries.IndexOf(offset);
		if (index != -1)
		{
			return GetEntries()[index] as PageFrameRecord;
		}
		return null;
	}

	private int markedCount;

	private int removedCount;
}
