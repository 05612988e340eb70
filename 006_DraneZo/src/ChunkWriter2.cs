/*
 * Packs an OpenTypeFont's tables into one big-endian buffer: a 44-byte header, a 20-byte directory
 * entry per table, then each table's bytes, every block starting on a 4-byte boundary. Build
 * collects entries through CollectEntries and FillEntry, which serialize each table and let
 * SetEntryData keep either the raw or the compressed bytes. The size helpers then fix the total,
 * and WriteHeader, WriteDirectory and WriteData fill the buffer in that order. WriteDirectory and
 * WriteData must pad the same way so that each recorded offset matches where its bytes land.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

internal sealed class ChunkWriter2
{
	/// <summary>
	/// When true, entries shorter than 100 bytes and the entry with the special tag are stored raw,
	/// with no compression attempt; see SetEntryData.
	/// </summary>
	protected bool compressEntries;
	/// <summary>
	/// Only its low byte is tested, in CollectEntries.
	/// </summary>
	private PdfElement.SaveFlags saveFlags;
	public ChunkWriter2(PdfElement.SaveFlags flags)
	{
		saveFlags = flags;
	}

	public ByteBuffer2 Build(OpenTypeFont font)
	{
		System.Collections.Generic.List<ChunkWriter2.ChunkEntry> list = CollectEntries(font);
		ByteBuffer2 ms;
		int totalSize;
		CheckpointRecord checkpoint;
		int headerId;
		int headerSize;
		FileHeader fileHeader;
		// Example: 3 entries with stored lengths 5, 8 and 2 give 44 + 60 + (8 + 8 + 4) = 124
		// bytes.
		totalSize = 44 + GetDirectorySize(list) + GetDataSize(list);
		checkpoint = font.GetTables().edct();
		if ((checkpoint == null))
		{
			throw new ElementNotFoundException(StringDecoder2.GetString(1580491325));
		}
		fileHeader = font.GetTables().edcr();
		if ((fileHeader == null))
		{
			int keyCount = font.GetTables().edci.Keys.Count;
			if ((keyCount == 0))
				throw new ElementNotFoundException(StringDecoder2.GetString(1580491259));
			// With no stored header record, one is built from the table count; zero tables already
			// failed just above.
			fileHeader = CellHelper.CreateBitInfo(keyCount, 65536);
		}
		ms = ByteBuffer2.Create(totalSize);
		int offset = 0;
		headerId = (int)fileHeader.GetId();
		headerSize = 44 + GetDirectorySize(list) + GetDataSize(list);
		// Each writer returns the bytes it used, so the directory starts at 44 and the data at 44
		// + 20 × count, which is already a multiple of 4.
		offset += WriteHeader(ms, offset, list, headerId, headerSize, GetHighWord(checkpoint), GetLowWord(checkpoint));
		offset += WriteDirectory(ms, offset, list);
		offset += WriteData(ms, offset, list);
		return ms;
	}
	/// <summary>
	/// Upper 16 bits of the offset; 0x00012345 gives 0x0001 here and 0x2345 from GetLowWord.
	/// </summary>
	private static int GetHighWord(CheckpointRecord record)
	{
		return (int)((record.GetOffset() >> 16) & 0xFFFF);
	}
	private static int GetLowWord(CheckpointRecord record)
	{
		return (int)(record.GetOffset() & 0xFFFF);
	}
	/// <summary>
	/// Rounds up to a multiple of 4: 5 becomes 8, while 8 and 0 stay as they are.
	/// </summary>
	private static int Align4(int value)
	{
		return ((value + 3) & ~0x3);
	}
	private static int GetDirectorySize(System.Collections.Generic.List<ChunkWriter2.ChunkEntry> entries)
	{
		int entrySize = 0x14;
		return entrySize * entries.Count;
	}
	/// <summary>
	/// Sums the stored, possibly compressed, lengths and pads after each one, so the trailing pad
	/// of the last entry is counted.
	/// </summary>
	private static int GetDataSize(System.Collections.Generic.List<ChunkWriter2.ChunkEntry> entries)
	{
		int size = 0;
		foreach (ChunkWriter2.ChunkEntry entry in entries)
		{
			size += entry.GetDataLength();
			size = Align4(size);
		}
		return size;
	}
	/// <summary>
	/// The fields take 4+4+4+2+2+4+2+2 bytes, followed by five zero words, 44 bytes in all, which
	/// matches the constant that Build assumes.
	/// </summary>
	private static int WriteHeader(ByteBuffer2 buffer, int num, System.Collections.Generic.List<ChunkWriter2.ChunkEntry> list, int headerId, int totalSize, int highWord, int lowWord)
	{
		int position = num;
		position += buffer.WriteUInt32BigEndian(position, 2001684038L);
		position += buffer.WriteUInt32BigEndian(position, headerId);
		position += buffer.WriteUInt32BigEndian(position, totalSize);
		position += buffer.WriteUInt16BigEndian(position, list.Count);
		position += buffer.WriteUInt16BigEndian(position, 0);
		// Total before compression: each entry's original length padded to 4, plus 12 + 16 per
		// entry from GetDescriptorSize.
		position += buffer.WriteUInt32BigEndian(position, GetUncompressedSize(list) + GetDescriptorSize(list));
		position += buffer.WriteUInt16BigEndian(position, highWord);
		position += buffer.WriteUInt16BigEndian(position, lowWord);
		position += buffer.WriteUInt32BigEndian(position, 0L);
		position += buffer.WriteUInt32BigEndian(position, 0L);
		position += buffer.WriteUInt32BigEndian(position, 0L);
		position += buffer.WriteUInt32BigEndian(position, 0L);
		position += buffer.WriteUInt32BigEndian(position, 0L);
		return 44;
	}
	private static int GetDescriptorSize(System.Collections.Generic.List<ChunkWriter2.ChunkEntry> entries)
	{
		int baseSize = 12;
		int entrySize = 16;
		return baseSize + entrySize * entries.Count;
	}
	private static int GetUncompressedSize(System.Collections.Generic.List<ChunkWriter2.ChunkEntry> entries)
	{
		int size = 0;
		foreach (ChunkWriter2.ChunkEntry entry in entries)
		{
			size += (int)entry.GetDataSizeValue();
			size = Align4(size);
		}
		return size;
	}
	private static int WriteDirectory(ByteBuffer2 buffer, int num, System.Collections.Generic.List<ChunkWriter2.ChunkEntry> list)
	{
		int position = num;
		//Offset of data
		int dataOffset = Align4(num + GetDirectorySize(list));
		foreach (ChunkWriter2.ChunkEntry entry in list)
		{
			// Example: with 2 entries the first offset is 44 + 40 = 84, and a 5-byte first entry
			// puts the second at 92.
			position += entry.WriteEntryHeader(buffer, dataOffset, position);
			dataOffset += entry.GetDataLength();
			dataOffset = Align4(dataOffset);
		}
		return GetDirectorySize(list);
	}
	private static int WriteData(ByteBuffer2 buffer, int offset, System.Collections.Generic.List<ChunkWriter2.ChunkEntry> list)
	{
		// Padding between bodies is skipped and not written, and the returned count includes the
		// pad after the last body.
		int position = Align4(offset);
		foreach (ChunkWriter2.ChunkEntry entry in list)
		{
			position += entry.WriteEntryBody(buffer, position);
			position = Align4(position);
		}
		return position - offset;
	}
	private System.Collections.Generic.List<ChunkWriter2.ChunkEntry> CollectEntries(OpenTypeFont font)
	{
		System.Collections.Generic.List<ChunkWriter2.ChunkEntry> list = new System.Collections.Generic.List<ChunkWriter2.ChunkEntry>();
		// One entry per table key, in the dictionary's enumeration order, which becomes the
		// directory order.
		foreach (string key in font.GetTables().edci.Keys)
		{
			ChunkWriter2.ChunkEntry item = new ChunkWriter2.ChunkEntry();
			DataBlock7 block = font.GetTables().edci[key];
			this.FillEntry(item, block, key);
			list.Add(item);
		}
		// Labelled symbol records are added only when the low byte of the save flags is zero.
		if ((byte)saveFlags == 0)
		{
			foreach (NamedSymbolRecord symbol in font.GetTables().edeh())
			{
				ChunkWriter2.ChunkEntry item = new ChunkWriter2.ChunkEntry();
				this.FillEntry(item, symbol, symbol.GetLabel());
				list.Add(item);
			}
		}
		return list;
	}
	private void FillEntry(ChunkWriter2.ChunkEntry entry, DataBlock7 block, string key)
	{
		int nameHash = CellHelper.HashFourCharTag(key);
		entry.SetNameHash(nameHash);
		byte[] bytes;
		uint length, flags;
		block.Serialize(out bytes, out length, out flags);
		// If serialization reports a length that differs from the byte count, GetEffectiveLength
		// chooses one and the array is resized to it; Array.Resize truncates or pads with zero
		// bytes.
		if (bytes.Length != length)
		{
			length = GetEffectiveLength(length, bytes, block, key);
			System.Array.Resize(ref bytes, (int)length);
		}
		entry.SetDataSize((int)length);
		entry.SetFlags(flags);
		this.SetEntryData(entry, (int)length, bytes, nameHash);
	}
	private uint GetEffectiveLength(uint num, byte[] bytes, DataBlock7 block, string Key)
	{
		// The reported length is kept only for a LocaTable under the special key whose source has
		// step 0 and whose edcx().dbwy() equals num / 2 − 1, for example 9 when num is 20. In
		// every other case the actual byte count is used.
		if (Key == StringDecoder2.GetString(1580594200)
			&& block is LocaTable
			&& block.GetSource().edct().GetStep() == 0
			&& block.GetSource().edcx().dbwy() == num / 2u - 1u)
		{
			return num;
		}
		return (uint)bytes.Length;
	}
	private void SetEntryData(ChunkWriter2.ChunkEntry entry, int length, byte[] data, int nameHash)
	{
		if (compressEntries)
		{
			if (length < 100 || nameHash == CellHelper.HashFourCharTag(StringDecoder2.GetString(1580594200)))
			{
				entry.SetData(data);
				return;
			}
		}
		// Reached whenever the early return is skipped, including every call with compressEntries
		// false. The compressed copy is kept only if it is strictly shorter, so a 150-byte table
		// that compresses to 150 bytes stays raw.
		byte[] compressed = DataCodec.Compress(data);
		entry.SetData(compressed.Length >= length ? data : compressed);
	}
	/// <summary>
	/// Holds one table's directory values: data is the stored bytes, and dataSize is the length
	/// before compression.
	/// </summary>
	private sealed class ChunkEntry
	{
		public void SetNameHash(int value)
		{
			nameHash = value;
		}
		public void SetDataSize(int value)
		{
			dataSize = value;
		}
		public void SetFlags(long value)
		{
			flags = value;
		}
		public void SetData(byte[] value)
		{
			data = value;
		}
		public int GetDataLength()
		{
			return data.Length;
		}
		public long GetDataSizeValue()
		{
			return dataSize;
		}
		/// <summary>
		/// Writes five 32-bit fields: tag hash, data offset, stored length, original length and
		/// flags; the 20 it returns must match GetDirectorySize.
		/// </summary>
		public int WriteEntryHeader(ByteBuffer2 buffer, int dataOffset, int position)
		{
			int num = position;
			num += buffer.WriteUInt32BigEndian(num, (long)nameHash);
			num += buffer.WriteUInt32BigEndian(num, (long)dataOffset);
			num += buffer.WriteUInt32BigEndian(num, (long)data.Length);
			num += buffer.WriteUInt32BigEndian(num, (long)dataSize);
			num += buffer.WriteUInt32BigEndian(num, (long)flags);
			return 20;
		}
		public int WriteEntryBody(ByteBuffer2 buffer, int position)
		{
			if ((((data.Length) == 0)))
			{
				return 0;
			}
			buffer.WriteBytes(position, data, 0, data.Length);
			return GetDataLength();
		}
		private long nameHash;
		private long dataSize;
		private long flags;
		private byte[] data;
	}
}
