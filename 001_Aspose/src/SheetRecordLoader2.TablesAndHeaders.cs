/*
 * Parses binary worksheet records into the current sheet's model: protected edit ranges, table
 * definitions and their property records, autofilter-style table entries, differential cell-format
 * blocks and header/footer text. Record bytes sit in the shared RecordData/RecordLength buffer
 * filled by ReadRecordData. Continuation records are either merged up front by ReadContinuedData
 * or stitched in mid-parse by ReadProtectedRanges2. Each parser walks a running offset through
 * fixed-position fields and length-prefixed strings read by ReadBiffString, so fields must be
 * consumed in stored order. Readers that peek at the next record id seek back two bytes when it is
 * not theirs, so the caller's loop sees it again.
 */
using System;
using System.Collections;
using System.Text;

using System.Data;
using Aspose.Cells;


using Aspose.Cells.Tables;



internal partial class SheetRecordLoader2 : BaseRecordReader
{
	/// <summary>
	/// Reads a protected-range record: a count of cell areas at byte 19, then 8-byte areas (rows,
	/// then columns, as 16-bit values), a flag byte, a 16-bit value, the range name and an optional
	/// security descriptor. When an area crosses the end of the record, the next record is pulled
	/// in mid-loop and the offset is shifted to keep fields aligned. The range is added to
	/// AllowEditRanges only at the very end, so every early return leaves it unadded.
	/// </summary>
	private void ReadProtectedRanges2(BinaryStreamReader reader)
	{
		int offset = 19;
		ProtectedRange protectedRange = new ProtectedRange(CurrentSheet.AllowEditRanges);
		offset = 19;
		int count = BitConverter.ToUInt16(RecordData, offset);
		// The count takes 2 bytes and 6 more are skipped, so the first area begins at byte 27.
		offset += 8;
		for (int j = 0; j < count; j++)
		{
			CellArea area = default(CellArea);
			area.StartRow = BitConverter.ToUInt16(RecordData, offset);
			area.EndRow = BitConverter.ToUInt16(RecordData, offset + 2);
			int carry;
			// The column half of this area (offset+4 to offset+7) does not fit in this record, so
			// the next record must supply it. If exactly one byte remains (offset+5 ==
			// RecordLength), that byte is the low byte of StartColumn and is carried over;
			// otherwise nothing is carried.
			if (offset + 5 >= RecordLength)
			{
				int lastByte;
				if (offset + 5 != RecordLength)
				{
					lastByte = -1;
				}
				else
				{
					lastByte = RecordData[RecordLength - 1];
				}
				carry = lastByte;
				// Only a record with id 2066 is accepted as the continuation. Any other id is
				// unread by seeking back 2 bytes, and parsing stops.
				CurrentRecordId = reader.ReadUInt16(ReadBuffer);
				if (CurrentRecordId != 2066)
				{
					reader.SeekRelative(-2);
					return;
				}
				ReadRecordData(reader, 0);
				offset = 0;
				// Continuation data begins at index 4. With a carried byte, the byte is written to
				// index 3 and offset becomes -1, so StartColumn is read from 3-4, EndColumn from
				// 5-6 and the next area from 7. Without one, offset 0 puts the columns at 4-7 and
				// the next area at 8.
				if (carry != -1)
				{
					RecordData[3] = (byte)carry;
					offset = -1;
				}
			}
			area.StartColumn = BitConverter.ToUInt16(RecordData, offset + 4);
			area.EndColumn = BitConverter.ToUInt16(RecordData, offset + 6);
			protectedRange.cgvl(area);
			offset += 8;
		}
		// After the areas, bit 0 of this byte says whether a security descriptor follows the name.
		bool hasSecurityDescriptor = (RecordData[offset] & 1) != 0;
		offset += 4;
		// With fewer than 4 bytes left for the next field, the record ends here and the range is
		// not added.
		if (offset + 4 > RecordLength)
		{
			return;
		}
		protectedRange.cgvl(BitConverter.ToUInt16(RecordData, offset));
		offset += 4;
		protectedRange.Name = ReadBiffString(RecordData, ref offset);
		if (hasSecurityDescriptor)
		{
			int descriptorSize = BitConverter.ToInt32(RecordData, offset);
			// The 32-bit size must be non-negative and fit in the bytes left after its own 4-byte
			// prefix. The copy keeps that prefix, so cgvk holds size+4 bytes. A size that does not
			// fit leaves cgvk unset, but the range is still added.
			if (descriptorSize >= 0 && descriptorSize <= RecordLength - offset - 4)
			{
				protectedRange.cgvk = new byte[descriptorSize + 4];
				Array.Copy(RecordData, offset, protectedRange.cgvk, 0, descriptorSize + 4);
			}
		}
		CurrentSheet.AllowEditRanges.cgvp(protectedRange);
	}

