/*
 * Reads the binary stylesheet part of an xlsb workbook and loads its formats, fonts, fills,
 * borders, style and cell formatting records, differential formats, and table, slicer and timeline
 * styles into the workbook's worksheet collection. Read walks the record stream and dispatches
 * each record id to a reader. Fonts, fills, borders and formatting records are first kept in local
 * lists in file order. When the end record arrives, CollectionStyles turns those records into
 * pooled Style objects and fills the import map from file index to pool index. The id, length and
 * recordData fields are scratch state shared by every reader: each reader overwrites them, so only
 * one record is handled at a time.
 */
using Aspose.Cells.Record;
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells.OpenXLSB.DataInfo;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Slicers;
using Aspose.Cells.Tables;
using Aspose.Cells.Timelines;

namespace Aspose.Cells.OpenXLSB
{

	/// <summary>
	/// This class is designed to read xlsb stylesheet file. 
	/// </summary>
    internal class XlsbStylesReader
	{

		/// <summary>
		/// Fonts in file order. A formatting record's FontId is a position in this list, and
		/// CollectionStyles maps each position to a pooled font index.
		/// </summary>
		private ArrayList fontList;
		/// <summary>
		/// Fills in file order, indexed by the FillId of a formatting record.
		/// </summary>
		private ArrayList fillList;
		/// <summary>
		/// Border groups in file order, indexed by the BorderId of a formatting record.
		/// </summary>
		private ArrayList bordsList;
		/// <summary>
		/// Style-level formatting records, collected after the record that opens the cellStyleXfs
		/// list. Cell formatting records refer to their parents by position in this list.
		/// </summary>
		private ArrayList cellStyleXfList;
		/// <summary>
		/// Cell-level formatting records. Their positions are the indexes that the import map
		/// translates into pool indexes.
		/// </summary>
		private ArrayList cellXfList;

        /// <summary>
        /// Named styles keyed by the formatting-record index they name, so CollectionStyles can
        /// look one up while walking cellStyleXfList.
        /// </summary>
        private Hashtable namedStyles;

