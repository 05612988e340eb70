/*
 * Parses the BIFF records that describe one pivot table in an XLS worksheet stream and builds a
 * PivotTable object attached to the sheet. Read starts with the SXView record, which binds the
 * table to its pivot cache and fixes the axis counts. It then loops over the records that follow,
 * sending each known record id to a reader that fills fields, axes, line items, formats and
 * external connection details. All readers share the current record id, record buffer and length
 * kept on the instance, along with counts and the synthetic data field set up from the view
 * record. The loop ends at the first unhandled id and rewinds over it. Connection-string pieces
 * gathered across several records are written into the matching DBConnection once the expected
 * count is reached.
 */
using Aspose.Cells.Pivot;
using Aspose.Cells.Pivot.Record;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.ExternalConnections;
using Aspose.Cells.Record;
using Aspose.Ss;

namespace Aspose.Cells.Xls
{
	/// <summary>
	/// An XLS file only has basic data to describe this pivot table which is enough for us to render the pivot table and play interactive UI operation on these pivot tables, like showing details.
	/// 
	/// The rest descriptions refer to: XLS File Format.pdf
	/// 
	/// The main entry function is the Read function which accepts 4 arguments as follows:
	/// 
	/// 1. sheets	-   an instance of a WorksheetCollection to manage all worksheet contents;
	/// 2. sheet	-   an instance of a Worksheet, points to which pivot table is being processed.
	/// 3. reader	-   an instance of a XlsWorkbookReader, holds references of  all essential resources. 
	/// 4. stream	-   an instance of a DataInStream, the stream the records are read from.
	/// 
	/// </summary>
	internal class PivotTableReader
	{
		#region constant fields

		/// <summary>
		/// Supplies record reading, the shared TOffset cursor used by Read16BitString, the compound
		/// file and the format version numbers; every record reader below goes through it.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private XlsWorkbookReader workbookReader;

		/// <summary>
		/// Two-byte scratch buffer handed to ReadUShort each time a record id is read.
		/// </summary>
		private byte[] tempData;
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private DataInStream stream;

		#endregion

		/// <summary>
		/// Id of the record most recently read from the stream; ReadWholeRecord passes it on, so it
		/// must hold the current record's id before that call.
		/// </summary>
		private ushort id = 0;
		/// <summary>
		/// Body of the current record, replaced on each ReadRecordData or ReadWholeRecord call, so
		/// a reader must finish with it before reading the next record.
		/// </summary>
		private byte[] recordData;
		/// <summary>
		/// Record length taken from the workbook reader in ReadRecordData; ReadSxView writes it
		/// back to the workbook reader after the cache read.
		/// </summary>
		private ushort length;
		private PivotTable pivotTable;
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private WorksheetCollection sheets;
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Worksheet sheet;
		/// <summary>
		/// Synthetic data field, created by ReadSxView only when the view declares more than one
		/// data field and null otherwise; ReadSxiVd puts it on an axis and ReadSxDi adds one item
		/// to it per data field.
		/// </summary>
		private PivotField dataField;
		/// <summary>
		/// Row and column line counts, with the field counts below, come from the SXView record at
		/// offsets 32, 34 and 24 to 30; ReadSxLi uses them to size and shape its lines.
		/// </summary>
		private int numberOfRows;
		private int numberOfColumns;
		private int numberOfRowFields;
		private int numberOfColumnFields;
		private int numberOfPageFields;
		private int numberOfDataFields;
		/// <summary>
		/// Query type from the DBQueryExt record at offset 8; ReadExtString assigns the connection
		/// string only when it is 1 or 5.
		/// </summary>
		private int dbt = 0;//1,2,4,5, FROM_DBQUERY, FROM_PARAM_QUERY, FROM_SQL_QUERY, FROM_TABLER 
		/// <summary>
		/// Collects connection-string pieces from ExtString records; null unless an OLE DB
		/// connection record announced at least one piece, in which case ReadExtString keeps the
		/// records but appends nothing.
		/// </summary>
		private StringBuilder connectionStr = null;
		/// <summary>
		/// Pieces still expected; -1 until ReadOleDbConn sets it, so the completion test on zero
		/// cannot pass before that record arrives.
		/// </summary>
		private int extStrCount = -1;
		/// <summary>
		/// Base field index set by an SXAddl record of class 0x1D type 0x38 and used by a later
		/// type 0x3C record to store an item size; -1 until set.
		/// </summary>
		private int _filterFieldIndex = -1;

		internal PivotTableReader()
		{
			tempData = new byte[2]{ 0, 0 };
		}

		/// <summary>
		/// Read all basic data to describe this pivot table.
		/// </summary>
		/// <param name="sheets">An instance of a WorksheetCollection to manage all worksheet contents.</param>
		/// <param name="sheet">An instance of a Worksheet, which points to certain pivot table is being processed.</param>
		/// <param name="reader">An instance of a XlsWorkbookReader, holds references of  all essential resources.</param>
		/// <param name="stream">The stream the records are read from.</param>
        internal void Read(WorksheetCollection sheets, Worksheet sheet, XlsWorkbookReader reader, DataInStream stream)
        {
            // The context is kept on the instance because every record reader reads and advances
            // this same stream and resolves styles, caches and strings through these objects.
            this.sheet = sheet;
            this.sheets = sheets;
            this.stream = stream;
            this.workbookReader = reader;

            // The table is registered on the sheet before any record is parsed, so it stays in the
            // sheet's collection even when parsing stops early.
            pivotTable = new PivotTable(sheet.InitPivotTables());
            pivotTable._doneSxLi = true;
            pivotTable._sxView.InitXlsOption();
            sheet.m_PivotTables.AddRead(pivotTable);
            // The first record is the view record; the counts, cache binding and data field it
            // sets are needed by the readers in the loop.
            ReadSxView();
            // The first SXIVD and the first SXLI describe the row axis and any later ones the
            // column axis, so each flag is cleared after its first use.
            bool isFirstSxLi = true;
            bool isFromLi = true;
            for(; ; )
            {
                // Only the two-byte id is read here; the chosen reader consumes the rest of the
                // record.
                id = stream.ReadUShort(tempData);
                switch (id)
                {
                    case 0x00B1:// SXVD
                        ReadPivotField();
                        break;
                    case 0x00B4:// SXIVD
                        {
                            ReadSxiVd(isFirstSxLi);
                            isFirstSxLi = false;
                            break;
                        }
                    case 0x00B6:// SXPI
                        ReadSxPi();
                        break;
                    case 0x00C5:// SXDI
                        ReadSxDi();
                        break;
                    case 0x00B5:// SXLI
                        {
                            ReadSxLi(isFromLi);
                            isFromLi = false;
                            break;
                        }
                    case 0x00F1:// SxEx
                        ReadSxEx();
                        break;
                    case 0x0802:// QsiSXTag
                        ReadSxTag();
                        break;
                    case 0x0810:
                        ReadSxViewEx9();
                        break;
                    case 0x864:
                        ReadRecord0864();
                        break;
                    case 0x803:
                        ReadDBQueryExt();
                        break;
                    case 0x80A:
                        ReadOleDbConn();
                        break;
                    case 0x804:
                        ReadExtString();
                        break;
                    default:
                        {
                            //There may be some other record that Aspose.Cells doesn't need, we just skip it.
                            stream.SeekFromCurrent(-2);
                            // Rewinding over the id leaves that record for the caller; this is the
                            // only way out of the loop.
                            return;
                        }
                }
            }
        }

		/// <summary>
		/// Copies the DisplayImmediateItems value collected from additional-info records onto the
		/// view, as a separate step after the records have been read.
		/// </summary>
		internal void DoAterReading()
		{
			pivotTable._sxView.DisplayImmediateItems = pivotTable._additionalInfos.DisplayImmediateItems;
		}