	/// <summary>
	/// Applies a table-property record to an existing table, found by the 32-bit id at byte 14. The
	/// 16-bit value at byte 12 picks the payload: 0 for format blocks, 1 for style toggles and the
	/// style name, 2 for two strings. Records are read and ignored when cjaa() is false or the id
	/// matches no table.
	/// </summary>
	private void ReadTableProperties(BinaryStreamReader reader)
	{
		if ((LoadFilter & LoadDataFilterOptions.Table) == 0)
		{
			SkipRecord(reader);
			return;
		}
		ReadRecordData(reader, 18);
		int kind = BitConverter.ToInt16(RecordData, 12);
		int tableId = BitConverter.ToInt32(RecordData, 14);
		if (!CurrentSheet.cjaa())
		{
			return;
		}
		ListObject table = CurrentSheet.ciya.ciga(tableId);
		if (table == null)
		{
			return;
		}
		int offset = 18;
		if (kind == 0)
		{
			// Kind 0 layout: six 32-bit sizes at 18, 26, 34, 42, 46 and 50 (the words at 22, 30
			// and 38 are read and dropped), then the format segments from byte 54 in the same
			// order.
			int dxfSize1 = BitConverter.ToInt32(RecordData, 18);
			BitConverter.ToInt32(RecordData, 22);
			int dxfSize2 = BitConverter.ToInt32(RecordData, 26);
			BitConverter.ToInt32(RecordData, 30);
			int dxfSize3 = BitConverter.ToInt32(RecordData, 34);
			BitConverter.ToInt32(RecordData, 38);
			int dxfSize4 = BitConverter.ToInt32(RecordData, 42);
			int dxfSize5 = BitConverter.ToInt32(RecordData, 46);
			int dxfSize6 = BitConverter.ToInt32(RecordData, 50);
			offset = 54;
			// A zero size means that segment is absent and takes no bytes. Each present segment
			// returns the offset just past it, so the segments must be parsed in this order for
			// later offsets to be right.
			if (dxfSize1 != 0)
			{
				Style style = new Style(Worksheets);
				style.chyq((byte)0);
				offset = ReadFormatSegment(offset, style, dxfSize1);
				table.cidr(style);
			}
			if (dxfSize2 != 0)
			{
				Style style2 = new Style(Worksheets);
				style2.chyq((byte)0);
				offset = ReadFormatSegment(offset, style2, dxfSize2);
				table.cids(style2);
			}
			if (dxfSize3 != 0)
			{
				Style style3 = new Style(Worksheets);
				style3.chyq((byte)0);
				offset = ReadFormatSegment(offset, style3, dxfSize3);
				table.ciel(style3);
			}
			if (dxfSize4 != 0)
			{
				Style style4 = new Style(Worksheets);
				style4.chyq((byte)0);
				offset = ReadFormatSegment(offset, style4, dxfSize4);
				table.cieb(style4);
			}
			if (dxfSize5 != 0)
			{
				Style style5 = new Style(Worksheets);
				style5.chyq((byte)0);
				offset = ReadFormatSegment(offset, style5, dxfSize5);
				table.ciei(style5);
			}
			if (dxfSize6 != 0)
			{
				Style style6 = new Style(Worksheets);
				style6.chyq((byte)0);
				offset = ReadFormatSegment(offset, style6, dxfSize6);
				table.ciem(style6);
			}
		}
		else
		{
			if (kind == 1)
			{
				// Bits 0-3 of byte 18 are the four show-style toggles; for example, 0x05 turns on
				// first column and row stripes only.
				byte b = RecordData[18];
				table.ShowTableStyleFirstColumn = (b & 1) != 0;
				table.ShowTableStyleLastColumn = (b & 2) != 0;
				table.ShowTableStyleRowStripes = (b & 4) != 0;
				table.ShowTableStyleColumnStripes = (b & 8) != 0;
				// One more byte follows the toggle byte, so the style name string starts at byte
				// 20.
				offset += 2;
				string text = ReadBiffString(RecordData, ref offset);
				// A null or empty name sets the style type to None instead of setting a name.
				if (string.IsNullOrEmpty(text))
				{
					table.TableStyleType = TableStyleType.None;
					return;
				}
				table.TableStyleName = text;
				return;
			}
			if (kind == 2)
			{
				table.cieb(ReadBiffString(RecordData, ref offset));
				// A further string needs its 3-byte header (2-byte length plus width byte), so
				// with fewer than 3 bytes left there is no comment.
				if (offset + 2 >= RecordLength)
				{
					return;
				}
				table.Comment = ReadBiffString(RecordData, ref offset);
			}
		}
	}

