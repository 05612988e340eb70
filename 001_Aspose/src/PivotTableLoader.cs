/*
 * Turns a run of binary pivot-table view records from a worksheet stream into a PivotTable that is
 * attached to the sheet. Load reads the fixed view header first, then loops on two-byte record
 * type ids and sends each known id to its reader. It stops at the first id it does not handle and
 * rewinds the stream over that id. The readers share the current record in data, the counts taken
 * from the view header, and the synthetic data field. Several readers also peek at the next record
 * type and rewind when it is not the one they expect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.ExternalConnections;
using Aspose.Cells.Pivot;

internal sealed class PivotTableLoader
{
	[FieldFlag]
	private SheetRecordLoader2 loader;

	/// <summary>
	/// Two-byte scratch buffer used for every record type id read from the stream.
	/// </summary>
	private byte[] recordTypeBuffer;

	[FieldFlag]
	private BinaryStreamReader reader;

	/// <summary>
	/// Type id of the record most recently read; ReadRecordWithHeader uses it to rebuild the
	/// header.
	/// </summary>
	private ushort recordType;

	/// <summary>
	/// Body of the current record, replaced by every ReadRecord or ReadRecordWithHeader call, so
	/// any values still needed must be read before the next record is loaded.
	/// </summary>
	private byte[] data;

	private ushort recordSize;

	private PivotTable pivotTable;

	[FieldFlag]
	private WorksheetCollection worksheets;

	[FieldFlag]
	private Worksheet worksheet;

	/// <summary>
	/// Synthetic field that stands for the data values. It exists only when the view header reports
	/// more than one data field, and stays null otherwise.
	/// </summary>
	private PivotField dataField;

	/// <summary>
	/// Row item, column item and field counts below come from the view header. ReadLineItems and
	/// ReadFieldIndexes depend on them, so ReadView must run first.
	/// </summary>
	private int rowItemCount;

	private int columnItemCount;

	private int rowFieldCount;

	private int columnFieldCount;

	private int pageFieldCount;

	private int dataFieldCount;

	/// <summary>
	/// Built only when a query extension announces at least one string part;
	/// ReadConnectionStringPart appends each part to it.
	/// </summary>
	private StringBuilder connectionString;

	private int connectionType;

	/// <summary>
	/// Count of connection string parts still expected. It starts at -1, which means no query
	/// extension has been seen, and at 0 the assembled string is applied.
	/// </summary>
	private int remainingStringParts = -1;

	/// <summary>
	/// Base field index chosen by an additional-info record of kind 29/56 and used by a later 29/60
	/// record; -1 means none has been chosen.
	/// </summary>
	private int currentFieldIndex = -1;

	internal PivotTableLoader()
	{
		recordTypeBuffer = new byte[2];
	}

	internal void Load(WorksheetCollection worksheetCollection, Worksheet sheet, SheetRecordLoader2 sheetLoader, BinaryStreamReader streamReader)
	{
		// The context must be stored before any reader runs, because every helper reads through
		// these fields.
		worksheet = sheet;
		worksheets = worksheetCollection;
		reader = streamReader;
		loader = sheetLoader;
		// The table is registered with the sheet before it is filled, so a failure partway through
		// leaves a partly built table in the sheet's collection.
		pivotTable = new PivotTable(sheet.cizz());
		pivotTable.cgpx = true;
		pivotTable.cgpd.ResetOptions();
		sheet.cixz.cgsa(pivotTable);
		ReadView();
		// The first field-index record and the first line-items record belong to rows, and later
		// ones belong to columns. These flags record whether that first record has already been
		// seen.
		bool firstFieldIndexes = true;
		bool firstLineItems = true;
		while (true)
		{
			recordType = streamReader.ReadUInt16(recordTypeBuffer);
			switch (recordType)
			{
			// These ids and any id not listed fall through to the break after the switch, which
			// ends the loop.
			case 10:
			case 176:
			case 178:
			case 179:
			case 236:
			case 574:
				break;
			case 177:
				ReadViewField();
				continue;
			case 180:
				ReadFieldIndexes(firstFieldIndexes);
				firstFieldIndexes = false;
				continue;
			case 182:
				ReadPageFields();
				continue;
			case 197:
				ReadDataField();
				continue;
			case 181:
				ReadLineItems(firstLineItems);
				firstLineItems = false;
				continue;
			case 241:
				ReadViewExtension();
				continue;
			case 2050:
				ReadViewTag();
				continue;
			case 2064:
				ReadViewExtension9();
				continue;
			case 2148:
				ReadAdditionalInfo();
				continue;
			case 2051:
				ReadConnectionType();
				continue;
			case 2058:
				ReadQueryExtension();
				continue;
			case 2052:
				ReadConnectionStringPart();
				continue;
			}
			break;
		}
		// Rewinds over the type id that ended the loop, so the caller reads that record itself.
		streamReader.SeekRelative(-2);
	}

	/// <summary>
	/// Gives the formatting object the data that ReadAdditionalInfo gathered in cgqf, so it only
	/// has an effect once Load has run.
	/// </summary>
	internal void ApplyAdditionalInfo()
	{
		pivotTable.cgpd.ayiu(pivotTable.cgqf.lry());
	}

	private void ReadQueryExtension()
	{
		// The whole record, header included, is kept in cgqd alongside the parsed values.
		ReadRecordWithHeader();
		pivotTable.cgqd.Add(data);
		int[] offset = new int[1] { 10 };
		// The Int16 at offset 10 is the number of connection string parts that follow. For
		// example, a value of 2 means two ReadConnectionStringPart calls must arrive before the
		// string is applied.
		remainingStringParts = BitConverter.ToInt16(data, offset[0]);
		connectionString = ((remainingStringParts > 0) ? new StringBuilder() : null);
	}

	private void ReadConnectionType()
	{
		// Keeps the raw record and remembers its connection type for ReadConnectionStringPart.
		// Only types 1 and 5 lead to a connection being updated.
		ReadRecordWithHeader();
		pivotTable.cgqd.Add(data);
		int[] offset = new int[1] { 8 };
		connectionType = BitConverter.ToInt16(data, offset[0]);
	}

	private void ReadConnectionStringPart()
	{
		ReadRecordWithHeader();
		pivotTable.cgqd.Add(data);
		string text = ReadExtString(data);
		// A part that arrives with no announced count is kept as raw bytes only. Because
		// remainingStringParts is still -1, nothing is applied.
		if (connectionString != null)
		{
			connectionString.Append(text);
			remainingStringParts--;
		}
		// Applies the string only after the last announced part, and only when the table's cache
		// has an external source. For example, with a count of 2 the first part leaves 1 and
		// returns, and the second part brings it to 0 and goes on.
		if (remainingStringParts != 0 || connectionString == null || pivotTable.cgpe.cgid.GetSourceType() != PivotTableSourceType.External)
		{
			return;
		}
		int cacheIndex = ((PivotSourceInfo)pivotTable.cgpe.cgid).CacheIndex;
		ExternalConnectionCollection dataConnections = loader.Worksheets.cjet().DataConnections;
		int i = 0;
		// Only the first DBConnection whose cache index matches gets the assembled string, and the
		// source's connection name is used as its command.
		for (int count = dataConnections.Count; i < count; i++)
		{
			ExternalConnection connection = dataConnections[i];
			if (connection.cezz != cacheIndex || !(connection is DBConnection dbConnection) || (connectionType != 1 && connectionType != 5))
			{
				continue;
			}
			dbConnection.ConnectionString = connectionString.ToString();
			dbConnection.Command = ((PivotSourceInfo)pivotTable.cgpe.cgid).ConnectionName;
			break;
		}
	}

	/// <summary>
	/// The Int16 at offset 8 gives the total character count. StringCodec.acgy reads one piece at a
	/// time and moves offset[0] forward, and pieces are joined until the count is used up, so a
	/// string split across pieces comes back whole.
	/// </summary>
	private string ReadExtString(byte[] buffer)
	{
		int[] offset = new int[1] { 8 };
		int remaining = BitConverter.ToInt16(buffer, offset[0]);
		StringBuilder stringBuilder = new StringBuilder();
		while (remaining > 0)
		{
			string text = StringCodec.acgy(buffer, offset);
			remaining -= text.Length;
			stringBuilder.Append(text);
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// A format is built from a sequence of records: the header record, an area record (240), that
	/// many filter records (242), each optionally followed by an item record (245), and then a
	/// style record (244). If any record is not the expected type, the stream is rewound and the
	/// format is dropped; it is added to cgqi only at the end.
	/// </summary>
	private void ReadPivotFormat()
	{
		ReadRecord(4);
		PivotTableFormat pivotTableFormat = new PivotTableFormat(pivotTable.cgqi);
		// The low four bits of the first byte give the axis the format applies to.
		pivotTableFormat.cgsh = (PivotAxisType)(data[0] & 0xF);
		BitConverter.ToUInt16(data, 2);
		recordType = reader.ReadUInt16(recordTypeBuffer);
		if (recordType == 240)
		{
			ReadRecord(8);
			PivotArea pivotArea = pivotTableFormat.PivotArea;
			pivotArea.cggo = data[0];
			pivotArea.cggp = data[1];
			pivotArea.cggq = BitConverter.ToUInt16(data, 2);
			// The UInt16 at offset 6 is the number of filter records that follow the area.
			int filterCount = BitConverter.ToUInt16(data, 6);
			// The four optional area bytes are read only when cggz() allows it and the record is
			// exactly 12 bytes long.
			if (pivotArea.cggz() && data.Length == 12)
			{
				pivotArea.cggt = data[8];
				pivotArea.cggu = data[9];
				pivotArea.cggv = data[10];
				pivotArea.cggw = data[11];
			}
			for (int i = 0; i < filterCount; i++)
			{
				recordType = reader.ReadUInt16(recordTypeBuffer);
				if (recordType != 242)
				{
					reader.SeekRelative(-2);
					return;
				}
				ReadRecord(8);
				PivotAreaFilter pivotAreaFilter = new PivotAreaFilter();
				pivotArea.cggs.cghw(pivotAreaFilter);
				pivotAreaFilter.cghj = BitConverter.ToUInt16(data, 0);
				pivotAreaFilter.cghk = BitConverter.ToUInt16(data, 2);
				pivotAreaFilter.cghn(BitConverter.ToUInt16(data, 4));
				int itemCount = BitConverter.ToUInt16(data, 6);
				// A filter with no items has no 245 record after it, so the loop moves on to the
				// next filter.
				if (itemCount <= 0)
				{
					continue;
				}
				recordType = reader.ReadUInt16(recordTypeBuffer);
				if (recordType != 245)
				{
					reader.SeekRelative(-2);
					return;
				}
				ReadRecord(0);
				int offset = 0;
				int index = 0;
				// Each item is a UInt16 index. The loop also stops at the end of the record when
				// it holds fewer than itemCount entries.
				for (; index < itemCount && offset < data.Length; offset += 2, index++)
				{
					pivotAreaFilter.cghl.lxu(BitConverter.ToUInt16(data, offset));
				}
			}
		}
		else
		{
			reader.SeekRelative(-2);
			return;
		}
		recordType = reader.ReadUInt16(recordTypeBuffer);
		if (recordType == 244)
		{
			ReadRecord(0);
			int styleOffset = 0;
			Style style = new Style(worksheets);
			// Parses the differential format from the start of the style record and attaches the
			// resulting style to the format.
			if (data != null)
			{
				styleOffset = ReadDifferentialFormat(data, styleOffset, style);
				pivotTableFormat.cgsl(style);
			}
		}
		else
		{
			reader.SeekRelative(-2);
			return;
		}
		pivotTable.cgqi.cgsp(pivotTableFormat);
	}

	/// <summary>
	/// Reads one differential format and returns the offset just past it. The high bits of
	/// usedFlags say which blocks are present: 0x2000000 number, 0x4000000 font, 0x8000000
	/// alignment, 0x10000000 border, 0x20000000 fill and 0x40000000 protection. The blocks appear
	/// in that order with fixed sizes. Low bits work the other way round: a set bit means skip that
	/// one attribute, so each attribute is applied only when its bit is clear.
	/// </summary>
	private int ReadDifferentialFormat(byte[] buffer, int offset, Style style)
	{
		uint usedFlags = BitConverter.ToUInt32(buffer, offset);
		offset += 4;
		ushort extraFlags = BitConverter.ToUInt16(buffer, offset);
		// Bit 0 of the first byte of extraFlags chooses between a user-defined format string and a
		// built-in format index.
		bool isUserDefinedFormat = (buffer[offset] & 1) != 0;
		offset += 2;
		// When no block flags are set, only the six header bytes are used.
		if (usedFlags == 0)
		{
			return offset;
		}
		if ((usedFlags & 0x2000000) != 0)
		{
			if (!isUserDefinedFormat)
			{
				// The built-in index is at offset+1. The custom format table is searched for the
				// same index, and a matching non-empty entry also supplies the format string.
				int formatIndex = buffer[offset + 1];
				for (int i = 0; i < worksheets.cjfh().Count; i++)
				{
					ByteRecordHolder holder = (ByteRecordHolder)worksheets.cjfh()[i];
					if (holder.brhn() == formatIndex)
					{
						if (holder.brhm() == null || holder.brhm() == string.Empty)
						{
							break;
						}
						style.chyr(holder.brhm());
						break;
					}
				}
				style.Number = formatIndex;
				if (style.Number == 14)
				{
					style.chyr(StringTable.xjd(-301414687));
				}
				offset += 2;
			}
			else
			{
				// A user-defined format gives a total length, then a character count, then a
				// flagged string. The offset is moved past each part as it is read.
				short totalLength = BitConverter.ToInt16(data, offset);
				offset += 2;
				if (totalLength > 0)
				{
					short formatLength = BitConverter.ToInt16(data, offset);
					offset += 2;
					if (formatLength > 0)
					{
						style.chyr(ReadFlaggedString(ref offset, formatLength));
					}
				}
			}
		}
		if ((usedFlags & 0x4000000) != 0)
		{
			// The font block starts with a one-byte name length, and the name itself starts one
			// byte later. The block takes 118 bytes no matter how long the name is.
			int fontNameLength = buffer[offset];
			if (fontNameLength > 0)
			{
				int nameOffset = offset + 1;
				style.Font.cfeq(ReadFlaggedString(ref nameOffset, fontNameLength));
			}
			// Each has-flag is true when its matching "ignore" field in the font block is zero.
			// Only then is that font attribute copied.
			bool hasEscapement = BitConverter.ToInt32(buffer, offset + 92) == 0;
			bool hasUnderline = BitConverter.ToInt32(buffer, offset + 96) == 0;
			bool hasWeight = BitConverter.ToInt32(buffer, offset + 100) == 0;
			bool hasItalic = (buffer[offset + 88] & 2) == 0;
			bool hasStrikeout = (buffer[offset + 88] & 0x80) == 0;
			// Size is stored in twentieths of a point, and -1 means unset. For example, 240 gives
			// 12.
			int value = BitConverter.ToInt32(buffer, offset + 64);
			if (value != -1)
			{
				style.Font.Size = (short)(value / 20);
			}
			if (hasItalic)
			{
				style.Font.IsItalic = (buffer[offset + 68] & 2) != 0;
			}
			if (hasWeight)
			{
				style.Font.cfeq(BitConverter.ToUInt16(buffer, offset + 72));
			}
			if (hasStrikeout)
			{
				style.Font.IsStrikeout = (buffer[offset + 68] & 0x80) != 0;
			}
			if (hasEscapement)
			{
				switch (BitConverter.ToInt16(buffer, offset + 74))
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
				// Underline codes other than the five listed leave the underline unchanged.
				switch (buffer[offset + 76])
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
			value = BitConverter.ToInt32(buffer, offset + 80);
			if (value != -1)
			{
				style.Font.Color = worksheets.cjes().bulo(value);
			}
			offset += 118;
		}
		if ((usedFlags & 0x8000000) != 0)
		{
			if ((usedFlags & 1) == 0)
			{
				// Horizontal alignment is in the low three bits of the first alignment byte, and
				// vertical alignment is in bits 4 to 6.
				style.HorizontalAlignment = AlignmentCode.leq(buffer[offset] & 7, false);
			}
			if ((usedFlags & 2) == 0)
			{
				style.VerticalAlignment = AlignmentCode.leq((buffer[offset] & 0x70) >> 4, true);
			}
			if ((usedFlags & 4) == 0)
			{
				style.IsTextWrapped = (buffer[offset] & 8) != 0;
			}
			if ((usedFlags & 8) == 0)
			{
				style.RotationAngle = buffer[offset + 1];
			}
			if ((usedFlags & 0x20) == 0)
			{
				// The byte at offset+4 takes priority as the indent unless it is 255, in which
				// case the four-bit indent at offset+2 is used.
				int indent = buffer[offset + 2] & 0xF;
				int relativeIndent = buffer[offset + 4];
				if (relativeIndent != 255)
				{
					style.IndentLevel = relativeIndent;
				}
				else
				{
					style.IndentLevel = indent;
				}
			}
			if ((usedFlags & 0x40) == 0)
			{
				style.ShrinkToFit = (buffer[offset + 2] & 0x10) != 0;
			}
			if ((usedFlags & -2147483648) == 0)
			{
				// Bits 6 and 7 of the third byte give the reading order. A value of 3 leaves the
				// text direction unchanged.
				int readingOrder = (buffer[offset + 2] & 0xC0) >> 6;
				switch (readingOrder)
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
			offset += 8;
		}
		if ((usedFlags & 0x10000000) != 0)
		{
			style.Borders.cbig = (extraFlags & 4u) != 0;
			// Four-bit line styles are packed as left, right, top and bottom from the low bits up.
			// For example, 0x2101 gives left 1, right 0, top 1 and bottom 2.
			ushort lineStyles = BitConverter.ToUInt16(buffer, offset);
			// The first colour word holds the left colour in bits 0 to 6, the right colour in bits
			// 7 to 13, and the two diagonal flags in bits 14 and 15.
			uint colorBits = BitConverter.ToUInt16(buffer, offset + 2);
			int colorIndex = 0;
			bool hasDiagonalDown = false;
			bool hasDiagonalUp = false;
			if ((usedFlags & 1024) == 0)
			{
				style.Borders[BorderType.LeftBorder].LineStyle = (CellBorderType)(lineStyles & 0xF);
				colorIndex = (int)colorBits & 0x7F;
				style.Borders[BorderType.LeftBorder].Color = worksheets.cjes().bulo(colorIndex);
			}
			if ((usedFlags & 0x800) == 0)
			{
				style.Borders[BorderType.RightBorder].LineStyle = (CellBorderType)((lineStyles & 0xF0) >> 4);
				colorIndex = ((int)colorBits & 0x3F80) >> 7;
				style.Borders[BorderType.RightBorder].Color = worksheets.cjes().bulo(colorIndex);
			}
			hasDiagonalDown = (colorBits & 0x4000) != 0;
			hasDiagonalUp = (colorBits & 0x8000) != 0;
			// The second dword holds the top and bottom colours in the same layout. It also holds
			// the diagonal colour in bits 14 to 20 and the diagonal style in bits 21 to 24, which
			// both diagonals share.
			colorBits = BitConverter.ToUInt32(buffer, offset + 4);
			if ((usedFlags & 0x1000) == 0)
			{
				style.Borders[BorderType.TopBorder].LineStyle = (CellBorderType)((lineStyles & 0xF00) >> 8);
				colorIndex = (int)colorBits & 0x7F;
				style.Borders[BorderType.TopBorder].Color = worksheets.cjes().bulo(colorIndex);
			}
			if ((usedFlags & 0x2000) == 0)
			{
				style.Borders[BorderType.BottomBorder].LineStyle = (CellBorderType)((lineStyles & 0xF000) >> 12);
				colorIndex = ((int)colorBits & 0x3F80) >> 7;
				style.Borders[BorderType.BottomBorder].Color = worksheets.cjes().bulo(colorIndex);
			}
			if ((usedFlags & 0x4000) == 0 && hasDiagonalDown)
			{
				style.Borders[BorderType.DiagonalDown].LineStyle = (CellBorderType)(int)((colorBits & 0x1E00000u) >> 21);
				colorIndex = ((int)colorBits & 0x1FC000) >> 14;
				style.Borders[BorderType.DiagonalDown].Color = worksheets.cjes().bulo(colorIndex);
			}
			if ((usedFlags & 0x8000) == 0 && hasDiagonalUp)
			{
				style.Borders[BorderType.DiagonalUp].LineStyle = (CellBorderType)(int)((colorBits & 0x1E00000u) >> 21);
				colorIndex = ((int)colorBits & 0x1FC000) >> 14;
				style.Borders[BorderType.DiagonalUp].Color = worksheets.cjes().bulo(colorIndex);
			}
			offset += 8;
		}
		if ((usedFlags & 0x20000000) != 0)
		{
			if ((usedFlags & 0x10000) == 0)
			{
				// The fill pattern is the byte at offset+1 shifted right by two. The foreground
				// colour is the low seven bits at offset+2, and the background colour is bits 7 to
				// 13 of the same UInt16.
				style.Pattern = (BackgroundType)(buffer[offset + 1] >> 2);
			}
			int fillColor = 0;
			if ((usedFlags & 0x20000) == 0)
			{
				fillColor = buffer[offset + 2] & 0x7F;
				style.ForegroundColor = worksheets.cjes().bulo(fillColor);
			}
			if ((usedFlags & 0x40000) == 0)
			{
				fillColor = (BitConverter.ToUInt16(buffer, offset + 2) & 0x3F80) >> 7;
				style.BackgroundColor = worksheets.cjes().bulo(fillColor);
			}
			offset += 4;
		}
		if ((usedFlags & 0x40000000) != 0)
		{
			if ((usedFlags & 0x100) == 0)
			{
				style.IsLocked = (buffer[offset] & 1) != 0;
			}
			if ((usedFlags & 0x200) == 0)
			{
				style.IsFormulaHidden = (buffer[offset] & 2) != 0;
			}
			offset += 2;
		}
		// When more than eight bytes remain after the blocks, an extension follows. Six bytes are
		// skipped, a UInt16 gives its size, and the loader parses it into extension data that is
		// then applied to the style.
		if (offset + 8 < buffer.Length)
		{
			offset += 6;
			ushort extensionSize = BitConverter.ToUInt16(buffer, offset);
			offset += 2;
			CellExtensionData extensionData = new CellExtensionData();
			offset = loader.ReadFillStops(extensionData, buffer, offset, extensionSize);
			extensionData.amry(style, loader.GetSheetName(), loader.GetSheetCodeName());
		}
		return offset;
	}

	/// <summary>
	/// Every such record's payload, minus its first four bytes, is added to cgqf for
	/// ApplyAdditionalInfo. Bytes 4 and 5 then choose how the record is read: 0/30 table name, 0/2
	/// one option, 0/25 option words, 23/0 per-field options, and 29/56 with 29/60 per-field
	/// values.
	/// </summary>
	private void ReadAdditionalInfo()
	{
		ReadRecord(4);
		byte[] payload = new byte[data.Length - 4];
		Array.Copy(data, 4, payload, 0, payload.Length);
		pivotTable.cgqf.lrx(payload);
		PivotTableFormatting formatting = pivotTable.cgpd;
		if (data[4] == 0)
		{
			if (data[5] == 30)
			{
				// A 0/30 record holds an Int16 character count at offset 14 and UTF-16 text at
				// offset 16, with no flag byte.
				int offset = 14;
				int length = BitConverter.ToInt16(data, offset);
				if (length > 0)
				{
					offset += 2;
					pivotTable.cgqt(ReadUnicodeString(ref offset, length));
				}
				return;
			}
			if (data[5] == 2)
			{
				pivotTable.cgpd.ayiw((data[7] & 4) != 0);
				return;
			}
			if (data[5] == 25)
			{
				// Two flag words sit at offsets 6 and 8. Some bits are stored inverted, which is
				// why they are compared with 0. Bits 8 to 14 of the second word form one seven-bit
				// value.
				int bits = BitConverter.ToInt16(data, 6);
				formatting.aykm((bits & 1) != 0);
				formatting.aykn((bits & 2) != 0);
				formatting.aykp((bits & 4) != 0);
				formatting.ayko((bits & 8) != 0);
				formatting.aykq((bits & 0x10) != 0);
				formatting.aykv((bits & 0x80) != 0);
				formatting.aykz((bits & 0x100) != 0);
				formatting.ayky((bits & 0x400) == 0);
				bits = BitConverter.ToInt16(data, 8);
				formatting.ayjc((bits & 0x10) == 0);
				formatting.ayjd((bits & 0x20) != 0);
				formatting.ayje((bits & 0x40) != 0);
				formatting.ayjf((bits & 0x80) == 0);
				formatting.SetOptionBits(bits >> 8 & 0x7F);
				formatting.ayjh((bits & 0x8000) == 0);
			}
		}
		else if (data[4] == 23)
		{
			PivotField pivotField = null;
			if (data[5] == 0)
			{
				// A 23/0 record names a base field. Its options come in the additional-info record
				// that must follow straight away; if the next record is anything else, it is
				// rewound and the name is dropped.
				int offset = 12;
				int length = BitConverter.ToInt16(data, offset);
				if (length > 0)
				{
					loader.ReadOffsets[0] = offset + 2;
					string name = loader.ReadStringOfLength(data, loader.ReadOffsets, length);
					pivotField = pivotTable.BaseFields[name];
				}
				recordType = reader.ReadUInt16(recordTypeBuffer);
				if (recordType != 2148)
				{
					reader.SeekRelative(-2);
					return;
				}
				ReadRecord(4);
				payload = new byte[data.Length - 4];
				Array.Copy(data, 4, payload, 0, payload.Length);
				pivotTable.cgqf.lrx(payload);
				// The flags are applied only when the second record is of kind 25 and a name was
				// found. An empty name leaves pivotField null.
				if (data[5] == 25 && pivotField != null)
				{
					pivotField.IsIncludeNewItemsInFilter = (data[6] & 0x20) == 0;
					pivotField.ShowInCompactForm = (data[6] & 8) != 0;
				}
			}
		}
		else if (data[4] == 29)
		{
			if (data[5] == 56)
			{
				int offset = 6;
				currentFieldIndex = BitConverter.ToInt32(data, offset);
			}
			else if (data[5] == 60)
			{
				// The double sits at offset 26. It is truncated to an int and stored only when the
				// field index chosen earlier is in range.
				int offset = 20;
				offset += 6;
				double value = BitConverter.ToDouble(data, offset);
				if (currentFieldIndex >= 0 && currentFieldIndex < pivotTable.BaseFields.Count)
				{
					pivotTable.BaseFields[currentFieldIndex].cgkl.aplz = (int)value;
				}
			}
		}
	}

	private void ReadViewTag()
	{
		ReadRecord(16);
		// Bit 0 of byte 8 turns on an option, but only when a cache was attached in ReadView.
		if (pivotTable.cgpe != null && (data[8] & 1) != 0)
		{
			pivotTable.cgpd.ayji(true);
		}
		pivotTable.cgpd.ayip = (pivotTable.cgpd.ayio = data[12]);
		pivotTable.cgpd.IndentA = data[13];
		// Skips the string at offset 16 so that ReadOffsets points at the UInt16 after it; a
		// non-zero value sets cgqe.
		loader.ReadOffsets[0] = 16;
		loader.ReadString(data, loader.ReadOffsets);
		int value = BitConverter.ToUInt16(data, loader.ReadOffsets[0]);
		pivotTable.cgqe = value != 0;
	}

	/// <summary>
	/// Copies bits 1, 2 and 5 of the extension flags dword onto formatting.
	/// </summary>
	private void ApplyAutoFormatFlags(PivotTableFormatting formatting, int flags)
	{
		formatting.ayjx((flags & 2) != 0);
		formatting.aykn((flags & 4) != 0);
		formatting.ayjy((flags & 0x20) != 0);
	}

	private void ReadViewExtension9()
	{
		ReadRecord(16);
		PivotTableFormatting formatting = pivotTable.cgpd;
		ApplyAutoFormatFlags(formatting, BitConverter.ToInt32(data, 8));
		// The UInt16 at offset 12 is mapped to an auto-format type and applied. The caption length
		// is at 14, and the caption itself starts at 16.
		formatting.ApplyAutoFormat(pivotTable, PivotFormatMapper.ToAutoFormatType(BitConverter.ToUInt16(data, 12)));
		int captionLength = BitConverter.ToInt16(data, 14);
		if (captionLength > 0)
		{
			loader.ReadOffsets[0] = 16;
			formatting.Caption = loader.ReadStringOfLength(data, loader.ReadOffsets, captionLength);
		}
	}

	/// <summary>
	/// Each entry has 4 + fieldCount Int16 values. For example, 2 fields give 6 values, or 12
	/// bytes, so a 30-byte record holds two whole entries plus three values of a third. The rest of
	/// that entry is read from the next continuation record (type 60).
	/// </summary>
	private void ReadLineItems(bool isRow)
	{
		ReadRecord(0);
		int itemCount;
		List<PivotItemPath> items = null;
		int fieldCount;
		if (isRow)
		{
			itemCount = rowItemCount;
			items = (pivotTable.cgpm = new List<PivotItemPath>(itemCount));
			fieldCount = rowFieldCount;
		}
		else
		{
			itemCount = columnItemCount;
			items = (pivotTable.cgpn = new List<PivotItemPath>(itemCount));
			fieldCount = columnFieldCount;
		}
		int offset = 0;
		int entrySize = 4 + fieldCount;
		int[] indexes = null;
		for (int i = 0; i < itemCount; i++)
		{
			// The entry does not fit in this record, so its values are split between this record
			// and the continuation. If the next record is not a continuation, the stream is
			// rewound and the list is left short.
			if (offset + entrySize * 2 > data.Length)
			{
				indexes = new int[entrySize];
				int count = 0;
				while (offset < data.Length)
				{
					indexes[count++] = BitConverter.ToInt16(data, offset);
					offset += 2;
				}
				recordType = reader.ReadUInt16(recordTypeBuffer);
				if (recordType != 60)
				{
					reader.SeekRelative(-2);
					return;
				}
				ReadRecord(0);
				offset = 0;
				for (; count < entrySize; count++)
				{
					indexes[count] = BitConverter.ToInt16(data, offset);
					offset += 2;
				}
				items.Add(new PivotItemPath(GetIndexes(indexes), false, null));
				// When the continuation record is used up, the loop peeks at the next type. A 181
				// record belongs to the other axis, so it is left for Load. Otherwise the loop
				// goes on and pulls the next entry from another continuation.
				if (offset == data.Length)
				{
					ushort nextRecordType = reader.ReadUInt16(recordTypeBuffer);
					reader.SeekRelative(-2);
					if (nextRecordType == 181)
					{
						return;
					}
					continue;
				}
			}
			indexes = new int[entrySize];
			for (int j = 0; j < indexes.Length; j++)
			{
				indexes[j] = BitConverter.ToInt16(data, offset);
				offset += 2;
			}
			items.Add(new PivotItemPath(GetIndexes(indexes), false, null));
		}
	}

	private int[] GetIndexes(int[] indexes)
	{
		return indexes;
	}

	/// <summary>
	/// The first 44 bytes of the view record are fixed fields, and the table name and data caption
	/// strings follow from offset 44 in that order.
	/// </summary>
	private void ReadView()
	{
		ReadRecord(44);
		int cacheIndex = BitConverter.ToUInt16(data, 14);
		// The cache index at offset 14 is used only when the workbook has caches. External, sheet
		// and consolidation sources are loaded and attached, and other types leave the table
		// without a cache.
		if (worksheets.PivotCaches.Count > 0)
		{
			PivotCache pivotCache = worksheets.PivotCaches[cacheIndex];
			switch (pivotCache.SourceType)
			{
			case PivotTableSourceType.External:
			{
				new PivotCacheLoader2().bver(pivotCache, worksheet, loader);
				pivotTable.cgpe = pivotCache;
				if (pivotTable.cgqd == null)
				{
					// External sources also need the raw-record list that the query,
					// connection-type and string-part readers add to.
					pivotTable.cgqd = new ArrayList();
				}
				break;
			}
			case PivotTableSourceType.Sheet:
			case PivotTableSourceType.Consolidation:
				new PivotCacheLoader2().bver(pivotCache, worksheet, loader);
				pivotTable.cgpe = pivotCache;
				break;
			}
		}
		loader.bwxj(recordSize);
		pivotTable.cgpo = BitConverter.ToUInt16(data, 0);
		pivotTable.cgpp = BitConverter.ToUInt16(data, 2);
		pivotTable.cgpq = data[4];
		pivotTable.cgpr = data[6];
		pivotTable.cgps = BitConverter.ToUInt16(data, 8);
		pivotTable.cgpt = BitConverter.ToUInt16(data, 10);
		pivotTable.cgpu = data[12];
		// These counts decide how the later field-index and line-items records are split between
		// rows and columns.
		rowFieldCount = BitConverter.ToUInt16(data, 24);
		columnFieldCount = BitConverter.ToUInt16(data, 26);
		pageFieldCount = BitConverter.ToUInt16(data, 28);
		dataFieldCount = BitConverter.ToUInt16(data, 30);
		rowItemCount = BitConverter.ToUInt16(data, 32);
		columnItemCount = BitConverter.ToUInt16(data, 34);
		ApplyViewFlags(pivotTable.cgpd, BitConverter.ToUInt16(data, 36));
		pivotTable.cgpd.ayht = BitConverter.ToInt16(data, 38);
		ushort tableNameLength = BitConverter.ToUInt16(data, 40);
		ushort dataCaptionLength = BitConverter.ToUInt16(data, 42);
		loader.ReadOffsets[0] = 44;
		pivotTable.cgpd.ayhr = loader.ReadStringOfLength(data, loader.ReadOffsets, tableNameLength);
		pivotTable.cgpd.ayhs = loader.ReadStringOfLength(data, loader.ReadOffsets, dataCaptionLength);
		// With two or more data fields, a synthetic row field represents them. ReadFieldIndexes
		// places it and ReadDataField adds one item to it per data field.
		if (dataFieldCount > 1)
		{
			dataField = PivotField.cgkv(pivotTable, PivotFieldType.Row);
			pivotTable.cgpl = dataField;
		}
	}

	private void RemoveCacheStream(PivotCache pivotCache)
	{
		EncryptionContext context = loader.ReadState;
		CompoundStorage storage = context.udu().anyh(StringTable.xjd(-301927610));
		if (storage == null)
		{
			storage = context.udu().anyh(StringTable.xjd(-301928267));
		}
		if (storage != null)
		{
			string name = NumberFormatter.apej(pivotCache.cghz);
			if (storage.anyf(name) != null)
			{
				storage.Remove(name);
			}
		}
	}

	/// <summary>
	/// The first byte is a flag. Zero means one byte per character read with code page 28591, and
	/// any other value means UTF-16. For example, length 5 takes 6 bytes in the first case and 11
	/// bytes in the second; offset is moved past the flag and the characters.
	/// </summary>
	[BoolFlag(true)]
	private string ReadFlaggedString(ref int offset, int length)
	{
		string text = null;
		if (data[offset] == 0)
		{
			text = Encoding.GetEncoding(28591).GetString(data, offset + 1, length);
			offset += length + 1;
			return text;
		}
		text = Encoding.Unicode.GetString(data, offset + 1, length * 2);
		offset += length * 2 + 1;
		return text;
	}

	[BoolFlag(true)]
	private string ReadUnicodeString(ref int offset, int length)
	{
		string text = Encoding.Unicode.GetString(data, offset, length * 2);
		offset += length * 2;
		return text;
	}

	private void ApplyViewFlags(PivotTableFormatting formatting, int flags)
	{
		// Sets this option to true every time; the other calls copy bits 0, 1 and 3 to 9 of the
		// view flags.
		formatting.aykq(true);
		formatting.ayjw((flags & 1) != 0);
		formatting.ayjv((flags & 2) != 0);
		formatting.ayjq((flags & 8) != 0);
		formatting.aykf((flags & 0x10) != 0);
		formatting.aykg((flags & 0x20) != 0);
		formatting.aykh((flags & 0x40) != 0);
		formatting.ayki((flags & 0x80) != 0);
		formatting.aykj((flags & 0x100) != 0);
		formatting.aykk((flags & 0x200) != 0);
	}

	/// <summary>
	/// Maps bits 0 to 7 of the extended flags onto eight formatting options, one bit each.
	/// </summary>
	private void ApplyExtendedFlags(PivotTableFormatting formatting, int flags)
	{
		formatting.ayjm((flags & 1) != 0);
		formatting.ayjn((flags & 2) != 0);
		formatting.ayjo((flags & 4) != 0);
		formatting.ayjp((flags & 8) != 0);
		formatting.ayjz((flags & 0x10) != 0);
		formatting.ayjr((flags & 0x20) != 0);
		formatting.ayjs((flags & 0x40) != 0);
		formatting.ayju((flags & 0x80) != 0);
	}

	private void ApplyPrintFlags(PivotTableFormatting formatting, int flags)
	{
		// Bit 0 sets over-then-down print order, and when it is clear the order is left as it was.
		// Bits 1 to 8 form a separate value; for example, flags 0x0B give over-then-down and 5.
		if ((flags & 1) != 0)
		{
			formatting.SetPrintOrder(PrintOrderType.OverThenDown);
		}
		formatting.ayig = (flags >> 1) & 0xFF;
	}

	/// <summary>
	/// After the 24-byte fixed part come up to six strings in a fixed order. A length of -1 means
	/// that string is absent; because the strings share one ReadOffsets cursor, an absent string
	/// moves the cursor by nothing.
	/// </summary>
	private void ReadViewExtension()
	{
		ReadRecord(24);
		PivotTableFormatting formatting = pivotTable.cgpd;
		short formatCount = BitConverter.ToInt16(data, 0);
		short errorStringLength = BitConverter.ToInt16(data, 2);
		short nullStringLength = BitConverter.ToInt16(data, 4);
		short tagLength = BitConverter.ToInt16(data, 6);
		formatting.ayib = BitConverter.ToInt16(data, 8);
		ApplyPrintFlags(formatting, BitConverter.ToUInt16(data, 14));
		ApplyExtendedFlags(formatting, BitConverter.ToUInt16(data, 16));
		short pageFieldStyleLength = BitConverter.ToInt16(data, 18);
		short tableStyleLength = BitConverter.ToInt16(data, 20);
		short vacateStyleLength = BitConverter.ToInt16(data, 22);
		loader.ReadOffsets[0] = 24;
		if (errorStringLength != -1)
		{
			formatting.Footer = loader.ReadStringOfLength(data, loader.ReadOffsets, errorStringLength);
		}
		if (nullStringLength != -1)
		{
			formatting.Header = loader.ReadStringOfLength(data, loader.ReadOffsets, nullStringLength);
		}
		if (tagLength != -1)
		{
			formatting.ayhy = loader.ReadStringOfLength(data, loader.ReadOffsets, tagLength);
		}
		if (pageFieldStyleLength != -1)
		{
			formatting.ayic = loader.ReadStringOfLength(data, loader.ReadOffsets, pageFieldStyleLength);
		}
		if (tableStyleLength != -1)
		{
			formatting.ayid = loader.ReadStringOfLength(data, loader.ReadOffsets, tableStyleLength);
		}
		if (vacateStyleLength != -1)
		{
			formatting.ayie = loader.ReadStringOfLength(data, loader.ReadOffsets, vacateStyleLength);
		}
		// When both counts are zero, no extra records belong to this extension.
		if (formatCount + formatting.ayib == 0)
		{
			return;
		}
		ArrayList records = new ArrayList();
		formatting.ayif = records;
		// Collects later records as raw bytes, and parses type 251 as a pivot format, until a
		// record type that Load or the view handles itself comes up. That record is rewound so
		// Load reads it.
		while (true)
		{
			recordType = reader.ReadUInt16(recordTypeBuffer);
			switch (recordType)
			{
			case 10:
			case 176:
			case 574:
			case 2050:
				reader.SeekRelative(-2);
				return;
			case 251:
				ReadPivotFormat();
				continue;
			}
			ReadRecordWithHeader();
			records.Add(data);
		}
	}

	/// <summary>
	/// Each Int16 is a base field index placed on the chosen axis. The first such record goes to
	/// rows, or to columns when there are no row fields, and later ones go to columns.
	/// </summary>
	private void ReadFieldIndexes(bool isFirst)
	{
		ReadRecord(0);
		PivotFieldCollection pivotFieldCollection = null;
		if (isFirst)
		{
			if (rowFieldCount != 0)
			{
				pivotFieldCollection = pivotTable.RowFields;
			}
			else
			{
				pivotFieldCollection = pivotTable.ColumnFields;
			}
		}
		else
		{
			pivotFieldCollection = pivotTable.ColumnFields;
		}
		int i = 0;
		while (i < data.Length)
		{
			int index = BitConverter.ToInt16(data, i);
			// A negative index stands for the synthetic data field, which relies on ReadView
			// having created it; that field also takes the axis type of the collection it joins.
			if (index < 0)
			{
				pivotFieldCollection.cglr(dataField);
				dataField.cgkp = pivotFieldCollection.cglm;
			}
			else
			{
				PivotField baseField = pivotTable.BaseFields[index];
				pivotFieldCollection.cglr(baseField);
			}
			i += 2;
		}
	}

	/// <summary>
	/// Each 6-byte entry holds a base field index, the selected item as an Int16 kept in the
	/// field's new filter state, and an object id that is passed to the worksheet.
	/// </summary>
	private void ReadPageFields()
	{
		ReadRecord(0);
		for (int i = 0; i < data.Length; i += 6)
		{
			PivotField pivotField = pivotTable.BaseFields[BitConverter.ToUInt16(data, i)];
			pivotTable.PageFields.cglr(pivotField);
			pivotField.cgko = new PivotFieldFilterState(pivotField);
			pivotField.cgko.bhts = BitConverter.ToInt16(data, i + 2);
			int objectId = BitConverter.ToUInt16(data, i + 4);
			worksheet.ciys.cekw(objectId);
		}
	}

	private void ReadDataField()
	{
		ReadRecord(0);
		PivotFieldCollection dataFields = pivotTable.DataFields;
		// The UInt16 at offset 0 is the source field index. The summary function code is at byte
		// 2, and codes above 10 leave the default function unchanged.
		int fieldIndex = BitConverter.ToUInt16(data, 0);
		PivotField pivotField = PivotField.cgkx(pivotTable, fieldIndex, false);
		dataFields.cglr(pivotField);
		DataFieldSettings settings = pivotField.cgkn;
		switch (data[2])
		{
		case 0:
			settings.arfo = ConsolidationFunction.Sum;
			break;
		case 1:
			settings.arfo = ConsolidationFunction.Count;
			break;
		case 2:
			settings.arfo = ConsolidationFunction.Average;
			break;
		case 3:
			settings.arfo = ConsolidationFunction.Max;
			break;
		case 4:
			settings.arfo = ConsolidationFunction.Min;
			break;
		case 5:
			settings.arfo = ConsolidationFunction.Product;
			break;
		case 6:
			settings.arfo = ConsolidationFunction.CountNums;
			break;
		case 7:
			settings.arfo = ConsolidationFunction.StdDev;
			break;
		case 8:
			settings.arfo = ConsolidationFunction.StdDevp;
			break;
		case 9:
			settings.arfo = ConsolidationFunction.Var;
			break;
		case 10:
			settings.arfo = ConsolidationFunction.Varp;
			break;
		}
		settings.arfp = (PivotShowValuesAsType)data[4];
		settings.arfq = BitConverter.ToInt16(data, 6);
		settings.arfr = BitConverter.ToInt16(data, 8);
		// Two special values of the base item are remapped to other values; every other value is
		// kept as read.
		if (settings.arfr == 32763)
		{
			settings.arfr = 1048828;
		}
		else if (settings.arfr == 32764)
		{
			settings.arfr = 1048829;
		}
		settings.arfs = BitConverter.ToInt16(data, 10);
		// The number format index at offset 10 is resolved through the worksheets, and a name
		// length of 0xFFFF means the data field has no name.
		settings.arft = worksheets.cjfe(settings.arfs);
		ushort nameLength = BitConverter.ToUInt16(data, 12);
		if (nameLength != ushort.MaxValue)
		{
			loader.ReadOffsets[0] = 14;
			settings.arfu = loader.ReadStringOfLength(data, loader.ReadOffsets, nameLength);
		}
		// Every data field adds one item to the synthetic field, whose index is its position. For
		// example, the third data field gets item index 2.
		if (dataField != null)
		{
			PivotItem item = new PivotItem(dataField.cgkm);
			dataField.cgkm.cgom(item);
			item.cgns = dataField.cgkm.Count - 1;
		}
	}

	private void ReadViewField()
	{
		// The new field's index is the number of base fields so far, so fields are numbered in
		// record order. It is added to BaseFields before its records are read.
		PivotField pivotField = PivotField.cgkv(pivotTable, pivotTable.BaseFields.Count, false);
		pivotField.cgkl.ResetFlags();
		if (pivotField.cgkr == null)
		{
			loader.RefreshPivots = true;
		}
		pivotTable.BaseFields.cglr(pivotField);
		ReadRecord(4);
		BitConverter.ToUInt16(data, 2);
		pivotField.cgks = (data[0] & 8) != 0;
		// The axis uses the low four bits. Row is checked first, then column, then page, so a
		// value of 3 gives Row; bit 3 alone sets no axis.
		int axis = data[0] & 0xF;
		if ((axis & 1) != 0)
		{
			pivotField.cgkp = PivotFieldType.Row;
		}
		else if ((axis & 2) != 0)
		{
			pivotField.cgkp = PivotFieldType.Column;
		}
		else if ((axis & 4) != 0)
		{
			pivotField.cgkp = PivotFieldType.Page;
		}
		pivotField.cgkl.aplr = BitConverter.ToUInt16(data, 4);
		int itemCount = BitConverter.ToUInt16(data, 6);
		ushort nameLength = BitConverter.ToUInt16(data, 8);
		if (nameLength != ushort.MaxValue)
		{
			loader.ReadOffsets[0] = 10;
			pivotField.cgkl.apls = loader.ReadStringOfLength(data, loader.ReadOffsets, nameLength);
		}
		int visibleCount = 0;
		int totalCount = itemCount;
		// At most itemCount item records (type 178) are read, and the loop stops early at any
		// other type. Type 0 items are stored, type 1 items only lower totalCount, and other types
		// are skipped.
		for (int i = 0; i < itemCount; i++)
		{
			recordType = reader.ReadUInt16(recordTypeBuffer);
			if (recordType != 178)
			{
				reader.SeekRelative(-2);
				break;
			}
			ReadRecord(4);
			if (data[0] == 0)
			{
				PivotItem pivotItem = new PivotItem(pivotField.PivotItems);
				pivotField.PivotItems.cgom(pivotItem);
				PivotItemListWriter.qql(pivotItem, BitConverter.ToInt16(data, 2));
				pivotItem.cgns = BitConverter.ToUInt16(data, 4);
				if (!pivotItem.IsHidden)
				{
					visibleCount++;
				}
				// An item's flags also mark the matching shared item in the cache field or in the
				// field's own item source, when that source exists.
				if (pivotItem.cgoc() && pivotTable.cgpe != null && pivotTable.cgpe.cgij != null)
				{
					pivotTable.cgpe.cgij[pivotField.cgkq].ahmw[pivotItem.cgns].bhiq = true;
				}
				if (pivotItem.cgob() && pivotField.cgkr != null)
				{
					pivotField.cgkr.ahmw[pivotItem.cgns].bhip = true;
				}
				nameLength = BitConverter.ToUInt16(data, 6);
				if (nameLength != ushort.MaxValue)
				{
					loader.ReadOffsets[0] = 8;
					pivotItem.cgnq = loader.ReadStringOfLength(data, loader.ReadOffsets, nameLength);
				}
			}
			else if (data[0] == 1)
			{
				totalCount--;
			}
		}
		// The flag is set when more than one item is visible but not all are. For example, with 4
		// items, 2 visible sets it, while 1 or 4 visible do not.
		if (visibleCount > 1 && visibleCount < totalCount)
		{
			pivotField.cgkl.SetExtFlag19(true);
		}
		// An optional type 256 record with extended field settings may follow the items; any other
		// type is rewound for Load.
		recordType = reader.ReadUInt16(recordTypeBuffer);
		if (recordType == 256)
		{
			ReadRecord(12);
			PivotFieldState fieldState = pivotField.cgkl;
			fieldState.SetFlagsFromBits(BitConverter.ToUInt16(data, 0));
			fieldState.SetExtraFlagsFromBits(data[2]);
			fieldState.aplz = data[3];
			fieldState.SetHiddenItem(BitConverter.ToInt16(data, 4));
			fieldState.apma = BitConverter.ToInt16(data, 6);
			fieldState.aplu = BitConverter.ToInt16(data, 8);
			fieldState.aplv = worksheets.cjfe(fieldState.aplu);
			if (data.Length > 10)
			{
				short subtotalNameLength = BitConverter.ToInt16(data, 10);
				if (subtotalNameLength != -1)
				{
					// Byte 20 flags how the subtotal name is stored. When it is 0, each single
					// byte is widened into a UTF-16 character before decoding.
					if (data[20] == 0)
					{
						byte[] nameBytes = new byte[2 * subtotalNameLength];
						int index = 0;
						while (index < subtotalNameLength)
						{
							nameBytes[2 * index] = data[21 + index];
							index++;
						}
						fieldState.aplw = Encoding.Unicode.GetString(nameBytes, 0, nameBytes.Length);
						// A leading '?' is replaced by the field's name. For example, field
						// "Region" with "? Total" becomes "Region Total".
						if (fieldState.aplw[0] == '?')
						{
							fieldState.aplw = pivotField.cgkl.apls + fieldState.aplw.Substring(1);
						}
					}
					else
					{
						fieldState.aplw = Encoding.Unicode.GetString(data, 21, subtotalNameLength * 2);
					}
				}
			}
		}
		else
		{
			reader.SeekRelative(-2);
		}
	}

	/// <summary>
	/// Reads the body of the record whose type id was just read into data and recordSize; the size
	/// argument is not passed on.
	/// </summary>
	private void ReadRecord(int size)
	{
		loader.ReadRecordData(reader, 0);
		data = loader.bwxp();
		recordSize = loader.bwxq();
	}

	/// <summary>
	/// Asks the loader for the record with its header rebuilt from recordType, so raw records kept
	/// in lists include their type id.
	/// </summary>
	private void ReadRecordWithHeader()
	{
		loader.PrependRecordHeader(reader, recordType);
		data = loader.bwxp();
	}
}
