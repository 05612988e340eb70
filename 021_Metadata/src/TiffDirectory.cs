/*
 * Reads and writes a binary directory of tag records. The widths of the offset, length, value and
 * count fields are packed as nibbles into its first two bytes. GetFlags() selects the layout:
 * flags 2 uses 32-bit ids and counts, flags 1 and 2 add a per-record length byte and a
 * per-position start field, and flags above 2 read no entries at all. GetDataEnd fills the entries
 * list, and the lookup and edit methods call EnsureLoaded first. WriteContent serializes that same
 * list in the order GetDataEnd reads it.
 */
using System;
using System.IO;
using GalnoRas.Metadata.Common;

internal sealed class TiffDirectory : StreamRecord
{
	private int offsetSize;
	private int lengthSize;
	private int valueSize;
	private int countSize;
	private IReadOnlyList<TagRecord> entries;

	public int GetOffsetSize()
	{
		return offsetSize;
	}

	private void SetOffsetSize(int value)
	{
		offsetSize = value;
	}

	public int GetLengthSize()
	{
		return lengthSize;
	}

	private void SetLengthSize(int value)
	{
		lengthSize = value;
	}

	public int GetValueSize()
	{
		return valueSize;
	}

	private void SetValueSize(int value)
	{
		valueSize = value;
	}

	public int GetCountSize()
	{
		return countSize;
	}

	private void SetCountSize(int value)
	{
		countSize = value;
	}

	public IReadOnlyList<TagRecord> GetEntries()
	{
		return entries;
	}

	private void SetEntries(IReadOnlyList<TagRecord> value)
	{
		entries = value;
	}

	/// <summary>
	/// Returns the first record whose Offset() equals id, which is the value read into the record's
	/// id slot. Returns null when no record matches.
	/// </summary>
	public TagRecord FindEntry(uint id)
	{
		EnsureLoaded();

		foreach (TagRecord record in GetEntries())
		{
			if (record.Offset() == id)
			{
				return record;
			}
		}

		return null;
	}

	public void RemoveEntries(uint id)
	{
		EnsureLoaded();

		ReadOnlyList<TagRecord> list = (ReadOnlyList<TagRecord>)GetEntries();
		// Walks backwards so that removing an item does not shift the indexes of records not yet
		// checked. The cast relies on the list being the ReadOnlyList created in GetDataEnd.
		for (int i = list.Count - 1; i >= 0; i--)
		{
			if (list[i].Offset() == id)
			{
				list.RemoveItemAt(i);
			}
		}
	}

	public void AddEntry(uint chunkId, ulong offset, ulong dwLength)
	{
		EnsureLoaded();

		// A width of 0 means no bytes are written for that field, so a default of 4 is set before
		// the first entry is added.
		if (GetOffsetSize() == 0)
		{
			SetOffsetSize(4);
		}

		if (GetLengthSize() == 0)
		{
			SetLengthSize(4);
		}

		// A width is widened to 8 when the value does not fit in 32 bits, for example offset
		// 0x1_0000_0000, and is never narrowed back.
		if (offset > uint.MaxValue)
		{
			SetOffsetSize(8);
		}

		if (dwLength > uint.MaxValue)
		{
			SetLengthSize(8);
		}

		ReadOnlyList<TagRecord> list = (ReadOnlyList<TagRecord>)GetEntries();
		CursorPosition position = new CursorPosition(0UL, offset, dwLength);
		var positions = new ReadOnlyList<CursorPosition>();
		positions.AddItem(position);
		// The new record has length 0, flags 0 and checksum 0, plus a single position whose start
		// is 0.
		TagRecord record = new TagRecord(chunkId, 0, 0, 0UL, positions);
		list.AddItem(record);
	}

	public void ShiftOffsets(int amount)
	{
		foreach (TagRecord record in GetEntries())
		{
			// Only records with length 0 and flags 0 are moved, and this includes every record
			// added by AddEntry.
			if (record.Length() != 0)
			{
				continue;
			}

			if (record.Flags() == 0)
			{
				foreach (CursorPosition position in record.Entries())
				{
					// Only positions lying beyond this directory's own Offset are advanced, by
					// amount bytes.
					if (position.Offset() > (ulong)Offset)
					{
						position.Advance(amount);
					}
				}
			}
		}
	}