	/// <summary>
	/// Parses a table record whose ciee() is true into a RangeReference registered on the sheet,
	/// not into a ListObject. It walks the same layout as ReadTable from the data-source block at
	/// offset, so each column's strings, formats and filters are stepped over in order. Most values
	/// are read only to advance the offset; the area, the position value and each column's index,
	/// label and optional entry are kept.
	/// </summary>
	private void ReadAutoFilter(CellArea area, int offset, ListObject table)
	{
		RangeReference rangeRef = new RangeReference(CurrentSheet);
		CurrentSheet.cjac().casz(rangeRef);
		rangeRef.Area = area;
		rangeRef.Position(BitConverter.ToInt32(RecordData, offset + 4));
		// A value of 1 in the byte at offset+8 turns off the trailing per-column block read at the
		// end of each column.
		bool showHeaders = RecordData[offset + 8] == 1;
		_ = RecordData[offset + 12];
		BitConverter.ToInt32(RecordData, offset + 28);
		BitConverter.ToInt32(RecordData, offset + 32);
		BitConverter.ToInt32(RecordData, offset + 36);
		BitConverter.ToInt32(RecordData, offset + 40);
		BitConverter.ToInt32(RecordData, offset + 44);
		byte[] guid = new byte[16];
		Array.Copy(RecordData, offset + 48, guid, 0, 16);
		// The fixed block is 64 bytes and ends with 16 bytes copied from offset+48. After it come
		// a string, the 16-bit column count and up to two strings gated by cief() and cieg().
		offset += 64;
		ReadBiffString(RecordData, ref offset);
		int columnCount = BitConverter.ToUInt16(RecordData, offset);
		offset += 2;
		if (table.cief())
		{
			ReadBiffString(RecordData, ref offset);
		}
		if (table.cieg())
		{
			ReadBiffString(RecordData, ref offset);
		}
		for (int i = 0; i < columnCount; i++)
		{
			// Each column gets a fresh ValueSlot whose index is the column's first 32-bit field. A
			// column's fixed part is 36 bytes.
			rangeRef.Criteria(new ValueSlot());
			rangeRef.Criteria().SetIndex(BitConverter.ToInt32(RecordData, offset));
			int columnType = BitConverter.ToInt32(RecordData, offset + 4);
			int kindValue = BitConverter.ToInt32(RecordData, offset + 8);
			_ = RecordData[offset + 12];
			int headerDxfSize = BitConverter.ToInt32(RecordData, offset + 16);
			BitConverter.ToInt32(RecordData, offset + 20);
			uint columnFlags = BitConverter.ToUInt32(RecordData, offset + 24);
			int dataDxfSize = BitConverter.ToInt32(RecordData, offset + 28);
			BitConverter.ToInt32(RecordData, offset + 32);
			offset += 36;
			string text = ReadBiffString(RecordData, ref offset);
			rangeRef.Criteria().SetLabel(text);
			// Both strings go to SetLabel, so when the second one is present it is the one applied
			// last.
			if (!table.ciee())
			{
				string text2 = ReadBiffString(RecordData, ref offset);
				rangeRef.Criteria().SetLabel(text2);
			}
			// Header and data formats are parsed into throwaway Style objects only to move the
			// offset past them.
			if (headerDxfSize > 0)
			{
				Style style = new Style(Worksheets);
				offset = ReadFormatSegment(offset, style, headerDxfSize);
			}
			if (dataDxfSize > 0)
			{
				Style style2 = new Style(Worksheets);
				offset = ReadFormatSegment(offset, style2, dataDxfSize);
			}
			// Flag 0x1 marks a 32-bit size, 2 more bytes, then size bytes of filter data, which
			// ReadFilterCriteria applies to table.cieq(). For example, size 10 moves the offset by
			// 16.
			if ((columnFlags & 1u) != 0)
			{
				int filterSize = BitConverter.ToInt32(RecordData, offset);
				if (filterSize != 0)
				{
					ReadFilterCriteria(offset + 6, table.cieq());
				}
				offset += 6 + filterSize;
			}
			// Flag 0x4 marks a 16-bit entry count. When it is non-zero, one entry follows: a byte
			// whose bit 2 sets afax, 3 more bytes, a 32-bit number and a string. The entry's kind
			// comes from the column's third 32-bit field. A zero count consumes only the 2 count
			// bytes.
			if ((columnFlags & 4u) != 0)
			{
				ushort entryCount = BitConverter.ToUInt16(RecordData, offset);
				offset += 2;
				if (entryCount > 0)
				{
					NameEntry2 entry = new NameEntry2();
					entry.SetKind(DataValueConverter.aaxs(kindValue));
					entry.afax = (RecordData[offset] & 4) != 0;
					offset += 4;
					entry.SetNumber(BitConverter.ToInt32(RecordData, offset));
					offset += 4;
					entry.SetText(StringCodec.acgy(RecordData, ref offset));
					rangeRef.Criteria().SetOwner(entry);
				}
			}
			// Flags 0x8 and 0x80 each mark a formula stored as a 16-bit length plus that many
			// bytes, which are skipped here.
			if ((columnFlags & 8u) != 0)
			{
				int formulaSize = BitConverter.ToUInt16(RecordData, offset);
				offset += formulaSize + 2;
			}
			if ((columnFlags & 0x80u) != 0)
			{
				int formula2Size = BitConverter.ToUInt16(RecordData, offset);
				offset += formula2Size + 2;
			}
			if ((columnFlags & 0x400u) != 0)
			{
				ReadBiffString(RecordData, ref offset);
			}
			// This tests byte 12 of the record, not a column field, so the result is the same for
			// every column. A value of 1 adds a 16-byte block whose last word holds extension
			// flags.
			if (RecordData[12] == 1)
			{
				BitConverter.ToInt32(RecordData, offset);
				offset += 4;
				BitConverter.ToInt32(RecordData, offset);
				offset += 4;
				BitConverter.ToUInt32(RecordData, offset);
				offset += 4;
				uint extFlags = BitConverter.ToUInt32(RecordData, offset);
				offset += 4;
				// Extension flag 0x10 adds a value sized by the column's second 32-bit field:
				// types 1, 8 and 11 hold a string, types 2, 4 and 6 take 8 bytes, type 3 takes 4,
				// and any other type takes none.
				if ((extFlags & 0x10u) != 0)
				{
					switch (columnType)
					{
					case 1:
					case 8:
					case 11:
					{
						// The 16-bit length is stepped over, and the byte two places further on is
						// the width flag. Then 3 bytes plus the characters are skipped, so an
						// ASCII length of 4 advances 2+3+4 = 9 bytes and a wide one 2+3+8 = 13.
						int strLength = BitConverter.ToUInt16(RecordData, offset);
						offset += 2;
						offset += ((RecordData[offset + 2] == 0) ? (strLength + 3) : (strLength * 2 + 3));
						break;
					}
					case 2:
					case 6:
						offset += 8;
						break;
					case 3:
						offset += 4;
						break;
					case 4:
						offset += 8;
						break;
					}
				}
				// Flag 0x40 adds a 16-bit size and that many bytes. The block always ends with 4
				// more bytes.
				if ((extFlags & 0x40u) != 0)
				{
					int extSize = BitConverter.ToUInt16(RecordData, offset);
					offset += 2 + extSize;
				}
				offset += 4;
			}
			// A value of 3 in record byte 12 adds a 4-byte field to every column.
			if (RecordData[12] == 3)
			{
				offset += 4;
			}
			// When the byte at offset+8 was not 1 and ciee() is false, each column ends with a
			// 32-bit size, a format of that size and, under column flag 0x200, a string.
			if (!showHeaders && !table.ciee())
			{
				int totalDxfSize = BitConverter.ToInt32(RecordData, offset);
				offset += 4;
				if (totalDxfSize != 0)
				{
					Style style3 = new Style(Worksheets);
					offset = ReadFormatSegment(offset, style3, totalDxfSize);
				}
				if ((columnFlags & 0x200u) != 0)
				{
					StringCodec.acgy(RecordData, offset);
				}
			}
		}
	}