		/// <summary>
		/// Keeps the raw record for the external source, then reads the number of connection-string
		/// pieces at offset 10. A positive count starts a fresh buffer; zero or less sets it to
		/// null, so later pieces are not collected.
		/// </summary>
		private void ReadOleDbConn()
		{
			// OLE DB connection data. see 2.4.180
			ReadWholeRecord();
			pivotTable.keepExternalSourceData.Add(recordData);
			int offset = 10;
			extStrCount = BitConverter.ToInt16(recordData, offset);
			if (extStrCount > 0)
			{
				connectionStr = new StringBuilder();
			}
			else
			{
				connectionStr = null;
			}
		}

		/// <summary>
		/// Keeps the raw record and stores the query type found at offset 8, which ReadExtString
		/// checks before writing a connection string.
		/// </summary>
		private void ReadDBQueryExt()
		{
			ReadWholeRecord();
			pivotTable.keepExternalSourceData.Add(recordData);
			int offset = 8;
			dbt = BitConverter.ToInt16(recordData, offset);
		}

		/// <summary>
		/// Appends one connection-string piece and counts it down. With a count of 2, the second
		/// piece brings extStrCount to 0 and triggers the assignment; any later piece drives it
		/// below 0, so nothing is assigned again.
		/// </summary>
		private void ReadExtString()
		{
			// See 1B7 DBQueryExt
			ReadWholeRecord();
			pivotTable.keepExternalSourceData.Add(recordData);
			string connStrPart = GetExtString(recordData);
			if (connectionStr != null)
			{
				connectionStr.Append(connStrPart);
				extStrCount--;
			}

			// The full string is applied only when the cache is external; the connection is then
			// matched by the cache's ConnectionId.
			if (extStrCount == 0 && connectionStr != null && pivotTable._pivotCache._DataSource.Type == PivotTableSourceType.External)
			{
				int connId = ((ExternalPivotCacheDataSource)pivotTable._pivotCache._DataSource).ConnectionId;
				ExternalConnectionCollection connCol = workbookReader.sheets.Workbook.DataConnections;
				int connNum = connCol.Count;
				// Linear search through the workbook's connections; the first DBConnection with
				// the matching id takes the string and the cache command, and the search stops
				// there.
				for (int i = 0; i < connNum; i++)
				{
					ExternalConnection conn = connCol[i];
					if (conn.id == connId && conn is DBConnection && (dbt == 1 || dbt == 5))
					{
						((DBConnection)conn).ConnectionString = connectionStr.ToString();
						((DBConnection)conn).Command = ((ExternalPivotCacheDataSource)pivotTable._pivotCache._DataSource).commandStr;
						break;
					}
				}
			}
		}

		/// <summary>
		/// The total character count sits at offset 8, where ReadBiffString also begins. Segments
		/// are read and joined until their lengths cover the count: a count of 5 read as segments
		/// of 3 and 2 takes two reads. A count of zero or less returns an empty string.
		/// </summary>
		private string GetExtString(byte[] recordData)
		{
			// One-element array so ReadBiffString can advance the position in place across calls.
			int[] offset = new int[] { 8 };
			int n = BitConverter.ToInt16(recordData, offset[0]);
			StringBuilder str = new StringBuilder();
			while (n > 0)
			{
				string s = BiffStringHelper.ReadBiffString(recordData, offset);
				n -= s.Length;
				str.Append(s);
			}
			return str.ToString();
		}

		/// <summary>
		/// Reads one SxFormat group: the header, an SxRule with its SxFilt and SxItm records, then
		/// an SxDXF style. When any expected record is missing, it rewinds over the unexpected id
		/// and returns without adding the format, so the caller sees that record next. Only a
		/// complete group reaches _formats.
		/// </summary>
		private void ReadSxFormat()
		{
			ReadRecordData(4);//sxfmla
			PivotTableFormat format = new PivotTableFormat(pivotTable._formats);
			// The low four bits of the first byte give the format action type.
			format._ActionType = (PivotFormatActionType)(recordData[0] & 0x0F);
			int cnt = BitConverter.ToUInt16(recordData, 2);

			id = stream.ReadUShort(tempData);
			if (id == 0x00F0)// SxRule
			{
				ReadRecordData(8);
				PivotArea pa = format.PivotArea;
				pa.Dim = recordData[0];
				pa.FieldIndex = recordData[1];
				pa.Option = BitConverter.ToUInt16(recordData, 2);
				int areaCnt = BitConverter.ToUInt16(recordData, 6);
				// Row and column bounds of a partial area are read only when the rule record is
				// exactly 12 bytes long.
				if (pa.IsPartial)
				{
					if (recordData.Length == 12)
					{
						pa.IrwFirst = recordData[8];
						pa.IrwLast = recordData[9];
						pa.IcolFirst = recordData[10];
						pa.IcolLast = recordData[11];
					}
				}
				// One SxFilt record is expected per area in the rule, and each may be followed by
				// an SxItm record listing item indexes.
				for (int i = 0; i < areaCnt; i++)
				{
					id = stream.ReadUShort(tempData);
					if (id == 0x00F2)// SxFilt
					{
						ReadRecordData(8);
						PivotAreaFilter paf = new PivotAreaFilter();
						pa._filters.Add(paf);
						paf.Option1 = BitConverter.ToUInt16(recordData, 0);
						paf.Option2 = BitConverter.ToUInt16(recordData, 2);
						paf.SubtotalsSet = BitConverter.ToUInt16(recordData, 4);
						int itemsCnt = BitConverter.ToUInt16(recordData, 6);
						if (itemsCnt > 0)
						{
							id = stream.ReadUShort(tempData);
							if (id == 0x00F5)// SxItm
							{
								ReadRecordData(4 * itemsCnt);
								// Two bytes per item index, stopping at itemsCnt or at the end of
								// the buffer, whichever comes first; itemsCnt 3 reads offsets 0, 2
								// and 4.
								for (int j = 0, k = 0; k < itemsCnt && j < recordData.Length; k++)
								{
									paf.ItemIndexes.Add(BitConverter.ToUInt16(recordData, j));
									j += 2;
								}
							}
							else
							{
								stream.SeekFromCurrent(-2);
								return;
							}
						}
					}
					else
					{
						stream.SeekFromCurrent(-2);
						return;
					}
				}

			}
			else
			{
				stream.SeekFromCurrent(-2);
				return;
			}

			id = stream.ReadUShort(tempData);
			if (id == 0x00F4)// SxDXF
			{
				// The style is decoded from offset 0 of the SxDXF body; the end offset ReadDXFN
				// returns is not needed here.
				ReadRecordData(0);
				int offset = 0;
				Style dxf = new Style(sheets);
				if (recordData != null)
				{
					offset = ReadDXFN(recordData, offset, dxf);
					format.SetReadStyle(dxf);
				}
			}
			else
			{
				stream.SeekFromCurrent(-2);
				return;
			}
			pivotTable._formats.Add(format);
		}

