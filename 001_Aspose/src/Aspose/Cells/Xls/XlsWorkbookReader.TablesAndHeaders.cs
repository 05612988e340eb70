/*
 * Decodes table, differential-format, header/footer and custom-property records from a binary
 * worksheet stream into the sheet model. ReadListObject reads each consecutive table record id
 * (2162 or 2168) and hands it to ReadTable. ReadTable calls ReadFTR to merge the record with its
 * continuation records, then decodes the areas, flags, name and per-column data into a ListObject.
 * Single-cell tables are diverted to ReadTableSingleCell, which builds a SingleXmlCell instead.
 * These methods share the instance buffer recordData and a running offset, and use ReadString and
 * ReadDXFN12List to step over variable-length parts. ReadDXFN, ReadHeaderFooter and
 * ReadSheetCustomProperty decode their own records into a Style, a PageSetup and the sheet's
 * custom properties.
 */
using Aspose.Cells.Data;
using Aspose.Cells.Effects;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Tables;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;

namespace Aspose.Cells.Xls;

internal partial class XlsWorkbookReader : CellsDataImportBinary
{
	/// <summary>
	/// Walks the same header and column layout as ReadTable, starting at the header that follows
	/// the area list, so the offset stays aligned; most values are read only to step past them.
	/// Each column pass assigns a fresh XmlCellProperty, so after the loop the cell holds the one
	/// built for the last column.
	/// </summary>
	private void ReadTableSingleCell(CellArea ca, int offset, ListObject pTable)
	{
		SingleXmlCell singleXmlCell = new SingleXmlCell(sheet);
		// The cell is registered on the sheet before its fields are filled, so it remains
		// registered even if decoding stops partway.
		sheet.TableSingleCells.Add(singleXmlCell);
		singleXmlCell.Area = ca;
		// Header fields relative to offset: internal id at +4, header-row flag at +8, totals byte
		// at +12, list flags at +28, three cache ints at +32..+40, another int at +44 and a
		// 16-byte block at +48; the header spans 64 bytes.
		singleXmlCell.SetInternalId(BitConverter.ToInt32(recordData, offset + 4));
		bool hasHeaderRow = recordData[offset + 8] == 1;
		bool hasTotalsRow = recordData[offset + 12] == 1;
		int listFlags = BitConverter.ToInt32(recordData, offset + 28);
		int posStmCache = BitConverter.ToInt32(recordData, offset + 32);
		int cbStmCache = BitConverter.ToInt32(recordData, offset + 36);
		int cchStmCache = BitConverter.ToInt32(recordData, offset + 40);
		int lem = BitConverter.ToInt32(recordData, offset + 44);
		byte[] hashParam = new byte[16];
		Array.Copy(recordData, offset + 48, hashParam, 0, 16);
		offset += 64;
		// The table name is read only to move the offset past it.
		ReadString(recordData, ref offset);
		int columnCount = BitConverter.ToUInt16(recordData, offset);
		offset += 2;
		// Whether these optional strings are present comes from the flags on pTable, which
		// ReadTable set from the record before calling here.
		if (pTable.LoadCSPName)
		{
			ReadString(recordData, ref offset);
		}
		if (pTable.LoadEntryId)
		{
			ReadString(recordData, ref offset);
		}
		for (int i = 0; i < columnCount; i++)
		{
			singleXmlCell.XmlCellProperty = new XmlCellProperty();
			singleXmlCell.XmlCellProperty.Id = BitConverter.ToInt32(recordData, offset);
			int dataType = BitConverter.ToInt32(recordData, offset + 4);
			int xmlDataType = BitConverter.ToInt32(recordData, offset + 8);
			TotalsCalculation totalsCalculation = (TotalsCalculation)recordData[offset + 12];
			int totalsRowStyleCount = BitConverter.ToInt32(recordData, offset + 16);
			int reserved = BitConverter.ToInt32(recordData, offset + 20);
			uint columnFlags = BitConverter.ToUInt32(recordData, offset + 24);
			int dataStyleCount = BitConverter.ToInt32(recordData, offset + 28);
			int reserved2 = BitConverter.ToInt32(recordData, offset + 32);
			offset += 36;
			string uniqueName = ReadString(recordData, ref offset);
			singleXmlCell.XmlCellProperty.UniqueName = uniqueName;
			// When the table is not single-cell, a second name string follows and replaces the
			// first.
			if (!pTable.IsSingleCell)
			{
				uniqueName = ReadString(recordData, ref offset);
				singleXmlCell.XmlCellProperty.UniqueName = uniqueName;
			}
			// Style lists are decoded into throwaway Style objects; ReadDXFN12List returns the
			// offset just after the list it consumed.
			if (totalsRowStyleCount > 0)
			{
				Style totalsRowStyle = new Style(sheets);
				offset = ReadDXFN12List(offset, totalsRowStyle, totalsRowStyleCount);
			}
			if (dataStyleCount > 0)
			{
				Style dataStyle = new Style(sheets);
				offset = ReadDXFN12List(offset, dataStyle, dataStyleCount);
			}
			// Autofilter block: a 4-byte length, two more bytes, then the filter data, so the
			// filter starts at offset + 6. Example: a length of 20 moves offset by 26.
			if ((columnFlags & 1) != 0)
			{
				int filterLength = BitConverter.ToInt32(recordData, offset);
				if (filterLength != 0)
				{
					ReadFilter(offset + 6, pTable.InnerAutoFilter);
				}
				offset += 6 + filterLength;
			}
			if ((columnFlags & 4) != 0)
			{
				// XML column property: a 2-byte length, then a 4-byte word whose first byte's bit
				// 0x04 sets CanBeSingle, a 4-byte map id and a BIFF string path.
				int xmlPropertyLength = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
				if (xmlPropertyLength > 0)
				{
					XmlColumnProperty xmlColumnProperty = new XmlColumnProperty();
					xmlColumnProperty.DataType = XlsHelper.ToXmlDataType(xmlDataType);
					xmlColumnProperty.CanBeSingle = (recordData[offset] & 4) != 0;
					offset += 4;
					xmlColumnProperty.MapId = BitConverter.ToInt32(recordData, offset);
					offset += 4;
					xmlColumnProperty.Path = BiffStringHelper.GetBiffString(recordData, ref offset);
					singleXmlCell.XmlCellProperty.XmlProperty = xmlColumnProperty;
				}
			}
			// Formula blobs are skipped: each is a 2-byte length followed by that many bytes.
			if ((columnFlags & 8) != 0)
			{
				int formulaLength = BitConverter.ToUInt16(recordData, offset);
				offset += formulaLength + 2;
			}
			if ((columnFlags & 0x80) != 0)
			{
				int totalFormulaLength = BitConverter.ToUInt16(recordData, offset);
				offset += totalFormulaLength + 2;
			}
			if ((columnFlags & 0x400) != 0)
			{
				ReadString(recordData, ref offset);
			}
			// The byte at absolute index 12 of the record, not relative to offset, decides what
			// extra per-column data follows: value 1 adds a field block, value 3 adds four bytes.
			if (recordData[12] == 1)
			{
				// The field block starts with four 4-byte values (16 bytes). It continues with an
				// optional cached value sized by the column data type, an optional length-prefixed
				// extra block, and four trailing bytes.
				int fieldId = BitConverter.ToInt32(recordData, offset);
				offset += 4;
				int fieldIndex = BitConverter.ToInt32(recordData, offset);
				offset += 4;
				uint fieldOptions = BitConverter.ToUInt32(recordData, offset);
				offset += 4;
				uint fieldFlags = BitConverter.ToUInt32(recordData, offset);
				offset += 4;
				if ((fieldFlags & 0x10) != 0)
				{
					switch (dataType)
					{
					case 1:
					case 8:
					case 11:
					{
						// A string cached value is a 2-byte count and then the text; a zero flag
						// byte means one byte per character. Example: a count of 5 with a zero
						// flag moves offset by 2 + 5 + 3 = 10.
						int stringLength = BitConverter.ToUInt16(recordData, offset);
						offset += 2;
						offset += ((recordData[offset + 2] == 0) ? (stringLength + 3) : (stringLength * 2 + 3));
						break;
					}
					// Types 2, 4 and 6 carry 8 bytes and type 3 carries 4. Types 5, 7, 9 and 10,
					// and any value not listed, carry no payload.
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
					case 5:
					case 7:
					case 9:
					case 10:
						break;
					}
				}
				if ((fieldFlags & 0x40) != 0)
				{
					int extraLength = BitConverter.ToUInt16(recordData, offset);
					offset += 2 + extraLength;
				}
				offset += 4;
			}
			if (recordData[12] == 3)
			{
				offset += 4;
			}
			// Per-column header-row styles are present only when the table has no header row and
			// is not single-cell.
			if (!hasHeaderRow && !pTable.IsSingleCell)
			{
				int headerRowStyleCount = BitConverter.ToInt32(recordData, offset);
				offset += 4;
				if (headerRowStyleCount != 0)
				{
					Style headerRowStyle = new Style(sheets);
					offset = ReadDXFN12List(offset, headerRowStyle, headerRowStyleCount);
				}
				if ((columnFlags & 0x200) != 0)
				{
					BiffStringHelper.GetBiff8String(recordData, offset);
				}
			}
		}
	}

