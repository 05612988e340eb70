/*
 * Shared helpers for reading a table directory from a big-endian stream. ReadTableHeader fills a
 * fixed 40-byte header, ReadRecord reads one 20-byte entry of tag, offset, compressed length,
 * length and checksum, and ValidateRecords checks entries against the header. ReadTable seeks to a
 * recorded offset without checking it, so it relies on entries that passed validation; tables
 * whose two lengths match are read raw, the rest are decompressed through DataCodec.
 */
using System.Drawing.Imaging;
using System.Text;

internal abstract class StreamTableParser
{
	protected TableRecord ReadRecord(BigEndianReader inStream)
	{
		TableRecord tableData = new TableRecord();
		tableData.SetTag(inStream.ReadAscii(4));
		tableData.SetOffset(inStream.ReadUInt32());
		tableData.SetCompressedLength(inStream.ReadUInt32());
		tableData.SetLength(inStream.ReadUInt32());
		tableData.SetChecksum(inStream.ReadUInt32());
		return tableData;
	}

	protected void ValidateRecords(TableRecord[] tableInfos, ImageHeader3 dsigTable)
	{
		// The header's DataSize is the record count and CodeSize the total size every table must
		// fit inside.
		for (int i = 0; i < dsigTable.GetDataSize(); i++)
		{
			if (tableInfos[i].GetCompressedLength() > tableInfos[i].GetLength())
				throw new DataFormatException(string.Format(StringDecoder2.GetString(1580490785), tableInfos[i].GetTag()));

			// Summed as ulong so an offset near uint.MaxValue cannot wrap around and pass the
			// bound.
			ulong length = (ulong)tableInfos[i].GetOffset() + tableInfos[i].GetCompressedLength();
			if (length > dsigTable.GetCodeSize())
				throw new DataFormatException(string.Format(StringDecoder2.GetString(1580490917), tableInfos[i].GetTag()));

			// Each pair is compared once, so n records cost n(n-1)/2 overlap checks.
			for (int j = i + 1; j < dsigTable.GetDataSize(); j++)
			{
				uint startOffsetA = tableInfos[i].GetOffset();
				// End offsets are inclusive: a table at 100 with compressed length 20 ends at 119,
				// so one starting at 120 passes and one at 119 overlaps.
				uint endOffsetA = tableInfos[i].GetOffset() + tableInfos[i].GetCompressedLength() - 1;
				uint startOffsetB = tableInfos[j].GetOffset();
				uint endOffsetB = tableInfos[j].GetOffset() + tableInfos[j].GetCompressedLength() - 1;
				if (RangesOverlap(startOffsetA, endOffsetA, startOffsetB, endOffsetB))
					throw new DataFormatException(string.Format(StringDecoder2.GetString(1580491542), tableInfos[i].GetTag(), tableInfos[j].GetTag()));
			}
		}
	}

	protected FontWriter2.TableEntry ReadTable(BigEndianReader inStream, TableRecord tableInfo)
	{
		FontWriter2.TableEntry table = new FontWriter2.TableEntry();
		table.Tag = tableInfo.GetTag();
		table.Checksum = tableInfo.GetChecksum();
		inStream.Seek(tableInfo.GetOffset());
		if (tableInfo.GetCompressedLength() == tableInfo.GetLength())
		{
			table.Data = inStream.ReadBytes((int)tableInfo.GetLength());
		}
		else
		{
			byte[] data = inStream.ReadBytes((int)tableInfo.GetCompressedLength());
			table.Data = Decompress(data);
		}
		// Length comes from the bytes actually produced, not from the record, and the checksum is
		// copied without being recomputed.
		table.Length = (uint)table.Data.Length;
		return table;
	}

	protected void ReadTableHeader(BigEndianReader inStream, ImageHeader3 dest)
	{
		// Field widths and order fix the layout: 4+4+2+2+4+2+2+4+4+4+4+4 bytes, 40 in all.
		dest.SetEntryPoint(inStream.ReadUInt32());
		dest.SetCodeSize(inStream.ReadUInt32());
		dest.SetDataSize(inStream.ReadUInt16());
		dest.SetSubsystem(inStream.ReadUInt16());
		dest.SetFlags(inStream.ReadUInt32());
		dest.SetAlignment(inStream.ReadUInt16());
		dest.SetMinimumSize(inStream.ReadUInt16());
		dest.SetMaximumSize(inStream.ReadUInt32());
		dest.SetChecksum(inStream.ReadUInt32());
		dest.SetReserved(inStream.ReadUInt32());
		dest.SetCount(inStream.ReadUInt32());
		dest.SetVersion(inStream.ReadUInt32());
	}

	protected bool RangesOverlap(uint startOffsetA, uint endOffsetA, uint startOffsetB, uint endOffsetB)
	{
		// Closed intervals overlap when each starts no later than the other ends.
		return startOffsetA <= endOffsetB && endOffsetA >= startOffsetB;
	}

	protected byte[] Decompress(byte[] data)
	{
		return DataCodec.Decompress(data);
	}

	protected sealed class TableRecord
	{
		private string tag;

		private uint offset;

		private uint compressedLength;

		private uint length;

		private uint checksum;

		public string GetTag()
		{
			return tag;
		}

		public void SetTag(string value)
		{
			tag = value;
		}

		public uint GetOffset()
		{
			return offset;
		}

		public void SetOffset(uint value)
		{
			offset = value;
		}

		public uint GetCompressedLength()
		{
			return compressedLength;
		}

		public void SetCompressedLength(uint value)
		{
			compressedLength = value;
		}

		public uint GetLength()
		{
			return length;
		}

		public void SetLength(uint value)
		{
			length = value;
		}

		public uint GetChecksum()
		{
			return checksum;
		}

		public void SetChecksum(uint value)
		{
			checksum = value;
		}
	}
}