		/// <summary>
		/// Decodes a differential format block into dxf. A 32-bit mask at pos selects which blocks
		/// follow, in fixed order: number format, font, alignment, border, fill and protection.
		/// Each block advances pos by its own size. Inside a block, an attribute is applied only
		/// when its low mask bit is clear. Returns the offset after the last block consumed.
		/// </summary>
		int ReadDXFN(byte[] data, int pos, Style dxf)
		{
			uint mask = BitConverter.ToUInt32(data, pos); //1 byte offset = 0
			pos += 4;
			ushort op = BitConverter.ToUInt16(data, pos);
			// The built-in flag is the low bit of the first byte of the 16-bit word that follows
			// the mask.
			bool isBuiltIn = ((data[pos] & 0x01) != 0);
			// not stored:  & 0x02
			pos += 2;

			// A zero mask means no blocks follow, so only the 6-byte header is consumed.
			if (mask == 0)
				return pos;

			// number format: 4.126
			if ((mask & 0x02000000) != 0)
			{
				// In this branch the format index is the byte at pos+1, and the workbook format
				// list is searched for a custom string with that index. In the other branch a
				// length-prefixed string follows instead, read only when both 16-bit lengths are
				// positive.
				if (!isBuiltIn)
				{
					int fidx = data[pos + 1];
					// data[pos]: is custom format
					for (int i = 0; i < sheets.FormatObjList.Count; i++)
					{
						FormatRecord record = (FormatRecord)(sheets.FormatObjList[i]);
						if (record.Index == fidx)
						{
							if (record.Custom == null || record.Custom == "")
							{
							}
							else
							{
								dxf.InnerCustom = record.Custom;
							}
							break;
						}
					}

					dxf.Number = fidx;
					if (dxf.Number == 14) dxf.InnerCustom = "0.00%";
					pos += 2;
				}
				else
				{
					int sttlen = BitConverter.ToInt16(recordData, pos);
					pos += 2;
					if (sttlen > 0)
					{
						int datalen = BitConverter.ToInt16(recordData, pos);
						pos += 2;
						if (datalen > 0)
						{
							dxf.InnerCustom = ReadString(ref pos, datalen);
						}
					}
				}
			}

			//Font: 4.192
			if ((mask & 0x04000000) != 0)
			{
				// See: XlsReader.ParseFontData
				int name_len = data[pos];
				// Font block offsets are relative to pos. The name length is at 0 and the name
				// starts at 1. Height is at 64, style bits at 68, weight at 72, escapement at 74,
				// underline at 76, colour at 80 and option bits at 88. Three ints at 92, 96 and
				// 100 each gate one attribute, which applies when the int is zero.
				bool _hasCharset;
				bool _hasFamily;
				bool _hasBold;
				bool _hasUnderline;
				bool _hasEsc;
				int color_int;
				if (name_len > 0)
				{
					int name_pos;
					name_pos = pos + 1;
					dxf.Font.SetReadName(ReadString(ref name_pos, name_len));
				}
				_hasEsc = (BitConverter.ToInt32(data, pos + 92) == 0);
				_hasUnderline = (BitConverter.ToInt32(data, pos + 96) == 0);
				_hasBold = (BitConverter.ToInt32(data, pos + 100) == 0);
				_hasFamily = ((data[pos + 88] & 0x02) == 0);
				_hasCharset = ((data[pos + 88] & 0x80) == 0);
				color_int = BitConverter.ToInt32(data, pos + 80);
				// A colour or height of -1 means the value is not given and the style keeps its
				// current one.
				if (color_int != -1)
				{
					dxf.Font.Color = sheets.Palette.GetColor(color_int);
				}

				color_int = BitConverter.ToInt32(data, pos + 64);
				if (color_int != -1)
				{
					// The height is stored in twentieths of a point, so 240 becomes size 12.
					dxf.Font.Size = (short)(color_int / 20);
				}

				// Italic is read only when bit 0x02 at +88 is clear, and strikeout below only when
				// bit 0x80 there is clear.
				if (_hasFamily)
				{
					dxf.Font.IsItalic = ((data[pos + 68] & 0x02) != 0);
				}

				if (_hasEsc)
				{
					switch (BitConverter.ToInt16(data, pos + 74))
					{
						case 1:
							dxf.Font.IsSuperscript = true;
							break;
						case 2:
							dxf.Font.IsSubscript = true;
							break;
					}
				}

				if (_hasBold)
				{
					dxf.Font.Weight = BitConverter.ToUInt16(data, pos + 72);
				}

				if (_hasCharset)
				{
					dxf.Font.IsStrikeout = ((data[pos + 68] & 0x80) != 0);
				}

				if (_hasUnderline)
				{
					switch (data[pos + 76])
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
						case 0x21:
							dxf.Font.Underline = FontUnderlineType.Accounting;
							break;
						case 0x22:
							dxf.Font.Underline = FontUnderlineType.DoubleAccounting;
							break;
					}
				}
				// The font block is always 118 bytes, whatever the name length.
				pos += 118;
			}