	/// <summary>
	/// Does nothing but skip the record when table loading is filtered out. Otherwise it merges
	/// continuation records through ReadFTR and adds a new ListObject to the sheet before decoding,
	/// so the object stays in the list even after an early return.
	/// </summary>
	private void ReadTable(DataInStream stream)
	{
		if ((loadFilterOptions & LoadDataFilterOptions.Table) == 0)
		{
			SkipRecord(stream);
			return;
		}
		recordData = ReadFTR(stream);
		if (recordData == null)
		{
			return;
		}
		ListObject listObject = new ListObject(sheet.InitListObjects());
		listObject.TableStyleType = TableStyleType.None;
		sheet.m_ListObjects.Add(listObject);
		bool keepRaw = false;
		// For any value other than 5 in byte 12, the raw bytes are kept on the table and decoding
		// stops once the area, source type and id are set.
		if (recordData[12] != 5)
		{
			listObject.Read = recordData;
			keepRaw = true;
		}
		// The area count is a 2-byte value at 19, and the areas start at 27 with 8 bytes each
		// (start row, end row, start column, end column). Example: 3 areas need the record to
		// reach byte 51; if it is shorter, the table keeps default bounds.
		int areaCount = BitConverter.ToUInt16(recordData, 19);
		int reserved = BitConverter.ToInt32(recordData, 21);
		int offset = 27;
		if (offset + 8 * areaCount > RecordLength)
		{
			return;
		}
		ArrayList areas = new ArrayList();
		for (int i = 0; i < areaCount; i++)
		{
			CellArea item = default(CellArea);
			item.StartRow = BitConverter.ToUInt16(recordData, offset);
			item.EndRow = BitConverter.ToUInt16(recordData, offset + 2);
			item.StartColumn = BitConverter.ToUInt16(recordData, offset + 4);
			item.EndColumn = BitConverter.ToUInt16(recordData, offset + 6);
			offset += 8;
			areas.Add(item);
		}
		// The list flags are read here so that IsSingleCell can be tested before the rest of the
		// header; they are read again below. Only the first area sets the table range.
		listObject.ListFlags = BitConverter.ToInt32(recordData, offset + 28);
		CellArea ca = (CellArea)areas[0];
		if (listObject.IsSingleCell)
		{
			// The ListObject just added is the last in the list, so removing the last entry undoes
			// the add; the object is still passed along for its flags.
			sheet.m_ListObjects.RemoveAt(sheet.m_ListObjects.Count - 1);
			ReadTableSingleCell(ca, offset, listObject);
			return;
		}
		listObject.SetInternalStartRow(ca.StartRow);
		listObject.SetInternalEndRow(ca.EndRow);
		listObject.SetInternalStartColumn(ca.StartColumn);
		listObject.SetInternalEndColumn(ca.EndColumn);
		// The first header byte selects the data source: 1 SharePoint (which also keeps the raw
		// bytes), 2 XML, 3 query table, anything else worksheet.
		switch (recordData[offset])
		{
		case 1:
			listObject.m_DataSourceType = TableDataSourceType.SharePoint;
			listObject.Read = recordData;
			keepRaw = true;
			break;
		case 2:
			listObject.m_DataSourceType = TableDataSourceType.XML;
			break;
		case 3:
			listObject.m_DataSourceType = TableDataSourceType.QueryTable;
			break;
		default:
			listObject.m_DataSourceType = TableDataSourceType.Worksheet;
			break;
		}
		listObject.SetInternalId(BitConverter.ToInt32(recordData, offset + 4));
		// Raw-kept tables return here with their columns undecoded.
		if (keepRaw)
		{
			return;
		}
		// A set flag keeps any existing nonzero HeaderRowCount and raises zero to one; a clear
		// flag forces zero.
		bool hasHeaderRow = recordData[offset + 8] == 1;
		if (!hasHeaderRow)
		{
			listObject.HeaderRowCount = 0;
		}
		else if (listObject.HeaderRowCount == 0)
		{
			listObject.HeaderRowCount = 1;
		}
		listObject._TotalsRowCount = recordData[offset + 12];
		listObject.ListFlags = BitConverter.ToInt32(recordData, offset + 28);
		// List flag bit 2 points the table's autofilter at the table reference.
		if ((listObject.ListFlags & 2) != 0)
		{
			listObject.InnerAutoFilter.SetInnerRange(listObject.GetRef(), isTable: false);
		}
		listObject.PosStmCache = BitConverter.ToInt32(recordData, offset + 32);
		listObject.CbStmCache = BitConverter.ToInt32(recordData, offset + 36);
		listObject.CchStmCache = BitConverter.ToInt32(recordData, offset + 40);
		listObject.Lem = BitConverter.ToInt32(recordData, offset + 44);
		listObject.HashParam = new byte[16];
		Array.Copy(recordData, offset + 48, listObject.HashParam, 0, 16);
		offset += 64;
		// The name string is followed by a 2-byte column count and then the optional CSP name and
		// entry id strings.
		listObject.SetInternalName(ReadString(recordData, ref offset));
		int columnCount = BitConverter.ToUInt16(recordData, offset);
		offset += 2;
		if (listObject.LoadCSPName)
		{
			listObject.CSPName = ReadString(recordData, ref offset);
		}
		if (listObject.LoadEntryId)
		{
			listObject.EntryId = ReadString(recordData, ref offset);
		}
		for (int j = 0; j < columnCount; j++)
		{
			// The column is added to the collection before its fields are read.
			ListColumn listColumn = new ListColumn(listObject.ListColumns);
			listObject.ListColumns.Add(listColumn);
			listColumn.Id = BitConverter.ToInt32(recordData, offset);
			listColumn.DataType = BitConverter.ToInt32(recordData, offset + 4);
			int xmlDataType = BitConverter.ToInt32(recordData, offset + 8);
			listColumn.SetInternalTotalsCalculation((TotalsCalculation)recordData[offset + 12]);
			int totalsRowStyleCount = BitConverter.ToInt32(recordData, offset + 16);
			int reserved1 = BitConverter.ToInt32(recordData, offset + 20);
			uint colFlags = BitConverter.ToUInt32(recordData, offset + 24);
			listColumn.ColFlags = colFlags;
			int dataStyleCount = BitConverter.ToInt32(recordData, offset + 28);
			int reserved2 = BitConverter.ToInt32(recordData, offset + 32);
			offset += 36;
			// The first string sets both UniqueName and the display name. For non-single-cell
			// tables a second string replaces only the display name.
			string columnName = ReadString(recordData, ref offset);
			listColumn.SetInternalName(columnName);
			listColumn.UniqueName = columnName;
			if (!listObject.IsSingleCell)
			{
				columnName = ReadString(recordData, ref offset);
				listColumn.SetInternalName(columnName);
			}
			if (totalsRowStyleCount > 0)
			{
				Style totalsRowStyle = new Style(sheets);
				offset = ReadDXFN12List(offset, totalsRowStyle, totalsRowStyleCount);
				listColumn.InnerTotalsRowStyle = totalsRowStyle;
			}
			if (dataStyleCount > 0)
			{
				Style dataStyle = new Style(sheets);
				offset = ReadDXFN12List(offset, dataStyle, dataStyleCount);
				listColumn.InnerDataStyle = dataStyle;
			}
			if ((colFlags & 1) != 0)
			{
				int filterLength = BitConverter.ToInt32(recordData, offset);
				if (filterLength != 0)
				{
					ReadFilter(offset + 6, listObject.InnerAutoFilter);
				}
				offset += 6 + filterLength;
			}
			if ((colFlags & 4) != 0)
			{
				int xmlPropertyLength = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
				if (xmlPropertyLength > 0)
				{
					XmlColumnProperty xmlColumnProperty = new XmlColumnProperty();
					xmlColumnProperty.DataType = XlsHelper.ToXmlDataType(xmlDataType);
					xmlColumnProperty.CanBeSingle = (recordData[offset] & 4) != 0;
					offset += 4;
					xmlColumnProperty.MapId = BitConverter.ToInt32(recordData, offset);
					offset += 4;
					xmlColumnProperty.Path = BiffStringHelper.GetBiffString(recordData, ref offset);
					listColumn.Property = xmlColumnProperty;
				}
			}
			// The calculated formula is stored raw, together with its 2-byte length prefix.
			// Example: a length of 10 copies 12 bytes.
			if ((colFlags & 8) != 0)
			{
				int formulaLength = BitConverter.ToUInt16(recordData, offset);
				listColumn.BinaryCalculatedColumnFormula = new byte[formulaLength + 2];
				Array.Copy(recordData, offset, listColumn.BinaryCalculatedColumnFormula, 0, formulaLength + 2);
				offset += formulaLength + 2;
			}
			if ((colFlags & 0x80) != 0)
			{
				int totalFormulaLength = BitConverter.ToUInt16(recordData, offset);
				listColumn.BinaryTotalFormula = new byte[totalFormulaLength + 2];
				Array.Copy(recordData, offset, listColumn.BinaryTotalFormula, 0, totalFormulaLength + 2);
				// Bit 0x100 marks the totals formula as an array formula.
				listColumn.m_IsArrayTotalsRowFormula = (colFlags & 0x100) != 0;
				offset += totalFormulaLength + 2;
			}
			if ((colFlags & 0x400) != 0)
			{
				// Bit 0x400 carries the totals-row label string.
				listColumn.m_totalsRowLabel = ReadString(recordData, ref offset);
			}
			if (recordData[12] == 1)
			{
				int fieldId = BitConverter.ToInt32(recordData, offset);
				offset += 4;
				int fieldIndex = BitConverter.ToInt32(recordData, offset);
				offset += 4;
				uint fieldOptions = BitConverter.ToUInt32(recordData, offset);
				offset += 4;
				uint fieldFlags = BitConverter.ToUInt32(recordData, offset);
				offset += 4;
				if ((fieldFlags & 0x10) != 0)
				{
					switch (listColumn.DataType)
					{
					case 1:
					case 8:
					case 11:
					{
						int stringLength = BitConverter.ToUInt16(recordData, offset);
						offset += 2;
						offset += ((recordData[offset + 2] == 0) ? (stringLength + 3) : (stringLength * 2 + 3));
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
					case 5:
					case 7:
					case 9:
					case 10:
						break;
					}
				}
				if ((fieldFlags & 0x40) != 0)
				{
					int extraLength = BitConverter.ToUInt16(recordData, offset);
					offset += 2 + extraLength;
				}
				offset += 4;
			}
			// Tables fed by a query table store a 4-byte query field id for each column.
			if (listObject.m_DataSourceType == TableDataSourceType.QueryTable)
			{
				listColumn.QueryTableFieldId = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (!hasHeaderRow && !listObject.IsSingleCell)
			{
				int headerRowStyleCount = BitConverter.ToInt32(recordData, offset);
				offset += 4;
				if (headerRowStyleCount != 0)
				{
					Style headerRowStyle = new Style(sheets);
					offset = ReadDXFN12List(offset, headerRowStyle, headerRowStyleCount);
					listColumn.InnerHeaderRowStyle = headerRowStyle;
				}
				if ((colFlags & 0x200) != 0)
				{
					ReadString(recordData, ref offset);
				}
			}
		}
	}

	/// <summary>
	/// Expects the stream to be positioned at a record id. It decodes each consecutive table record
	/// (2162 or 2168); at the first other id it steps back two bytes so the caller reads that id
	/// again.
	/// </summary>
	private void ReadListObject(DataInStream stream)
	{
		while (true)
		{
			id = stream.ReadUShort(tempData);
			if (id == 2162 || id == 2168)
			{
				ReadTable(stream);
				continue;
			}
			break;
		}
		stream.SeekFromCurrent(-2L);
	}

	/// <summary>
	/// Decodes a differential format starting at pos0 into dxf and returns the position after the
	/// consumed bytes. The high bits 0x2000000 to 0x40000000 of the first word mark which blocks
	/// are present: number format, font, alignment, border, fill and protection, in that order. A
	/// low-bit flag that is set means the matching attribute is not applied. A zero flags word
	/// returns right after the 6-byte header.
	/// </summary>
	internal static int ReadDXFN(byte[] data, int pos0, Style dxf, int dataLength)
	{
		WorksheetCollection sheets = dxf.Sheets;
		int pos = pos0;
		uint flags = BitConverter.ToUInt32(data, pos);
		pos += 4;
		ushort extFlags = BitConverter.ToUInt16(data, pos);
		// Bit 0x01 of the byte after the flags word chooses between a number-format string and a
		// numeric format index.
		bool strUnicode = (data[pos] & 1) != 0;
		pos += 2;
		if (flags == 0)
		{
			return pos;
		}
		if ((flags & 0x2000000) != 0)
		{
			if (!strUnicode)
			{
				// Index form: the id sits at pos + 1. A matching FormatObjList entry with a
				// non-empty custom string also copies that string into the style.
				int formatIndex = data[pos + 1];
				for (int i = 0; i < sheets.FormatObjList.Count; i++)
				{
					Aspose.Cells.Record.FormatRecord formatRecord = (Aspose.Cells.Record.FormatRecord)sheets.FormatObjList[i];
					if (formatRecord.Index == formatIndex)
					{
						if (formatRecord.Custom != null && formatRecord.Custom != "")
						{
							dxf.InnerCustom = formatRecord.Custom;
						}
						break;
					}
				}
				dxf.SetInternalNumber(formatIndex);
				dxf.SetModified(StyleModifyFlag.NumberFormat);
				pos += 2;
			}
			else
			{
				// String form: a 2-byte length field, then, if it is nonzero, a length-prefixed
				// string read by ReadString.
				int formatLength = BitConverter.ToUInt16(data, pos);
				pos += 2;
				if (formatLength > 0)
				{
					dxf.InnerCustom = ReadString(data, ref pos);
				}
			}
		}
		if ((flags & 0x4000000) != 0)
		{
			// The font block is 118 bytes. The words at +92, +96, +100 and the bits at +88 are
			// "ignore" switches, where zero means the attribute is present.
			bool hasEscapement = BitConverter.ToInt32(data, pos + 92) == 0;
			bool hasUnderline = BitConverter.ToInt32(data, pos + 96) == 0;
			bool hasWeight = BitConverter.ToInt32(data, pos + 100) == 0;
			bool hasItalic = (data[pos + 88] & 2) == 0;
			bool hasStrikeout = (data[pos + 88] & 0x80) == 0;
			// The height is stored in twentieths and -1 means unset. Example: 220 gives size 11.
			int fontValue = BitConverter.ToInt32(data, pos + 64);
			if (fontValue != -1)
			{
				dxf.Font.Size = (short)(fontValue / 20);
			}
			if (hasItalic)
			{
				dxf.Font.IsItalic = (data[pos + 68] & 2) != 0;
			}
			if (hasWeight)
			{
				dxf.Font.Weight = BitConverter.ToUInt16(data, pos + 72);
			}
			if (hasStrikeout)
			{
				dxf.Font.IsStrikeout = (data[pos + 68] & 0x80) != 0;
			}
			if (hasEscapement)
			{
				// An escapement of 1 sets superscript and 2 sets subscript; other values leave the
				// font unchanged.
				short escapement = BitConverter.ToInt16(data, pos + 74);
				switch (escapement)
				{
				case 1:
					dxf.Font.IsSuperscript = true;
					break;
				case 2:
					dxf.Font.IsSubscript = true;
					break;
				}
			}
			if (hasUnderline)
			{
				// Only the codes 0, 1, 2, 33 and 34 map to underline types; other codes leave the
				// underline unchanged.
				switch (BitConverter.ToInt16(data, pos + 76))
				{
				case 0:
					dxf.Font.Underline = FontUnderlineType.None;
					break;
				case 1:
					dxf.Font.Underline = FontUnderlineType.Single;
					break;
				case 2:
					dxf.Font.Underline = FontUnderlineType.Double;
					break;
				case 33:
					dxf.Font.Underline = FontUnderlineType.Accounting;
					break;
				case 34:
					dxf.Font.Underline = FontUnderlineType.DoubleAccounting;
					break;
				}
			}
			// The color index at +80 is resolved through the workbook palette; -1 means unset.
			fontValue = BitConverter.ToInt32(data, pos + 80);
			if (fontValue != -1)
			{
				dxf.Font.Color = sheets.Palette.GetColor(fontValue);
			}
			pos += 118;
		}
		// The 8-byte alignment block is packed by bit. Byte 0 holds horizontal alignment (bits
		// 0-2), wrap (bit 3), vertical alignment (bits 4-6) and justify-distributed (bit 7). Byte
		// 1 holds rotation. Byte 2 holds indent (low nibble), shrink, merge and text direction
		// (top two bits). Byte 4 is an indent that wins unless it is 255.
		if ((flags & 0x8000000) != 0)
		{
			if ((flags & 1) == 0)
			{
				dxf.HorizontalAlignment = EnumHelper.ToTextAlignmentType(data[pos] & 7, isVertical: false);
			}
			if ((flags & 2) == 0)
			{
				dxf.VerticalAlignment = EnumHelper.ToTextAlignmentType((data[pos] & 0x70) >> 4, isVertical: true);
			}
			if ((flags & 4) == 0)
			{
				dxf.IsTextWrapped = (data[pos] & 8) != 0;
			}
			if ((flags & 8) == 0)
			{
				dxf.RotationAngle = data[pos + 1];
			}
			if ((flags & 0x10) == 0)
			{
				dxf.IsJustifyDistributed = (data[pos] & 0x80) != 0;
			}
			if ((flags & 0x20) == 0)
			{
				int indent = data[pos + 2] & 0xF;
				int indentLevel = data[pos + 4];
				if (indentLevel != 255)
				{
					dxf.IndentLevel = indentLevel;
				}
				else
				{
					dxf.IndentLevel = indent;
				}
			}
			if ((flags & 0x40) == 0)
			{
				dxf.ShrinkToFit = (data[pos + 2] & 0x10) != 0;
			}
			if ((flags & 0x80) == 0)
			{
				dxf.MergedCell = (data[pos + 2] & 0x20) != 0;
			}
			if ((flags & 0x80000000u) == 0)
			{
				switch ((data[pos + 2] & 0xC0) >> 6)
				{
				case 0:
					dxf.TextDirection = TextDirectionType.Context;
					break;
				case 1:
					dxf.TextDirection = TextDirectionType.LeftToRight;
					break;
				case 2:
					dxf.TextDirection = TextDirectionType.RightToLeft;
					break;
				}
			}
			pos += 8;
		}
		// The 8-byte border block starts with a ushort of four 4-bit line styles (left, right,
		// top, bottom). The next ushort holds the 7-bit left and right colors plus the diagonal
		// flags in bits 14-15. The uint at +4 holds the top and bottom colors, the diagonal color
		// (bits 14-20) and one diagonal style (bits 21-24) shared by both diagonals.
		if ((flags & 0x10000000) != 0)
		{
			// Bit 0x04 of the extra flags turns on the outline.
			if ((extFlags & 4) != 0)
			{
				dxf.Borders.Outline = true;
			}
			ushort lineStyles = BitConverter.ToUInt16(data, pos);
			uint colorBits = BitConverter.ToUInt16(data, pos + 2);
			int colorIndex = 0;
			bool hasDiagonalDown = false;
			bool hasDiagonalUp = false;
			if ((flags & 0x400) == 0)
			{
				dxf.Borders[BorderType.LeftBorder].LineStyle = (CellBorderType)(lineStyles & 0xF);
				// Example: colorBits 0x0185 gives a left color index of 5 and a right color index
				// of (0x0180 >> 7) = 3.
				colorIndex = (int)colorBits & 0x7F;
				dxf.Borders[BorderType.LeftBorder].Color = sheets.Palette.GetColor(colorIndex);
			}
			if ((flags & 0x800) == 0)
			{
				dxf.Borders[BorderType.RightBorder].LineStyle = (CellBorderType)((lineStyles & 0xF0) >> 4);
				colorIndex = ((int)colorBits & 0x3F80) >>> 7;
				dxf.Borders[BorderType.RightBorder].Color = sheets.Palette.GetColor(colorIndex);
			}
			hasDiagonalDown = (colorBits & 0x4000) != 0;
			hasDiagonalUp = (colorBits & 0x8000) != 0;
			colorBits = BitConverter.ToUInt32(data, pos + 4);
			if ((flags & 0x1000) == 0)
			{
				dxf.Borders[BorderType.TopBorder].LineStyle = (CellBorderType)((lineStyles & 0xF00) >> 8);
				colorIndex = (int)colorBits & 0x7F;
				dxf.Borders[BorderType.TopBorder].Color = sheets.Palette.GetColor(colorIndex);
			}
			if ((flags & 0x2000) == 0)
			{
				dxf.Borders[BorderType.BottomBorder].LineStyle = (CellBorderType)((lineStyles & 0xF000) >> 12);
				colorIndex = ((int)colorBits & 0x3F80) >>> 7;
				dxf.Borders[BorderType.BottomBorder].Color = sheets.Palette.GetColor(colorIndex);
			}
			// A diagonal is applied only when its presence bit from the first color word is set
			// and its ignore flag is clear.
			if ((flags & 0x4000) == 0 & hasDiagonalDown)
			{
				dxf.Borders[BorderType.DiagonalDown].LineStyle = (CellBorderType)((colorBits & 0x1E00000) >> 21);
				colorIndex = ((int)colorBits & 0x1FC000) >>> 14;
				dxf.Borders[BorderType.DiagonalDown].Color = sheets.Palette.GetColor(colorIndex);
			}
			if ((flags & 0x8000) == 0 & hasDiagonalUp)
			{
				dxf.Borders[BorderType.DiagonalUp].LineStyle = (CellBorderType)((colorBits & 0x1E00000) >> 21);
				colorIndex = ((int)colorBits & 0x1FC000) >>> 14;
				dxf.Borders[BorderType.DiagonalUp].Color = sheets.Palette.GetColor(colorIndex);
			}
			pos += 8;
		}
		// The 4-byte fill block packs the pattern in the top six bits of byte 1, the foreground
		// color in the low 7 bits of byte 2, and the background color in bits 7-13 of the ushort
		// at +2.
		if ((flags & 0x20000000) != 0)
		{
			if ((flags & 0x10000) == 0)
			{
				dxf.Pattern = (BackgroundType)(data[pos + 1] >> 2);
			}
			int colorIndex = 0;
			if ((flags & 0x20000) == 0)
			{
				colorIndex = data[pos + 2] & 0x7F;
				dxf.ForegroundColor = sheets.Palette.GetColor(colorIndex);
			}
			if ((flags & 0x40000) == 0)
			{
				colorIndex = (BitConverter.ToUInt16(data, pos + 2) & 0x3F80) >> 7;
				dxf.BackgroundColor = sheets.Palette.GetColor(colorIndex);
			}
			pos += 4;
		}
		// The 2-byte protection block uses bit 0 for locked and bit 1 for hidden formula.
		if ((flags & 0x40000000) != 0)
		{
			if ((flags & 0x100) == 0)
			{
				dxf.IsLocked = (data[pos] & 1) != 0;
			}
			if ((flags & 0x200) == 0)
			{
				dxf.IsFormulaHidden = (data[pos] & 2) != 0;
			}
			pos += 2;
		}
		return pos;
	}

	/// <summary>
	/// Reads a 2-byte character count and a flag byte, then the text: ASCII at one byte per
	/// character when the flag is zero, otherwise UTF-16 at two bytes per character. Moves pos past
	/// it. Example: a count of 4 uses 7 bytes as ASCII or 11 as UTF-16.
	/// </summary>
	[JavaThrows(true)]
	private static string ReadString(byte[] data, ref int pos)
	{
		int charCount = BitConverter.ToUInt16(data, pos);
		string result = null;
		if (data[pos + 2] == 0)
		{
			result = Encoding.ASCII.GetString(data, pos + 3, charCount);
			pos += 3 + charCount;
		}
		else
		{
			result = Encoding.Unicode.GetString(data, pos + 3, charCount * 2);
			pos += 3 + charCount * 2;
		}
		return result;
	}

	/// <summary>
	/// Reads the current record body and appends following continuation records: id 2165 minus its
	/// first 12 bytes and id 2066 minus its first 4. At any other id it steps back two bytes so
	/// that id is read again. Example: a 100-byte record plus a 40-byte 2165 record gives 128
	/// bytes.
	/// </summary>
	private byte[] ReadFTR(DataInStream stream)
	{
		ReadRecordData(stream, 0);
		byte[] result = recordData;
		while (true)
		{
			id = stream.ReadUShort(tempData);
			if (id == 2165)
			{
				ReadRecordData(stream, 0);
				byte[] destinationArray = new byte[result.Length + length - 12];
				Array.Copy(result, 0, destinationArray, 0, result.Length);
				Array.Copy(recordData, 12, destinationArray, result.Length, length - 12);
				result = destinationArray;
			}
			else if (id == 2066)
			{
				ReadRecordData(stream, 0);
				byte[] destinationArray2 = new byte[result.Length + length - 4];
				Array.Copy(result, 0, destinationArray2, 0, result.Length);
				Array.Copy(recordData, 4, destinationArray2, result.Length, length - 4);
				result = destinationArray2;
			}
			else
			{
				break;
			}
		}
		stream.SeekFromCurrent(-2L);
		return result;
	}

	/// <summary>
	/// Needs at least 38 bytes. The option byte at 28 has bit 1 for even pages and bit 2 for the
	/// first page, and four 2-byte lengths follow at 30-36. Strings come in the order even header,
	/// even footer, first header, first footer, each only when its option bit and length are
	/// nonzero. An out-of-range length returns early and leaves the later parts unset.
	/// </summary>
	private void ReadHeaderFooter(PageSetup setup, DataInStream stream, byte[] guid)
	{
		ReadRecordData(stream, 12);
		if (length >= 38)
		{
			int offset = 28;
			setup.HeaderFooterOption = recordData[offset];
			offset += 2;
			int evenHeaderLength = BitConverter.ToUInt16(recordData, offset);
			int evenFooterLength = BitConverter.ToUInt16(recordData, offset + 2);
			int firstHeaderLength = BitConverter.ToUInt16(recordData, offset + 4);
			int firstFooterLength = BitConverter.ToUInt16(recordData, offset + 6);
			offset += 8;
			if ((setup.HeaderFooterOption & 1) != 0 && evenHeaderLength != 0)
			{
				// Each string repeats its own 2-byte length, then a flag byte choosing ASCII or
				// UTF-16, then the characters.
				evenHeaderLength = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
				if (offset + evenHeaderLength > length)
				{
					return;
				}
				string evenHeader = null;
				if (recordData[offset] == 0)
				{
					evenHeader = Encoding.ASCII.GetString(recordData, offset + 1, evenHeaderLength);
					offset += 1 + evenHeaderLength;
				}
				else
				{
					evenHeader = Encoding.Unicode.GetString(recordData, offset + 1, evenHeaderLength * 2);
					offset += 1 + evenHeaderLength * 2;
				}
				// The text is split into a new three-element script array by
				// PageSetup.ParseHeaderFooter.
				setup.evenHeaderScripts = new string[3];
				PageSetup.ParseHeaderFooter(evenHeader, setup.evenHeaderScripts);
			}
			if ((setup.HeaderFooterOption & 1) != 0 && evenFooterLength != 0)
			{
				if (offset + 2 > length)
				{
					return;
				}
				evenFooterLength = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
				if (offset + evenFooterLength > length)
				{
					return;
				}
				string evenFooter = null;
				if (recordData[offset] == 0)
				{
					evenFooter = Encoding.ASCII.GetString(recordData, offset + 1, evenFooterLength);
					offset += 1 + evenFooterLength;
				}
				else
				{
					evenFooter = Encoding.Unicode.GetString(recordData, offset + 1, evenFooterLength * 2);
					offset += 1 + evenFooterLength * 2;
				}
				setup.evenFooterScripts = new string[3];
				PageSetup.ParseHeaderFooter(evenFooter, setup.evenFooterScripts);
			}
			if ((setup.HeaderFooterOption & 2) != 0 && firstHeaderLength != 0)
			{
				firstHeaderLength = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
				if (offset + firstHeaderLength > length)
				{
					return;
				}
				string firstHeader = null;
				if (recordData[offset] == 0)
				{
					firstHeader = Encoding.ASCII.GetString(recordData, offset + 1, firstHeaderLength);
					offset += 1 + firstHeaderLength;
				}
				else
				{
					firstHeader = Encoding.Unicode.GetString(recordData, offset + 1, firstHeaderLength * 2);
					offset += 1 + firstHeaderLength * 2;
				}
				setup.firstHeaderScripts = new string[3];
				PageSetup.ParseHeaderFooter(firstHeader, setup.firstHeaderScripts);
			}
			if ((setup.HeaderFooterOption & 2) != 0 && firstFooterLength != 0)
			{
				firstFooterLength = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
				string firstFooter = null;
				if (recordData[offset] == 0)
				{
					if (firstFooterLength + offset + 1 <= length)
					{
						firstFooter = Encoding.ASCII.GetString(recordData, offset + 1, firstFooterLength);
						offset += 1 + firstFooterLength;
					}
				}
				else if (firstFooterLength * 2 + offset + 1 <= length)
				{
					firstFooter = Encoding.Unicode.GetString(recordData, offset + 1, firstFooterLength * 2);
					offset += 1 + firstFooterLength * 2;
				}
				// The first-footer array is allocated even when the text does not fit, in which
				// case it stays empty.
				setup.firstFooterScripts = new string[3];
				if (firstFooter != null)
				{
					PageSetup.ParseHeaderFooter(firstFooter, setup.firstFooterScripts);
				}
			}
		}
	}

	/// <summary>
	/// The value byte count is a 4-byte value at 2 and the name length is a byte at 6. The ASCII
	/// name starts at 7 and the UTF-16 value follows it. Example: a 4-character name puts the value
	/// at 11. A value longer than the rest of the record is gathered from following 1084 or 60
	/// records.
	/// </summary>
	private void ReadSheetCustomProperty(DataInStream stream)
	{
		ReadRecordData(stream, 6);
		int valueLength = BitConverter.ToInt32(recordData, 2);
		int nameLength = recordData[6];
		if (nameLength + 7 > length)
		{
			return;
		}
		string name = Encoding.ASCII.GetString(recordData, 7, nameLength);
		int position = 7 + nameLength;
		int available = length - position;
		string value = "";
		if (valueLength > available)
		{
			using (MemoryStream buffer = new MemoryStream())
			{
				buffer.Write(recordData, position, available);
				while (buffer.Length < valueLength)
				{
					id = stream.ReadUShort(tempData);
					if (id == 1084 || id == 60)
					{
						ReadRecordData(stream, 0);
						// Math.Min caps each copy so the buffer never grows past the declared
						// value length.
						buffer.Write(recordData, 0, (int)Math.Min(length, valueLength - buffer.Length));
						continue;
					}
					stream.SeekFromCurrent(-2);
					break;
				}
				// GetBuffer may return a larger array than the data, so only buffer.Length bytes
				// are decoded.
				value = Encoding.Unicode.GetString(buffer.GetBuffer(), 0, (int)buffer.Length);
			}
		}
		else
		{
			value = Encoding.Unicode.GetString(recordData, position, valueLength);
		}
		sheet.InitCustomProperties().Add(name, value);
	}
}