	/// <summary>
	/// Parses one table record, merged with its continuations, into a new ListObject on the current
	/// sheet. It reads the cell areas, the data-source type, table-wide values, the name and
	/// optional strings, then one ListColumn per column with its formats, filter, entry, formulas
	/// and trailing fields. When ciee() is true, the table is removed again and the bytes are
	/// handed to ReadAutoFilter.
	/// </summary>
	private void ReadTable(BinaryStreamReader reader)
	{
		if ((LoadFilter & LoadDataFilterOptions.Table) == 0)
		{
			SkipRecord(reader);
			return;
		}
		// The merged array is stored back into RecordData, so every field below is read from the
		// whole table and not just from one record.
		RecordData = ReadContinuedData(reader);
		if (RecordData == null)
		{
			return;
		}
		int offset = 19;
		ListObject table = new ListObject(CurrentSheet.cjab());
		table.TableStyleType = TableStyleType.None;
		// The table joins ciya before any check, so the early return after the area check leaves a
		// table with only default values in the collection.
		CurrentSheet.ciya.cigc(table);
		bool keepRaw = false;
		// Unless byte 12 is 5, the whole record is kept in cibz and keepRaw ends parsing right
		// after the data-source fields.
		if (RecordData[12] != 5)
		{
			table.cibz = RecordData;
			keepRaw = true;
		}
		// The area count is at byte 19 and a dropped 32-bit value at 21; 8-byte areas start at
		// byte 27. For example, 2 areas put the data-source block at offset 43.
		int areaCount = BitConverter.ToUInt16(RecordData, 19);
		BitConverter.ToInt32(RecordData, 21);
		offset = 27;
		// All areas must end within bwxq() bytes, or parsing stops.
		if (offset + 8 * areaCount > bwxq())
		{
			return;
		}
		ArrayList areas = new ArrayList();
		for (int i = 0; i < areaCount; i++)
		{
			CellArea ca = default(CellArea);
			ca.StartRow = BitConverter.ToUInt16(RecordData, offset);
			ca.EndRow = BitConverter.ToUInt16(RecordData, offset + 2);
			ca.StartColumn = BitConverter.ToUInt16(RecordData, offset + 4);
			ca.EndColumn = BitConverter.ToUInt16(RecordData, offset + 6);
			offset += 8;
			areas.Add(ca);
		}
		// The value at offset+28 goes to cieb before ciee() is tested; the full path stores the
		// same value again further on.
		table.cieb(BitConverter.ToInt32(RecordData, offset + 28));
		CellArea area = (CellArea)areas[0];
		if (table.ciee())
		{
			// The table appended above is the last item, so RemoveAt(Count - 1) removes exactly
			// that table before the autofilter path runs.
			CurrentSheet.ciya.RemoveAt(CurrentSheet.ciya.Count - 1);
			ReadAutoFilter(area, offset, table);
			return;
		}
		// The table's bounds come from the first area only; any further areas are read but not
		// applied.
		table.cidk(area.StartRow);
		table.cidr(area.EndRow);
		table.cidn(area.StartColumn);
		table.cids(area.EndColumn);
		// The first byte of the block picks the data source: 1 is SharePoint, which also keeps the
		// raw bytes and ends parsing after the next field; 2 is XML; 3 is QueryTable; any other
		// value is Worksheet.
		byte sourceType = RecordData[offset];
		switch (sourceType)
		{
		case 1:
			table.cibw = TableDataSourceType.SharePoint;
			table.cibz = RecordData;
			keepRaw = true;
			break;
		case 2:
			table.cibw = TableDataSourceType.XML;
			break;
		case 3:
			table.cibw = TableDataSourceType.QueryTable;
			break;
		default:
			table.cibw = TableDataSourceType.Worksheet;
			break;
		}
		table.ciff(BitConverter.ToInt32(RecordData, offset + 4));
		if (keepRaw)
		{
			return;
		}
		// A value of 1 at offset+8 turns showHeaders on; otherwise cidl(0) is applied. When it is
		// on, cidl(1) is applied only if cien() is still 0.
		bool showHeaders = RecordData[offset + 8] == 1;
		if (!showHeaders)
		{
			table.cidl(0);
		}
		else if (table.cien() == 0)
		{
			table.cidl(1);
		}
		table.cick = RecordData[offset + 12];
		table.cieb(BitConverter.ToInt32(RecordData, offset + 28));
		// When bit 1 of cids() is set, cieq() receives cbgx(cifg(), false).
		if ((table.cids() & 2) != 0)
		{
			table.cieq().cbgx(table.cifg(), false);
		}
		table.ciei(BitConverter.ToInt32(RecordData, offset + 32));
		table.ciel(BitConverter.ToInt32(RecordData, offset + 36));
		table.ciem(BitConverter.ToInt32(RecordData, offset + 40));
		table.cido(BitConverter.ToInt32(RecordData, offset + 44));
		// A new 16-byte array is installed, and the 16 bytes at offset+48 are copied into whatever
		// array cieo() returns.
		table.cidk(new byte[16]);
		Array.Copy(RecordData, offset + 48, table.cieo(), 0, 16);
		// The 64-byte fixed block ends here. The table name, the 16-bit column count and the
		// strings gated by cief() and cieg() follow.
		offset += 64;
		table.ciei(ReadBiffString(RecordData, ref offset));
		int columnCount = BitConverter.ToUInt16(RecordData, offset);
		offset += 2;
		if (table.cief())
		{
			table.cidr(ReadBiffString(RecordData, ref offset));
		}
		if (table.cieg())
		{
			table.cids(ReadBiffString(RecordData, ref offset));
		}
		for (int j = 0; j < columnCount; j++)
		{
			// Column fixed part: +0 goes to ciay and +4 to ciax, which also sizes the extension
			// value below. +8 is the entry kind, +12 a totals-calculation byte, +16 the header
			// format size, +24 the flags (kept in ciaz) and +28 the data format size. The words at
			// +20 and +32 are read and dropped. Each column is appended before its fields are
			// read.
			ListColumn listColumn = new ListColumn(table.ListColumns);
			table.ListColumns.cibu(listColumn);
			listColumn.ciay = BitConverter.ToInt32(RecordData, offset);
			listColumn.ciax = BitConverter.ToInt32(RecordData, offset + 4);
			int kindValue = BitConverter.ToInt32(RecordData, offset + 8);
			listColumn.cibb((TotalsCalculation)(int)RecordData[offset + 12]);
			int headerDxfSize = BitConverter.ToInt32(RecordData, offset + 16);
			BitConverter.ToInt32(RecordData, offset + 20);
			uint columnFlags = (listColumn.ciaz = BitConverter.ToUInt32(RecordData, offset + 24));
			int dataDxfSize = BitConverter.ToInt32(RecordData, offset + 28);
			BitConverter.ToInt32(RecordData, offset + 32);
			offset += 36;
			// The first string goes to both cibb and cibk. The second, present only when ciee() is
			// false, is also passed to cibb.
			string text = ReadBiffString(RecordData, ref offset);
			listColumn.cibb(text);
			listColumn.cibk(text);
			if (!table.ciee())
			{
				string text2 = ReadBiffString(RecordData, ref offset);
				listColumn.cibb(text2);
			}
			// A size of 0 or less means no format follows. Otherwise the style parsed from that
			// many bytes is stored on the column: the header format via cibi, the data format via
			// cibc.
			if (headerDxfSize > 0)
			{
				Style style = new Style(Worksheets);
				offset = ReadFormatSegment(offset, style, headerDxfSize);
				listColumn.cibi(style);
			}
			if (dataDxfSize > 0)
			{
				Style style2 = new Style(Worksheets);
				offset = ReadFormatSegment(offset, style2, dataDxfSize);
				listColumn.cibc(style2);
			}
			// The filter and entry blocks use the same layout as in ReadAutoFilter, but here the
			// results are kept on the column.
			if ((columnFlags & 1u) != 0)
			{
				int filterSize = BitConverter.ToInt32(RecordData, offset);
				if (filterSize != 0)
				{
					ReadFilterCriteria(offset + 6, table.cieq());
				}
				offset += 6 + filterSize;
			}
			if ((columnFlags & 4u) != 0)
			{
				ushort entryCount = BitConverter.ToUInt16(RecordData, offset);
				offset += 2;
				if (entryCount > 0)
				{
					NameEntry2 entry = new NameEntry2();
					entry.SetKind(DataValueConverter.aaxs(kindValue));
					entry.afax = (RecordData[offset] & 4) != 0;
					offset += 4;
					entry.SetNumber(BitConverter.ToInt32(RecordData, offset));
					offset += 4;
					entry.SetText(StringCodec.acgy(RecordData, ref offset));
					listColumn.cibb(entry);
				}
			}
			// The formula is copied together with its 16-bit length prefix, so ciam holds
			// formulaSize+2 bytes. For example, length 5 gives a 7-byte array and advances the
			// offset by 7.
			if ((columnFlags & 8u) != 0)
			{
				int formulaSize = BitConverter.ToUInt16(RecordData, offset);
				listColumn.ciam = new byte[formulaSize + 2];
				Array.Copy(RecordData, offset, listColumn.ciam, 0, formulaSize + 2);
				offset += formulaSize + 2;
			}
			if ((columnFlags & 0x80u) != 0)
			{
				int formula2Size = BitConverter.ToUInt16(RecordData, offset);
				listColumn.cian = new byte[formula2Size + 2];
				Array.Copy(RecordData, offset, listColumn.cian, 0, formula2Size + 2);
				// For the second formula, column flag 0x100 is stored in ciaj.
				listColumn.ciaj = (columnFlags & 0x100) != 0;
				offset += formula2Size + 2;
			}
			if ((columnFlags & 0x400u) != 0)
			{
				listColumn.ciar = ReadBiffString(RecordData, ref offset);
			}
			// Record byte 12 gates the same extension block as in ReadAutoFilter, skipped the same
			// way, with ciax choosing the value size.
			if (RecordData[12] == 1)
			{
				BitConverter.ToInt32(RecordData, offset);
				offset += 4;
				BitConverter.ToInt32(RecordData, offset);
				offset += 4;
				BitConverter.ToUInt32(RecordData, offset);
				offset += 4;
				uint extFlags = BitConverter.ToUInt32(RecordData, offset);
				offset += 4;
				if ((extFlags & 0x10u) != 0)
				{
					switch (listColumn.ciax)
					{
					case 1:
					case 8:
					case 11:
					{
						int strLength = BitConverter.ToUInt16(RecordData, offset);
						offset += 2;
						offset += ((RecordData[offset + 2] == 0) ? (strLength + 3) : (strLength * 2 + 3));
						break;
					}
					case 2:
					case 6:
						offset += 8;
						break;
					case 3:
						offset += 4;
						break;
					case 4:
						offset += 8;
						break;
					}
				}
				if ((extFlags & 0x40u) != 0)
				{
					int extSize = BitConverter.ToUInt16(RecordData, offset);
					offset += 2 + extSize;
				}
				offset += 4;
			}
			// Query-table sources carry one more 32-bit value per column, stored through cibb.
			if (table.cibw == TableDataSourceType.QueryTable)
			{
				listColumn.cibb(BitConverter.ToInt32(RecordData, offset));
				offset += 4;
			}
			// The trailing total format, when its size is non-zero, is stored via cibd. The string
			// under flag 0x200 is only stepped over.
			if (!showHeaders && !table.ciee())
			{
				int totalDxfSize = BitConverter.ToInt32(RecordData, offset);
				offset += 4;
				if (totalDxfSize != 0)
				{
					Style style3 = new Style(Worksheets);
					offset = ReadFormatSegment(offset, style3, totalDxfSize);
					listColumn.cibd(style3);
				}
				if ((columnFlags & 0x200u) != 0)
				{
					ReadBiffString(RecordData, ref offset);
				}
			}
		}
	}