			//Alignment: 4.8
			if ((mask & 0x08000000) != 0)
			{
				// The low three bits of the first byte give horizontal alignment, bits 4 to 6
				// vertical alignment, and 0x08 wrapping.
				if ((mask & 0x00000001) == 0)
				{
					dxf.HorizontalAlignment = EnumHelper.ToTextAlignmentType(data[pos] & 0x07, false);
				}
				if ((mask & 0x00000002) == 0)
				{
					dxf.VerticalAlignment = EnumHelper.ToTextAlignmentType((data[pos] & 0x70) >> 4, true);
				}
				if ((mask & 0x00000004) == 0)
				{
					dxf.IsTextWrapped = ((data[pos] & 0x08) != 0);
				}

				if ((mask & 0x00000008) == 0)
				{
					dxf.RotationAngle = data[pos + 1];
				}

				if ((mask & 0x00000010) == 0)
				{//indent not used
				}

				if ((mask & 0x00000020) == 0)
				{
					int indent = (data[pos + 2] & 0x0f);
					int direct_level = data[pos + 4];
					// The byte at pos+4 gives the indent level unless it is 255; then the 4-bit
					// indent at pos+2 is used, so 255 with a low nibble of 3 yields 3.
					if (direct_level != 255)
					{
						dxf.IndentLevel = direct_level;
					}
					else
					{
						dxf.IndentLevel = indent;
					}
				}

				if ((mask & 0x00000040) == 0)
				{
					dxf.ShrinkToFit = ((data[pos + 2] & 0x10) != 0);
				}

				if ((mask & 0x00000080) == 0)
				{//merge
				}

				// Bits 6 and 7 at pos+2 give the text direction; the value 3 leaves the direction
				// unchanged.
				if ((mask & 0x80000000) == 0)
				{
					switch ((data[pos + 2] & 0xc0) >> 6)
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

			//Border: 4.3
			if ((mask & 0x10000000) != 0)
			{
				// Bit 0x04 of the flags word marks the borders as an outline.
				if ((op & 0x04) != 0)
				{
					dxf.Borders.Outline = true;
				}
				// record1 packs four 4-bit line styles for left, right, top and bottom, so 0x2001
				// gives left style 1 and bottom style 2. The first 16 bits of record2 hold the
				// left colour in bits 0 to 6, the right colour in bits 7 to 13 and the two
				// diagonal flags in bits 14 and 15.
				ushort record1 = BitConverter.ToUInt16(data, pos);
				UInt32 record2 = BitConverter.ToUInt16(data, pos + 2);
				int undouble_color = 0;
				bool diagBorderDown, diagBorderUp;
				if ((mask & 0x00000400) == 0)
				{
					dxf.Borders[BorderType.LeftBorder].LineStyle = (CellBorderType)((int)record1 & 0x000F);
					undouble_color = (int)record2 & 0x0000007F;
					dxf.Borders[BorderType.LeftBorder].Color = sheets.Palette.GetColor(undouble_color);
				}
				if ((mask & 0x00000800) == 0)
				{
					dxf.Borders[BorderType.RightBorder].LineStyle = (CellBorderType)((record1 & 0x00F0) >> 4);
					undouble_color = ((int)record2 & 0x00003f80) >> 7;
					dxf.Borders[BorderType.RightBorder].Color = sheets.Palette.GetColor(undouble_color);
				}

				// The diagonal flags are taken now because record2 is reloaded next from pos+4.
				// That word holds the top and bottom colours in bits 0 to 13, the diagonal colour
				// in bits 14 to 20 and the diagonal style in bits 21 to 24.
				diagBorderDown = (record2 & 0x00004000) != 0;
				diagBorderUp = (record2 & 0x00008000) != 0;
				record2 = BitConverter.ToUInt32(data, pos + 4);
				if ((mask & 0x00001000) == 0)
				{
					dxf.Borders[BorderType.TopBorder].LineStyle = (CellBorderType)((record1 & 0x0F00) >> 8);
					undouble_color = (int)record2 & 0x0000007F;
					dxf.Borders[BorderType.TopBorder].Color = sheets.Palette.GetColor(undouble_color);
				}
				if ((mask & 0x00002000) == 0)
				{
					dxf.Borders[BorderType.BottomBorder].LineStyle = (CellBorderType)((record1 & 0xF000) >> 12);
					undouble_color = ((int)record2 & 0x00003f80) >> 7;
					dxf.Borders[BorderType.BottomBorder].Color = sheets.Palette.GetColor(undouble_color);
				}

				// Both diagonals share the same style and colour bits and are set only when their
				// flag was on in the first word.
				if ((mask & 0x00004000) == 0 && diagBorderDown)
				{
					dxf.Borders[BorderType.DiagonalDown].LineStyle = (CellBorderType)((record2 & 0x01e00000) >> 21);
					undouble_color = ((int)record2 & 0x1FC000) >> 14;
					dxf.Borders[BorderType.DiagonalDown].Color = sheets.Palette.GetColor(undouble_color);
				}

				if ((mask & 0x00008000) == 0 && diagBorderUp)
				{
					dxf.Borders[BorderType.DiagonalUp].LineStyle = (CellBorderType)((record2 & 0x01e00000) >> 21);
					undouble_color = ((int)record2 & 0x1FC000) >> 14;
					dxf.Borders[BorderType.DiagonalUp].Color = sheets.Palette.GetColor(undouble_color);
				}
				pos += 8;
			}

			//Back: 4.48
			if ((mask & 0x20000000) != 0)
			{
				// The pattern is the top six bits of the byte at pos+1, the foreground colour the
				// low seven bits at pos+2, and the background colour bits 7 to 13 of the word at
				// pos+2.
				if ((mask & 0x00010000) == 0)
				{
					dxf.Pattern = (BackgroundType)(data[pos + 1] >> 2);
				}
				int undouble_color = 0;

				if ((mask & 0x00020000) == 0)
				{
					undouble_color = data[pos + 2] & 0x7f;
					dxf.ForegroundColor = sheets.Palette.GetColor(undouble_color);
				}

				if ((mask & 0x00040000) == 0)
				{
					undouble_color = (BitConverter.ToUInt16(data, pos + 2) & 0x3f80) >> 7;

					dxf.BackgroundColor = sheets.Palette.GetColor(undouble_color);
				}
				pos += 4;
			}

			//Protection: 4.115
			if ((mask & 0x40000000) != 0)
			{
				// Bit 0x01 of the protection byte is the lock flag and 0x02 the formula-hidden
				// flag, each gated by its own mask bit.
				if ((mask & 0x00000100) == 0)
				{
					dxf.IsLocked = ((data[pos] & 0x01) != 0);
				}

				if ((mask & 0x00000200) == 0)
				{
					dxf.IsFormulaHidden = ((data[pos] & 0x02) != 0);
				}
				pos += 2;
			}

			if (pos + 8 < data.Length)
			{
				//Extension data
				pos += 6;//Skip formatRecord and ixfe
				// With more than 8 bytes left, the block carries extension properties of cbExt
				// size; they are parsed by the workbook reader and applied to dxf using the file's
				// format version numbers.
				ushort cbExt = BitConverter.ToUInt16(data, pos);
				pos += 2;

				XFExternsionPropertyCollection xfProp_Set = new XFExternsionPropertyCollection();
				pos = workbookReader.ReadExtProp(xfProp_Set, data, pos, cbExt);
				xfProp_Set.ToStyle(dxf, workbookReader.FnMajor, workbookReader.FnMinor);
			}
			return pos;
		}

		/// <summary>
		/// Handles the SXAddl-style records named at its nested case. Each body from offset 4 on is
		/// kept in _additionalInfos. Byte 4 then selects a group and byte 5 a type: table style
		/// name, field-list flag, extended view options, a field name with one follow-up record,
		/// and a filter field index with its item size.
		/// </summary>
		private void ReadRecord0864()
		{
			ReadRecordData(4);//sxfrecb
			// The copy drops the first four bytes of the body.
			byte[] bt = new byte[recordData.Length - 4];
			Array.Copy(recordData, 4, bt, 0, bt.Length);
			pivotTable._additionalInfos.Add(bt);
			SxView view = pivotTable._sxView;
			
			if (recordData[4] == 0)
			{
				if (recordData[5] == 0x1e)
				{
					// Pivot table style
					int offset = 14;
					// The character count sits at offset 14, and the UTF-16 name without a flag
					// byte follows at 16.
					int cc = BitConverter.ToInt16(recordData, offset);
					if (cc > 0)
					{
						offset += 2;
						pivotTable.PivotTableStyleName = ReadUniCodeString(ref offset, cc);
					}
				}
				else if (recordData[5] == 0x02)
				{
					pivotTable._sxView.DisableFieldList = (recordData[7] & 0x04) != 0;
				}
				else if (recordData[5] == 0x19)
				{
					//SXViewEx: Extended View Settings
					//Offset Size Contents
					//0 8 BIFF record header
					//8 2 11 (1, v[2])(004BH for v[3])
					//10 2 0
					//12 2 Bit Flags, see below
					//14 2 Miscellaneous Settings, see below
					//16 8 Reserved, can be any value
					int option = BitConverter.ToInt16(recordData, 6);
					// ShowDrill, ShowDataTips, ShowHeaders and CustomListSort are true when their
					// bit is clear; the other flags are true when their bit is set.
					view.IsCompact = (option & 0x0001) != 0;
					view.IsOutline = (option & 0x0002) != 0;
					view.IsCompactData = (option & 0x0004) != 0;
					view.IsDataOutline = (option & 0x0008) != 0;
					view.IsDropZones = (option & 0x0010) != 0;
					view.IsSingleFilterPerField = (option & 0x0080) != 0;
					view.FieldListSortAscending = (option & 0x0100) != 0;
					view.CustomListSort = (option & 0x0400) == 0;

					option = BitConverter.ToInt16(recordData, 8);
					view.ShowDrill = (option & 0x0010) == 0;
					view.PrintDrill = (option & 0x0020) != 0;
					view.ShowMemberPropertyTips = (option & 0x0040) != 0;
					view.ShowDataTips = (option & 0x0080) == 0;
					// The indent occupies bits 8 to 14 of the second option word.
					view.Indent = (option >> 8) & 0x7F;
					view.ShowHeaders = (option & 0x8000) == 0;
				}
			}
			else if (recordData[4] == 0x17)
			{
				PivotField field = null;
				switch (recordData[5])
				{
					case 0:
						//sxExtFld/sxExtSubField
						//Offset   Size    Contents
						//0        8       BIFF record header
						//8        2       1
						//10       2       0
						//12       2       Cch
						//14       var     name
						int offset = 12;
						// The field is looked up in BaseFields by the name at offset 14 and stays
						// null when the count is zero.
						int cch = BitConverter.ToInt16(recordData, offset);
						if (cch > 0)
						{
							workbookReader.TOffset[0] = offset + 2;
							string name = workbookReader.Read16BitString(recordData, workbookReader.TOffset, cch);
							field = pivotTable.BaseFields[name];
						}

						// Every case returns, so exactly one more record is read: an SXAddl record
						// that is kept and may set two field flags, or any other record, which is
						// rewound for the caller.
						while (true)
						{
							id = stream.ReadUShort(tempData);
							switch (id)
							{
								case 0x0864:// SXAddl
									ReadRecordData(4);
									bt = new byte[recordData.Length - 4];
									Array.Copy(recordData, 4, bt, 0, bt.Length);
									pivotTable._additionalInfos.Add(bt);
									if (recordData[5] == 0x19)
									{
										//SXViewEx9: Pivot Table Extension Record
										if (field != null)
										{
											// New items are included when bit 0x20 is clear;
											// compact display is on when bit 0x08 is set.
											field.IsIncludeNewItemsInFilter = ((recordData[6] & 0x0020) == 0);
											field.ShowCompact = ((recordData[6] & 0x0008) != 0);
										}
									}
									return;
								default:
									stream.SeekFromCurrent(-2);
									return;
							}
						}
				}
			}
			else if (recordData[4] == 0x1D)
			{
				int offset = 0;
				if (recordData[5] == 0x38)
				{
					//PivotChangeList:Rules for Pivot Table View Changes
					//Offset Size Contents
					//0 8 BIFF record header
					//8 4 0 or 1. 0 = Table changes; 1 = Conflict resolutions
					offset = 6;
					// The base field index is a 32-bit value at offset 6 and is used by the 0x3C
					// record that follows.
					this._filterFieldIndex = BitConverter.ToInt32(recordData, offset);
				}
				else if (recordData[5] == 0x3C)
				{
					// Change Record
					//Offset   Size   Contents
					//0        8      BIFF record header
					//8        4      Item size (pixel)
					offset = 20;
					// The item size is a double at offset 26, truncated to int, and stored only
					// when _filterFieldIndex points inside BaseFields.
					offset += 6;
					double size = BitConverter.ToDouble(recordData, offset);
					if (_filterFieldIndex >= 0 && _filterFieldIndex < pivotTable.BaseFields.Count)
					{
						PivotField field = pivotTable.BaseFields[_filterFieldIndex];
						field._sxVd._showItemSize = (int)size;
					}
				}
			}
		}

		/// <summary>
		/// Created and updated versions both come from byte 12 and the minimum refreshable version
		/// from byte 13. The table name at 16 is read only to move TOffset to the 16-bit selection
		/// flag after it; any nonzero value marks the table as selected.
		/// </summary>
		private void ReadSxTag()
		{
			ReadRecordData(16);
			pivotTable._sxView._createdVersion = pivotTable._sxView._updatedVersion = recordData[12];
			pivotTable._sxView._minRefreshableVersion = recordData[13];
			workbookReader.TOffset[0] = 16;
			string tableName = workbookReader.Read16BitString(recordData, workbookReader.TOffset);
			int selected = BitConverter.ToUInt16(recordData, workbookReader.TOffset[0]);
			pivotTable._isSelected = (selected != 0);
		}

		/// <summary>
		/// Only three bits of the option word are used: print titles, outline and repeat items on
		/// each printed page.
		/// </summary>
		private void SetSxViewEx9Option(SxView sxView, int option)
		{
			sxView.SetPrintTitles = (option & 0x0002) != 0;
			sxView.IsOutline = (option & 0x0004) != 0;
			sxView.RepeatItemsOnEachPrintedPage = (option & 0x0020) != 0;
		}

		/// <summary>
		/// Reads the option int at 8 and the auto-format value at 12, mapped through PivotHelper.
		/// The grand-total name is read only when the count at 14 is positive, starting at 16.
		/// </summary>
		private void ReadSxViewEx9()
		{
			ReadRecordData(16);//SXViewEx9
			SxView sxView = pivotTable._sxView;
			SetSxViewEx9Option(sxView, BitConverter.ToInt32(recordData, 8));
			sxView.SetRead03AutoFormatType(pivotTable, PivotHelper.PivotTableFormatValueToType(BitConverter.ToUInt16(recordData, 12)));
			int offset = 14;
			int cch = BitConverter.ToInt16(recordData, offset);
			if (cch > 0)
			{
				workbookReader.TOffset[0] = offset + 2;
				sxView._grandTotalName = workbookReader.Read16BitString(recordData, workbookReader.TOffset, cch);
			}
		}

		/// <summary>
		/// Builds line items for the row axis on the first call and the column axis otherwise. Each
		/// line holds 4 plus the axis field count of 16-bit values, so 2 row fields give 6-value,
		/// 12-byte lines. The list is attached to the table before it is filled, so a stop midway
		/// leaves the lines read so far.
		/// </summary>
		private void ReadSxLi(bool isFirst)
		{
			ReadRecordData(0);
			int lineCount = 0;
			int cIdxItm;
			List<PivotLine> sxLi = null;
			if (isFirst)
			{
				lineCount = numberOfRows;
				pivotTable._rowSxLi = sxLi = new List<PivotLine>(lineCount);
				cIdxItm = numberOfRowFields;
			}
			else
			{
				lineCount = numberOfColumns;
				pivotTable._columnSxLi = sxLi = new List<PivotLine>(lineCount);
				cIdxItm = numberOfColumnFields;
			}
			int offset = 0;
			int index = 4 + cIdxItm;
			int[] line = null;
			for (int i = 0; i < lineCount; i++)
			{
				// The line does not fit in what remains of the record. With a 100-byte record and
				// 12-byte lines, eight lines end at 96, and the ninth takes 2 values here and 4
				// from a Continue record. If no Continue follows, the partial line is dropped and
				// reading stops.
				if (offset + index * 2 > recordData.Length)
				{
					line = new int[index];
					int p = 0;
					for (; offset < recordData.Length; offset += 2)
					{
						line[p++] = BitConverter.ToInt16(recordData, offset);
					}
					id = stream.ReadUShort(tempData);
					if (id == 0x003C)// Continue
					{
						ReadRecordData(0);
					}
					else
					{
						stream.SeekFromCurrent(-2);
						return;
					}
					offset = 0;
					for (; p < index; p++)
					{
						line[p] = BitConverter.ToInt16(recordData, offset);
						offset += 2;
					}
					sxLi.Add(new PivotLine(line, false, null));
					// When the Continue body is used up exactly and the next record is another
					// SXLI, reading stops so the Read loop dispatches that record.
					if (offset == recordData.Length)
					{
						int nextId = stream.ReadUShort(tempData);
						stream.SeekFromCurrent(-2);
						if (nextId == 0x00B5)// SXLI
						{
							return;
						}
					}
					continue;
				}
				line = new int[index];
				for (int k = 0; k < line.Length; k++)
				{
					line[k] = BitConverter.ToInt16(recordData, offset);
					offset += 2;
				}
				sxLi.Add(new PivotLine(line, false, null));
			}
		}

		/// <summary>
		/// Reads the fixed 44-byte view record. The cache index at offset 14 selects a workbook
		/// pivot cache. For sheet, consolidation and external sources, that cache's records are
		/// read and bound to the table; other types leave _pivotCache unset. Then the table area,
		/// axis counts, option bits and names are read.
		/// </summary>
		private void ReadSxView()
		{
			ReadRecordData(44);
			int pivotCacheId = BitConverter.ToUInt16(recordData, 14);
			if (sheets.PivotCaches.Count > 0)
			{
				PivotCache cache = sheets.PivotCaches[pivotCacheId];
				switch (cache.SourceType)
				{
					case PivotTableSourceType.Sheet:
					case PivotTableSourceType.Consolidation:
						XlsPivotCacheReader pcReader = new XlsPivotCacheReader();
						pcReader.Read(cache, sheet, workbookReader);
						pivotTable._pivotCache = cache;
						break;
					case PivotTableSourceType.External:
						XlsPivotCacheReader pcReader2 = new XlsPivotCacheReader();
						pcReader2.Read(cache, sheet, workbookReader);
						pivotTable._pivotCache = cache;
						// External sources get a list for the raw connection records that
						// ReadOleDbConn, ReadDBQueryExt and ReadExtString keep.
						if (pivotTable.keepExternalSourceData == null)
						{
							pivotTable.keepExternalSourceData = new ArrayList();
						}
						break;
					default:
						break;
				}
			}
			// The workbook reader's RecordLength is set back to this view record's length, saved
			// in ReadRecordData before the cache was read.
			workbookReader.RecordLength = length;
			pivotTable._row = BitConverter.ToUInt16(recordData, 0);
			pivotTable._lastRow = BitConverter.ToUInt16(recordData, 2);
			// The first and last columns are single bytes at offsets 4 and 6, and the first data
			// column is the byte at 12.
			pivotTable._column = recordData[4];
			pivotTable._lastColumn = recordData[6];
			pivotTable.firstHeaderRow = BitConverter.ToUInt16(recordData, 8);
			pivotTable.firstDataRow = BitConverter.ToUInt16(recordData, 10);
			pivotTable.firstDataCol = recordData[12];
			numberOfRowFields = BitConverter.ToUInt16(recordData, 24);
			numberOfColumnFields = BitConverter.ToUInt16(recordData, 26);
			numberOfPageFields = BitConverter.ToUInt16(recordData, 28);
			numberOfDataFields = BitConverter.ToUInt16(recordData, 30);
			numberOfRows = BitConverter.ToUInt16(recordData, 32);
			numberOfColumns = BitConverter.ToUInt16(recordData, 34);
			SetSxViewOption(pivotTable._sxView, BitConverter.ToUInt16(recordData, 36));
			pivotTable._sxView._number = BitConverter.ToInt16(recordData, 38);
			ushort v1;
			ushort v2;
			v1 = BitConverter.ToUInt16(recordData, 40);
			v2 = BitConverter.ToUInt16(recordData, 42);
			// The view name and data name lengths at 40 and 42 are used in turn, with TOffset
			// moving past the first string to the second.
			workbookReader.TOffset[0] = 44;
			pivotTable._sxView._name = workbookReader.Read16BitString(recordData, workbookReader.TOffset, v1);
			pivotTable._sxView._dataName = workbookReader.Read16BitString(recordData, workbookReader.TOffset, v2);

			// With more than one data field, a synthetic field with source index -2, acting as its
			// own source, stands for the data fields on a row or column axis.
			if (numberOfDataFields > 1)
			{
				dataField = new PivotField();
				dataField._IndexInSourceFields = -2;
				dataField._u_pivotFields = pivotTable.BaseFields;
				dataField._sourceField = dataField;
				pivotTable._dataPivotField = dataField;
			}
		}

		/// <summary>
		/// Looks for the _SX_DB_CUR storage, then _SX_DB, in the compound file and removes the
		/// stream named from cache.Id by IntToStrX4; it does nothing when the storage or the stream
		/// is absent.
		/// </summary>
		private void RemoveCacheIdStorage(PivotCache cache)
		{
			FileSystem cfs = workbookReader.CompoundFile;
			MemoryStorage m = cfs.Root.GetStorage("_SX_DB_CUR");
			if (m == null)
			{
				m = cfs.Root.GetStorage("_SX_DB");
			}

			if (m == null)
				return;

			string name = Aspose.Cells.Internal.Porting.PalFormatter.IntToStrX4(cache.Id);
			System.IO.MemoryStream ms2 = m.GetStream(name);
			if (ms2 == null)
			{
				return;
			}

			m.Remove(name);
		}

		/// <summary>
		/// A flag byte selects the encoding: 0 reads count bytes as ISO-8859-1, anything else reads
		/// count UTF-16 characters. The offset moves past the flag and the text, so a count of 3
		/// advances it by 4 or by 7.
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		private string ReadString(ref int offset, int count)
		{
			string retValue = null;
			if (recordData[offset] == 0)
			{
				retValue = Encoding.GetEncoding(28591).GetString(recordData, offset + 1, count);
				offset = offset + count + 1;
			}
			else
			{
				retValue = UnicodeEncoding.Unicode.GetString(recordData, offset + 1, count * 2);
				offset = offset + count * 2 + 1;
			}
			return retValue;
		}

		/// <summary>
		/// Reads count UTF-16 characters with no flag byte and advances the offset by twice the
		/// count.
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		private string ReadUniCodeString(ref int offset, int count)
		{
			string retValue = null;
			retValue = UnicodeEncoding.Unicode.GetString(recordData, offset, count * 2);
			offset = offset + count * 2;
			return retValue;
		}

		/// <summary>
		/// Drop zones are always switched on here; the option bits, with 0x0004 unused, set the
		/// grand totals and the auto-format apply flags.
		/// </summary>
		private void SetSxViewOption(SxView sxView, int option)
		{
			sxView.IsDropZones = true;
			sxView.ShowColumnGrand = (option & 0x0001) != 0;
			sxView.ShowRowGrand = (option & 0x0002) != 0;
			sxView.IsAutoFormat = (option & 0x0008) != 0;
			sxView.ApplyNumberFormats = (option & 0x0010) != 0;
			sxView.ApplyFontFormats = (option & 0x0020) != 0;
			sxView.ApplyAlignmentFormats = (option & 0x0040) != 0;
			sxView.ApplyBorderFormats = (option & 0x0080) != 0;
			sxView.ApplyPatternFormats = (option & 0x0100) != 0;
			sxView.ApplyWidthHeightFormats = (option & 0x0200) != 0;
		}

		/// <summary>
		/// Each of the eight low bits maps to one view flag.
		/// </summary>
		private void SetSxExOption2(SxView sxView, int option2)
		{
			sxView.EnableWizard = (option2 & 0x0001) != 0;
			sxView.EnableDrilldown = (option2 & 0x0002) != 0;
			sxView.EnableFieldDialog = (option2 & 0x0004) != 0;
			sxView.PreserveFormatting = (option2 & 0x0008) != 0;
			sxView.MergeLabels = (option2 & 0x0010) != 0;
			sxView.DisplayErrorString = (option2 & 0x0020) != 0;
			sxView.DisplayNullString = (option2 & 0x0040) != 0;
			sxView.SubtotalHiddenPageItems = (option2 & 0x0080) != 0;
		}

		/// <summary>
		/// Bit 0 selects over-then-down page field order and otherwise leaves the order unchanged;
		/// bits 1 to 8 give the page wrap count, so 0x0007 yields over-then-down with wrap 3.
		/// </summary>
		private void SetSxExOption1(SxView sxView, int option1)
		{
			if ((option1 & 0x0001) != 0)
				sxView.PageFieldOrder = PrintOrderType.OverThenDown;
			sxView.pageWrap = (option1 >> 1) & 0xff;
		}

		/// <summary>
		/// Reads the fixed 24-byte part, then up to six strings in a fixed order, skipping each
		/// whose length is -1. They share TOffset, so the order cannot change. When formats or
		/// selections are announced, the records that follow are read until one of four stopping
		/// ids appears.
		/// </summary>
		private void ReadSxEx()
		{
			ReadRecordData(24);
			SxView sxView = pivotTable._sxView;
			sxView._sizeOfFormats = BitConverter.ToInt16(recordData, 0);//SxEX.cFmt
			var strErrorLen = BitConverter.ToInt16(recordData, 2);//SxEX.stStrErr
			var strNullLen = BitConverter.ToInt16(recordData, 4);//SxEX.stStrNul
			var strTagLen = BitConverter.ToInt16(recordData, 6);//SxEX.SxObjectLink
			sxView._sizeOfRTSxSelects = BitConverter.ToInt16(recordData, 8);//SxEX.CSel
			SetSxExOption1(sxView, BitConverter.ToUInt16(recordData, 14));// 14-15 drill indenat
			SetSxExOption2(sxView, BitConverter.ToUInt16(recordData, 16));// 16-17 enable option
			short str1Len = BitConverter.ToInt16(recordData, 18);//SxEX.formatStyle
			short str2Len = BitConverter.ToInt16(recordData, 20);//SxEX.tableStyle
			short str3Len = BitConverter.ToInt16(recordData, 22);//SxEX.vacateStyle
			workbookReader.TOffset[0] = 24;
			if (strErrorLen != -1)
			{
				sxView._errorString = workbookReader.Read16BitString(recordData, workbookReader.TOffset, strErrorLen);
			}
			if (strNullLen != -1)
			{
				sxView._nullString = workbookReader.Read16BitString(recordData, workbookReader.TOffset, strNullLen);
			}
			if (strTagLen != -1)
			{
				sxView._tag = workbookReader.Read16BitString(recordData, workbookReader.TOffset, strTagLen);
			}
			if (str1Len != -1)
			{
				sxView._pageFieldStyle = workbookReader.Read16BitString(recordData, workbookReader.TOffset, str1Len);
			}
			if (str2Len != -1)
			{
				sxView._tableStyle = workbookReader.Read16BitString(recordData, workbookReader.TOffset, str2Len);
			}
			if (str3Len != -1)
			{
				sxView._vacateStyle = workbookReader.Read16BitString(recordData, workbookReader.TOffset, str3Len);
			}
			// The follow-up loop ends on record ids, not on the announced counts. SxFormat groups
			// are parsed, and any other record is kept raw in SxEXkept.
			if (sxView._sizeOfFormats + sxView._sizeOfRTSxSelects != 0)
			{
				ArrayList kpt = new ArrayList();
				sxView.SxEXkept = kpt;
				for(; ; )
				{
					id = stream.ReadUShort(tempData);
					switch (id)
					{
						case 0x000A:// EOF
						case 0x00B0:// SxView
						case 0x023E:// Window2
						case 0x0802:// QsiSXTag
							stream.SeekFromCurrent(-2);
							//seems a bug in Excel, the SXView.sizeOfFormats is wrong frequently
							return;
						case 0x00FB:// SxFormat
							ReadSxFormat();
							break;
						default:
							ReadWholeRecord();
							kpt.Add(recordData);
							break;
					}
				}
			}
		}

		/// <summary>
		/// The body is a list of 16-bit field indexes. The first SXIVD fills the row fields, or the
		/// column fields when the view has no row fields; later ones fill the column fields. A
		/// negative index places the synthetic data field, which then takes the axis type of that
		/// collection.
		/// </summary>
		private void ReadSxiVd(bool isFirst)
		{
			ReadRecordData(0);
			PivotFieldCollection fields = null;
			if (isFirst)
			{
				if (numberOfRowFields != 0)
				{
					fields = pivotTable.RowFields;
				}
				else
				{
					fields = pivotTable.ColumnFields;
				}
			}
			else
			{
				fields = pivotTable.ColumnFields;
			}
			for (int i = 0; i < recordData.Length; i += 2)
			{
				int index = BitConverter.ToInt16(recordData, i);
				if (index < 0)
				{
					fields.AddReadField(dataField);
					dataField._fieldType = fields._type;
				}
				else
				{
					PivotField baseField = pivotTable.BaseFields[index];
					fields.AddReadField(baseField);
				}
			}
		}

		/// <summary>
		/// Each six-byte entry gives a base field index, its selected item index and a drawing id,
		/// so a 12-byte record adds two page fields. The shape with that drawing id is removed from
		/// the sheet.
		/// </summary>
		private void ReadSxPi()
		{
			ReadRecordData(0);
			int index = 0;
			for (; index < recordData.Length; )
			{
				PivotField field = pivotTable.BaseFields[BitConverter.ToUInt16(recordData, index)];
				pivotTable.PageFields.AddReadField(field);
				field._sxPi = new SxPI(field);
				field._sxPi._selectedItemIndex = BitConverter.ToInt16(recordData, index + 2);
				int offset = BitConverter.ToUInt16(recordData, index + 4);
                this.sheet.m_Shapes.RemoveByDrawingId(offset);
				index += 6;
			}
		}

		/// <summary>
		/// Adds one data field, indexed by the current count of DataFields, whose source is the
		/// base field at offset 0. The function code at byte 2 maps values 0 to 10; any other value
		/// leaves the default. The format index at 10 is resolved through the workbook, and a name
		/// is read unless its length is 0xFFFF.
		/// </summary>
		private void ReadSxDi()
		{
			ReadRecordData(0);
			PivotFieldCollection fields = pivotTable.DataFields;
			PivotField field = new PivotField();
			field._fieldType = PivotFieldType.Data;
			field._u_pivotFields = fields;
			field._IndexInSourceFields = fields.Count;
			fields.AddReadField(field);

			int fieldIndex = BitConverter.ToUInt16(recordData, 0);
			field._sourceField = pivotTable.BaseFields[fieldIndex];
			SxDI sxDi = field._sxDi = new SxDI();
			sxDi._u_pivotField = field;
			switch (recordData[2])
			{
				case 0:
					sxDi._function = ConsolidationFunction.Sum;
					break;
				case 1:
					sxDi._function = ConsolidationFunction.Count;
					break;
				case 2:
					sxDi._function = ConsolidationFunction.Average;
					break;
				case 3:
					sxDi._function = ConsolidationFunction.Max;
					break;
				case 4:
					sxDi._function = ConsolidationFunction.Min;
					break;
				case 5:
					sxDi._function = ConsolidationFunction.Product;
					break;
				case 6:
					sxDi._function = ConsolidationFunction.CountNums;
					break;
				case 7:
					sxDi._function = ConsolidationFunction.StdDev;
					break;
				case 8:
					sxDi._function = ConsolidationFunction.StdDevp;
					break;
				case 9:
					sxDi._function = ConsolidationFunction.Var;
					break;
				case 10:
					sxDi._function = ConsolidationFunction.Varp;
					break;
			}
			sxDi._dataDisplayFormat = (PivotFieldDataDisplayFormat)(recordData[4]);
			sxDi._baseFieldIndex = BitConverter.ToInt16(recordData, 6);
			sxDi._baseItemIndex = BitConverter.ToInt16(recordData, 8);
			sxDi._number = BitConverter.ToInt16(recordData, 10);
			sxDi.m_numberFormat = sheets.GetFormatString(sxDi._number);
			ushort len = BitConverter.ToUInt16(recordData, 12);

			if (len != 0xffff)
			{
				workbookReader.TOffset[0] = 14;
				sxDi._name = workbookReader.Read16BitString(recordData, workbookReader.TOffset, len);
			}

			// When a synthetic data field exists, it gets one item per data field pointing back to
			// it, in record order.
			if (this.dataField != null)
			{
				PivotItem item = new PivotItem(dataField._pivotItems);
				dataField._pivotItems.Add(item);
				item._dataIndex = field._IndexInSourceFields;
				item._dataField = field;
			}
		}

		/// <summary>
		/// Each SXVD adds a base field in record order; its index is the field count before adding
		/// and selects the cache field at the same position. When no such cache field exists, the
		/// workbook is marked as having a corrupted pivot. The field's item records follow, then an
		/// optional SXVDEX.
		/// </summary>
		private void ReadPivotField()
		{
			PivotField field = new PivotField(pivotTable.BaseFields);

			SxVD fieldOption = field._sxVd;
			fieldOption.InitXlsOption();

            field._IndexInSourceFields = pivotTable.BaseFields.Count;
			if (pivotTable._pivotCache != null
                && pivotTable._pivotCache._PivotCacheFields != null
                && field._IndexInSourceFields < pivotTable._pivotCache._PivotCacheFields.Count)
			{
                field._PivotCacheField = (PivotCacheField)pivotTable._pivotCache._PivotCacheFields[pivotTable.BaseFields.Count];
			}
			else
			{
				workbookReader.isPivotCorrupted = true;
			}
            pivotTable.BaseFields.AddReadField(field);
			ReadRecordData(4);
			int op = BitConverter.ToUInt16(recordData, 2);

			field.IsData = ((recordData[0] & 0x08) != 0);
			// The first set bit in the order row, column, page, data decides the field type.
			int axis = recordData[0] & 0x0F;
			if ((axis & 0x01) != 0)
			{
				field._fieldType = PivotFieldType.Row;
			}
			else if ((axis & 0x02) != 0)
			{
				field._fieldType = PivotFieldType.Column;
			}
			else if ((axis & 0x04) != 0)
			{
				field._fieldType = PivotFieldType.Page;
			}
			else if ((axis & 0x08) != 0)
			{
				field._fieldType = PivotFieldType.Data;
			}
			fieldOption._subtotalType = BitConverter.ToUInt16(recordData, 4);
			int itemCount = BitConverter.ToUInt16(recordData, 6);
			ushort len = BitConverter.ToUInt16(recordData, 8);
			if (len != 0xffff)
			{
				workbookReader.TOffset[0] = 10;
				fieldOption._name = workbookReader.Read16BitString(recordData, workbookReader.TOffset, len);
			}
			int visibleCount = 0;
			// Items whose type byte is 1 are excluded from the real count. With 4 real items, 2
			// visible allows multiple selection, while 1 or 4 visible do not.
			int realItemCount = itemCount;
			for (int i = 0; i < itemCount; i++)
			{
				id = stream.ReadUShort(tempData);//item
				// Reads at most itemCount SXVI records and rewinds at the first record of any
				// other kind.
				if (id == 0x00B2)// SXVI
				{
					ReadRecordData(4);
					if (recordData[0] == 0)
					{
						PivotItem fieldItem = new PivotItem(field.PivotItems);
						field.PivotItems.Add(fieldItem);
						SxViRecord.SetOption(fieldItem, BitConverter.ToInt16(recordData, 2));
						fieldItem._dataIndex = BitConverter.ToUInt16(recordData, 4);
						if (!fieldItem.IsHidden)
						{
							visibleCount++;
						}
						// Missing items mark their cache shared item as unused, and formula items
						// mark it as calculated.
						if (fieldItem.IsMissing0)
						{
                            if(pivotTable._pivotCache != null && pivotTable._pivotCache._PivotCacheFields != null)
                            {
                                PivotCacheField cachefield = (PivotCacheField)pivotTable._pivotCache._PivotCacheFields[field._IndexInSourceFields];
                                SharedItem shareditem = cachefield._data[fieldItem.Index];
                                shareditem._unUsed = true;
                            }
                            
						}
						if (fieldItem.IsFormula0 && field._PivotCacheField != null)
						{
							field._PivotCacheField._data[fieldItem.Index]._isCalculated = true;
						}

						// The caption length is at offset 6 and the caption at 8; 0xFFFF means
						// there is no caption.
						len = BitConverter.ToUInt16(recordData, 6);
						if (len != 0xffff)
						{
							workbookReader.TOffset[0] = 8;
							fieldItem._caption = workbookReader.Read16BitString(recordData, workbookReader.TOffset, len);
						}
					}
					else if (recordData[0] == 0x01) // if it's "EMPTY" record value
                    {
                        realItemCount--;
                    }
				}
				else
				{
					stream.SeekFromCurrent(-2);
					break;
				}
			}
			if (visibleCount > 1 && visibleCount < realItemCount)
			{
				field.IsMultipleItemSelectionAllowed = true;
			}
			id = stream.ReadUShort(tempData);//SXVDEX

			// The extension record carries option bits, item size, sort and show field indexes and
			// a number format. A subtotal name is read when the length at 10 is not -1.
			if (id == 0x0100)// SXVDEX
			{
				ReadRecordData(12);
				SxVD fieldOption2 = field._sxVd;
				fieldOption2.SetSxVdExOption(BitConverter.ToUInt16(recordData, 0));
				fieldOption2.SetSxVdExOption2(recordData[2]);
				fieldOption2._showItemSize = recordData[3];
				fieldOption2.SortFieldIndex = BitConverter.ToInt16(recordData, 4);
				fieldOption2._showFieldIndex = BitConverter.ToInt16(recordData, 6);
				fieldOption2._number = BitConverter.ToInt16(recordData, 8);
				fieldOption2.m_numberFormat = sheets.GetFormatString(fieldOption2._number);

				if (recordData.Length > 10)
				{
					short val = BitConverter.ToInt16(recordData, 10);
					if (val != -1)
					{
						if (recordData[20] == 0)
						{
							// With byte 20 zero, each one-byte character is widened to UTF-16 by
							// placing it in the low byte with a zero high byte; otherwise UTF-16
							// text starts at 21.
							byte[] bt = new byte[2 * val];
							for (int z = 0; z < val; z++)
							{
								bt[2 * z] = recordData[21 + z];
							}
							fieldOption2._SubName = Encoding.Unicode.GetString(bt, 0, bt.Length);
							// A leading '?' is replaced by the field name, so "? Total" for a
							// field named Region becomes "Region Total".
							if (fieldOption2._SubName[0] == '?')
                            {
                                fieldOption2._SubName = fieldOption._name + fieldOption2._SubName.Substring(1);
                            }
                        }
						else
						{
							fieldOption2._SubName = Encoding.Unicode.GetString(recordData, 21, val * 2);
						}
					}
				}
			}
			else
			{
				// Without an extension record, the id is rewound so the Read loop handles that
				// record.
				stream.SeekFromCurrent(-2);
			}
		}

		/// <summary>
		/// Index 0 yields null; otherwise returns the custom string of the first format record with
		/// that index, or null when none matches.
		/// </summary>
		private string GetNumberFormat(int index)
		{
			if (index == 0)
			{
				return null;
			}
			foreach (FormatRecord format in sheets.FormatObjList)
			{
				if (format.Index == index)
				{
					return format.Custom;
				}
			}
			return null;
		}

		/// <summary>
		/// Has the workbook reader read the current record's body from the stream, then takes its
		/// buffer and length for the other readers.
		/// </summary>
		private void ReadRecordData(int minSize)
		{
			workbookReader.ReadRecordData(stream, 0);
			recordData = workbookReader.RecordData;
			length = (ushort)workbookReader.RecordLength;
		}

		/// <summary>
		/// Reads the record through the workbook reader using the current id; unlike
		/// ReadRecordData, it leaves length unchanged.
		/// </summary>
		private void ReadWholeRecord()
		{
			workbookReader.ReadWholeRecord(stream, id);
			recordData = workbookReader.RecordData;
		}

	}
}
