/*
 * Reads a binary stylesheet record stream into workbook style objects. ReadStyleSheet reads record
 * type codes in a loop and dispatches each one. Font, fill, border, style-name and cell-format
 * records are buffered in lists and a hashtable. Number formats and differential, table, slicer
 * and timeline style records go straight into the worksheet collection. When record 279 arrives,
 * BuildStyleTable turns the buffered records into Style objects, links each cell format to its
 * parent named style, records index mappings in the load settings and sets default column widths.
 * m_data, m_dataLength and m_currentRecordType are scratch state shared by every reader, so each
 * reader must consume its whole record before the next ReadByte.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Tables;

/// <summary>
/// 大样式记录表处理类，负责处理大样式记录表
/// </summary>
internal sealed class ColorReader2
{
	[FieldFlag]
	private Workbook m_workbook;
	[FieldFlag]
	private WorksheetCollection m_worksheets;
	/// <summary>
	/// Assigned by ReadStyleSheet, and ReadPalette reads through it too, so a stream must already
	/// be set before either loop runs.
	/// </summary>
	[FieldFlag]
	internal RecordStream recordReader;
	[FieldFlag]
	private ConnectionSource m_globals;

	/// <summary>
	/// Buffered in record order, because cell-format records refer to fonts, fills and borders by
	/// their position in these lists.
	/// </summary>
	private ArrayList m_fonts;
	private ArrayList m_fills;
	private ArrayList m_borders;
	/// <summary>
	/// Cell-format records that follow a 626 header, which become named styles; a cell format's
	/// ParentIndex is a position in this list.
	/// </summary>
	private ArrayList m_cellStyleRecords;
	private ArrayList m_cellFormatRecords;

	/// <summary>
	/// Keys are style-record positions (int) and values are ScanState entries holding a name and
	/// built-in id; ReadNumberFormat fills it and BuildStyleTable reads it.
	/// </summary>
	private Hashtable m_hashStylePosIndex;
	/// <summary>
	/// Last record type read; the nested loops in the parsers overwrite it as well.
	/// </summary>
	private int m_currentRecordType;
	private int m_dataLength;
	private byte[] m_data;
	[FieldFlag]
	private WorkbookLoadContext m_settings;

	/// <summary>
	/// 构造函数
	/// </summary>
	internal ColorReader2(ConnectionSource g)
	{
		// Takes the workbook and load settings from the shared source; all buffers start empty and
		// are filled only by ReadStyleSheet.
		m_globals = g;
		m_workbook = g.m_workbook;
		m_worksheets = m_workbook.Worksheets;

		m_fonts = new ArrayList();
		m_fills = new ArrayList();
		m_hashStylePosIndex = new Hashtable();

		m_cellStyleRecords = new ArrayList();
		m_cellFormatRecords = new ArrayList();
		m_borders = new ArrayList();
		m_settings = g.m_settings;
	}

	/// <summary>
	/// 解析大样式记录表
	/// </summary>
	internal void ReadStyleSheet(RecordStream stream)
	{
		recordReader = stream;

		// Each 47 record is added to whichever list the most recent 626 or 617 record selected,
		// and is parsed with that record's isCellFormat flag.
		ArrayList parseTarList = null;
		bool isCellFormat = false;
		// Holds the previous record type so that a 35 extension block can tell whether it came
		// right after a cell-format record.
		int prePos = m_currentRecordType;

		while (true)
		{
			m_currentRecordType = recordReader.ReadByte();

			switch (m_currentRecordType)
			{
				// 279 ends the stylesheet: one byte after the type is consumed, and
				// BuildStyleTable runs only once all the buffers are complete.
				case 279:
					recordReader.Skip(1);
					this.BuildStyleTable();
					return;
				case 44:
					ReadNamedStyleName();
					break;
				case 43:
					ReadFont();
					break;
				case 45:
					ReadFill();
					break;
				case 46:
					ReadBorder();
					break;
				// The 626 payload itself is skipped; the record only redirects the 47 records
				// after it into the named-style list with style semantics.
				case 626:
					m_dataLength = recordReader.ReadInt();
					recordReader.Skip(m_dataLength);
					parseTarList = m_cellStyleRecords;
					isCellFormat = false;
					break;
				// Same as 626, but the 47 records after it become cell formats, whose applied
				// flags are read with the opposite bit sense.
				case 617:
					m_dataLength = recordReader.ReadInt();
					recordReader.Skip(m_dataLength);
					parseTarList = m_cellFormatRecords;
					isCellFormat = true;
					break;
				case 47:
					ReadCellFormat(parseTarList, isCellFormat);
					break;
				case 35:
					ReadFormatExtensions(prePos);
					break;
				case 48:
					ReadNumberFormat();
					break;
				// A differential format's properties start at offset 0 and it is appended to Dxfs
				// at once, so its Dxfs index equals its order among 507 records.
				case 507:
					m_data = recordReader.ReadRemaining();
					StyleBuilder builder = ReadXfStyle(m_data, 0, m_worksheets);
					m_worksheets.Dxfs.AddStyle(builder.Style);
					break;
				case 508:
					ParseTableStyle();
					break;
				case 510:
					ParseTableStyleElement();
					break;
				case 1128:
					ParseSlicerStyle();
					break;
				case 1171:
					ParseSlicerDxf();
					break;
				case 2093:
					ParseTimelineStyle();
					break;
				case 2102:
					ParseTimelineDxf();
					break;
				// Any unhandled record is skipped by reading its int length and skipping that many
				// bytes.
				default:
					m_dataLength = recordReader.ReadInt();
					recordReader.Skip(m_dataLength);
					break;
			}
			prePos = m_currentRecordType;
		}
	}

	/// <summary>
	/// Reads nested records until 36. For each 5116 record, the int at offset 4 becomes the
	/// ExtensionData of the newest cell-format entry, but only if the block directly follows a 47
	/// record and that list is not empty.
	/// </summary>
	private void ReadFormatExtensions(int previousType)
	{
		m_data = recordReader.ReadRemaining();
		while (true)
		{
			m_currentRecordType = recordReader.ReadByte();
			int type = m_currentRecordType;
			if (type == 36)
			{
				recordReader.Skip(1);
				return;
			}
			if (type == 5116)
			{
				m_data = recordReader.ReadRemaining();
				if (m_cellFormatRecords.Count > 0 && previousType == 47)
				{
					((CellFormatState)m_cellFormatRecords[m_cellFormatRecords.Count - 1]).ExtensionData = BitConverter.ToInt32(m_data, 4);
				}
				continue;
			}
			m_dataLength = recordReader.ReadInt();
			recordReader.Skip(m_dataLength);
		}
	}

	/// <summary>
	/// Timeline dxf properties start after a 4-byte prefix, unlike 507 records, which start at
	/// offset 0.
	/// </summary>
	private void ParseTimelineDxf()
	{
		m_data = recordReader.ReadRemaining();
		StyleBuilder builder = ReadXfStyle(m_data, 4, m_worksheets);
		m_worksheets.GetTimelineDxfs().AddStyle(builder.Style);
	}

	/// <summary>
	/// The style is added to the collection before its elements are read. The loop consumes 2095
	/// element records until 2094 closes the style and skips anything else by length.
	/// </summary>
	private void ParseTimelineStyle()
	{
		m_data = recordReader.ReadRemaining();
		CellStyleFormat style = new CellStyleFormat(BinaryRecordCodec.ReadStringAt(m_data, 4), m_worksheets.GetTimelineStyles());
		m_worksheets.GetTimelineStyles().Add(style);
		while (true)
		{
			m_currentRecordType = recordReader.ReadByte();
			switch (m_currentRecordType)
			{
				case 2094:
					recordReader.Skip(1);
					return;
				case 2095:
					ReadTimelineStyleElement(style);
					continue;
			}
			m_dataLength = recordReader.ReadInt();
			recordReader.Skip(m_dataLength);
		}
	}

	/// <summary>
	/// The int at 4 is the element type code and the int at 8 is a dxf index, where -1 means none;
	/// any other index is looked up in the timeline dxfs, so that dxf must already have been read.
	/// </summary>
	private void ReadTimelineStyleElement(CellStyleFormat style)
	{
		m_data = recordReader.ReadRemaining();
		EntryCollection4 elements = style.GetOverrides();
		int type = BitConverter.ToInt32(m_data, 4);
		int dxfIndex = BitConverter.ToInt32(m_data, 8);
		StyleItem item = new StyleItem(elements, TimelineConverters.PeriodTypeFromCode(type));
		if (dxfIndex != -1)
		{
			item.DxfIndex = dxfIndex;
			item.DxfStyle = m_worksheets.GetTimelineDxfs()[dxfIndex];
		}
		elements.AddItem(item);
	}

	/// <summary>
	/// Same layout as the timeline dxf: properties start at offset 4 and the style is appended to
	/// the slicer dxf list.
	/// </summary>
	private void ParseSlicerDxf()
	{
		m_data = recordReader.ReadRemaining();
		StyleBuilder builder = ReadXfStyle(m_data, 4, m_worksheets);
		m_worksheets.GetSlicerDxfs().AddStyle(builder.Style);
	}

	/// <summary>
	/// The name comes from offset 4; 1130 element records are read until 1129 ends the style.
	/// </summary>
	private void ParseSlicerStyle()
	{
		m_data = recordReader.ReadRemaining();
		TableStyleWrapper style = new TableStyleWrapper(BinaryRecordCodec.ReadStringAt(m_data, 4), m_worksheets.GetSlicerStyles());
		m_worksheets.GetSlicerStyles().Add(style);
		while (true)
		{
			m_currentRecordType = recordReader.ReadByte();
			switch (m_currentRecordType)
			{
				case 1129:
					recordReader.Skip(1);
					return;
				case 1130:
					ReadSlicerStyleElement(style);
					continue;
			}
			m_dataLength = recordReader.ReadInt();
			recordReader.Skip(m_dataLength);
		}
	}

	/// <summary>
	/// Same layout as timeline elements: type at 4, dxf index at 8, and -1 leaves the element
	/// without a dxf style.
	/// </summary>
	private void ReadSlicerStyleElement(TableStyleWrapper style)
	{
		m_data = recordReader.ReadRemaining();
		ItemCollection elements = style.GetRuleSet();
		int type = BitConverter.ToInt32(m_data, 4);
		int dxfIndex = BitConverter.ToInt32(m_data, 8);
		SlicerItemStyle item = new SlicerItemStyle(elements, SpreadsheetConverter.ParseSlicerCacheKind(type));
		if (dxfIndex != -1)
		{
			item.DxfIndex = dxfIndex;
			item.DxfStyle = m_worksheets.GetSlicerDxfs()[dxfIndex];
		}
		elements.Add(item);
	}

	/// <summary>
	/// 存储记录表中的信息到对应的全局类或其他相应类对象中
	/// </summary>
	internal void BuildStyleTable()
	{
		// Order matters: fonts first, then named styles (so cell formats can find their parents),
		// then cell formats, then column widths.
		WorksheetCollection worksheets = m_worksheets;

		// Maps font position to font hash key; it is handed to the settings before it is filled,
		// so they see the finished map.
		Hashtable LinkStyleList = new Hashtable();
		m_settings.SetLocalNames(LinkStyleList);
		Font f;
		for (int i = 0; i < m_fonts.Count; i++)
		{
			f = (Font)m_fonts[i];
			worksheets.GetFonts().Add(f);
			LinkStyleList.Add(i, f.GetHashKey());
		}

		StyleCollection2 fColl = (StyleCollection2)worksheets.GetStyles();
		Style style;

		// Maps a named-style record position to the index its Style got in the style collection;
		// cell formats use it to resolve ParentIndex.
		Hashtable styleRowRefs = new Hashtable(m_cellStyleRecords.Count);
		for (int i = 0; i < m_cellStyleRecords.Count; i++)
		{
			CellFormatState tempXFRecord = (CellFormatState)m_cellStyleRecords[i];
			style = new Style(worksheets);
			// Named styles are marked unmodified and get ParentIndex -1 because they have no
			// parent style.
			style.SetTypeFlag((byte)0);
			ApplyCellFormat(tempXFRecord, style, false);
			style.SetModifyFlag(false);
			style.ParentIndex = -1;

			ScanState c = (ScanState)m_hashStylePosIndex[i];
			if (c != null)
			{
				style.BuiltinId = c.EndIndex;
			}

			// Record 0 always takes the first string-table name. Another record takes its name
			// from the ScanState, and a name equal to the second string-table entry is replaced by
			// the first one.
			string name = null;
			if (i == 0)
			{
				name = StringTable.Decode(-301362751);
			}
			else if (c != null)
			{
				name = c.Text;
				if (name.Equals(StringTable.Decode(-301383558)))
				{
					name = StringTable.Decode(-301362751);
				}
			}

			if (name != null)
			{
				style.SetName(name);
				// A style with the first string-table name is placed in slot 0 with type flag 252,
				// overwriting whatever was there, and maps to index 0.
				if (name.Equals(StringTable.Decode(-301362751)))
				{
					style.SetTypeFlag((byte)252);
					fColl.SetStyle(0, style);
					styleRowRefs[i] = 0;
				}
				else
				{
					styleRowRefs[i] = fColl.ReplaceOrAppendStyle(style);
				}
			}
			else
			{
				// A style with no ScanState entry gets no name and is simply added to the
				// collection.
				styleRowRefs[i] = worksheets.AddStyle(style);
			}
		}

		// Sized to the number of cell formats; SetSheetIndex below fills it with record position
		// to collection index.
		m_globals.m_settings.InitializeIndexMap(m_cellFormatRecords.Count);

		CellFormatState localXFRecord;

		for (int i = 0; i < m_cellFormatRecords.Count; i++)
		{
			localXFRecord = (CellFormatState)m_cellFormatRecords[i];
			int styleRef = 0;
			// A ParentIndex of 0 or less keeps styleRef 0, the slot-0 style. With ParentIndex 3,
			// styleRowRefs[3] gives the collection index stored when named-style record 3 was
			// placed.
			if (localXFRecord.ParentIndex > 0)
			{
				styleRef = (int)styleRowRefs[(int)localXFRecord.ParentIndex];
			}

			style = new Style(worksheets);
			style.SetTypeFlag((byte)0);
			// ParentIndex must be set before ApplyCellFormat, which checks ParentIndex == 0 when
			// it decides the wrap case.
			style.SetModifyFlag(true);
			style.ParentIndex = styleRef;
			ApplyCellFormat(localXFRecord, style, true);

			// The first cell format always goes to slot 15, becomes the default style and maps
			// position 0 to 15; every later one is appended and maps to its returned index.
			if (i == 0)
			{
				fColl.SetStyle(15, style);
				worksheets.SetDefaultStyle(style);
				style.StyleIndex = 0;
				style.ParentIndex = 0;
				m_globals.m_settings.SetSheetIndex(0, 15);
			}
			else
			{
				int index = fColl.AppendStyle(style);
				m_globals.m_settings.SetSheetIndex(i, index);
			}
		}

		worksheets.SetWarningCallback(m_settings.LoadSettings == null ? null : m_settings.LoadSettings.WarningCallback);

		//计算缺省列宽
		double defaultWidth = (double)(((worksheets.MaxDigitWidth * 8 + worksheets.Padding) / 8 + 1) * 8 - worksheets.Padding) / (double)worksheets.MaxDigitWidth;

		for (int i = 0; i < worksheets.Count; i++)
		{
			worksheets[i].Cells.Columns.DefaultWidth = defaultWidth;
		}
	}

	/// <summary>
	/// A null edge is never applied. An edge with a line style always is. An edge whose style is
	/// None is applied only for named styles (isCellFormat false).
	/// </summary>
	private static bool ShouldAdd(bool isCellFormat, bool isModified, CellStyleHolder2 border)
	{
		if (border == null)
			return false;
		else
		{
			if (border.lineStyle != CellBorderType.None)
				return true;
			else
			{
				if (!isCellFormat)
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 将格式记录转换为样式对象
	/// </summary>
	internal void ApplyCellFormat(CellFormatState xfr, Style parentOrTab, bool isCellFormat)
	{
		// Every group is copied for cell formats; for named styles only when the record's matching
		// applied flag is set.
		if (isCellFormat || xfr.IsAlignmentApplied)
		{
			parentOrTab.HorizontalAlignment = xfr.HorizontalAlignment;
			parentOrTab.VerticalAlignment = xfr.VerticalAlignment;
			parentOrTab.RotationAngle = xfr.RotationAngle;
			// An indent of 0 is never written, so the style keeps its existing indent.
			if (xfr.Indent > 0)
				parentOrTab.SetIndent(xfr.Indent);
			parentOrTab.IsTextWrapped = xfr.IsTextWrapped;
			parentOrTab.ShrinkToFit = xfr.ShrinkToFit;
			parentOrTab.TextDirection = xfr.TextDirection;
			// A cell format whose parent is slot 0, with wrap on and the alignment flag off, gets
			// the flag set on the record itself; the next line then copies it to the style.
			if (!xfr.IsAlignmentApplied && isCellFormat && parentOrTab.ParentIndex == 0 && xfr.IsTextWrapped)
			{
				xfr.IsAlignmentApplied = true;
			}
		}

		parentOrTab.IsAlignmentApplied = xfr.IsAlignmentApplied;

		// BorderRefPos 0 skips borders completely, so border record 0 is never applied to any
		// style.
		if (xfr.BorderRefPos != 0)
		{
			ExchangeState localBorder;
			if (isCellFormat || xfr.IsBorderApplied)
			{
				// The edges map as PointY to left, PointT to right, PointX to top and PointZ to
				// bottom, which matches the order ReadBorder reads them.
				localBorder = (ExchangeState)m_borders[(int)xfr.BorderRefPos];
				if (ShouldAdd(isCellFormat, xfr.IsBorderApplied, localBorder.PointY))
				{
					SetBorder(parentOrTab.Borders[BorderType.LeftBorder], localBorder.PointY);
				}
				if (ShouldAdd(isCellFormat, xfr.IsBorderApplied, localBorder.PointT))
				{
					SetBorder(parentOrTab.Borders[BorderType.RightBorder], localBorder.PointT);
				}
				if (ShouldAdd(isCellFormat, xfr.IsBorderApplied, localBorder.PointX))
				{
					SetBorder(parentOrTab.Borders[BorderType.TopBorder], localBorder.PointX);
				}
				if (ShouldAdd(isCellFormat, xfr.IsBorderApplied, localBorder.PointZ))
				{
					SetBorder(parentOrTab.Borders[BorderType.BottomBorder], localBorder.PointZ);
				}
				// One diagonal edge serves both directions: IsReady selects diagonal-down,
				// IsComplete selects diagonal-up, and both may apply.
				if (ShouldAdd(isCellFormat, xfr.IsBorderApplied, localBorder.PointU))
				{
					if (localBorder.IsReady)
					{
						SetBorder(parentOrTab.Borders[BorderType.DiagonalDown], localBorder.PointU);
					}
					if (localBorder.IsComplete)
					{
						SetBorder(parentOrTab.Borders[BorderType.DiagonalUp], localBorder.PointU);
					}
				}
			}
		}
		parentOrTab.IsBorderApplied = xfr.IsBorderApplied;
		if (isCellFormat || xfr.IsPatternApplied)
		{
			//获取对应背景色参数
			BackgroundSettings localFillRecord = (BackgroundSettings)m_fills[(int)xfr.FillPos];

			// A fill that carries gradient data replaces the pattern-and-color path entirely.
			if (localFillRecord.Image != null)
			{
				GradientData.ApplyTo(localFillRecord.Image, parentOrTab);
			}
			else
			{
				parentOrTab.Pattern = localFillRecord.BackgroundKind;
				parentOrTab.ForegroundColorObject.CopyFields(localFillRecord.ForegroundColor);
				parentOrTab.BackgroundColorObject.CopyFields(localFillRecord.BackgroundColor);
				// For cell formats with a pattern, a non-automatic foreground is marked modified;
				// the background is marked only when the pattern is not Solid and the color is not
				// automatic.
				if (isCellFormat && localFillRecord.BackgroundKind != BackgroundType.None)
				{
					if (!localFillRecord.ForegroundColor.IsAutomatic())
					{
						parentOrTab.SetModifyStyleValue(StyleModifyFlag.ForegroundColor);
					}
					if (localFillRecord.BackgroundKind != BackgroundType.Solid && !localFillRecord.BackgroundColor.IsAutomatic())
					{
						parentOrTab.SetModifyStyleValue(StyleModifyFlag.BackgroundColor);
					}
				}
			}
		}
		parentOrTab.IsFillApplied = xfr.IsPatternApplied;

		if (isCellFormat || xfr.IsFontApplied)
		{
			// FontRef indexes m_fonts, the same list whose order BuildStyleTable used to add fonts
			// to the workbook.
			parentOrTab.Font.Copy((Font)m_fonts[(int)xfr.FontRef], (CopyOptions)null);
		}
		parentOrTab.IsFontApplied = xfr.IsFontApplied;

		if (isCellFormat || xfr.IsFormatRefed)
		{
			// FormatRecordPos is used both to look up the built-in format text and as the stored
			// number index.
			parentOrTab.SetNumberFormat(m_workbook.Worksheets.GetBuiltinNumberFormat((int)xfr.FormatRecordPos));
			parentOrTab.SetNumberIndex((int)xfr.FormatRecordPos);
		}
		parentOrTab.IsNumberFormatApplied = xfr.IsFormatRefed;

		if (isCellFormat || xfr.IsHiddenDurProtApplied)
		{
			parentOrTab.IsFormulaHidden = xfr.IsFormulaHidden;
			parentOrTab.IsLocked = xfr.IsCellLocked;
		}

		parentOrTab.IsProtectionApplied = xfr.IsHiddenDurProtApplied;
		// Quote prefix and extension data are copied whatever the applied flags say.
		parentOrTab.SetQuotePrefix(xfr.QuotePrefix);
		parentOrTab.ExtensionData = xfr.ExtensionData;
	}

	private void SetBorder(Border localBorder, CellStyleHolder2 edge)
	{
		// Copies the color fields into the border's existing color object instead of replacing the
		// object.
		localBorder.ColorObject.CopyFields(edge.styleData);
		localBorder.LineStyle = edge.lineStyle;
	}

	/// <summary>
	/// 解析表格样式
	/// </summary>
	private void ParseTableStyle()
	{
		// The default table style name is at offset 4 and the pivot style name follows it.
		TableStyleCollection styleColl = m_worksheets.TableStyles;
		this.m_data = recordReader.ReadRemaining();

		int pos = 4;
		styleColl.DefaultTableStyleName = BinaryRecordCodec.ReadStringAt(m_data, pos);
		// A name takes a 4-byte count plus 2 bytes per character; a 9-character name moves pos
		// from 4 to 4+18+4 = 26. A null name skips only the 4-byte count.
		if (styleColl.DefaultTableStyleName != null)
			pos += styleColl.DefaultTableStyleName.Length * 2 + 4;
		else
			pos += 4;

		styleColl.DefaultPivotStyleName = BinaryRecordCodec.ReadStringAt(m_data, pos);
	}

	/// <summary>
	/// 解析表格样式元素
	/// </summary>
	private void ParseTableStyleElement()
	{
		// The name starts at offset 6; GetOrAddIndex reuses an existing style of that name, so
		// repeated records add to the same style.
		this.m_data = recordReader.ReadRemaining();
		TableStyle style = null;

		string styleName = BinaryRecordCodec.ReadStringAt(m_data, 6);

		int index = m_worksheets.TableStyles.GetOrAddIndex(styleName);
		style = m_worksheets.TableStyles[index];

		// Byte 0 holds the kind flags: 0x02 marks a pivot style and 0x04 a table style, and both
		// may be set.
		style.SetIsPivotStyle((m_data[0] & 0x02) != 0);
		style.SetIsTableStyle((m_data[0] & 0x04) != 0);
		// Reads 512 element records until 511 closes the style; anything else is skipped by its
		// length.
		while (true)
		{
			m_currentRecordType = recordReader.ReadByte();
			switch (m_currentRecordType)
			{
				case 511:
					recordReader.Skip(1);
					return;
				case 512:
					StoreTableStyleElementToStyle(style);
					continue;
			}
			m_dataLength = recordReader.ReadInt();
			recordReader.Skip(m_dataLength);
		}
	}

	/// <summary>
	/// 将表格样式元素存储到相应的属性
	/// </summary>
	/// <param name="style"></param>
	private void StoreTableStyleElementToStyle(TableStyle style)
	{
		this.m_data = recordReader.ReadRemaining();

		// The element collection is created lazily on the first element.
		if (style.TableStyleElements == null)
			style.SetElements(new TableStyleElementCollection(style));

		// Three ints at offsets 0, 4 and 8: element type code, size and dxf index.
		int type = BitConverter.ToInt32(m_data, 0);
		int size = BitConverter.ToInt32(m_data, sizeof(Int32));
		int dxf = BitConverter.ToInt32(m_data, 2 * sizeof(Int32));

		// Any exception while converting the type or adding the element is caught, so that element
		// is dropped and reading goes on.
		try
		{
			TableStyleElement ele = new TableStyleElement(style.TableStyleElements, FormatCodeConverter.TableStyleElementFromCode(type));
			ele.Size = size;
			ele.DxfIndex = dxf;
			style.TableStyleElements.AddElement(ele);

		}catch(Exception){}
	}

	/// <summary>
	/// Static so other readers can reuse it. After a 4-byte header at pos comes a 16-bit property
	/// count; each property has a 2-byte type, a 2-byte length and its value at +4. The loop
	/// advances by length alone, so a property at 10 with length 8 puts the next one at 18.
	/// </summary>
	internal static StyleBuilder ReadXfStyle(byte[] data, int pos, WorksheetCollection worksheets)
	{
		StyleBuilder builder = new StyleBuilder(worksheets);
		bool diagonalUp = false;
		bool diagonalDown = false;
		// Bit 0x80 of the second header byte sets the flag on both the builder and its borders.
		builder.IsFlagged = (data[pos + 1] & 0x80) != 0;
		builder.Style.Borders.IsFlagged = (data[pos + 1] & 0x80) != 0;
		pos += 4;
		int count = BitConverter.ToInt16(data, pos);
		pos += 2;
		bool isTheme = false;
		GradientData gradient = new GradientData();
		// Gradient stops are gathered during the loop and applied once at the end, because their
		// count is only known after every property has been read.
		ArrayList stopPositions = new ArrayList(4);
		ArrayList stopColors = new ArrayList(4);
		bool hasCustomFormat = false;
		int type;
		int length;
		for (int i = 0; i < count; pos += length, i++)
		{
			type = BitConverter.ToInt16(data, pos);
			length = BitConverter.ToInt16(data, pos + 2);
			switch (type)
			{
				case 0:
					builder.Style.Pattern = FormatCodeConverter.BackgroundFromCode(data[pos + 4]);
					break;
				case 1:
					builder.Style.ForegroundColorObject = ReadColorSimple(data, pos + 4, out isTheme);
					builder.Style.SetModifyStyleValue(StyleModifyFlag.ForegroundColor);
					break;
				case 2:
					builder.Style.BackgroundColorObject = ReadColorSimple(data, pos + 4, out isTheme);
					builder.Style.SetModifyStyleValue(StyleModifyFlag.BackgroundColor);
					break;
				case 3:
					// Shape codes 0 and 1 select two string-table names; any other code leaves
					// ShapeType unset. The angle is truncated from a double to an int.
					int shapeType = BitConverter.ToInt32(data, pos + 4);
					if (shapeType == 0)
					{
						gradient.ShapeType = StringTable.Decode(-301237408);
					}
					else if (shapeType == 1)
					{
						gradient.ShapeType = StringTable.Decode(-301288942);
					}
					gradient.Angle = (int)BitConverter.ToDouble(data, pos + 8);
					gradient.FocusX = BitConverter.ToDouble(data, pos + 16);
					gradient.FocusY = BitConverter.ToDouble(data, pos + 24);
					gradient.CenterX = BitConverter.ToDouble(data, pos + 32);
					gradient.CenterY = BitConverter.ToDouble(data, pos + 40);
					builder.Style.SetModifyStyleValue(StyleModifyFlag.BackgroundColor);
					break;
				case 4:
					// A stop holds a double position at +6 and an 8-byte color at +14.
					double position = BitConverter.ToDouble(data, pos + 6);
					CellColor2 stopColor = ReadColorSimple(data, pos + 14, out isTheme);
					stopPositions.Add(position);
					stopColors.Add(stopColor);
					break;
				case 5:
					builder.GetFont().SetColorData(ReadColorSimple(data, pos + 4, out isTheme));
					builder.Style.SetModifyStyleValue(StyleModifyFlag.FontColor);
					break;
				case 6:
					ReadBorderSide(builder.Style.Borders[BorderType.TopBorder], data, pos + 4);
					break;
				case 7:
					ReadBorderSide(builder.Style.Borders[BorderType.BottomBorder], data, pos + 4);
					break;
				case 8:
					ReadBorderSide(builder.Style.Borders[BorderType.LeftBorder], data, pos + 4);
					break;
				case 9:
					ReadBorderSide(builder.Style.Borders[BorderType.RightBorder], data, pos + 4);
					break;
				// Diagonal sides are written only if properties 13 or 14 came earlier in the list,
				// because those flags are read in property order.
				case 10:
					if (diagonalUp)
					{
						ReadBorderSide(builder.Style.Borders[BorderType.DiagonalUp], data, pos + 4);
					}
					if (diagonalDown)
					{
						ReadBorderSide(builder.Style.Borders[BorderType.DiagonalDown], data, pos + 4);
					}
					break;
				case 11:
					ReadBorderSide(builder.Style.Borders[BorderType.Vertical], data, pos + 4);
					break;
				case 12:
					ReadBorderSide(builder.Style.Borders[BorderType.Horizontal], data, pos + 4);
					break;
				case 13:
					diagonalUp = data[pos + 4] == 1;
					break;
				case 14:
					diagonalDown = data[pos + 4] == 1;
					break;
				case 15:
					builder.Style.HorizontalAlignment = FormatCodeConverter.HorizontalAlignmentFromCode(data[pos + 4]);
					break;
				case 16:
					builder.Style.VerticalAlignment = FormatCodeConverter.VerticalAlignmentFromCode((int)data[pos + 4]);
					break;
				case 17:
					// The raw byte is used as the angle, without the 91–254 remapping that
					// ReadCellFormat applies.
					builder.Style.RotationAngle = data[pos + 4];
					break;
				case 18:
					builder.Style.SetIndent((int)BitConverter.ToInt16(data, pos + 4));
					break;
				case 19:
					// Code 1 is left-to-right, 2 is right-to-left, and any other value is context.
					switch (data[pos + 4])
					{
						case 1:
							builder.Style.TextDirection = TextDirectionType.LeftToRight;
							break;
						case 2:
							builder.Style.TextDirection = TextDirectionType.RightToLeft;
							break;
						default:
							builder.Style.TextDirection = TextDirectionType.Context;
							break;
					}
					break;
				case 20:
					builder.Style.IsTextWrapped = data[pos + 4] != 0;
					break;
				case 22:
					builder.Style.ShrinkToFit = data[pos + 4] != 0;
					break;
				case 24:
					builder.GetFont().SetName(BinaryRecordCodec.ReadShortString(data, pos + 4), true, FontSchemeType.None);
					break;
				case 25:
					builder.GetFont().SetWeight((int)BitConverter.ToInt16(data, pos + 4));
					break;
				case 26:
					builder.GetFont().Underline = FormatCodeConverter.FontUnderlineFromCode((int)BitConverter.ToInt16(data, pos + 4));
					break;
				case 27:
					// Code 1 sets superscript, 2 sets subscript, and other codes change neither.
					switch (data[pos + 4])
					{
						case 1:
							builder.GetFont().IsSuperscript = true;
							break;
						case 2:
							builder.GetFont().IsSubscript = true;
							break;
					}
					break;
				case 28:
					builder.GetFont().IsItalic = data[pos + 4] != 0;
					break;
				case 29:
					builder.GetFont().IsStrikeout = data[pos + 4] != 0;
					break;
				case 34:
					builder.GetFont().Charset = data[pos + 4];
					break;
				case 35:
					builder.GetFont().SetFamily(data[pos + 4]);
					break;
				case 36:
					builder.GetFont().SetHeight((int)BitConverter.ToInt16(data, pos + 4));
					break;
				case 37:
					builder.GetFont().SetScheme(FormatCodeConverter.FontSchemeName(data[pos + 4]));
					break;
				case 38:
					builder.Style.SetNumberFormat(BinaryRecordCodec.ReadShortString(data, pos + 4));
					hasCustomFormat = true;
					break;
				// Raises Dxfs.MaxFormatIndex to the largest index seen. If a custom format string
				// (property 38) came earlier, only the index is stored; otherwise Number is set.
				case 41:
					int numberIndex = BitConverter.ToInt16(data, pos + 4);
					if (numberIndex > worksheets.Dxfs.MaxFormatIndex)
					{
						worksheets.Dxfs.MaxFormatIndex = numberIndex;
					}
					if (hasCustomFormat)
					{
						builder.Style.SetNumberIndex(DxfCollection.ConvertNumberIndex(numberIndex));
						break;
					}
					builder.Style.Number = DxfCollection.ConvertNumberIndex(numberIndex);
					break;
				case 43:
					builder.Style.IsFormulaHidden = data[pos + 4] != 0;
					break;
				case 44:
					builder.Style.IsLocked = data[pos + 4] != 0;
					break;
			}
		}

		// The gradient is applied only when at least one stop was read; a shape property alone
		// changes nothing but the modify flag.
		int stopCount = stopPositions.Count;
		if (stopCount != 0)
		{
			gradient.StopPositions = new double[stopCount];
			gradient.StopColors = new CellColor2[stopCount];
			for (int i = 0; i < stopCount; i++)
			{
				gradient.StopPositions[i] = (double)stopPositions[i];
				gradient.StopColors[i] = (CellColor2)stopColors[i];
			}
			GradientData.ApplyTo(gradient, builder.Style);
		}
		return builder;
	}

	internal void ReadCellFormat(ArrayList records, bool isCellFormat)
	{
		// The entry is added before parsing, so its list position always matches the record order
		// that ParentIndex and the index map rely on.
		CellFormatState xfr = new CellFormatState();
		records.Add(xfr);
		m_data = recordReader.ReadRemaining();
		// Five int16 values at offsets 0–8: parent, number format, font, fill and border
		// positions.
		xfr.ParentIndex = BitConverter.ToInt16(m_data, 0);
		int pos = 2;
		xfr.FormatRecordPos = BitConverter.ToInt16(m_data, pos);
		pos += 2;
		xfr.FontRef = BitConverter.ToInt16(m_data, pos);
		pos += 2;
		xfr.FillPos = BitConverter.ToInt16(m_data, pos);
		pos += 2;
		xfr.BorderRefPos = BitConverter.ToInt16(m_data, pos);
		pos += 2;
		xfr.RotationAngle = m_data[pos++];
		// Angles from 91 to 254 become 90 minus the value, so 135 becomes −45; 255 is kept as it
		// is.
		if (xfr.RotationAngle > 90 && xfr.RotationAngle < 255)
		{
			xfr.RotationAngle = 90 - xfr.RotationAngle;
		}
		xfr.Indent = m_data[pos++];
		// Byte 12 holds the horizontal alignment in bits 0–2, the vertical alignment in bits 3–5
		// and wrap in bit 6.
		byte code = (byte)(m_data[pos] & 7);
		xfr.HorizontalAlignment = FormatCodeConverter.HorizontalAlignmentFromCode(code);
		code = (byte)((m_data[pos] & 56) >> 3);
		xfr.VerticalAlignment = FormatCodeConverter.VerticalAlignmentFromCode((int)code);
		xfr.IsTextWrapped = (m_data[pos] & 64) != 0;
		pos++;
		// Byte 13 holds shrink in bit 0, direction in bits 2–3, then locked, hidden, pivot button
		// and quote prefix in bits 4–7.
		xfr.ShrinkToFit = (m_data[pos] & 1) != 0;
		switch ((byte)((m_data[pos] & 12) >> 2))
		{
			case 1:
				xfr.TextDirection = TextDirectionType.LeftToRight;
				break;
			case 2:
				xfr.TextDirection = TextDirectionType.RightToLeft;
				break;
			default:
				xfr.TextDirection = TextDirectionType.Context;
				break;
		}
		xfr.IsCellLocked = (m_data[pos] & 16) != 0;
		xfr.IsFormulaHidden = (m_data[pos] & 32) != 0;
		xfr.PivotButton = (m_data[pos] & 64) != 0;
		xfr.QuotePrefix = (m_data[pos] & 128) != 0;
		pos++;
		// Byte 14 holds six applied flags. For cell formats a set bit means applied; for named
		// styles the sense is inverted, so a set bit means not applied.
		if (isCellFormat)
		{
			xfr.IsFormatRefed = (m_data[pos] & 1) != 0;
			xfr.IsFontApplied = (m_data[pos] & 2) != 0;
			xfr.IsAlignmentApplied = (m_data[pos] & 4) != 0;
			xfr.IsBorderApplied = (m_data[pos] & 8) != 0;
			xfr.IsPatternApplied = (m_data[pos] & 16) != 0;
			xfr.IsHiddenDurProtApplied = (m_data[pos] & 32) != 0;
			return;
		}
		xfr.IsFormatRefed = (m_data[pos] & 1) == 0;
		xfr.IsFontApplied = (m_data[pos] & 2) == 0;
		xfr.IsAlignmentApplied = (m_data[pos] & 4) == 0;
		xfr.IsBorderApplied = (m_data[pos] & 8) == 0;
		xfr.IsPatternApplied = (m_data[pos] & 16) == 0;
		xfr.IsHiddenDurProtApplied = (m_data[pos] & 32) == 0;
	}

	internal void ReadNumberFormat()
	{
		// The int at offset 0 is the style-record position used as the key; a later record with
		// the same key replaces the earlier one.
		ScanState state = new ScanState();
		m_data = recordReader.ReadRemaining();
		state.StartIndex = BitConverter.ToInt32(m_data, 0);
		m_hashStylePosIndex[state.StartIndex] = state;
		// Bit 0 of byte 4 marks a built-in style: the name is derived from bytes 6 and 7, and byte
		// 6 becomes the built-in id.
		if ((m_data[4] & 1) != 0)
		{
			state.Text = FormatCodeConverter.OperatorFormulaText((int)m_data[6], (int)m_data[7]);
			state.EndIndex = m_data[6];
		}
		// If no name was derived, the name stored at offset 8 is used instead.
		if (state.Text == null || state.Text == string.Empty)
		{
			state.Text = BinaryRecordCodec.ReadStringAt(m_data, 8);
		}
	}

	internal void ReadBorder()
	{
		m_data = recordReader.ReadRemaining();
		ExchangeState border = new ExchangeState();
		// Bit 0 of byte 0 is the flag ApplyCellFormat uses for diagonal-down and bit 1 the one for
		// diagonal-up.
		border.IsReady = (m_data[0] & 1) != 0;
		border.IsComplete = (m_data[0] & 2) != 0;
		int pos = 1;
		// Edges are 10 bytes each from offset 1, in the order top (X), bottom (Z), left (Y), right
		// (T); the diagonal at 41 is read only if a diagonal flag is set.
		border.PointX = ReadBorderEdge(m_data, pos);
		pos += 10;
		border.PointZ = ReadBorderEdge(m_data, pos);
		pos += 10;
		border.PointY = ReadBorderEdge(m_data, pos);
		pos += 10;
		border.PointT = ReadBorderEdge(m_data, pos);
		pos += 10;
		if (border.IsComplete || border.IsReady)
		{
			border.PointU = ReadBorderEdge(m_data, pos);
		}
		m_borders.Add(border);
	}

	internal CellStyleHolder2 ReadBorderEdge(byte[] dataArray, int pos)
	{
		// The line style code is read from m_data at pos, and the 8-byte color from dataArray two
		// bytes later, with index 0x41 kept; ReadBorder passes m_data for both.
		CellStyleHolder2 edge = new CellStyleHolder2() { lineStyle = FormatCodeConverter.CellBorderFromCode(m_data[pos]) };
		pos += 2;
		bool isTheme = false;
		edge.styleData = ReadColor(dataArray, pos, true, out isTheme);
		return edge;
	}

	internal void ReadFill()
	{
		m_data = recordReader.ReadRemaining();
		BackgroundSettings fill = new BackgroundSettings();
		// Added before parsing, so a fill's position always matches its record order for FillPos.
		m_fills.Add(fill);
		fill.BackgroundKind = FormatCodeConverter.BackgroundFromCode(m_data[0]);
		bool isTheme = false;
		fill.ForegroundColor = ReadColor(m_data, 4, false, out isTheme);
		fill.BackgroundColor = ReadColor(m_data, 12, false, out isTheme);
		// Pattern code 40 adds gradient data: the shape int at 20, then doubles for angle, focus X
		// and Y and center X and Y at 24–56, the stop count at 64 and 16-byte stops from 68.
		if (m_data[0] == 40)
		{
			GradientData gradient = new GradientData();
			int pos = 20;
			int shapeType = BitConverter.ToInt32(m_data, pos);
			if (shapeType == 0)
			{
				gradient.ShapeType = StringTable.Decode(-301237408);
			}
			else if (shapeType == 1)
			{
				gradient.ShapeType = StringTable.Decode(-301288942);
			}
			pos += 4;
			gradient.Angle = (int)BitConverter.ToDouble(m_data, pos);
			pos += 8;
			gradient.FocusX = BitConverter.ToDouble(m_data, pos);
			pos += 8;
			gradient.FocusY = BitConverter.ToDouble(m_data, pos);
			pos += 8;
			gradient.CenterX = BitConverter.ToDouble(m_data, pos);
			pos += 8;
			gradient.CenterY = BitConverter.ToDouble(m_data, pos);
			pos += 8;
			int count = BitConverter.ToInt32(m_data, pos);
			pos += 4;
			// The count is clamped to 0 and to the number of whole 16-byte stops left; a 100-byte
			// payload allows (100−68)/16 = 2, so a count of 5 becomes 2.
			int maxCount = Math.Max(0, (m_data.Length - pos) / 16);
			if (count < 0)
			{
				count = 0;
			}
			else if (count > maxCount)
			{
				count = maxCount;
			}
			gradient.StopColors = new CellColor2[count];
			gradient.StopPositions = new double[count];
			// Each stop holds an 8-byte color followed by a double position.
			for (int i = 0; i < count; i++)
			{
				CellColor2 color = ReadColorSimple(m_data, pos, out isTheme);
				pos += 8;
				double position = BitConverter.ToDouble(m_data, pos);
				pos += 8;
				gradient.StopColors[i] = color;
				gradient.StopPositions[i] = position;
			}
			fill.Image = gradient;
		}
	}

	internal void ReadFont()
	{
		// Layout: height int16 at 0; byte 2 with italic at bit 1 and strikeout at bit 3; weight at
		// 4; script at 6; underline at 8; family at 9; charset at 10; color at 12; scheme at 20;
		// length-prefixed name from 21.
		m_data = recordReader.ReadRemaining();
		Font font = new Font(m_worksheets, (object)null, false);
		m_fonts.Add(font);
		int pos = 0;
		font.SetHeight((int)BitConverter.ToInt16(m_data, pos));
		pos += 2;
		font.IsItalic = (m_data[pos] & 2) != 0;
		font.IsStrikeout = (m_data[pos] & 8) != 0;
		pos += 2;
		font.SetWeight((int)BitConverter.ToInt16(m_data, pos));
		pos += 2;
		switch (m_data[pos])
		{
			case 1:
				font.IsSuperscript = true;
				break;
			case 2:
				font.IsSubscript = true;
				break;
		}
		pos += 2;
		font.Underline = FormatCodeConverter.FontUnderlineFromCode((int)m_data[pos]);
		pos++;
		font.SetFamily(m_data[pos++]);
		font.Charset = m_data[pos++];
		pos++;
		bool isTheme = false;
		font.SetColorData(ReadColor(m_data, pos, false, out isTheme));
		pos += 8;
		FontSchemeType scheme = FormatCodeConverter.FontSchemeFromCode(m_data[pos]);
		pos++;
		font.SetName(BinaryRecordCodec.ReadLengthPrefixedString(m_data, ref pos), true, scheme);
	}

	internal void ReadNamedStyleName()
	{
		m_data = recordReader.ReadRemaining();
		// A uint16 format index followed by a length-prefixed format string; the workbook's
		// maximum format index is raised to cover it.
		ushort formatIndex = BitConverter.ToUInt16(m_data, 0);
		int pos = 2;
		string formatCode = BinaryRecordCodec.ReadLengthPrefixedString(m_data, ref pos);
		ByteRecordHolder record = new ByteRecordHolder();
		record.SetContent(formatCode, formatIndex);
		if (m_worksheets.GetMaxFormatIndex() < formatIndex)
		{
			m_worksheets.SetMaxFormatIndex(formatIndex);
		}
		m_worksheets.GetNumberFormats().Add(record);
	}

	/// <summary>
	/// 取出Palette中的数据
	/// </summary>
	internal void ReadPalette()
	{
		// Runs its own loop, which ends on 279 or 474. The first eight 475 entries are counted but
		// ignored; from the ninth on, entry i changes palette slot i−8, so the ninth entry sets
		// slot 0.
		int i = 0;
		while (true)
		{
			m_currentRecordType = recordReader.ReadByte();
			switch (m_currentRecordType)
			{
				case 279:
				case 474:
					recordReader.Skip(1);
					return;
				case 475:
					m_data = recordReader.ReadRemaining();
					if (i < 8)
					{
						i++;
						continue;
					}
					// Bytes 0–2 are red, green and blue, and byte 3 is passed as alpha.
					m_workbook.ChangePalette(System.Drawing.Color.FromArgb(m_data[3], m_data[0], m_data[1], m_data[2]), i - 8);
					i++;
					continue;
			}
			// Records other than these three are passed over with Align instead of being skipped
			// by length.
			recordReader.Align();
		}
	}

	/// <summary>
	/// 从比特数组读取颜色
	/// </summary>
	/// <param name="dataArray">获取获得比特数据</param>
	/// <param name="pos">开始的位置指示位</param>
	internal static CellColor2 ReadColor(byte[] dataArray, int pos, bool allowAutomatic, out bool isTheme)
	{
		// Reads an 8-byte color: byte 0 holds the kind in bits 1–7, byte 1 an index, the int16 at
		// 2 a tint over 32767 (32767 gives 1.0, −16384 about −0.5), and bytes 4–6 RGB.
		isTheme = false;
		CellColor2 cg = new CellColor2(false);

		cg.SetTint(BitConverter.ToInt16(dataArray, pos + 2) / 32767.0);
		int colorical = (dataArray[pos] & 0xFE) >> 1;
		switch (colorical)
		{
			case 0x00:
				cg.SetAutomatic(true);
				break;
			case 0x01:
				// Indexes of 0x40 and above are automatic, except 0x41 when allowAutomatic is
				// true, which becomes indexed color 65; border edges pass true.
				if (dataArray[pos + 1] >= 0x40)
				{
					if (dataArray[pos + 1] == 0x41 && allowAutomatic)
						cg.SetColor(ColorType.IndexedColor, 65);
					else
						cg.SetAutomatic(true);
				}
				else
				{
					cg.SetColor(ColorType.IndexedColor, dataArray[pos + 1]);
				}
				break;
			case 0x03:
				if (dataArray[pos + 1] >= 0x40)
					cg.SetAutomatic(true);
				else
					cg.SetColor(ColorType.Theme, dataArray[pos + 1]);
				break;
			case 0x02:
				pos += 4;
				// Bytes 0x12, 0x34, 0x56 give 0x123456.
				cg.SetColor(ColorType.RGB, (dataArray[pos] << 16) + (dataArray[pos + 1] << 8) + dataArray[pos + 2]);
				break;
			default:
				// Any unknown kind becomes automatic and sets isTheme, even though no theme index
				// is stored.
				cg.SetAutomatic(true);
				isTheme = true;
				break;
		}
		return cg;
	}

	internal static void ReadBorderSide(Border localBorder, byte[] dataArray, int pos)
	{
		// An 8-byte color followed by the line-style code at +8.
		bool isTheme = false;
		localBorder.ColorObject = ReadColorSimple(dataArray, pos, out isTheme);
		pos += 8;
		localBorder.LineStyle = FormatCodeConverter.CellBorderFromCode(dataArray[pos]);
	}

	/// <summary>
	/// 从比特数组读取颜色
	/// </summary>
	/// <param name="dataArray">获取获得比特数据</param>
	/// <param name="pos">开始的位置指示位</param>
	internal static CellColor2 ReadColorSimple(byte[] dataArray, int pos, out bool isTheme)
	{
		// Same layout as ReadColor, but index 0x41 is always automatic. Kind 4 sets isTheme and
		// leaves the color not automatic, while any other unknown kind is automatic with isTheme
		// false.
		isTheme = false;
		CellColor2 cg = new CellColor2(false);

		cg.SetTint(BitConverter.ToInt16(dataArray, pos + 2) / 32767.0);
		switch ((int)dataArray[pos] >> 1)
		{
			case 0x00:
				cg.SetAutomatic(true);
				break;
			case 0x01:
				if (dataArray[pos + 1] >= 0x40)
					cg.SetAutomatic(true);
				else
				{
					cg.SetColor(ColorType.IndexedColor, dataArray[pos + 1]);
				}
				break;
			case 0x02:
				pos += 4;
				cg.SetColor(ColorType.RGB, (dataArray[pos] << 16) + (dataArray[pos + 1] << 8) + dataArray[pos + 2]);
				break;
			case 0x03:
				if (dataArray[pos + 1] >= 0x40)
					cg.SetAutomatic(true);
				else
					cg.SetColor(ColorType.Theme, dataArray[pos + 1]);
				break;
			case 0x04:
				isTheme = true;
				break;
			default:
				cg.SetAutomatic(true);
				break;
		}
		return cg;
	}
}