	/// <summary>
	/// Reads consecutive table records: each 16-bit id of 2162 or 2168 is handed to ReadTable,
	/// which reads the body and its continuations. The first other id is unread by seeking back 2
	/// bytes, so the caller's loop handles that record. The stream must be positioned at a record
	/// id on entry.
	/// </summary>
	private void ReadTableRecords(BinaryStreamReader reader)
	{
		while (true)
		{
			CurrentRecordId = reader.ReadUInt16(ReadBuffer);
			if (CurrentRecordId != 2162 && CurrentRecordId != 2168)
			{
				break;
			}
			ReadTable(reader);
		}
		reader.SeekRelative(-2);
	}

	/// <summary>
	/// Decodes one differential format block into style and returns the offset just past it. A
	/// 32-bit flag word and a 2-byte header come first. Flag bits 25-30 say which sub-blocks
	/// follow, in fixed order: number format, font (118 bytes), alignment (8), border (8), fill (4)
	/// and protection (2). Inside the blocks, a set low flag bit suppresses its attribute; the
	/// exception is text direction, which needs bit 31 set.
	/// </summary>
	internal static int ReadCellStyle(byte[] data, int offset, Style style, int size)
	{
		WorksheetCollection worksheets = style.chyv();
		int pos = offset;
		uint flags = BitConverter.ToUInt32(data, pos);
		pos += 4;
		int header = BitConverter.ToUInt16(data, pos);
		// Bit 0 of the header's first byte chooses between a built-in number format id and a
		// custom format string.
		bool isUserFormat = (data[pos] & 1) != 0;
		pos += 2;
		// A zero flag word means nothing follows; only the 6 header bytes are consumed.
		if (flags == 0)
		{
			return pos;
		}
		if ((flags & 0x2000000) != 0)
		{
			if (!isUserFormat)
			{
				// For a built-in id, the byte at pos+1 is read and the largest id seen is tracked
				// in Dxfs.cexx. DxfCollection.cexy maps the id to the value stored in
				// style.Number, and 2 bytes are consumed.
				int numberFormat = data[pos + 1];
				if (numberFormat > worksheets.Dxfs.cexx)
				{
					worksheets.Dxfs.cexx = numberFormat;
				}
				numberFormat = DxfCollection.cexy(numberFormat);
				style.Number = numberFormat;
				style.chyq(StyleModifyFlag.NumberFormat);
				pos += 2;
			}
			else
			{
				// A custom format is a 16-bit length followed, when non-zero, by a full string
				// with its own count and width header. A zero length consumes only the 2 bytes.
				ushort formatLength = BitConverter.ToUInt16(data, pos);
				pos += 2;
				if (formatLength > 0)
				{
					style.chyr(ReadBiffString(data, ref pos));
				}
			}
		}
		if ((flags & 0x4000000)!=0)
		{
			// In the font block, a zero 32-bit word at +92, +96 or +100 marks script, underline or
			// weight as present. A clear bit 1 or bit 7 in byte +88 marks italic or strikeout as
			// present. The values themselves lie between +64 and +80.
			bool hasScript = BitConverter.ToInt32(data, pos + 92) == 0;
			bool hasUnderline = BitConverter.ToInt32(data, pos + 96) == 0;
			bool hasWeight = BitConverter.ToInt32(data, pos + 100) == 0;
			bool hasItalic = (data[pos + 88] & 2) == 0;
			bool hasStrikeout = (data[pos + 88] & 0x80) == 0;
			// The 32-bit value at +64 is divided by 20 with integer division, so 240 gives size 12
			// and 230 gives 11. A value of -1 leaves the size unchanged.
			int fontValue = BitConverter.ToInt32(data, pos + 64);
			if (fontValue != -1)
			{
				style.Font.Size = (short)(fontValue / 20);
			}
			if (hasItalic)
			{
				style.Font.IsItalic = (data[pos + 68] & 2) != 0;
			}
			if (hasWeight)
			{
				style.Font.cfeq(BitConverter.ToUInt16(data, pos + 72));
			}
			if (hasStrikeout)
			{
				style.Font.IsStrikeout = (data[pos + 68] & 0x80) != 0;
			}
			if (hasScript)
			{
				// Only 1 (superscript) and 2 (subscript) change the style; any other value leaves
				// both flags as they are.
				switch (BitConverter.ToInt16(data, pos + 74))
				{
				case 1:
					style.Font.IsSuperscript = true;
					break;
				case 2:
					style.Font.IsSubscript = true;
					break;
				}
			}
			if (hasUnderline)
			{
				short underline = BitConverter.ToInt16(data, pos + 76);
				// Values other than 0, 1, 2, 33 and 34 leave the underline unchanged.
				switch (underline)
				{
				case 0:
					style.Font.Underline = FontUnderlineType.None;
					break;
				case 1:
					style.Font.Underline = FontUnderlineType.Single;
					break;
				case 2:
					style.Font.Underline = FontUnderlineType.Double;
					break;
				case 33:
					style.Font.Underline = FontUnderlineType.Accounting;
					break;
				case 34:
					style.Font.Underline = FontUnderlineType.DoubleAccounting;
					break;
				}
			}
			// The color at +80 is an index resolved through cjes().bulo; a value of -1 leaves the
			// color unchanged.
			fontValue = BitConverter.ToInt32(data, pos + 80);
			if (fontValue != -1)
			{
				style.Font.Color = worksheets.cjes().bulo(fontValue);
			}
			pos += 118;
		}
		if ((flags & 0x8000000u) != 0)
		{
			// In alignment byte 0, bits 0-2 give horizontal alignment, bit 3 wrap, bits 4-6
			// vertical alignment and bit 7 justify-distributed. For example, 0x2A gives horizontal
			// 2, vertical 2 and wrap on. Byte 1 is the rotation angle.
			if ((flags & 1u) == 0)
			{
				style.HorizontalAlignment = AlignmentCode.leq(data[pos] & 7, false);
			}
			if ((flags & 2u) == 0)
			{
				style.VerticalAlignment = AlignmentCode.leq((data[pos] & 0x70) >> 4, true);
			}
			if ((flags & 4u) == 0)
			{
				style.IsTextWrapped = (data[pos] & 8) != 0;
			}
			if ((flags & 8u) == 0)
			{
				style.RotationAngle = data[pos + 1];
			}
			if ((flags & 0x10u) == 0)
			{
				style.IsJustifyDistributed = (data[pos] & 0x80) != 0;
			}
			if ((flags & 0x20u) == 0)
			{
				// The 4-bit indent from byte 2 is used only when byte 4 holds 255; any other byte
				// 4 value replaces it, which allows indents above 15.
				int indent = data[pos + 2] & 0xF;
				int extIndent = data[pos + 4];
				if (extIndent != 255)
				{
					style.chyq(extIndent);
				}
				else
				{
					style.chyq(indent);
				}
			}
			if ((flags & 0x40u) == 0)
			{
				style.ShrinkToFit = (data[pos + 2] & 0x10) != 0;
			}
			if ((flags & 0x80u) == 0)
			{
				style.chyz((data[pos + 2] & 0x20) != 0);
			}
			// Text direction comes from bits 6-7 of byte 2, and only when flag bit 31 is set. A
			// value of 3 leaves it unchanged.
			if ((flags & 0x80000000u) != 0)
			{
				switch ((data[pos + 2] & 0xC0) >> 6)
				{
				case 0:
					style.TextDirection = TextDirectionType.Context;
					break;
				case 1:
					style.TextDirection = TextDirectionType.LeftToRight;
					break;
				case 2:
					style.TextDirection = TextDirectionType.RightToLeft;
					break;
				}
			}
			pos += 8;
		}
		if ((flags & 0x10000000u) != 0)
		{
			// Header bit 2 sets Borders.cbig.
			style.Borders.cbig = (header & 4) != 0;
			// The first 16-bit word holds four 4-bit line styles: left, right, top and bottom,
			// from the low nibble up. For example, 0x2101 gives left 1, right 0, top 1 and bottom
			// 2. The next 16 bits hold the left color (bits 0-5), the right color (bits 7-13) and
			// the two diagonal switches (bits 14 and 15).
			ushort lineStyles = BitConverter.ToUInt16(data, pos);
			uint colorBits = BitConverter.ToUInt16(data, pos + 2);
			int iIndex = 0;
			bool hasDiagonalDown = false;
			bool hasDiagonalUp = false;
			if ((flags & 0x400u) == 0)
			{
				style.Borders[BorderType.LeftBorder].LineStyle = (CellBorderType)(lineStyles & 0xF);
				iIndex = (int)colorBits & 0x3F;
				style.Borders[BorderType.LeftBorder].Color = worksheets.cjes().bulo(iIndex);
			}
			if ((flags & 0x800u) == 0)
			{
				style.Borders[BorderType.RightBorder].LineStyle = (CellBorderType)((lineStyles & 0xF0) >> 4);
				iIndex = ((int)colorBits & 0x3F80) >> 7;
				style.Borders[BorderType.RightBorder].Color = worksheets.cjes().bulo(iIndex);
			}
			hasDiagonalDown = (colorBits & 0x4000) != 0;
			hasDiagonalUp = (colorBits & 0x8000) != 0;
			// The following 32-bit word holds the top color (bits 0-5), the bottom color (bits
			// 7-13), the diagonal color (bits 14-20) and the diagonal line style (bits 21-24).
			colorBits = BitConverter.ToUInt32(data, pos + 4);
			if ((flags & 0x1000u) == 0)
			{
				style.Borders[BorderType.TopBorder].LineStyle = (CellBorderType)((lineStyles & 0xF00) >> 8);
				iIndex = (int)colorBits & 0x3F;
				style.Borders[BorderType.TopBorder].Color = worksheets.cjes().bulo(iIndex);
			}
			if ((flags & 0x2000u) == 0)
			{
				style.Borders[BorderType.BottomBorder].LineStyle = (CellBorderType)((lineStyles & 0xF000) >> 12);
				iIndex = ((int)colorBits & 0x3F80) >> 7;
				style.Borders[BorderType.BottomBorder].Color = worksheets.cjes().bulo(iIndex);
			}
			// Both diagonals share that one style and color. Each is applied only when its switch
			// bit is on and its flag bit (0x4000 or 0x8000) is clear.
			if ((flags & 0x4000u) == 0 && hasDiagonalDown)
			{
				style.Borders[BorderType.DiagonalDown].LineStyle = (CellBorderType)(int)((colorBits & 0x1E00000u) >> 21);
				iIndex = ((int)colorBits & 0x1FC000) >> 14;
				style.Borders[BorderType.DiagonalDown].Color = worksheets.cjes().bulo(iIndex);
			}
			if ((flags & 0x8000u)==0 && hasDiagonalUp)
			{
				style.Borders[BorderType.DiagonalUp].LineStyle = (CellBorderType)(int)((colorBits & 0x1E00000u) >> 21);
				iIndex = ((int)colorBits & 0x1FC000) >> 14;
				style.Borders[BorderType.DiagonalUp].Color = worksheets.cjes().bulo(iIndex);
			}
			pos += 8;
		}
		if ((flags & 0x20000000u) != 0)
		{
			// In the fill block, the pattern is byte 1 shifted right by 2, the foreground color is
			// bits 0-6 of byte 2, and the background color is bits 7-13 of the 16-bit word at
			// bytes 2-3. Flags 0x10000, 0x20000 and 0x40000 suppress each of these.
			if ((flags & 0x10000u) == 0)
			{
				style.Pattern = (BackgroundType)(data[pos + 1] >> 2);
			}
			int iIndex = 0;
			if ((flags & 0x20000u) == 0)
			{
				iIndex = data[pos + 2] & 0x7F;
				style.ForegroundColor = worksheets.cjes().bulo(iIndex);
			}
			if ((flags & 0x40000u) == 0)
			{
				iIndex = (BitConverter.ToUInt16(data, pos + 2) & 0x3F80) >> 7;
				style.BackgroundColor = worksheets.cjes().bulo(iIndex);
			}
			pos += 4;
		}
		if ((flags & 0x40000000u) != 0)
		{
			// In the protection block, bit 0 gives locked and bit 1 gives formula-hidden,
			// suppressed by flags 0x100 and 0x200.
			if ((flags & 0x100u) == 0)
			{
				style.IsLocked = (data[pos] & 1) != 0;
			}
			if ((flags & 0x200u) == 0)
			{
				style.IsFormulaHidden = (data[pos] & 2) != 0;
			}
			pos += 2;
		}
		return pos;
	}