		/// <summary>
		/// Scratch fields that every reader overwrites with the current record's id, size and
		/// payload.
		/// </summary>
		int id;
		int length;
		byte[] recordData;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember] 
        private Workbook workbook; 
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember] 
        private Aspose.Cells.OpenXML.DataImpWhole globalData;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember] 
        private WorksheetCollection sheets; 
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember] 
        internal XlsbBinaryReader reader; 
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember] 
        private XlsbReader xlsbReader; 

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="xlsbReader">The XlsbReader</param>
		internal XlsbStylesReader(XlsbReader xlsbReader)
		{
			// The workbook, the worksheet collection and the import data all come from the owning
			// reader, so everything parsed here lands directly in that workbook.
			this.xlsbReader = xlsbReader;
			this.workbook = xlsbReader._workbook;
			this.sheets = workbook.Worksheets;

			this.fontList = new ArrayList();
			this.fillList = new ArrayList();
            this.namedStyles = new Hashtable();
			this.cellStyleXfList = new ArrayList();
			this.cellXfList = new ArrayList();
			this.bordsList = new ArrayList();
			this.globalData = xlsbReader._impData;
		}

		/// <summary>
		/// Reads xlsb stylesheet file.
		/// </summary>
		internal void Read(XlsbBinaryReader binaryReader)
		{
			// Sub-readers use the reader field, so it must be set before any record is dispatched.
			reader = binaryReader;
			// Which list record 47 goes into, and whether that record is read as cell-level, is
			// decided by the most recent list-start record (626 or 617).
			ArrayList curXFList = null;
			bool isCellStyle = false;

			while (true)
			{
				id = reader.ReadRecordId();
				
				switch (id)
				{
					// The stylesheet is only resolved here, after every font, fill, border and
					// formatting record has been collected, because formatting records refer to
					// those lists by index.
					case 279://End of the stylesheet
						reader.Seek(1);
						CollectionStyles();
						return;
					case 44:
						//Formatter list. for CustomFormat parsering.
						ReadFormat();
						break;
					case 43:
						ReadFont();
						break;
					case 45:
						ReadFill();
						break;
					case 46:
						ReadBorders();
						break;
					// Only the list-start marker is skipped. Its payload is not used; the records
					// that follow are routed by curXFList.
					case 626://Start of cellStyleXfs
						length = reader.ReadRecordSize();
						reader.Seek(length);
						//Respectively read the cell's style data.
						curXFList = cellStyleXfList;
						isCellStyle = false;
						break;
					case 617://Start of cellXfs
						length = reader.ReadRecordSize();
						reader.Seek(length);
						//Respectively read the cell's style data.
						curXFList = cellXfList;
						// Records in the cellXfs list have their apply bits read as
						// set-means-apply, and SetStyle then copies every group for them.
						isCellStyle = true;
						break;
					case 47://cellStyleXfs / cellXfs
						ReadXF(curXFList, isCellStyle);
						break;
					case 48://namedStyle
						ReadNamedStyle();
						break;
					case 507://dxf
                        // The payload starts at offset 0 here, while ReadDXF14 and ReadDXF15 start
                        // it at offset 4.
                        recordData = binaryReader.ReadRecordData();
						XlsbBrtDXF dxf = ReadDXF(recordData, 0, sheets);
						this.sheets.Dxfs.AddRead(dxf.Style);
						break;
					case 508:
						ReadTableStyles();
						break;
					case 510:	//StartTableStyle
						ReadTableStyle();
						break;
					case 1128:
						ReadSlicerStyle();
						break;
					case 1171:
						ReadDXF14();
						break;
					case 2093:
						ReadTimelineStyle();
						break;
					case 2102:
						ReadDXF15();
						break;
					// Unrecognised records are skipped by reading their size and seeking past the
					// payload, which keeps the stream aligned on the next record id.
					default:
						length = reader.ReadRecordSize();
						reader.Seek(length);
						break;
				}
			}

		}

		/// <summary>
		/// Differential format for timeline styles. The payload begins 4 bytes into the record and
		/// is added to TimelineDxfs, the list that timeline style elements look up by index.
		/// </summary>
		private void ReadDXF15()
		{
			recordData = reader.ReadRecordData();
			XlsbBrtDXF dxf = ReadDXF(recordData, 4, sheets);
			this.sheets.TimelineDxfs.AddRead(dxf.Style);
		}

		/// <summary>
		/// The style name is read at offset 4 and the style is added before its elements are read.
		/// Element records follow until end id 2094, and other records in between are skipped by
		/// size.
		/// </summary>
		private void ReadTimelineStyle()
		{
			recordData = reader.ReadRecordData();
			string styleName = XlsbHelper.ReadString(recordData, 4);

			TimelineStyle style = new TimelineStyle(styleName, this.sheets.TimelineStyles);
			this.sheets.TimelineStyles.Add(style);

			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					case 2094:
						reader.Seek(1);
						return;
					case 2095:
						ReadTimelineStyleElement(style);
						break;
					default:
						length = reader.ReadRecordSize();
						reader.Seek(length);
						break;
				}
			}
		}
		/// <summary>
		/// The element type is at offset 4 and the dxf index at offset 8. An index of -1 leaves the
		/// element without a format. Otherwise the index is looked up in TimelineDxfs, so it can
		/// only resolve to formats read before this record.
		/// </summary>
		private void ReadTimelineStyleElement(TimelineStyle timelineStyle)
		{
			recordData = reader.ReadRecordData();

			TimelineStyleElementCollection tsElementCol = timelineStyle.TimelineStyleElements;
			int tse = BitConverter.ToInt32(recordData, 4);
			int tsType = TimelineUtil.GetTimelineStyleElementTypeByTSEType(tse);

			int dxfId = BitConverter.ToInt32(recordData, 8);

			TimelineStyleElement tsEle = new TimelineStyleElement(tsElementCol, tsType);
			if (dxfId != -1)
			{
				tsEle.DxfId = dxfId;
				tsEle._style = this.sheets.TimelineDxfs[dxfId];
			}
			tsElementCol.Add(tsEle);
		}

		/// <summary>
		/// Differential format for slicer styles. It is read like ReadDXF15 but added to
		/// SlicerDxfs.
		/// </summary>
		private void ReadDXF14()
		{
			recordData = reader.ReadRecordData();
			XlsbBrtDXF dxf = ReadDXF(recordData, 4, sheets);
			this.sheets.SlicerDxfs.AddRead(dxf.Style);
		}

		/// <summary>
		/// Same structure as ReadTimelineStyle: name at offset 4, element records 1130, end id
		/// 1129.
		/// </summary>
		private void ReadSlicerStyle()
		{
			recordData = reader.ReadRecordData();
			string styleName = XlsbHelper.ReadString(recordData, 4);

			SlicerStyle style = new SlicerStyle(styleName, this.sheets.SlicerStyles);
			this.sheets.SlicerStyles.Add(style);

			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					case 1129:
						reader.Seek(1);
						return;
					case 1130:
						ReadSlicerStyleElement(style);
						break;
					default:
						length = reader.ReadRecordSize();
						reader.Seek(length);
						break;
				}
			}

		}
		/// <summary>
		/// The type is at offset 4 and the dxf index at offset 8, where -1 means no format. A real
		/// index refers to SlicerDxfs as filled so far.
		/// </summary>
		private void ReadSlicerStyleElement(SlicerStyle slicerStyle)
		{
			recordData = reader.ReadRecordData();

			SlicerStyleElementCollection ssElementCol = slicerStyle.SlicerStyleElements;
			int sse = BitConverter.ToInt32(recordData, 4);
			int ssType = SlicerUtil.GetSlicerStyleElementTypeByTSEType(sse);
			
			int dxfId = BitConverter.ToInt32(recordData, 8);

			SlicerStyleElement ssEle = new SlicerStyleElement(ssElementCol, ssType);
			if (dxfId != -1)
			{
				ssEle.DxfId = dxfId;
				ssEle._style = this.sheets.SlicerDxfs[dxfId];
			}
			ssElementCol.Add(ssEle);

		}

		/// <summary>
		/// Runs in three stages: map fonts to pooled fonts, turn style-level records into pooled
		/// named or anonymous styles while building xfMap (file index to pool index), then turn
		/// cell-level records into pooled styles whose parent comes from xfMap.
		/// </summary>
		internal void CollectionStyles()
		{
			// FontMap records, for each file font position, the FontIndex that FindFont leaves on
			// the font, so other readers can translate font ids found in the file.
			globalData.FontMap = new Hashtable();
			for (int i = 0; i < this.fontList.Count; i++)
			{
				Font font = ((Font)this.fontList[i]);
				this.sheets.Fonts.FindFont(font);	//Clone saving shared equality.
                globalData.FontMap.Add(i, font.FontIndex);
			}

			XfCollection pool = (XfCollection)this.sheets.StylePool;
			// xfMap translates a style-level record's file position into its pool index. Cell
			// records look up their parent's pool index here.
			Hashtable xfMap = new Hashtable(this.cellStyleXfList.Count);
			//This loop make a StyleXf Sharelist in a Book.
			for (int index = 0; index < this.cellStyleXfList.Count; index++)
			{
				XlsbBrtXF xf =
					(XlsbBrtXF)this.cellStyleXfList[index];
				Style a = new Style(sheets);
				a.UsedFlag = 0;
				SetStyle(xf, a, false);
				a.IsCellStyle = false;
				a.ParentXFIndex = -1;
				//Set NamedStyle name
				DataCellStyle stle = (DataCellStyle)namedStyles[index];
				if (stle != null)
				{
					a.BuiltinId = stle.BuiltinId;
				}
				string name = null;
				//If "Normal" style
				if (index == 0)
				{
					name = "Normal";
				}
				else if (stle != null)
				{
					name = stle.Name;
					if (name.Equals("Default"))
						name = "Normal";
				}
				if (name != null)
				{
					a.SetInternalName(name);
					// Normal is placed in pool slot 0 instead of being appended, so file index 0
					// maps to pool index 0.
					if (name.Equals("Normal"))
					{
						a.UsedFlag = 252;
						pool.SetRefStyle(0, a);
						xfMap[index] = 0;
					}
					else
					{
						xfMap[index] = pool.AppendReadNamedStyle(a);
					}
				}
				else
				{
					// An unnamed style record is resolved through FindXFIndex on the worksheet
					// collection instead of being appended as a named style.
					xfMap[index] = sheets.FindXFIndex(a);
				}

			}

			//Set styles in Worksheets.
			xlsbReader._impData.InitXFMap(cellXfList.Count);
			for (int index = 0; index < this.cellXfList.Count; index++)
			{
				XlsbBrtXF xf =
					(XlsbBrtXF)this.cellXfList[index];
				int xfId = 0;
				// A parent id of 0 keeps parent 0, which is the Normal slot. Any other id is
				// translated through xfMap. For example, a cell record with XfId 3 gets the pool
				// index that style record 3 received above.
				if (xf.XfId > 0)
					xfId = (int)xfMap[(int)xf.XfId];

				Style a = new Style(sheets);
				a.UsedFlag = 0;
				a.IsCellStyle = true;
				a.ParentXFIndex = xfId;
				SetStyle(xf, a, true);

				// The first cell-level record becomes the default style in pool slot 15, and file
				// index 0 is mapped to pool index 15. Every later record is appended, and its own
				// pool index goes into the map.
				if (index == 0)
				{
					pool.SetRefStyle(15, a);
					sheets.DefaultStyle = a;
					a.m_ModifiedFlag = 0;
					a.ParentXFIndex = 0;
					xlsbReader._impData.AddXFMap(0, 15);
				}
				else
				{
					int aIndex = pool.AppendReadStyle(a);
					xlsbReader._impData.AddXFMap(index, aIndex);
				}
			}

			// Runs last, after the Normal style is in place, because InitFontConst measures
			// character width from the workbook's font state.
			SetDefaultWidth();
		}

		/// <summary>
		/// Sets every sheet's default column width from the measured character width. twentyPixel
		/// rounds CharWidth*8 + WidthForOne up to the next multiple of 8. For example, CharWidth 7
		/// and WidthForOne 5 give (61/8+1)*8 = 64 pixels, and the width becomes (64-5)/7 ≈ 8.43
		/// characters.
		/// </summary>
		void SetDefaultWidth()
		{
			WorksheetCollection sheets = this.workbook.Worksheets;
			sheets.InitFontConst();

			int twentyPixel =
				((sheets.CharWidth * 8 + sheets.WidthForOne) / 8 + 1) * 8;

			double defaultWidth =
					(double)(twentyPixel - sheets.WidthForOne)
					/ (double)sheets.CharWidth;

			for (int i = 0; i < sheets.Count; i++)
			{
				Cells cells = sheets[i].Cells;
				cells.Columns.width = defaultWidth;
			}
		}

		/// <summary>
		/// For cell-level records, a side is copied only when its line style is not None. For
		/// style-level records, any non-null side is copied, including one with no line.
		/// applyBorder does not affect the result.
		/// </summary>
		private static bool IsBorderNeed(bool isCellStyle,
			bool applyBorder, XlsbBtrBorder border)
		{
			if (border == null)
				return false;

			if (border.LineStyle != CellBorderType.None)
				return true;

			//CellStyle Case (Only Custom User Style).
			if (isCellStyle)
				return false;

			return true;
		}

		/// <summary>
		/// For cell-level records, each group (alignment, border, fill, font, number format,
		/// protection) is copied regardless of its apply flag. For style-level records, a group is
		/// copied only when its apply flag is set. In both cases the apply flags are recorded on
		/// the style, and FontId, FillId and BorderId must be valid positions in the lists read
		/// earlier.
		/// </summary>
		internal void SetStyle(XlsbBrtXF xf, Style style, bool isCellStyle)
		{
			//Set alignment.
			if (isCellStyle || xf.IsApplyAlignment)
			{
				// An indent of 0 leaves the style's indent level at its default value.
				if (xf.Indent > 0)
				{
					style.IndentLevel = xf.Indent;
				}
				//Set an alignment
				style.HorizontalAlignment = xf.Horizontal;
				style.VerticalAlignment = xf.Vertical;
				style.RotationAngle = xf.TextRotation;

				style.IsTextWrapped = xf.IsWrapText;
				style.ShrinkToFit = xf.IsShrinkToFit;
				style.TextDirection = xf.TextDirection;

                // A cell-level record with wrapped text whose parent is the Normal slot is marked
                // as applying alignment even if its flag was clear, so the wrap setting is
                // reported as applied.
                if (!xf.IsApplyAlignment & isCellStyle && style.ParentXFIndex == 0 && xf.IsWrapText)
                    xf.IsApplyAlignment = true;
			}
            style.IsAlignmentApplied = xf.IsApplyAlignment;

			//Set borders
			if (isCellStyle || xf.IsApplyBorder)
			{
				XlsbBtrBorders currentBorders =
					(XlsbBtrBorders)this.bordsList[(int)xf.BorderId];

				//Left
				if (IsBorderNeed(
					isCellStyle, xf.IsApplyBorder, currentBorders.Left))
					SetBorderLine(
						style.Borders[BorderType.LeftBorder], currentBorders.Left);
				//Right
				if (IsBorderNeed(
					isCellStyle, xf.IsApplyBorder, currentBorders.Right))
					SetBorderLine(
						style.Borders[BorderType.RightBorder], currentBorders.Right);
				//Top
				if (IsBorderNeed(
					isCellStyle, xf.IsApplyBorder, currentBorders.Top))
					SetBorderLine(
						style.Borders[BorderType.TopBorder], currentBorders.Top);
				//Bottom
				if (IsBorderNeed(
					isCellStyle, xf.IsApplyBorder, currentBorders.Bottom))
					SetBorderLine(
						style.Borders[BorderType.BottomBorder], currentBorders.Bottom);
				//Diagonal
				if (IsBorderNeed(
					isCellStyle, xf.IsApplyBorder, currentBorders.Diagonal))
				{
					// A single diagonal line definition is copied to the down diagonal, the up
					// diagonal or both, depending on the group's direction flags.
					if (currentBorders.IsDiagonalDown)
						SetBorderLine(
							style.Borders[BorderType.DiagonalDown],
							currentBorders.Diagonal);
					if (currentBorders.IsDiagonalUp)
						SetBorderLine(
							style.Borders[BorderType.DiagonalUp],
							currentBorders.Diagonal);
				}
			}
            style.IsBorderApplied = xf.IsApplyBorder;

			//Set fill
			if (isCellStyle || xf.IsApplyFill)
			{
				XlsbBtrFill currentFill =
					(XlsbBtrFill)this.fillList[(int)xf.FillId];

                // A gradient fill takes the place of the pattern and colours. Only non-gradient
                // fills copy Pattern, ForeColor and BgColor.
                if (currentFill.GradientFill != null) DataCellGradientFill.ToStyleGradientFill(currentFill.GradientFill, style);
                else
				{
					style.Pattern = currentFill.Pattern;
					style.ForeInternalColor.InnerCopy(currentFill.ForeColor);
					style.BackgroundInternalColor.InnerCopy(currentFill.BgColor);

					// For cell-level records with a pattern, the foreground is marked modified
					// unless its colour is automatic. The background is marked modified only for
					// non-solid patterns with a non-automatic colour, since a solid fill shows
					// only the foreground.
					if (isCellStyle && currentFill.Pattern != BackgroundType.None)
					{
						if (!currentFill.ForeColor.InnerAuto)
						{
							style.SetModified(StyleModifyFlag.ForegroundColor);
						}
						if ((currentFill.Pattern != BackgroundType.Solid)
							&& !currentFill.BgColor.InnerAuto)
						{
							style.SetModified(StyleModifyFlag.BackgroundColor);
						}
					}
				}
			}
            style.IsFillApplied = xf.IsApplyFill;

			//Set a font.
			if (isCellStyle || xf.IsApplyFont)
			{
				style.Font.Copy((Font)this.fontList[(int)xf.FontId], null);		
			}	
            style.IsFontApplied = xf.IsApplyFont;

			//Set numFmt.
			if (isCellStyle || xf.IsApplyNumberFormat)
			{
				// The format string is looked up from the formats that ReadFormat added, so format
				// records must come before this point. Both the string and the numeric id are
				// stored.
				style.InnerCustom = workbook.Worksheets.GetFormatString(xf.NumFmtId);
				style.SetInternalNumber(xf.NumFmtId);
			}
            style.IsNumberFormatApplied = xf.IsApplyNumberFormat;

			if (isCellStyle || xf.IsApplyProtection)
			{
				style.IsFormulaHidden = xf.IsHidden;
				style.IsLocked = xf.IsLocked;
			}
            style.IsProtectionApplied = xf.IsApplyProtection;

			// The quote-prefix bit is copied unconditionally; it has no apply flag.
			style.InnnerQuotePrefix = xf.Is123Prefix;
		}

		//This method copies border line attributes.
		private void SetBorderLine(
			Border border, XlsbBtrBorder btrBorder)
		{
			// The colour is copied into the border's existing colour object rather than replacing
			// it, and the line style is copied after it.
			border.InternalColor.InnerCopy(btrBorder.InternalColor);
			border.LineStyle = btrBorder.LineStyle;
		}
		//This method reads the default table and pivot style names.
        private void ReadTableStyles()
        {
            TableStyleCollection tableStyleCol = sheets.TableStyles;

            // Two strings follow a 4-byte header: the default table style name, then the default
            // pivot style name. The step between them assumes a 4-byte count plus 2 bytes per
            // character. For example, a 10-character name moves the offset from 4 to 4+4+20 = 28.
            // A null name skips only the 4-byte count.
            recordData = reader.ReadRecordData();
            int offest = 4;
            tableStyleCol.DefaultTableStyleName = XlsbHelper.ReadString(recordData, offest);
            if(tableStyleCol.DefaultTableStyleName!=null)
                offest += 4 + tableStyleCol.DefaultTableStyleName.Length * 2;
            else
                offest += 4;
            tableStyleCol.DefaultPivotStyleName = XlsbHelper.ReadString(recordData, offest);
        }

		//This method reads a table style.
		private void ReadTableStyle()
		{
			recordData = reader.ReadRecordData();
			TableStyle tableStyle = null;
			// The name is read at offset 6. Bit 0x2 of the first byte sets pivot-table visibility
			// and bit 0x4 sets table visibility.
			string name = XlsbHelper.ReadString(recordData, 6);
			int index = sheets.TableStyles.Add(name);
			tableStyle = sheets.TableStyles[index];
			tableStyle.ShowAsPivotTableStyle = (recordData[0] & 2) != 0;
			tableStyle.ShowAsTableStyle = (recordData[0] & 4) != 0; 


			// Element records (512) are read until end id 511, and other records are skipped by
			// size.
			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					case 511:
						reader.Seek(1);
						return;
					case 512:
						ReadTableStyleElement(tableStyle);
						break;
					default:
						length = reader.ReadRecordSize();
						reader.Seek(length);
						break;
				}
			}
		}
		/// <summary>
		/// The element type, size and dxf index are three consecutive 32-bit values at offsets 0, 4
		/// and 8. The collection is created on first use.
		/// </summary>
		private void ReadTableStyleElement(TableStyle tbStyle)
		{
			recordData = reader.ReadRecordData();
			if (tbStyle.TableStyleElements == null)
			{
				tbStyle.SetTableStyleElements(new TableStyleElementCollection(tbStyle));
			}
			int type = BitConverter.ToInt32(recordData, 0);

			int size = BitConverter.ToInt32(recordData, 4);

			int tbDxfId = BitConverter.ToInt32(recordData, 8);

			// If building the element throws, for example on a type that GetTableStyleElementType
			// cannot convert, the element is not added and reading continues with the next record.
			try
			{
				TableStyleElement tesElement = new TableStyleElement(
				tbStyle.TableStyleElements, XlsbUtil.GetTableStyleElementType(type));

				tesElement.Size = size;
				tesElement.DxfId = tbDxfId;
				tbStyle.TableStyleElements.Add(tesElement);
			}
			catch
			{
			}
		}

		
		/// <summary>
		/// Builds one differential format from a property list. The range-border flag is bit 0x80
		/// of the second byte. A 16-bit property count sits 4 bytes in. Each property then has a
		/// 2-byte id and a 2-byte size cb, with data from offset+4, and offset moves by cb.
		/// Gradient stops are collected across the loop and applied once at the end.
		/// </summary>
		internal static XlsbBrtDXF ReadDXF(byte[] buffer, int offset, WorksheetCollection sheets)
		{
			XlsbBrtDXF dxf = new XlsbBrtDXF(sheets);
			bool isDiagonalDown = false, isDiagonalUp = false;

			//Range border flag
			dxf.IsRangeBorder = (buffer[offset + 1] & 128) != 0;
			if (dxf.IsRangeBorder)
			{
				dxf.Style.Borders.Outline = true;
			}

			offset += 4;
            // Dxf number of prop
            int pnProp = BitConverter.ToInt16(buffer, offset);

			offset += 2;

			DataCellGradientFill fill = new DataCellGradientFill();
			ArrayList positions = new ArrayList(4);
			ArrayList colors = new ArrayList(4);

			for (int i = 0; i < pnProp; i++)
			{
				int id = BitConverter.ToInt16(buffer, offset);
				int cb = BitConverter.ToInt16(buffer, offset + 2);

				switch (id)
				{
					case 0:
						//A Pattern type.
						dxf.Style.Pattern =
							XlsbUtil.ToBackgroundType(buffer[offset + 4]);
						break;
					case 1:
						//An InnerColor value.
						dxf.Style.ForeInternalColor = XlsbStylesReader.ReadPropColor(
							buffer, offset + 4, out var _);
						dxf.Style.SetModified(StyleModifyFlag.ForegroundColor);
						break;
					case 2:
						//An InnerColor value.
						dxf.Style.BackgroundInternalColor = XlsbStylesReader.ReadPropColor(
							buffer, offset + 4, out var _);
						dxf.Style.SetModified(StyleModifyFlag.BackgroundColor);
						break;
					case 3:
						//Gradient Fill
						int gradFillType = BitConverter.ToInt32(buffer, offset + 4);

						if (gradFillType == 0)
							fill.Type = "linear";
						else if (gradFillType == 1)
							fill.Type = "path";

						fill.Degree = (int)BitConverter.ToDouble(buffer, offset + 8);
						fill.Left = BitConverter.ToDouble(buffer, offset + 16);
						fill.Right = BitConverter.ToDouble(buffer, offset + 24);
						fill.Top = BitConverter.ToDouble(buffer, offset + 32);
						fill.Bottom = BitConverter.ToDouble(buffer, offset + 40);
						dxf.Style.SetModified(StyleModifyFlag.BackgroundColor);
				
						break;
					case 4:
						//A gradient stop.
						double pos = BitConverter.ToDouble(buffer, offset + 6);
						InternalColor color = ReadPropColor(buffer, offset + 14, out var _);
						positions.Add(pos);
						colors.Add(color);
						break;
					case 5:
						//An InnerColor value.
						dxf.Font.InternalColor = XlsbStylesReader.ReadPropColor(
							buffer, offset + 4, out var _);
						dxf.Style.SetModified(StyleModifyFlag.FontColor);
						break;
					case 6:
						ReadPropBorder(
							dxf.Style.Borders[BorderType.TopBorder], buffer, offset + 4);
						break;
					case 7:
						ReadPropBorder(
							dxf.Style.Borders[BorderType.BottomBorder], buffer, offset + 4);
						break;
					case 8:
						ReadPropBorder(
							dxf.Style.Borders[BorderType.LeftBorder], buffer, offset + 4);
						break;
					case 9:
						ReadPropBorder(
							dxf.Style.Borders[BorderType.RightBorder], buffer, offset + 4);
						break;
					case 10:
						//An InnerBorder value.
						Border diagonalBorder;	//Diagonal is held in Up/Down border.
						if (isDiagonalUp)
						{
							diagonalBorder = dxf.Style.Borders[BorderType.DiagonalUp];
							ReadPropBorder(diagonalBorder, buffer, offset + 4);
						}
						if (isDiagonalDown)
						{
							ReadPropBorder(
								dxf.Style.Borders[BorderType.DiagonalDown], buffer, offset + 4);
						}
						break;
					case 11:
						ReadPropBorder(
							dxf.Style.Borders[BorderType.Vertical], buffer, offset + 4);
						break;
					case 12:
						ReadPropBorder(
							dxf.Style.Borders[BorderType.Horizontal], buffer, offset + 4);
						break;
					case 13:
						//Diagonal is shown in the Up direction.
						isDiagonalUp = (buffer[offset + 4] == 1);
						break;
					case 14:
						//Diagonal is shown in the Down direction.
						isDiagonalDown = (buffer[offset + 4] == 1);
						break;
					case 15:
						//A The Major alignment appling in Horizontal.
						dxf.Style.HorizontalAlignment = XlsbUtil.ToHAlignment(
							buffer[offset + 4]);
						break;
					case 16:
						//A The Major alignment appling in vertical.
						dxf.Style.VerticalAlignment = XlsbUtil.ToVAlignment(
							buffer[offset + 4]);
						break;
					case 17:
						//A text rotation value [0,180].
						dxf.Style.RotationAngle = buffer[offset + 4];
						break;
					case 18:
						//A indent level value.
						dxf.Style.SetInternalIndentLevel(BitConverter.ToInt16(buffer, offset + 4));
						break;
					case 19:
						//Text direction.
						switch (buffer[offset + 4])
						{
							case 1:	//Text direction is Left to right.
								dxf.Style.TextDirection = TextDirectionType.LeftToRight;
								break;
							case 2:	//Text direction is Right to left.
								dxf.Style.TextDirection = TextDirectionType.RightToLeft;
								break;
							default:	//Text direction is context.
								dxf.Style.TextDirection = TextDirectionType.Context;
								break;
						}
						break;
					case 20:
						//Text is wrapped.
						dxf.Style.IsTextWrapped = buffer[offset + 4] != 0;
						break;
					case 22:
						//Text is Shrink to fit.
						dxf.Style.ShrinkToFit = buffer[offset + 4] != 0;
						break;
					case 24:
						//It gets a font string.
						dxf.Font.SetInternalName(XlsbHelper.ReadString16(
							buffer, offset + 4), true, FontSchemeType.None);
						break;
					case 25:
						//It sets a font weight.
						dxf.Font.Weight = BitConverter.ToInt16(buffer, offset + 4);
						break;
					case 26:
						//It sets a underline type.
						dxf.Font.Underline = XlsbUtil.ToFontUnderlineType(
							BitConverter.ToInt16(buffer, offset + 4));
						break;
					case 27:
						//It sets a script (Sub,Super).
						switch (buffer[offset + 4])
						{
							case 1:	//SuperScript
								dxf.Font.IsSuperscript = true;
								break;
							case 2:	//SubScript
								dxf.Font.IsSubscript = true;
								break;
						}
						break;
					case 28:
						//It sets a italic.
						dxf.Font.IsItalic = buffer[offset + 4] != 0;
						break;
					case 29:
						//It sets a strike out state.
						dxf.Font.IsStrikeout = buffer[offset + 4] != 0;
						break;
					case 34:
						//It sets a charset[0,255].
						dxf.Font.Charset = buffer[offset + 4];
						break;
					case 35:
						//It sets a family[0,255].
						dxf.Font.Family = buffer[offset + 4];
						break;
					case 36:
						//It sets a font size[0,8191].
						dxf.Font.FontHeight = BitConverter.ToInt16(buffer, offset + 4);
						break;
					case 37:
						//It sets a font scheme.
						dxf.Font.Scheme = XlsbUtil.GetFontScheme(buffer[offset + 4]);
						break;
					case 38:
						int dxfOffset = offset + 4;
                        // A custom number format string, read as a 16-bit-length string at the
                        // start of the property data.
                        dxf.Style.InnerCustom = XlsbHelper.ReadString16(buffer, dxfOffset);
						break;
					case 41:
						//Set a number format ID.
						dxf.Style.SetInternalNumber(BitConverter.ToInt16(buffer, offset + 4));
						break;
					case 43:
						//For Formula hide
						dxf.Style.IsFormulaHidden = buffer[offset + 4] != 0;
						break;
					case 44:
						//For Cell lock
						dxf.Style.IsLocked = buffer[offset + 4] != 0;
						break;
				}

				// Advancing by the declared size cb, not by a fixed width, lets unhandled ids such
				// as 21 or 30 be skipped.
				offset += cb;
			}

			// With no stops collected, any gradient header read in case 3 is discarded and the
			// pattern settings stand.
			int stopCount = positions.Count;
			if (stopCount != 0)
			{
				fill.Positions = new double[stopCount];
				fill.Colors = new InternalColor[stopCount];
				for (int i = 0; i < stopCount; i++)
				{
					fill.Positions[i] = (double)positions[i];
					fill.Colors[i] = (InternalColor)colors[i];
				}
				DataCellGradientFill.ToStyleGradientFill(fill, dxf.Style);
			}

			return dxf;
		}
		/// <summary>
		/// This method reads Cell XF and CellStyleXF.
		/// </summary>
		internal  void ReadXF(
			ArrayList xfList, bool isCellStyle)
		{
			XlsbBrtXF xf = new XlsbBrtXF();
			xfList.Add(xf);
			recordData = reader.ReadRecordData();
			xf.XfId = BitConverter.ToInt16(recordData, 0);
			int position = 2;
			xf.NumFmtId = BitConverter.ToInt16(recordData, position);
			position += 2;
			xf.FontId = BitConverter.ToInt16(recordData, position);
			position += 2;
			xf.FillId = BitConverter.ToInt16(recordData, position);
			position += 2;
			xf.BorderId = BitConverter.ToInt16(recordData, position);
			position += 2;
			
			xf.TextRotation = recordData[position++];
			// Rotations above 90 are converted to negative angles, for example 135 becomes 90-135
			// = -45.
			if (xf.TextRotation > 90)
			{
				xf.TextRotation = 90 -  xf.TextRotation;
			}
			xf.Indent = recordData[position++];
			// Horizontal alignment is in bits 0-2, vertical alignment in bits 3-5 and wrap in bit
			// 6.
			byte raw = (byte)(recordData[position] & 0x7);	//000111
			xf.Horizontal = XlsbUtil.ToHAlignment(raw);
			raw = (byte)((recordData[position] & 0x38) >> 3); //111000
			xf.Vertical = XlsbUtil.ToVAlignment(raw);
			xf.IsWrapText = (recordData[position] & 0x40) != 0; //1000000
			position += 1;
			// Shrink is bit 0, text direction bits 2-3, locked bit 4, hidden bit 5, then bit 6 and
			// the quote-prefix bit 7.
			xf.IsShrinkToFit = (recordData[position] & 0x1) != 0;	//00000001
			raw = (byte)((recordData[position] & 0xC) >> 2); //00001100
			switch (raw)
			{
				case 1:	//Text direction is Left to right.
					xf.TextDirection = TextDirectionType.LeftToRight;
					break;
				case 2:	//Text direction is Right to left.
					xf.TextDirection = TextDirectionType.RightToLeft;
					break;
				default:	//Text direction is context.
					xf.TextDirection = TextDirectionType.Context;
					break;
			}
			xf.IsLocked = (recordData[position] & 0x10) != 0;
			xf.IsHidden = (recordData[position] & 0x20) != 0;
			xf.IsSxButton = (recordData[position] & 0x40) != 0;
			xf.Is123Prefix = (recordData[position] & 0x80) != 0;
			position += 1;
			// For cell-level records a set apply bit means the group is applied. For style-level
			// records the same bit is read inverted, so a clear bit means applied.
			if (isCellStyle)
			{
				xf.IsApplyNumberFormat = (recordData[position] & 0x1) != 0;
				xf.IsApplyFont = (recordData[position] & 0x2) != 0;
				xf.IsApplyAlignment = (recordData[position] & 0x4) != 0;
				xf.IsApplyBorder = (recordData[position] & 0x8) != 0;
				xf.IsApplyFill = (recordData[position] & 0x10) != 0;
				xf.IsApplyProtection = (recordData[position] & 0x20) != 0;
			}
			else
			{
				xf.IsApplyNumberFormat = (recordData[position] & 0x1) == 0;
				xf.IsApplyFont = (recordData[position] & 0x2) == 0;
				xf.IsApplyAlignment = (recordData[position] & 0x4) == 0;
				xf.IsApplyBorder = (recordData[position] & 0x8) == 0;
				xf.IsApplyFill = (recordData[position] & 0x10) == 0;
				xf.IsApplyProtection = (recordData[position] & 0x20) == 0;
			}
		}

		/// <summary>
		/// The record is stored under its formatting-record index. A later record for the same
		/// index replaces the earlier one.
		/// </summary>
		internal  void ReadNamedStyle()
		{
			DataCellStyle stle = new DataCellStyle();
			recordData = reader.ReadRecordData();
			stle.XfId = BitConverter.ToInt32(recordData, 0);
			namedStyles[stle.XfId] = stle;
			
			// When bit 0 of byte 4 is set, the name comes from ToBuiltInStyleName using bytes 6
			// and 7. If that yields nothing, or the bit is clear, the stored name string at offset
			// 8 is used.
			if ((recordData[4] & 0x1) != 0)
			{
				stle.Name = XlsbUtil.ToBuiltInStyleName(
					recordData[6], recordData[7]);
			}

			if (stle.Name == null || stle.Name == "")
			{
				stle.Name = XlsbHelper.ReadString(recordData, 8);				
			}
		}
		//This method reads a borders group
		internal  void ReadBorders()
		{
			// The diagonal direction flags are in the first byte. Top, bottom, left and right
			// follow as 10-byte entries from offset 1. A diagonal entry is read only when at least
			// one direction flag is set, and otherwise stays null.
			recordData = reader.ReadRecordData();
			XlsbBtrBorders border = new XlsbBtrBorders();
			border.IsDiagonalDown = (recordData[0] & 0x1) != 0;
			border.IsDiagonalUp = (recordData[0] & 0x2) != 0;

			int offset = 1;
			border.Top = ReadBorderLine(recordData, offset);
			offset += 10;
			border.Bottom = ReadBorderLine(recordData, offset);
			offset += 10;
			border.Left = ReadBorderLine(recordData, offset);
			offset += 10;
			border.Right = ReadBorderLine(recordData, offset);
			offset += 10;
			if (border.IsDiagonalUp || border.IsDiagonalDown)
			{
				border.Diagonal = ReadBorderLine(recordData, offset);
				offset += 10;
			}

			bordsList.Add(border);
		}
		/// <summary>
		/// An entry is a line-style byte, one more byte, then an 8-byte colour read with the border
		/// rule that keeps indexed colour 65.
		/// </summary>
		internal  XlsbBtrBorder ReadBorderLine(byte[] buffer, int offset)
		{
			XlsbBtrBorder border = new XlsbBtrBorder();
			border.LineStyle = XlsbUtil.ToCellBorderType(recordData[offset]);
			offset += 2;
			 
			border.InternalColor = ReadBtrColor(
				buffer, offset, true, out var _);
			return border;
		}
		/// <summary>
		/// The pattern byte is at offset 0 and the two colours at offsets 4 and 12. Gradient data
		/// is read only when that byte is 0x28.
		/// </summary>
		internal  void ReadFill()
		{
			recordData = reader.ReadRecordData();
			XlsbBtrFill fill = new XlsbBtrFill();
			fillList.Add(fill);
			fill.Pattern = XlsbUtil.ToBackgroundType(recordData[0]);

			fill.ForeColor = ReadBtrColor(recordData, 4, false, out var _);
			fill.BgColor = ReadBtrColor(recordData, 12, false, out var _);
			if (recordData[0] == 0x28)
			{
				DataCellGradientFill gf = new DataCellGradientFill();
				int offset = 20;

				int gradFillType = BitConverter.ToInt32(recordData, offset);

				if (gradFillType == 0)
					gf.Type = "linear";
				else if (gradFillType == 1)
					gf.Type = "path";

				offset += 4;

				gf.Degree = (int)BitConverter.ToDouble(recordData, offset);
				offset += 8;
				gf.Left = BitConverter.ToDouble(recordData, offset);
				offset += 8;
				gf.Right = BitConverter.ToDouble(recordData, offset);
				offset += 8;
				gf.Top = BitConverter.ToDouble(recordData, offset);
				offset += 8;
				gf.Bottom = BitConverter.ToDouble(recordData, offset);
				offset += 8;
				// Type (4 bytes at offset 20), degree and four edges (8 bytes each), then a 4-byte
				// stop count at offset 64.
				int pposcols = BitConverter.ToInt32(recordData, offset);
				offset += 4;
				//Each gradient stop takes 16 bytes (color and position).
				int maxStops = (recordData.Length - offset) / 16;
				pposcols = Math.Max(0, Math.Min(pposcols, maxStops));
				gf.Colors = new InternalColor[pposcols];
				gf.Positions = new double[pposcols];
	
				for (int i = 0; i < pposcols; i++)
				{
					InternalColor color = ReadPropColor(recordData, offset, out var _);
					offset += 8;
					double pos = BitConverter.ToDouble(recordData, offset);
					offset += 8;
					gf.Colors[i] = color;
					gf.Positions[i] = pos;
				}

				fill.GradientFill = gf;
			}
		}
		/// <summary>
		/// Layout: height (2 bytes), flags (2, italic 0x2 and strikeout 0x8), weight (2), script
		/// (2), underline (1), family (1), charset (1), one skipped byte, colour (8), scheme (1),
		/// then the name. Fonts are added in file order, so FontId values index them.
		/// </summary>
		internal  void ReadFont()
		{
			recordData = reader.ReadRecordData();
			Font font = new Font(sheets,null,false);
			fontList.Add(font);
			int position = 0;

			font.FontHeight = BitConverter.ToInt16(recordData, position);
			position += 2;
			//Italic and strikeout
			font.IsItalic = (recordData[position] & 0x2) != 0;
			font.IsStrikeout = (recordData[position] & 0x8) != 0;
			position += 2;
			//Font weight
			font.Weight = BitConverter.ToInt16(recordData, position);
			position += 2;
			//super or subscript
			switch (recordData[position])
			{
				case 0x1:
					font.IsSuperscript = true;
					break;
				case 0x2:
					font.IsSubscript = true;
					break;
			}
			position += 2;
			//Underline type
			font.Underline = XlsbUtil.ToFontUnderlineType(recordData[position]);
			position += 1;
			//Font family
			font.Family = recordData[position++];
			//Font charset			
			font.Charset = recordData[position++];
			//Standard byte 
			position += 1;
			//FontColor
			font.InternalColor = ReadBtrColor(
				recordData, position, false, out var _);
			position += 8;

			//Font scheme
			FontSchemeType fontSchemeType = 
				XlsbUtil.GetFontSchemeType(recordData[position]);
			position += 1;
			//Font name
			font.SetInternalName(XlsbHelper.GetString(
			    recordData, ref position), true, fontSchemeType);
		}	
		internal  void ReadFormat()
		{
			//Read FormatRecord as CustomFormatString.		
			recordData = reader.ReadRecordData();
			// The 16-bit format id comes first and the format string follows at offset 2.
			// MaxFormatIndex only grows, so it ends up as the largest id read.
			ushort trackID = BitConverter.ToUInt16(recordData, 0);
			int offset = 2;	//trackID ID a UINT16 value.
			string formatString = XlsbHelper.GetString(recordData, ref offset);
			FormatRecord rcd = new FormatRecord();			
			rcd.SetCustomFormatString(formatString, trackID);

			if (this.sheets.MaxFormatIndex < trackID)this.sheets.MaxFormatIndex = trackID;

			
			sheets.FormatObjList.Add(rcd);
		}


		/// <summary>
		/// Reads palette entries until either end id. The first 8 entries are counted but not
		/// applied; each later entry replaces palette slot tmpIndex-8. For example, the ninth entry
		/// sets slot 0. Bytes 0-2 are used as red, green and blue, and byte 3 as alpha.
		/// </summary>
		internal  void ReadPallete()
		{
			int tmpIndex = 0 , intColor = 0;
			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					case 0x117:					
					case 0x1da:
						reader.Seek(1);
						return;
					case 0x1db:
						recordData = reader.ReadRecordData();
						intColor = BitConverter.ToInt32(recordData, 0);

						if (tmpIndex >= 8)
							workbook.ChangePalette(
								Color.FromArgb(recordData[3],recordData[0], recordData[1], recordData[2]),tmpIndex-8);
						tmpIndex++;
						break;
					default:
						reader.SkipRecordData();
						break;
				}
			}
		}

		/// <summary>
		/// Reads an 8-byte colour. The kind is in bits 1-7 of the first byte, the index in the
		/// second byte, and the tint in a signed 16-bit value divided by 32767 (for example, 16383
		/// gives about 0.5). RGB bytes start at offset+4, so 0x12, 0x34, 0x56 gives 0x123456.
		/// </summary>
		internal static InternalColor ReadBtrColor(
			byte[] buffer, int offset, bool isBorder, out bool isNotSet)
		{
			isNotSet = false;
			InternalColor color = new InternalColor(false);
			color.Tint = BitConverter.ToInt16(buffer, offset + 2) / (double)32767;
			int raw = (buffer[offset] & 0xFE) >> 1;

			switch (raw)
			{
				case 0:
					color.InnerAuto = true;
					break;
				case 1:
					//indexed
					if (buffer[offset + 1] >= 64)
					{
						if (buffer[offset + 1] == 65 && isBorder)
						{
							//continue autocolor						
							color.SetInnerColor(ColorType.IndexedColor, 65);
						}
						else
						{
							color.InnerAuto = true;
						}
					}
					else
					{
						color.SetInnerColor(ColorType.IndexedColor, buffer[offset + 1]);
					}
					break;
				case 3:
					//Theme color
					if (buffer[offset + 1] >= 64)
						color.InnerAuto = true;
					else
						color.SetInnerColor(ColorType.Theme, buffer[offset + 1]);
					break;
				case 2:
					//RGB
					offset += 4;
					color.SetInnerColor(ColorType.RGB,
						(((buffer[offset]) << 16) +
						((buffer[offset + 1]) << 8) +
						buffer[offset + 2]));
					break;
				default:
					//Nothing(Unknow now)
					color.InnerAuto = true;
					// isNotSet is raised only for an unrecognised kind, which is also treated as
					// automatic.
					isNotSet = true;
					break;
			}

			return color;
		}
		/// <summary>
		/// This method reads border styles of Borders and DXF(only for applying table Styles).
		/// </summary>
		/// <param name="border">A border object that is aplled</param>
		/// <param name="buffer">A bianry buffer that is 10 bytes.</param>
		/// <param name="offset">A offset position in buffer.</param>
		internal static void ReadPropBorder(
			Border border, byte[] buffer, int offset)
		{
			bool isColorSet = false;
			border.InternalColor = ReadPropColor(
				buffer, offset, out isColorSet);
			offset += 8;
			border.LineStyle = XlsbUtil.ToCellBorderType(buffer[offset]);
		}
		/// <summary>
		/// This method reads a COLOR record( Expressed in struct "BrtColor").
		/// </summary>
		/// <param name="buffer">A data buffer that is compsed with a signle"COLOR" record.</param>
		/// <param name="offset">Starting position in reading a binary buffer.</param>
		/// <param name="isNotSet">Value is set or not.</param>
		/// <returns>A initilized InnerColor value.</returns>
		internal static InternalColor ReadPropColor(
			byte[] buffer, int offset, out bool isNotSet)
		{
			isNotSet = false;
			InternalColor color = new InternalColor(false);

			color.Tint = BitConverter.ToInt16(buffer, offset + 2) / (double)32767;
			int raw = buffer[offset] >> 1;
		
			switch (raw)
			{
				case 0:
					//continue to auto (Automatic)					
					color.InnerAuto = true;
					break;
				case 1://	Indexed color
					if (buffer[offset + 1] >= 64)
					{
						color.InnerAuto = true;
					}
					else
					{
						color.SetInnerColor(ColorType.IndexedColor, buffer[offset + 1]);
					}
					break;
				case 2://RGB color
					offset += 4;
					color.SetInnerColor( ColorType.RGB,
						(((buffer[offset]) << 16) +
						((buffer[offset + 1]) << 8) +
						buffer[offset + 2]));
					break;
				case 3://Theme color
					if (buffer[offset + 1] >= 64)
					{
						color.InnerAuto = true;
					}
					else
					{
						color.SetInnerColor(ColorType.Theme, buffer[offset + 1]);
					}
					break;
				case 4:
					//Unused, Border unsetting in Xml
					isNotSet = true;
					break;
				default:
					//unknown type => Set auto value.
					color.InnerAuto = true;
					break;
			}

			return color;
		}

	}

}
