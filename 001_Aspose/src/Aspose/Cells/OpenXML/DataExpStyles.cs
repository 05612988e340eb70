/*
 * Builds the in-memory style tables for OpenXML export from the workbook's style pool: fills,
 * borders, cell style XFs, cell XFs and named styles. GetDataExpStyles seeds two built-in fills
 * and one empty border, then sends pool XFs through AddXFStyle. AddXFStyle deduplicates fills and
 * borders, files each XF as a style XF or a cell XF, and records how pool indexes map to exported
 * indexes. GetExportedXf later uses CellXfsIdxMap to translate a pool index, falling back to the
 * entry for 15.
 */
using System;
using System.Collections;
using Aspose.Cells.Drawing;

using Aspose.Cells.Rels;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
    #region Styles	

    internal class DataExpStyles
    {
		internal static DataExpStyles GetDataExpStyles(DataExpWhole dataExpWhole)
		{
			DataExpStyles styles = new DataExpStyles();
			styles.expWhole = dataExpWhole;

			styles.AddBuiltinFills();	
			styles.AddBuiltinBorders();
			IStylePool pool = dataExpWhole.Workbook.Worksheets.StylePool;
			// Pool XF 0 is forced to be a style XF and XF 15 a cell XF, and both are added before
			// any other. Because the lists start empty, 0 takes cellStyleXfs index 0 and 15 takes
			// cellXfs index 0.
			Style refStyle = pool.GetRefStyle(0);
			refStyle.IsCellStyle = false;;
			styles.AddXFStyle(refStyle, 0);
			refStyle = pool.GetRefStyle(15);
			refStyle.IsCellStyle = true;
			styles.AddXFStyle(refStyle, 15);
			int xfCount = pool.CeilingXF;
			// The loop starts at 1 and skips 15 because both were added above. It stops before
			// CeilingXF.
			for (int i = 1; i< xfCount; i++)		
			{
				if (i == 15)
				{
					continue;
				}
				refStyle = pool.GetRefStyle(i);
				styles.AddXFStyle(refStyle, i);
			}
			return styles;
		}

		internal void AddBuiltinFills()
		{
			DataFill dataFill = new DataFill();
			dataFill.PatternFill = new DataPatternFill();
			dataFill.PatternFill.PatternType = "none";
			// The order of these two adds gives "none" id 0 and "gray125" id 1.
			dataFill.Index = FillList.Add(dataFill);
			dataFill = new DataFill();
			dataFill.PatternFill = new DataPatternFill();
			dataFill.PatternFill.PatternType = "gray125";
			dataFill.Index = FillList.Add(dataFill);
		}

		internal void AddBuiltinBorders()
		{
			DataBorder dataBorder = new DataBorder();
			dataBorder.Left = new DataBorderLine();
			dataBorder.Right = new DataBorderLine();
			dataBorder.Top = new DataBorderLine();
			dataBorder.Bottom = new DataBorderLine();
			dataBorder.Diagonal = new DataBorderLine();
			// This empty border takes id 0, which GetBorderId returns for styles without borders.
			dataBorder.Index = BorderList.Add(dataBorder);
		}
        
		internal void AddXFStyle(Style style, int index)
		{
			DataXf dataXf = new DataXf();
			dataXf.StyleRef = style;
			dataXf.IsCellStyle = style.IsCellStyle;
			// Only number format ids other than -1 and 0 mark the format as applied. NumFmtId
			// still receives the raw value, including -1, cast to short.
			if (style.GetInternalNumber() != -1 && style.GetInternalNumber() != 0)
			{
				dataXf.IsApplyNumberFormat = true;
			}
			dataXf.NumFmtId = (short)style.GetInternalNumber();
			if (style.GetInternalFont() != null)
			{
				dataXf.FontId = (short)style.Font.FontIndex;
				dataXf.IsApplyFont = true;
			}
			if (style.Pattern != BackgroundType.None || style.IsGradient)
			{
				dataXf.FillId = GetFillId(style);
				dataXf.IsApplyFill = true;
			}
			if (style.GetInternalBorders() != null)
			{
				dataXf.BorderId = GetBorderId(style);
				dataXf.IsApplyBorder = true;
			}
			dataXf.Alignment = DataAlignment.GetDataAlignment(style);
			if (dataXf.Alignment != null) dataXf.IsApplyAlignment = true;
			dataXf.Protection = DataProtection.GetDataProtection(style);
			if (dataXf.Protection != null) dataXf.IsApplyProtection = true;
			dataXf.OriginId = (short)index;
			dataXf.IsQuotePrefix = style.QuotePrefix;
			dataXf.XfComplement = style.xfComplement;
			// A style XF is also registered as a named style. Pool index 0 is always named
			// "Normal"; any other index is named only when the style has a name.
			if (!style.IsCellStyle)
			{
				int cellStyleXfsIndex = CellStyleXfList.Add(dataXf);
				dataXf.Index = cellStyleXfsIndex;
				CellStyleXfsIdxMap.Add(index, cellStyleXfsIndex);
				if (index == 0)
				{
					AddNamedStyle(style, "Normal", dataXf.Index);
				}
				else if (style.Name != null)
				{
					AddNamedStyle(style, style.Name, dataXf.Index);
				}
			}
			else
			{
				// A cell XF points at its parent's exported cellStyleXfs index. A parent of 0, or
				// one not yet in the map at this point, leaves XfId unset.
				if (style.ParentXFIndex != 0 && CellStyleXfsIdxMap.ContainsKey(style.ParentXFIndex))
				{
					dataXf.XfId = PalConvertUtil.ToShort((int)CellStyleXfsIdxMap[style.ParentXFIndex]);
				}
				int cellXfIndex = CellXfList.Add(dataXf);
				dataXf.Index = cellXfIndex;
				// In the XML path the map values are strings, and in the other path they are ints,
				// which is why GetExportedXf returns object.
				if (expWhole._isXml) 
					CellXfsIdxMap.Add(index, OpenXMLUtil.CvtToString(cellXfIndex)); 
				else
				{
					CellXfsIdxMap.Add(index, cellXfIndex);
					// idx = 15 not applied (user style),idx = 0 is applied (named)
					if (index == 15)
					{
						// Pool 0 is a style XF and so has no cellXfs entry of its own. Here it is
						// mapped to the same exported index as 15.
						CellXfsIdxMap.Add(0, cellXfIndex);
					}
				}
			}
		}

		internal void AddNamedStyle(Style style, string name, int xfIdx)
		{
			DataCellStyle dataStyle = new DataCellStyle();
			dataStyle.Name = name;
			dataStyle.XfId = xfIdx;
			dataStyle.isHidden = style.IsHidden;
			dataStyle.BuiltinId = style.BuiltinId;
			CellStyleList.Add(dataStyle);
		}

		/// <summary>
		/// Returns the mapped exported index. For a negative or unmapped index, such as -1, it
		/// returns the entry for 15.
		/// </summary>
		internal object GetExportedXf(int xfIndex)
		{
			if (xfIndex > -1)
			{
				object xfId = CellXfsIdxMap[xfIndex];
				if (xfId != null)
				{
					return xfId;
				}
			}
			return CellXfsIdxMap[15];
		}

		/// <summary>
		/// Searches the existing fills linearly for an equal one. A new fill's position in FillList
		/// becomes its id; for example, the first custom fill gets 2, after the two built-ins.
		/// </summary>
		private short GetFillId(Style style)
		{
			if (style.Pattern == BackgroundType.None && !style.IsGradient) return 0;
			DataFill fill = DataFill.GetDataExpFill(style,false);
			for (int i = 0; i < FillList.Count; i++)
			{
				DataFill collFill = (DataFill)FillList[i];
				if (DataFill.IsEquals(fill, collFill)) return (short)collFill.Index;
			}
			int index = FillList.Add(fill);
			fill.Index = index;
			return (short)index;
		}

		/// <summary>
		/// Deduplicates borders the same way as GetFillId. A new border gets the next free id,
		/// starting at 1 after the built-in empty border.
		/// </summary>
		private short GetBorderId(Style style)
		{
			if (!style.HasBorders) return 0;
			DataBorder border = DataBorder.GetDataBorder(style);
			for (int i = 0; i < BorderList.Count; i++)
			{
				DataBorder collBorder = (DataBorder)BorderList[i];
				if (DataBorder.IsEquals(border, collBorder)) return (short)collBorder.Index;
			}
			int index = BorderList.Add(border);
			border.Index = index;
			return (short)index;
		}

		internal ArrayList FillList = new ArrayList();
		internal ArrayList BorderList = new ArrayList();
		internal ArrayList CellStyleXfList = new ArrayList();
		internal ArrayList CellXfList = new ArrayList();
		internal ArrayList CellStyleList = new ArrayList();

		internal Hashtable CellXfsIdxMap = new Hashtable();
		internal Hashtable CellStyleXfsIdxMap = new Hashtable();


		
		
        [CXXRawPointerMember]
        private DataExpWhole expWhole = null;
    }

    #endregion Styles
}