	/// <summary>
	/// Reads a string prefixed by a 16-bit character count and a width byte. Width 0 means one byte
	/// per character decoded as ASCII, where bytes above 0x7F become '?'; any other width means two
	/// bytes per character decoded as UTF-16LE. offset moves past the 3-byte header and the
	/// characters, so count 3 advances 6 bytes with width 0 and 9 otherwise.
	/// </summary>
	[BoolFlag(true)]
	private static string ReadBiffString(byte[] data, ref int offset)
	{
		int length = BitConverter.ToUInt16(data, offset);
		string text = null;
		if (data[offset + 2] == 0)
		{
			text = Encoding.ASCII.GetString(data, offset + 3, length);
			offset += 3 + length;
		}
		else
		{
			text = Encoding.Unicode.GetString(data, offset + 3, length * 2);
			offset += 3 + length * 2;
		}
		return text;
	}

	/// <summary>
	/// Reads the current record, then appends the bodies of following records while their id is
	/// 2165 (dropping a 12-byte header) or 2066 (dropping a 4-byte header), in any mix. The first
	/// other id is unread by seeking back 2 bytes. For example, a 100-byte record followed by a
	/// 40-byte 2165 record and a 20-byte 2066 record gives 100+28+16 = 144 bytes.
	/// </summary>
	private byte[] ReadContinuedData(BinaryStreamReader reader)
	{
		ReadRecordData(reader, 0);
		byte[] result = RecordData;
		while (true)
		{
			CurrentRecordId = reader.ReadUInt16(ReadBuffer);
			if (CurrentRecordId == 2165)
			{
				ReadRecordData(reader, 0);
				byte[] merged = new byte[result.Length + RecordLength - 12];
				Array.Copy(result, 0, merged, 0, result.Length);
				Array.Copy(RecordData, 12, merged, result.Length, RecordLength - 12);
				result = merged;
				continue;
			}
			if (CurrentRecordId != 2066)
			{
				break;
			}
			ReadRecordData(reader, 0);
			byte[] continued = new byte[result.Length + RecordLength - 4];
			Array.Copy(result, 0, continued, 0, result.Length);
			Array.Copy(RecordData, 4, continued, result.Length, RecordLength - 4);
			result = continued;
		}
		reader.SeekRelative(-2);
		return result;
	}