	protected override void GetDataEnd()
	{
		base.GetDataEnd();
		var stream = GetStream();
		stream.Seek(GetDataStart(), SeekOrigin.Begin);

		// The high nibble gives the offset width and the low nibble the length width; for example,
		// 0x48 means 4-byte offsets and 8-byte lengths.
		byte read = (byte)stream.ReadByte();
		SetOffsetSize(read >> 4);
		SetLengthSize(read & 15);

		read = (byte)stream.ReadByte();
		SetValueSize(read >> 4);
		// The count width is taken only for flags 1 and 2; otherwise it keeps its previous value.
		if (GetFlags() == 1 || GetFlags() == 2)
		{
			SetCountSize(read & 15);
		}

		uint nEntriesInUse = 0u;
		// The entry count is 16-bit for flags 0 and 1, and 32-bit for flags 2. For any other flags
		// it stays 0.
		if (GetFlags() < 2)
		{
			nEntriesInUse = GetCodec().ReadUInt16(stream, 2);
		}
		else if (GetFlags() == 2)
		{
			nEntriesInUse = GetCodec().ReadUInt32(stream, 4);
		}

		SetEntries(new ReadOnlyList<TagRecord>());

		for (int i = 0; i < (long)(ulong)nEntriesInUse; i++)
		{
			uint recordOffset;
			if (GetFlags() == 2)
			{
				recordOffset = GetCodec().ReadUInt32(stream, 4);
			}
			else
			{
				recordOffset = GetCodec().ReadUInt16(stream, 2);
			}

			int recordLength = 0;
			if (GetFlags() == 1 || GetFlags() == 2)
			{
				// One byte is skipped, and the low nibble of the next byte is used as the record
				// length; WriteContent writes a 0 byte in the skipped slot.
				stream.Position += 1L;
				recordLength = stream.ReadByte() & 15;
			}

			ushort recordFlags = GetCodec().ReadUInt16(stream, 2);
			// The checksum has GetValueSize() bytes; any width other than 4 or 8 consumes no bytes
			// and reads as 0.
			ulong checksum = ReadSizedValue(stream, GetValueSize());
			int positionCount = GetCodec().ReadUInt16(stream, 2);
			var list = new ReadOnlyList<CursorPosition>();
			for (int positionIndex = 0; positionIndex < positionCount; positionIndex++)
			{
				ulong start = 0;
				if (GetFlags() == 1 || GetFlags() == 2)
				{
					start = ReadSizedValue(stream, GetCountSize());
				}

				ulong positionOffset = ReadSizedValue(stream, GetOffsetSize());
				ulong end = ReadSizedValue(stream, GetLengthSize());

				list.AddItem(new CursorPosition(start, positionOffset, end));
			}

			((ReadOnlyList<TagRecord>)GetEntries()).AddItem(new TagRecord(recordOffset, recordLength, recordFlags, checksum, list));
		}
	}

	protected override void WriteContent(System.IO.Stream stream)
	{
		// Packs the widths back into two nibble bytes, mirroring what GetDataEnd reads.
		stream.WriteByte((byte)((GetOffsetSize() << 4) | GetLengthSize()));
		stream.WriteByte((byte)((GetValueSize() << 4) | GetCountSize()));

		if (GetFlags() < 2)
		{
			GetCodec().WriteUInt16(stream, (ushort)GetEntries().Count);
		}
		else if (GetFlags() == 2)
		{
			GetCodec().WriteUInt32(stream, (uint)GetEntries().Count);
		}

		for (int i = 0; i < GetEntries().Count; i++)
		{
			TagRecord el = GetEntries()[i];
			if (GetFlags() == 2)
			{
				GetCodec().WriteUInt32(stream, el.Offset());
			}
			else
			{
				// Outside flags 2 the id is truncated to 16 bits.
				GetCodec().WriteUInt16(stream, (ushort)el.Offset());
			}

			if (GetFlags() == 1 || GetFlags() == 2)
			{
				stream.WriteByte(0);
				stream.WriteByte((byte)el.Length());
			}

			GetCodec().WriteUInt16(stream, el.Flags());
			WriteSizedValue(stream, GetValueSize(), el.Checksum());
			GetCodec().WriteUInt16(stream, (ushort)el.Entries().Count);
			for (int j = 0; j < el.Entries().Count; j++)
			{
				CursorPosition xe = el.Entries()[j];
				if (GetFlags() == 1 || GetFlags() == 2)
				{
					WriteSizedValue(stream, GetCountSize(), xe.Start());
				}
				WriteSizedValue(stream, GetOffsetSize(), xe.Offset());
				WriteSizedValue(stream, GetLengthSize(), xe.End());
			}
		}
	}

	/// <summary>
	/// Only widths of 4 and 8 read from the stream; every other width returns 0 without advancing.
	/// </summary>
	private ulong ReadSizedValue(System.IO.Stream stream, int size)
	{
		switch (size)
		{
			case 4:
				return GetCodec().ReadUInt32(stream, 4);
			case 8:
				return (ulong)GetCodec().ReadInt64(stream, 8);
		}

		return 0;
	}

	/// <summary>
	/// Any width other than 4 or 8 writes nothing, which keeps the output symmetric with
	/// ReadSizedValue.
	/// </summary>
	private void WriteSizedValue(System.IO.Stream stream, int size, ulong value)
	{
		switch (size)
		{
			case 4:
				GetCodec().WriteUInt32(stream, (uint)value);
				break;
			case 8:
				GetCodec().WriteInt64(stream, (long)value);
				break;
		}
	}
}