	/// <summary>
	/// Reads a header/footer text record. Byte 28 goes to cgeg, four 16-bit lengths at bytes 30-36
	/// announce up to four sections, and the sections follow from byte 38. Records shorter than 38
	/// bytes are ignored.
	/// </summary>
	private void ReadHeaderFooter(PageSetup pageSetup, BinaryStreamReader reader, byte[] buffer)
	{
		ReadRecordData(reader, 12);
		if (RecordLength < 38)
		{
			return;
		}
		int pos = 28;
		pageSetup.cgeg(RecordData[pos]);
		pos += 2;
		int iLen0 = BitConverter.ToUInt16(RecordData, pos);
		int iLen = BitConverter.ToUInt16(RecordData, pos + 2);
		int iLen2 = BitConverter.ToUInt16(RecordData, pos + 4);
		int iLen3 = BitConverter.ToUInt16(RecordData, pos + 6);
		pos += 8;
		string text;
		// A section is read only when its announced length is non-zero and the matching bit of
		// cgeu() is set: bit 0 for the first two sections, bit 1 for the last two. Each section
		// repeats its length as a 16-bit value, then a width byte (0 for ASCII, otherwise UTF-16)
		// and the characters. PageSetup.cgeg splits the text into a new three-element array.
		if ((pageSetup.cgeu() & 1) != 0 && iLen0 != 0)
		{
			iLen0 = BitConverter.ToUInt16(RecordData, pos);
			pos += 2;
			// A section whose length runs past the record ends the whole method, so later sections
			// stay unset.
			if (pos + iLen0 > RecordLength)
			{
				return;
			}
			string pszHex = null;
			if (RecordData[pos] == 0)
			{
				pszHex = Encoding.ASCII.GetString(RecordData, pos + 1, iLen0);
				pos += 1 + iLen0;
			}
			else
			{
				pszHex = Encoding.Unicode.GetString(RecordData, pos + 1, iLen0 * 2);
				pos += 1 + iLen0 * 2;
			}
			pageSetup.cgcr = new string[3];
			PageSetup.cgeg(pszHex, pageSetup.cgcr);
		}
		if ((pageSetup.cgeu() & 1) != 0 && iLen != 0)
		{
			if (pos + 2 > RecordLength)
			{
				return;
			}
			iLen = BitConverter.ToUInt16(RecordData, pos);
			pos += 2;
			if (pos + iLen > RecordLength)
			{
				return;
			}
			string pszHex2 = null;
			if (RecordData[pos] == 0)
			{
				pszHex2 = Encoding.ASCII.GetString(RecordData, pos + 1, iLen);
				pos += 1 + iLen;
			}
			else
			{
				pszHex2 = Encoding.Unicode.GetString(RecordData, pos + 1, iLen * 2);
				pos += 1 + iLen * 2;
			}
			pageSetup.cgcs = new string[3];
			PageSetup.cgeg(pszHex2, pageSetup.cgcs);
		}
		if ((pageSetup.cgeu() & 2) != 0 && iLen2 != 0)
		{
			iLen2 = BitConverter.ToUInt16(RecordData, pos);
			pos += 2;
			if (pos + iLen2 > RecordLength)
			{
				return;
			}
			string pszHex3 = null;
			if (RecordData[pos] == 0)
			{
				pszHex3 = Encoding.ASCII.GetString(RecordData, pos + 1, iLen2);
				pos += 1 + iLen2;
			}
			else
			{
				pszHex3 = Encoding.Unicode.GetString(RecordData, pos + 1, iLen2 * 2);
				pos += 1 + iLen2 * 2;
			}
			pageSetup.cgcu = new string[3];
			PageSetup.cgeg(pszHex3, pageSetup.cgcu);
		}
		// The last section differs: if its text does not fit, cgct is still replaced by a new
		// three-element array, which stays empty.
		if ((pageSetup.cgeu() & 2) == 0 || iLen3 == 0)
		{
			return;
		}
		iLen3 = BitConverter.ToUInt16(RecordData, pos);
		pos += 2;
		text = null;
		if (RecordData[pos] == 0)
		{
			if (iLen3 + pos + 1 <= RecordLength)
			{
				text = Encoding.ASCII.GetString(RecordData, pos + 1, iLen3);
				pos += 1 + iLen3;
			}
		}
		else if (iLen3 * 2 + pos + 1 <= RecordLength)
		{
			text = Encoding.Unicode.GetString(RecordData, pos + 1, iLen3 * 2);
			pos += 1 + iLen3 * 2;
		}
		pageSetup.cgct = new string[3];
		if (text != null)
		{
			PageSetup.cgeg(text, pageSetup.cgct);
		}
	}
}
