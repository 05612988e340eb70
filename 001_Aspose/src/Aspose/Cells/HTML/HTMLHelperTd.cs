/*
 * Builds the export state for one HTML table cell of a worksheet: its style, value text, spans,
 * borders, hyperlink, names, anchored shapes and conditional-format images. A row helper creates
 * it with a cell (possibly null), position and style index. FillInfo then resolves style, merged
 * area, value, images, filter, measured text width, hyperlinks and shapes, in that order. Check
 * later computes visible spans and trims overflowing text, reading neighbouring entries of the
 * row's TdList. SpanNext and the SpanStyle overloads decide whether the next cell can be folded
 * into this one, and GetExpXf picks the style index to write. Lists shared through the row helper
 * (merged areas, hyperlinks, shapes) are consumed: entries are removed as cells claim them or pass
 * beyond them.
 */
using System;
using System.Collections;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Rendering;
using Aspose.Cells.OpenXML;
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Collections;
using Aspose.Cells.Format;
using Aspose.Cells;
using Aspose.Cells.StyleObject;

using System.Drawing;
using System.Collections.Generic;
using Aspose.Cells.Diagnostics;
using System.IO;
using Aspose.Cells.Drawing;


namespace Aspose.Cells.HTML
{
    /// <summary>
    /// Holds everything needed to write one td element; instances live in the owning row helper's
    /// TdList and look at their neighbours there while fitting text and deciding spans.
    /// </summary>
    class HTMLHelperTd : System.IDisposable
    {

        /// <summary>
        /// Marker stored in the shared SpanXfMap when a span check passed with no right border, so
        /// a cached hit can be told apart from a missing key, which reads back as null.
        /// </summary>
        private static Aspose.Cells.Border NoneBorder = new Aspose.Cells.Border(null);

        /// <summary>
        /// May be null for positions with no stored cell; FillConditionStyle, FillData,
        /// CalcValueSize and the height helpers branch on this.
        /// </summary>
        internal Aspose.Cells.Cell Cell;

        internal int RowIndex;

        /// <summary>
        /// Column index of this td; FillMergedArea and FillShapes compare it against area and
        /// anchor columns.
        /// </summary>
        internal int ColIndex = 0;

        /// <summary>
        /// Number of sheet columns covered: set from endColumn in the constructor, overwritten by
        /// FillMergedArea, and used by FillData to sum the td width.
        /// </summary>
        internal int ColSpan = 1;

        /// <summary>
        /// Rows covered; only a merged-area head gets a value above 1.
        /// </summary>
        internal int RowSpan = 1;

        /// <summary>
        /// RowSpan minus hidden rows, recomputed on each Check call.
        /// </summary>
        internal int DisplayRowSpan = 1;

        /// <summary>
        /// ColSpan minus zero-width columns when hidden columns are removed, recomputed on each
        /// Check call.
        /// </summary>
        internal int DisplayColSpan = 1;

        /// <summary>
        /// Style index; -1 means none was resolved yet, and FillInfo then falls back to the row or
        /// column style.
        /// </summary>
        internal int XfIdx = -1;

        /// <summary>
        /// Number of zero-width columns inside ColSpan, counted by Check.
        /// </summary>
        internal int HiddenColSpan;

        internal Aspose.Cells.Style Style = null;

        /// <summary>
        /// Set when conditional formatting changed the display style; span checks then require the
        /// neighbour to have one too.
        /// </summary>
        internal bool HasCondStyle = false;

        /// <summary>
        /// Merged area this position belongs to, or null; non-head members produce no td of their
        /// own.
        /// </summary>
        internal HtmlMergedArea MergedArea = null;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Aspose.Cells.HTML.HTMLHelperRow _rowHelper = null;

        /// <summary>
        /// Width in pixels that GetNumberDisplayValue made available to the number formatter.
        /// </summary>
        internal float _containerWidth;

        internal bool IsAutoFilter = false;

        /// <summary>
        /// Pixel width of blank leading fill text found in a repeated-placeholder format; stays -1
        /// when there is none.
        /// </summary>
        internal int padLeft = -1;

        /// <summary>
        /// Number of characters of that leading blank fill.
        /// </summary>
        internal int padLeftLen;

        /// <summary>
        /// Shapes and conditional-format images anchored in this td's columns; created lazily, null
        /// when there are none.
        /// </summary>
        internal System.Collections.ArrayList ShapeList = null;

        /// <summary>
        /// Right border that overrides the style's own, set by merged-area scans or by span checks.
        /// </summary>
        internal Aspose.Cells.Border RightBorder = null;

        /// <summary>
        /// Bottom border override for a merged head; may be a copy with line style None to suppress
        /// the style's border.
        /// </summary>
        internal Aspose.Cells.Border BottomBorder = null;

        /// <summary>
        /// Data bar format that produced an image for this cell, if any.
        /// </summary>
        internal Aspose.Cells.StyleObject.DataBarStyle m_DataBarStyle;

        /// <summary>
        /// Icon set format that produced an image for this cell, if any.
        /// </summary>
        internal Aspose.Cells.StyleObject.IconSetStyle m_IconSet;

        internal bool IsIconSet = false;

        /// <summary>
        /// Set when a formatted value was too wide and was replaced by a run of '#' characters.
        /// </summary>
        internal bool IsOverflow = false;

        /// <summary>
        /// Formula text, filled only when the save options ask for formulas.
        /// </summary>
        internal string Formula;

        /// <summary>
        /// Unformatted value text; ContainsValues and IsEmpty test it, so neighbouring cells see
        /// this td as occupied when it is set.
        /// </summary>
        internal string OrgValue;

        /// <summary>
        /// Text actually shown; FitStringToCell may shorten it and move the cut parts into
        /// HiddenStringL or HiddenStringR.
        /// </summary>
        internal string DisplayValue;

        /// <summary>
        /// Part of the text cut off on the left side by right or center alignment.
        /// </summary>
        internal string HiddenStringL;

        /// <summary>
        /// Part of the text cut off on the right side.
        /// </summary>
        internal string HiddenStringR;

        /// <summary>
        /// Measured pixel width of the value: the widest line of multi-line text, or the sum of
        /// rich-text run widths.
        /// </summary>
        internal int OrgValWidthPx;

        internal int OrgHeightPx;

        /// <summary>
        /// Name taken from the sheet's reference-name map by this cell's A1-style name.
        /// </summary>
        internal string currNameDef;

        /// <summary>
        /// Pixel width of all spanned columns; zero when every spanned column is hidden.
        /// </summary>
        internal int TdWidthPx;

        /// <summary>
        /// Indent padding in pixels derived from the style.
        /// </summary>
        internal int IndentPx;

        /// <summary>
        /// Defined name assigned to this position by the export helper's NamesMap.
        /// </summary>
        internal string RangeName = null;

        /// <summary>
        /// A1-style name of this position, such as "B3" for row 2, column 1.
        /// </summary>
        internal string CellName;

        /// <summary>
        /// Last column requested by the row helper, or -1 when none was given.
        /// </summary>
        internal int EndColumn;

        /// <summary>
        /// Auto filter whose range covers this column, set by FillFilter.
        /// </summary>
        internal Aspose.Cells.AutoFilter _autoFilter;

        /// <summary>
        /// Hyperlink whose area covers this column, set by FillHyperlink.
        /// </summary>
        internal Aspose.Cells.Hyperlink Href = null;

        /// <summary>
        /// Set when the cell has a link but its font has no underline.
        /// </summary>
        internal bool ForceNoneTextDecoration;

        /// <summary>
        /// True when the conditional image formats ask that the value text be hidden.
        /// </summary>
        internal bool HiddenValueByCond;

        /// <summary>
        /// Set once any image-type conditional format was processed for this cell.
        /// </summary>
        internal bool ContainsImageCond;

        /// <summary>
        /// Height cache in points; -1 means not yet computed, and whichever of GetHeightPt or
        /// GetHeightPtForEdge runs first fixes the cached value.
        /// </summary>
        private double _heightPt = -1;

        /// <summary>
        /// These three flags name border sides that GetExpXf clears when the cell holds a shape.
        /// </summary>
        internal bool TopBorderSetted = false;
        internal bool LeftBorderSetted = false;
        internal bool RightBorderSetted = false;

        /// <summary>
        /// Rich-text format runs of the value; FitRichTextToCell moves runs past the visible width
        /// into HiddenRunList.
        /// </summary>
        internal System.Collections.ArrayList runList;

        /// <summary>
        /// Runs cut off by FitRichTextToCell, or null when nothing was cut.
        /// </summary>
        internal System.Collections.ArrayList HiddenRunList;

        /// <summary>
        /// Horizontal pixel offset applied to centered text that overflows the td.
        /// </summary>
        internal int ShiftLeft;

        /// <summary>
        /// Set by an earlier td in CrossHideRight mode when its text covers this one; Check then
        /// skips fitting this td's own text.
        /// </summary>
        internal bool VisibilityHidden;

        /// <summary>
        /// Takes the row helper, the cell (possibly null), its row and column, a style index and an
        /// end column (or -1).
        /// </summary>
        internal HTMLHelperTd(HTMLHelperRow rowHelper, Cell cell, int row, int column, int xf, int endColumn)
        {
            _rowHelper = rowHelper;
            this.Cell = cell;
            RowIndex = row;
            ColIndex = column;
            // The sheet is reached through the row helper; the style comes from the workbook's
            // style pool by the given index.
            Worksheet sheet = rowHelper.SheetHelper.Sheet;
            this.Style = sheet.InnerWorkbook.GetStyleInPool(xf);
            XfIdx = xf;
            HTMLExportHelper helper = rowHelper.SheetHelper._expHelper;
            // NamesMap keys are sheet name, column and row joined by '#', column first: sheet "S",
            // column 2, row 5 gives "S#2#5".
            if (helper.NamesMap.Count > 0)
            {
                string key = sheet.Name + "#" + column.ToString() + "#" + row.ToString();
                RangeName = (string)helper.NamesMap[key];
                // Removing the key leaves the name for this td only, so a later lookup for the
                // same position finds nothing.
                helper.NamesMap.Remove(key);
            }
            CellName = CellsHelper.CellIndexToName(RowIndex, ColIndex);
            // The reference-name map is optional per sheet; without it currNameDef stays null.
            if (rowHelper.SheetHelper.sheetRefNames != null)
            {
                currNameDef = (string)rowHelper.SheetHelper.sheetRefNames[CellName];
            }
            EndColumn = endColumn;
            // An explicit end column sets the span: column 3 with endColumn 5 gives ColSpan 3.
            if (endColumn != -1)
            {
                ColSpan = endColumn - column + 1;
            }
            valueType = CellValueType.IsNull;
        }

        /// <summary>
        /// True only for the top-left position of a merged area.
        /// </summary>
        internal bool IsMergeHead
        {
            get { return MergedArea != null && MergedArea.IsHeader(RowIndex, ColIndex); }
        }

        internal bool IsMerged
        {
            get { return MergedArea != null; }
        }

        /// <summary>
        /// A td is ignored when it is a non-head member of a merged area, or when hidden columns
        /// are removed and its width is zero.
        /// </summary>
        internal bool IsIgnored
        {
            get {
                if (MergedArea != null && !MergedArea.IsHeader(RowIndex, ColIndex)) {
                    return true;
                }
                HTMLHelperSheet sheetHelper = _rowHelper.SheetHelper;
                if (sheetHelper._expHelper.HtmlSaveOptions.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove)
                {
                    if (TdWidthPx == 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns whether this td is written, after computing its visible spans; index is this
        /// td's position in the row's TdList and is passed on to FitStringToCell.
        /// </summary>
        internal bool Check(int index)
        {
            // Spans start from the full values every call, so repeated calls do not subtract
            // hidden parts twice.
            this.DisplayRowSpan = RowSpan;
            this.DisplayColSpan = ColSpan;
            if (MergedArea != null && !MergedArea.IsHeader(RowIndex, ColIndex))
            {
                return false;
            }
            HTMLHelperSheet sheetHelper = _rowHelper.SheetHelper;
            HiddenColSpan = 0;
            // Counts zero-width columns: ColSpan 3 with the middle column hidden gives
            // HiddenColSpan 1.
            for (int i = 0; i < ColSpan; i++)
            {
                double width = sheetHelper.Sheet.Cells.ColumnWidthAccessor.GetColumnWidth(ColIndex + i);
                if (width == 0)
                {
                    HiddenColSpan++;
                }
            }
            // Only in Remove mode are hidden columns taken off the span; a td whose columns are
            // all hidden is dropped.
            if (sheetHelper._expHelper.HtmlSaveOptions.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove)
            {
                DisplayColSpan -= HiddenColSpan;
                if (DisplayColSpan <= 0)
                {
                    return false;
                }
            }
            int countHidden = 0;
            // The current row counts as one hidden row when its row info says hidden.
            if (_rowHelper.RowInfo != null && _rowHelper.RowInfo.IsHidden)
            {
                countHidden = 1;
            }
            // Rows below the current one are checked from offset 1; RowSpan 3 with the current row
            // hidden and the next at zero height gives countHidden 2 and DisplayRowSpan 1.
            if (RowSpan - countHidden > 0)
            {
                for (int i = 1; i < RowSpan; i++)
                {
                    double h = sheetHelper.Sheet.Cells.Rows.RowHeightAccessor.GetRowHeightPoint(RowIndex + i);
                    if (h == 0d)
                    {
                        countHidden++;
                    }
                }
            }
            DisplayRowSpan -= countHidden;
            // A td with no visible rows is dropped only in Remove mode; in other modes it is still
            // written.
            if (DisplayRowSpan <= 0 && sheetHelper._expHelper.HtmlSaveOptions.HiddenRowDisplayType == HtmlHiddenRowDisplayType.Remove)
            {
                return false;
            }
            // Text covered by a preceding cell needs no fitting of its own.
            if (VisibilityHidden)
            {
                return true;
            }
            FitStringToCell(index);
            return true;
        }

        internal bool ContainsFloatRightDivStyle
        {
            // True for right-aligned string values in a stored cell.
            get { return (Style != null && Style.HorizontalAlignment == TextAlignmentType.Right && Cell != null && (valueType == CellValueType.IsString)); }
        }

        internal bool ContainsBlockDiv
        {
            get
            {
                // True when the row has an explicit, not auto-fitted height above 0 and below 10.
                return (_rowHelper.RowInfo != null && _rowHelper.RowInfo.Height > 0 && !_rowHelper.RowInfo.IsHeightMatched && _rowHelper.RowInfo.Height < 10);
            }
        }

        /// <summary>
        /// Only the first filter in the row's filter list is considered; the td takes it when its
        /// column lies inside the filter range.
        /// </summary>
        void FillFilter()
        {
            if (_rowHelper._filters != null)
            {
                AutoFilter filter = _rowHelper._filters[0];
                if (ColIndex >= filter.rangeArea.StartColumn && ColIndex <= filter.rangeArea.EndColumn)
                {
                    _autoFilter = filter;
                }
            }
        }

        /// <summary>
        /// Row style takes precedence over column style; a column index of -1 or 15 leaves the
        /// style chosen in the constructor.
        /// </summary>
        private void FillStyle()
        {
            Row rowInfo = _rowHelper.RowInfo;
            if (rowInfo != null && rowInfo.XFIndex != -1)
            {
                XfIdx = rowInfo.XFIndex;
                Style = rowInfo.GetRefStyle();
            }
            else
            {
                int colStyleIdx = _rowHelper.SheetHelper.Sheet.Cells.ColumnStyleAccessor.GetColumnXF(ColIndex);
                if (colStyleIdx != -1 && colStyleIdx != 15) {     // default XF = 15
                    XfIdx = colStyleIdx;
                    Style = _rowHelper.SheetHelper.Sheet.Sheets.StylePool.GetRefStyle(colStyleIdx);
                }
            }
        }

        [Aspose.Cells.Internal.Porting.CXXDetachLocalMemberReturn]
        private Hashtable FillConditionStyle()
        {
            Worksheet sheet = _rowHelper.SheetHelper.Sheet;
            CellDisplayStyleParams dParam = new CellDisplayStyleParams(sheet.Cells);
            // A stored cell supplies its own row and column; an empty position is set up from the
            // row data when the row exists, else from the row index, and then from the column.
            if (Cell != null)
            {
                dParam.Reset(Cell);
            }
            else
            {
                Row rowInfo = _rowHelper.RowInfo;
                if (rowInfo != null)
                {
                    dParam.ResetRow(rowInfo.RowData);
                }
                else
                {
                    dParam.ResetRow(RowIndex);
                }
                dParam.ResetCell(ColIndex);
            }
            // Applies every style-modify flag, so the resulting display style replaces this.Style
            // completely.
            Aspose.Cells.Cell.ApplyDisplayStyle(dParam, StyleModifyFlag.None, StyleModifyFlag.All, -1);
            this.Style = dParam.DisplayStyle;
            // A non-original result means a conditional format changed the style.
            if (!dParam.Original)
            {
                HasCondStyle = true;
            }

            return dParam.ICFStyle;
        }

        /// <summary>
        /// For empty positions, or cells with shapes or a data bar, copies into style2 each border
        /// side that the td's style does not have; cells with a value and nothing drawn are left
        /// alone.
        /// </summary>
        internal static void CheckNoneBorder(HTMLHelperTd td, Style style2)
        {
            if (td.Cell != null && (td.ShapeList == null || td.ShapeList.Count == 0) && null == td.m_DataBarStyle)
            {
                return;
            }
            Style style = td.Style;
            bool left = style.HasBorder(BorderType.LeftBorder);
            bool right = style.HasBorder(BorderType.RightBorder);
            bool top = style.HasBorder(BorderType.TopBorder);
            bool bottom = style.HasBorder(BorderType.BottomBorder);
            if (!left)
            {
                // borderList slots 3, 4, 5 and 0 take the left, right, top and bottom borders
                // respectively.
                style2.Borders.borderList[3] = style.Borders[BorderType.LeftBorder];
            }
            if (!right)
            {
                style2.Borders.borderList[4] = style.Borders[BorderType.RightBorder];
            }
            if (!top)
            {
                style2.Borders.borderList[5] = style.Borders[BorderType.TopBorder];
            }
            if (!bottom)
            {
                style2.Borders.borderList[0] = style.Borders[BorderType.BottomBorder];
            }
        }

        /// <summary>
        /// Adds data bar and icon set images as cell shapes and decides whether the value text
        /// stays visible.
        /// </summary>
        private void ProcessImageCond(Hashtable ConditionFormatStyle)
        {
            ContainsImageCond = true;
            // The drawing box starts 1 px down and is the cell height in pixels minus 2: 15 pt is
            // 20 px, giving a box 18 px high and TdWidthPx wide.
            RectangleF boundBox = new RectangleF(0, 1, TdWidthPx, (float)((GetHeightPt() * 4) / 3 - 2));

            IConditionFormatStyle ic = (IConditionFormatStyle)ConditionFormatStyle["DataBarStyle"];
            bool showValue = false;
            if (ic != null)
            {
                // showValue is OR-ed across both formats, so the value is hidden only if neither
                // asks to show it.
                showValue |= ic.IsShowValue();
                m_DataBarStyle = ic as DataBarStyle;
                AddCondIcon(boundBox, ic, -2);
            }

            ic = (IConditionFormatStyle)ConditionFormatStyle["IconSetStyle"];
            if (ic != null)
            {
                IsIconSet = true;
                m_IconSet = ic as IconSetStyle;
                showValue |= ic.IsShowValue();
                // Set before AddCondIcon because the icon's horizontal position depends on whether
                // the value is hidden.
                HiddenValueByCond = !showValue;
                AddCondIcon(boundBox, ic, -1);
            }

            // Repeated here so a data bar alone also sets the flag.
            HiddenValueByCond = !showValue;
        }

        /// <summary>
        /// Renders one conditional image, works out its offset inside the cell and appends it to
        /// ShapeList with the given z-index.
        /// </summary>
        private void AddCondIcon(RectangleF boundBox, IConditionFormatStyle ic, int zIndex)
        {
            HTMLExportHelper helper = _rowHelper.SheetHelper._expHelper;
            int left = 0;
            int top = 0;
            IconSetStyle icIconSet = ic as IconSetStyle;
            DataBarStyle icDataBar = ic as DataBarStyle;
            string iconStyleResult = null;
            // Starts at 21 by 21; SaveIcon overwrites both entries with the rendered size, and
            // icon sets then use the font size instead.
            int[] wh = new int[2] { 21, 21 };

            if (icIconSet != null)
            {
                string imgName = HTMLUtil.GetIconSetStyleImageName(icIconSet) + ".png";
                // Icon-set images are cached by file name in the export helper, so each distinct
                // icon is saved once per export.
                iconStyleResult = (string)helper.IconSetImagesMap[imgName];
                if (iconStyleResult == null)
                {
                    iconStyleResult = SaveIcon(icIconSet, boundBox, imgName, wh);
                    if (iconStyleResult != null)
                    {
                        helper.IconSetImagesMap.Add(imgName, iconStyleResult);
                    }
                }
                // Icon size follows the font size, with 8 points as the floor.
                double fs = this.Style.Font.DoubleSize;
                if (fs < 8)
                {
                    fs = 8;
                }

                int imgSize = UnitHelper.PtToPx(fs, UnitHelper.DPI);
                wh[0] = imgSize;
                wh[1] = imgSize;
            }
            else if (icDataBar != null)
            {
                // Data bars differ per cell, so each gets its own file name built from the sheet
                // index, row and column key.
                string iconFileName = "DataBar_" + Aspose.Cells.Cell.ToKey(_rowHelper.SheetHelper.Sheet.Index, RowIndex, ColIndex).ToString() + ".png";
                iconStyleResult = SaveIcon(icDataBar, boundBox, iconFileName, wh);
            }

            // Nothing is added when no image was produced.
            if (string.IsNullOrEmpty(iconStyleResult))
            {
                return;
            }
            int width = wh[0];
            int height = wh[1];

            if (icIconSet != null)
            {
                // Centers the icon vertically: a 20 px cell with a 15 px icon gives top 2.
                top = (int)(((GetHeightPt() * 4) / 3 - height) / 2);
                // With the value hidden, the icon follows the horizontal alignment: centered, or
                // right-aligned 3 px in from the edge; otherwise it stays at the left edge.
                if (HiddenValueByCond)
                {
                    if (this.Style.HorizontalAlignment == TextAlignmentType.Center)
                    {
                        left += (int)((boundBox.Width - width) / 2);
                    }
                    else if (this.Style.HorizontalAlignment == TextAlignmentType.Right)
                    {
                        left += (int)(boundBox.Width - width) - 3;
                    }
                }
            }
            else
            {
                // 计算总宽度比
                ArrayList al = GetAreaMaxMinValue(icDataBar);

                // The list exists only when the format area holds negative values and the bar has
                // an axis; the axis offset is then the negative share of the width.
                if (al != null)
                {
                    int MaxValue = (int)al[0];
                    int MinValue = (int)al[1];
                    int maxMin = MaxValue - MinValue;

                    if (!(MaxValue > 0 && maxMin < 0))
                    {
                        // With max 50, min -50 and a 100 px box, the bar starts at 50 px.
                        left = (int)((Math.Abs(MinValue) * boundBox.Width) / maxMin);
                    }
                }

                // Right-to-left bars are anchored at the right edge of the td.
                if (icDataBar.m_DataBar.Direction == TextDirectionType.RightToLeft)
                {
                    left = TdWidthPx - width;
                }
                else if (icDataBar.m_DataBar.Direction == TextDirectionType.Context && Cell.CellData.GetDoubleValue() < 0)
                {
                    left -= width;
                }
            }

            // The image is anchored to this cell's row and column, and ShapeList is created on
            // first use.
            HTMLExpShapeInfo shapeInfo = new HTMLExpShapeInfo(zIndex, iconStyleResult);
            shapeInfo.TopRow = RowIndex;
            shapeInfo.LeftColumn = ColIndex;
            shapeInfo.Left = left;
            shapeInfo.Top = top;
            shapeInfo.Height = height;
            shapeInfo.Width = width;
            shapeInfo.IsCondIcon = true;

            if (ShapeList == null)
            {
                ShapeList = new ArrayList();
            }
            ShapeList.Add(shapeInfo);
        }

        /// <summary>
        /// Gathers the integer-truncated maximum and minimum over every area of the data bar's
        /// conditional format; returns [max, min] only when the minimum is negative and the axis
        /// position is not None, otherwise null.
        /// </summary>
        internal ArrayList GetAreaMaxMinValue(DataBarStyle ic)
        {
            CellAreaCollection cr = ic.m_DataBar._fc._u_fmtConds.mAreas;
            int totalCount = cr.Count;
            Cells cells = ic.m_DataBar._fc._u_fmtConds._sheet.Cells;
            // The visitor starts both bounds at 0, so the maximum is never below 0 and the minimum
            // never above 0.
            CellVisitorGatherMaxMin instance = new CellVisitorGatherMaxMin();
            for (int i = 0; i < totalCount; i++)
            {
                cells.VisitCellByRow(cr[i], instance, false, false);
            }
            if (instance.MinValue < 0 && ic.m_DataBar.AxisPosition != DataBarAxisPosition.None)
            {
                ArrayList list = new ArrayList();
                list.Add(instance.MaxValue);
                list.Add(instance.MinValue);
                return list;
            }
            else
                return null;
        }

        /// <summary>
        /// Renders the format to an image and returns either its base64 text or the path it was
        /// written to; the third argument comes in as the file name and is replaced by the result.
        /// </summary>
        private string SaveIcon(IConditionFormatStyle ic, RectangleF boundBox, string iconStyleResult, int[] wh)
        {
            // The returned list holds the image stream followed by its width and height, which are
            // copied into wh.
            ArrayList gdal = ic.GetHtmlOutputStream(boundBox);
            if (gdal == null) return null;
            MemoryStream ms = (MemoryStream)gdal[0];
            if (ms == null) return null;

            wh[0] = (int)gdal[1];
            wh[1] = (int)gdal[2];

            ms.Seek(0, System.IO.SeekOrigin.Begin);

            HTMLExportHelper helper = _rowHelper.SheetHelper._expHelper;
            // Base64 output carries only the encoded bytes, with no data URI prefix.
            if (helper.HtmlSaveOptions.ExportImagesAsBase64)
            {
                iconStyleResult = Convert.ToBase64String(ms.ToArray(), 0, (int)ms.Length);
            }
            else
            {
                // The stream provider must be initialised before asking for the custom path, and
                // the stream is closed after the bytes are written.
                StreamProviderOptions options = new StreamProviderOptions();
                options.IsImage = true;
                options.defaultPath = helper.GetDefaultAttachedFilePath(iconStyleResult);
                helper._expProvider.InitStream(options);
                iconStyleResult = helper.GetCustomPath(options);
                options.stream.Write(ms.ToArray(), 0, (int)ms.Length);
                helper._expProvider.CloseStream(options);
            }
            return iconStyleResult;
        }

        /// <summary>
        /// Order matters: the merged area sets ColSpan and the head cell before FillData sums the
        /// width and reads the value; the image boxes need TdWidthPx; CalcValueSize measures
        /// DisplayValue; FillShapes uses the final ColSpan.
        /// </summary>
        internal void FillInfo()
        {
            if (XfIdx == -1)
            {
                FillStyle();
            }

            // Called even when a style was already resolved, since conditional formatting can
            // change it.
            Hashtable ConditionFormatStyle = FillConditionStyle();

            if (_rowHelper.MergedAreaList != null)
            {
                FillMergedArea();
            }
            FillData();
            if (ConditionFormatStyle != null && ConditionFormatStyle.Count > 0)
            {
                ProcessImageCond(ConditionFormatStyle);
            }
            FillFilter();
            CalcValueSize();
            if (_rowHelper.HrefList != null)
            {
                FillHyperlink();
            }

            if (_rowHelper.ShapeList != null)
            {
                FillShapes();
            }
        }

        internal void FillEmtpyInfo(int end)
        {
        }

        /// <summary>
        /// Fills the value type, OrgValue, DisplayValue, formula and rich runs, and computes
        /// TdWidthPx first because number formatting depends on it.
        /// </summary>
        void FillData()
        {
            // Width covers columns ColIndex through ColIndex + ColSpan - 1; ColSpan 2 at column 4
            // sums columns 4 and 5.
            this.TdWidthPx = _rowHelper.SheetHelper.GetColumnsWidthPixel(ColIndex, ColIndex + ColSpan - 1);
            this.IndentPx = _rowHelper._metrics.GetIndentPadding(Style);
            Cell cell = this.Cell;
            // In a merged area the value comes from the area's top-left cell.
            if (MergedArea != null && MergedArea.Header != null)
            {
                cell = _rowHelper.SheetHelper.Sheet.Cells.CheckCell(MergedArea.Header.CellArea.StartRow, MergedArea.Header.CellArea.StartColumn);
            }

            if (cell == null)
            {
                return;
            }

            RawCellValueType rawType = cell.CellData.RawType;
            // For formulas the cached result's type decides how the value is shown.
            if (rawType == RawCellValueType.Formula)
            {
                HTMLExportHelper helper = _rowHelper.SheetHelper._expHelper;
                if (helper.HtmlSaveOptions.ExportFormula)
                {
                    this.Formula = cell.Formula;
                }
                FormulaCell formulaResult = (FormulaCell)cell.CellData.Value;
                rawType = formulaResult.RawType;
            }

            // A rich value with a display-string attribute is shown as plain text and skips all
            // other handling.
            Aspose.Cells.CellRichValue rich = cell.GetRichValue();
            if (rich != null)
            {
                String attrV = (String)rich.GetAttrStringValue("_DisplayString");
                if (attrV != null)
                {
                    this.valueType = CellValueType.IsString;
                    OrgValue = attrV;
                    DisplayValue = attrV;
                    return;
                }
            }

            if (rawType == RawCellValueType.Null)
            {
                this.valueType = CellValueType.IsNull;
                return;
            }

            switch (rawType)
            {
                case RawCellValueType.Double:
                case RawCellValueType.RK:
                    this.valueType = CellValueType.IsNumeric;
                    // Numbers keep an export string as the original value, while the shown text is
                    // formatted to fit the td.
                    OrgValue = cell.CellData.GetExportString(true, cell.InCells.Sheets.Workbook.Settings);
                    DisplayValue = GetNumberDisplayValue(cell);
                    break;

                case RawCellValueType.Bool:
                    this.valueType = CellValueType.IsBool;
                    DisplayValue = OrgValue = cell.BoolValue ? "TRUE" : "FALSE";
                    break;

                case RawCellValueType.Error:
                    this.valueType = CellValueType.IsError;
                    // "#VALUE!" is the fallback when the cell has no value; otherwise the cell's
                    // own error text is used.
                    OrgValue = DisplayValue = "#VALUE!";

                    if (cell.Value != null)
                    {
                        OrgValue = DisplayValue = cell.CellData.GetErrorString();
                    }
                    break;

                default:
                    this.valueType = CellValueType.IsString;
                    string str = cell.InnerGetStringValue;
                    OrgValue = str;
                    // Rich text keeps its raw string and runs; plain strings still pass through
                    // the number formatter, so text formats apply.
                    if (cell.IsRichText())
                    {
                        runList = cell.GetFormatRuns();
                        DisplayValue = str;
                    }
                    else
                    {
                        DisplayValue = GetNumberDisplayValue(cell);
                    }
                    break;
            }

        }

        /// <summary>
        /// Formats the cell value for the available width, fills repeated placeholders, and falls
        /// back to a run of '#' when a formatted value does not fit.
        /// </summary>
        private String GetNumberDisplayValue(Cell cell)
        {
            // Available width is the td width minus indent; formatted values also lose the font's
            // cell padding.
            int cellPadding = TdWidthPx - IndentPx;

            bool isFormated = Style.Number != 0 || !string.IsNullOrEmpty(Style.Custom);


            float containerWidth = cellPadding;
            if (isFormated)
                containerWidth = cellPadding - _rowHelper._metrics.GetCellPadding(Style.Font);
            _containerWidth = containerWidth;

            String retStr = null;

            // With no room at all the raw string is returned unformatted.
            if (containerWidth > 0)
            {
                FormatOptions opts = _rowHelper.SheetHelper._expHelper.FormatOptions;
                // The digit calculator is shared through FormatOptions, so its width and style
                // index are set before each use.
                CellsDigitCalculatorCachedStyle digitCalculator = (CellsDigitCalculatorCachedStyle)opts.DigitsCalculator;
                digitCalculator.SetWidth(containerWidth);
                digitCalculator.SetXF(XfIdx);

                Aspose.Cells.CellsSs.CellData cd = cell.CellData.ToPlainData();
                FormattedInfo info = Cell.GetDisplayFormattedInfo(cd,
                    opts, Style, cell.InCells);

                // Scans placeholders from the last one backwards and handles only the first
                // repeated one found, since the loop breaks after it.
                if (info != null && info.PlaceHolderCount > 0 && info.Displayable && !Style.ShrinkToFit)
                {
                    for (int i = info.PlaceHolderCount - 1; i > -1; i--)
                    {
                        if (info.GetPlaceHolderRepeated(i))
                        {
                            // The text with zero repeats gives the base; the calculator estimates
                            // how many repeats fit, and the count drops one at a time while the
                            // measured text is wider than cellPadding.
                            string middle = info.GetFormattedStringWithPlaceHolder(0, true);
                            int followCount = digitCalculator.GetMaxCount(middle, info.GetPlaceHolderChar(i));
                            retStr = info.GetFormattedStringWithPlaceHolder(followCount, true);
                            while (followCount > 0 && _rowHelper._metrics.GetWidthPrintView(Style, retStr) > cellPadding)
                            {
                                followCount--;
                                retStr = info.GetFormattedStringWithPlaceHolder(followCount, true);
                            }
                            // When the fill lies entirely before the value and is blank, its width
                            // and length are kept as left padding.
                            int pos = retStr.IndexOf(middle);
                            if (pos > 0 && (pos + middle.Length) == retStr.Length)
                            {
                                string str1 = retStr.Substring(0, pos);
                                if (str1.Trim() == string.Empty)
                                {
                                    padLeft = _rowHelper._metrics.GetWidthPrintView(Style, str1);
                                    this.padLeftLen = str1.Length;
                                }
                            }
                            break; // for
                        } // if
                    } // for i
                } // if

                if (retStr == null)
                {
                    retStr = Aspose.Cells.Cell.PostProcessDisplay(info, digitCalculator, this.Style, false);
                }
                // Formatted non-text values, or text with a repeated placeholder, that end up
                // wider than the cell become '#' marks, unless shrink-to-fit or the
                // ignore-column-width option is set.
                if (isFormated && !Style.ShrinkToFit && !_rowHelper.SheetHelper._expHelper.HtmlSaveOptions.FormatDataIgnoreColumnWidth
                    && (cd.RawType != RawCellValueType.String || info.RepeatedPlaceHolderIndex > -1)) // info.RepeatedPlaceHolderIndex > -1 excel下通配符无效，比如：#!!!#
                {
                    int width3 = _rowHelper._metrics.GetWidthPrintView(Style, retStr);
                    if (width3 > cellPadding)
                    {
                        // Each '#' counts as its measured width plus 0.5 px: 60 px at 7 px per
                        // mark gives 60 / 7.5 = 8 marks.
                        float hWidth = _rowHelper._metrics.GetWidthPrintView(Style, "#") + 0.5f;
                        int charCount = (int)(containerWidth / hWidth);
                        StringBuilder sb = new StringBuilder(charCount + 1);
                        for (int i = 0; i < charCount; i++)
                        {
                            sb.Append('#');
                        }
                        retStr = sb.ToString();
                        sb = null;
                        IsOverflow = true;
                    }
                }
            }
            else
            {
                retStr = cell.InnerGetStringValue;
            }
            return retStr;
        }

        /// <summary>
        /// Only non-string value types are routed to FitOtherValue; strings are fitted by
        /// FitStringToCell instead.
        /// </summary>
        internal void FitToCell()
        {
            switch (valueType)
            {
                case CellValueType.IsNumeric:
                case CellValueType.IsDateTime:
                case CellValueType.IsBool:
                case CellValueType.IsError:
                    FitOtherValue();
                    break;
                case CellValueType.IsString:

                    break;
            }
        }

        /// <remarks>
        /// v:里只有\r有效,\n还是自动换行，所以要在每个单个词后都添加//r
        /// </remarks>
        internal string DecorateString(string str)
        {
            // Puts '\r' after every character except the last: "ab" becomes "a\rb", and an empty
            // string stays empty.
            StringBuilder buf = new StringBuilder(50);
            for (int i = 0; i < str.Length; i++)
            {
                if (i == str.Length - 1)
                {
                    buf.Append(str[i]);
                }
                else
                {
                    buf.Append(str[i]).Append('\r');
                }
            }
            return buf.ToString();
        }

        internal void FitOtherValue()
        {
        }

        void FitToHCenter()
        {
        }

        /// <summary>
        /// Shortens an overflowing, unrotated, unwrapped string to the width it may use, depending
        /// on alignment, the cross-string option and the emptiness of neighbouring tds in TdList.
        /// </summary>
        internal void FitStringToCell(int index)
        {
            if (valueType != CellValueType.IsString)
            {
                return;
            }
            switch (Style.RotationAngle)
            {
                case 0:
                    break;
                default:
                    return;
            }

            if (TdWidthPx == 0)
            {
                return;
            }

            if (Style.IsTextWrapped)
            {
                return;
            }

            // Text that already fits needs nothing.
            if (TdWidthPx > OrgValWidthPx)
            {
                return;
            }

            switch (Style.HorizontalAlignment)
            {
                // Centered text not in the last column is shifted left by half the overflow minus
                // 10 px when the previous td has no value: 200 px of text in a 100 px td gives 40.
                case Aspose.Cells.TextAlignmentType.Center:
                    if ((ColIndex != _rowHelper.SheetHelper.MaxColumnIdx) && Style.RotationAngle == 0)
                    {
                        HTMLHelperTd td = index > 0 ? (HTMLHelperTd)_rowHelper.TdList[index - 1] : null;
                        if (td != null && !td.ContainsValues)
                        {
                            ShiftLeft = (OrgValWidthPx - TdWidthPx) / 2 - 10;
                        }
                    }
                    break;
                case TextAlignmentType.Right:
                    // Right-aligned text with no previous td, or with a previous td holding a
                    // value, cannot spill left and is clipped.
                    HTMLHelperTd td2 = index > 0 ? (HTMLHelperTd)_rowHelper.TdList[index - 1] : null;
                    if (td2 == null || td2.ContainsValues)
                    {
                        _OverflowHidden = true;
                        return;
                    }
                    break;
            }

            // right is the width the text may use; left and center collect the widths of empty tds
            // before and after; fit marks that overflow may stay visible.
            int right = TdWidthPx;
            int left = 0;
            int center = 0;
            bool fit = false;

            switch (_rowHelper.SheetHelper._expHelper.HtmlSaveOptions.HtmlCrossStringType)
            {
                // Cross mode leaves the text to spill over unchanged.
                case HtmlCrossType.Cross:
                    return;
                // Marks following tds hidden until the summed widths cover the text; 250 px text
                // in a 100 px td followed by two 80 px tds hides both, reaching 260 px.
                case HtmlCrossType.CrossHideRight:
                    {
                        int pixel = TdWidthPx;
                        for (int c = index + 1; c < _rowHelper.TdList.Count; c++)
                        {
                            HTMLHelperTd next = (HTMLHelperTd)_rowHelper.TdList[c];
                            if (next.TdWidthPx == 0)
                            {
                                // In Remove mode zero-width tds are taken out of TdList and the
                                // index steps back so the next entry is not skipped.
                                if (_rowHelper.SheetHelper._expHelper.HtmlSaveOptions.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove)
                                {
                                    _rowHelper.TdList.RemoveAt(c--);
                                    continue;
                                }
                            }
                            next.VisibilityHidden = true;
                            pixel += next.TdWidthPx;
                            if (pixel >= OrgValWidthPx)
                            {
                                break;
                            }
                        }
                        return;
                    }
                case HtmlCrossType.FitToCell:
                    fit = false;
                    break;
                default:
                    // Right-aligned text grows leftwards over tds without values, capped at the
                    // text width.
                    if (Style.HorizontalAlignment == TextAlignmentType.Right)
                    {
                        for (int i = index - 1; i >= 0; i--)
                        {
                            HTMLHelperTd last = (HTMLHelperTd)_rowHelper.TdList[i];
                            if (last.ContainsValues)
                            {
                                break;
                            }
                            right += last.TdWidthPx;
                            if (right >= OrgValWidthPx)
                            {
                                right = OrgValWidthPx;
                                break;
                            }
                        }
                        fit = true;
                        _OverflowHidden = false;
                    }
                    else if (Style.HorizontalAlignment == TextAlignmentType.Center)
                    {
                        // Each neighbour adds its width plus 1 px; reaching the row's last td
                        // marks the text as fitting and sets center to -1.
                        for (int i = index - 1; i >= 0; i--)
                        {
                            HTMLHelperTd prev = (HTMLHelperTd)_rowHelper.TdList[i];
                            if (prev.ContainsValues)
                            {
                                break;
                            }
                            left += prev.TdWidthPx + 1;
                        }
                        for (int i = index + 1; i < _rowHelper.TdList.Count; i++)
                        {
                            HTMLHelperTd next = (HTMLHelperTd)_rowHelper.TdList[i];
                            if (next.ContainsValues)
                            {
                                break;
                            }
                            center += next.TdWidthPx + 1;
                            if (i == _rowHelper.TdList.Count - 1)
                            {
                                fit = true;
                                _OverflowHidden = false;
                                center = -1;
                            }
                        }
                        if (center > 0 && !fit)
                        {
                            fit = true;
                            _OverflowHidden = false;
                        }
                        // The leftward shift never exceeds half the overflow or the room available
                        // on the left.
                        ShiftLeft -= Math.Min(left, (OrgValWidthPx - TdWidthPx) / 2);
                    }
                    else
                    {
                        if (Style.HorizontalAlignment == TextAlignmentType.Left
                            || Style.HorizontalAlignment == TextAlignmentType.General)
                        {
                            // Left and general text grows right over tds that are fully empty (no
                            // value, formula, merge, shape, name or link); once covered, nothing
                            // is clipped.
                            for (int i = index + 1; i < _rowHelper.TdList.Count; i++)
                            {
                                HTMLHelperTd next = (HTMLHelperTd)_rowHelper.TdList[i];
                                if (!next.IsEmpty)
                                {
                                    break;
                                }
                                right += next.TdWidthPx;
                                if (right >= OrgValWidthPx)
                                {
                                    return;
                                }
                                if (!fit)
                                {
                                    fit = true;
                                    _OverflowHidden = false;
                                }
                            }
                        }

                        // When the only following td is empty and the last in the row, the text
                        // counts as fully covered.
                        if (index + 1 == _rowHelper.TdList.Count - 1)
                        {
                            HTMLHelperTd next = (HTMLHelperTd)_rowHelper.TdList[index + 1];
                            if (next.IsEmpty)
                            {
                                right = OrgValWidthPx;
                            }
                        }
                    }
                    break;
            }

            // Text that fits in the widened space is left whole.
            if (right >= OrgValWidthPx)
            {
                return;
            }

            if (!fit)
            {
                _OverflowHidden = true;
            }

            // Rich text is cut by runs; plain text is split by the font metrics.
            if (runList != null)
            {
                FitRichTextToCell(right);
            }
            else
            {
                if (this.Style.HorizontalAlignment == TextAlignmentType.Left
                    || this.Style.HorizontalAlignment == TextAlignmentType.General)
                {
                    // Left-aligned single-line text with no extra room is left whole and is simply
                    // clipped by overflow hiding.
                    if (right == TdWidthPx && DisplayValue.IndexOf('\n') < 0) return;
                }
                HTMLFontMetrics metrics = _rowHelper._metrics;

                if (Style.HorizontalAlignment == TextAlignmentType.Center)
                {
                    // Centered text splits into a left hidden part, a visible middle and a right
                    // hidden part.
                    string[] strs = metrics.SplitCenterAlign(Style.GetInternalFont(), DisplayValue, right + 1, left, center);
                    if (strs != null)
                    {
                        HiddenStringL = strs[0];
                        DisplayValue = strs[1];
                        HiddenStringR = strs[2];
                    }
                }
                else
                {
                    string[] strs = metrics.Split(Style.GetInternalFont(), DisplayValue, right + 1, Style.HorizontalAlignment);
                    if (strs != null)
                    {
                        DisplayValue = strs[0];
                        // For right alignment the cut part lies on the left, for other alignments
                        // on the right.
                        if (Style.HorizontalAlignment == TextAlignmentType.Right)
                            HiddenStringL = strs[1];
                        else
                            HiddenStringR = strs[1];
                    }
                }
            }
        }

        internal bool OverflowHidden
        {
            get
            {
                // Overflow is also hidden when the td is narrower than the glyph "1".
                return _OverflowHidden || TdWidthPx < _rowHelper.SheetHelper._expHelper.FontMetrics.GetWidthPrintView(Style, "1");
            }
        }



        internal bool _OverflowHidden;

        /// <summary>
        /// Maps each character through the symbol table when the font is symbolic; other fonts
        /// return the text unchanged.
        /// </summary>
        static string SymbolToUnicode(String fontName, String valDisplay)
        {
            if (Aspose.Cells.Internal.Rendering.FontUtil.IsSymbolic(fontName))
            {
                StringBuilder buf = new StringBuilder();
                string str = valDisplay;
                for (int i = 0, n = str.Length; i < n; i++)
                {
                    char c = str[i];
                    buf.Append((char)Aspose.Cells.Internal.Rendering.FontUtil.SymbolToUnicode(c));
                }
                return buf.ToString();
            }
            else
                return valDisplay;
        }

        /// <summary>
        /// Keeps runs up to width w visible and moves the rest into HiddenRunList, splitting the
        /// run that crosses the limit; run widths come from CalcValueSize.
        /// </summary>
        void FitRichTextToCell(int w)
        {
            HTMLFontMetrics metrics = _rowHelper._metrics;
            int pixel = 0;
            for (int i = 0; i < runList.Count; i++)
            {
                DataFormatRun run = (DataFormatRun)runList[i];
                pixel += run.WidthInPixel;
                if (pixel > w)
                {
                    int prev = pixel - run.WidthInPixel;
                    HiddenRunList = new ArrayList();
                    // Runs of 40, 50 and 30 px with w 70: the second run is split to fit 30 px,
                    // its remainder and the third run become hidden.
                    if (prev > 0)
                    {
                        string[] strs = metrics.Split(Style.GetInternalFont(), run.Text, w - prev, Style.HorizontalAlignment);
                        string lstr = run.Text;
                        string rstr = null;
                        if (strs != null)
                        {
                            lstr = strs[0];
                            rstr = strs[1];
                        }
                        run.Text = lstr;
                        DataFormatRun run2 = new DataFormatRun();
                        run2.Text = rstr;
                        run2.Font = run.Font;
                        HiddenRunList.Add(run2);
                        // Skips the shortened run so the loop below moves only the runs after it.
                        i++;
                    }
                    else
                    {
                        // When the first run already exceeds the width, the whole run is hidden.
                        HiddenRunList.Add(run);
                        runList.RemoveAt(i);
                    }

                    while (i < runList.Count)
                    {
                        HiddenRunList.Add(runList[i]);
                        runList.RemoveAt(i);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Measures string values for stored cells, except shrink-to-fit ones, into OrgValWidthPx,
        /// which starts at 0.
        /// </summary>
        void CalcValueSize()
        {
            if (Cell == null)
            {
                return;
            }
            if (valueType != CellValueType.IsString)
            {
                return;
            }

            if (Style.ShrinkToFit)
            {
                return;
            }

            HTMLFontMetrics metrics = _rowHelper._metrics;
            // Rich text stores each run's width and adds them up.
            if (Cell.IsRichText())
            {
                ArrayList list = Cell.GetFormatRuns();
                for (int i = 0; i < list.Count; i++)
                {
                    DataFormatRun run = (DataFormatRun)list[i];
                    run.WidthInPixel = metrics.GetWidthPrintView(run.Font, run.Text);
                    OrgValWidthPx += run.WidthInPixel;
                }
            }
            else if (!String.IsNullOrEmpty(DisplayValue))
            {
                // Multi-line text uses its widest line: "ab\nlonger" measures "longer".
                int index = DisplayValue.IndexOf('\n');
                if (index != -1)
                {
                    string[] strings = DisplayValue.Split('\n');

                    for (int i = 0; i < strings.Length; i++)
                    {
                        int width = metrics.GetWidthPrintView(Style, strings[i]);
                        if (width > OrgValWidthPx)
                        {
                            OrgValWidthPx = width;
                        }
                    }
                }
                else
                {
                    OrgValWidthPx = metrics.GetWidthPrintView(Style, DisplayValue);
                }
            }
        }

        /// <summary>
        /// Attaches the merged area covering this column and, for a merge head, works out spans and
        /// right and bottom border overrides for the whole area.
        /// </summary>
        void FillMergedArea()
        {
            List<HtmlMergedArea> list = _rowHelper.MergedAreaList;

            Worksheet sheet = _rowHelper.SheetHelper.Sheet;
            for (int i = 0; i < list.Count; i++)
            {
                HtmlMergedArea area = list[i];
                CellArea cr = area.CellArea;
                // The loop stops at the first area starting right of this column, so the list is
                // expected in ascending start-column order; areas ending before this column are
                // dropped.
                if (ColIndex < cr.StartColumn)
                {
                    break;
                }
                if (ColIndex > cr.EndColumn)
                {
                    list.RemoveAt(i--);
                    continue;
                }
                MergedArea = area;

                // Non-head members also take the full area width, which matters for IsIgnored and
                // span checks.
                ColSpan = cr.EndColumn - cr.StartColumn + 1;


                if (IsMergeHead)
                {
                    RowSpan = cr.EndRow - cr.StartRow + 1;
                    ColSpan = cr.EndColumn - cr.StartColumn + 1;

                    bool hasRStyle = false;

                    // Only areas at least two rows and two columns wide with a visible bottom
                    // border can need that border removed.
                    if (RowSpan > 1 && ColSpan > 1)
                    {
                        Border border = this.Style.GetInternalBorders() == null ? null : this.Style.Borders[BorderType.BottomBorder];
                        if (border != null && border.LineStyle != CellBorderType.None)
                        {
                            hasRStyle = true;
                        }
                    }
                    Cells cells = sheet.Cells;

                    Border maxThickRight2 = null;
                    int rowPos = _rowHelper.RowPos;
                    // Every row's last-column cell must have a visible right border; the first one
                    // found is kept, and any row without one cancels the override.
                    for (int r = cr.StartRow; r <= cr.EndRow; r++)
                    {
                        Style tempSM = null;
                        Row rowInfo = null;
                        // The head's own style stands in for its position when it is also in the
                        // last column.
                        if (r == RowIndex && cr.EndColumn == ColIndex)
                        {
                            tempSM = this.Style;
                        }
                        else
                        {
                            rowInfo = r == RowIndex ? _rowHelper.RowInfo : _rowHelper.GetEndRow(rowPos, r);
                            // rowPos moves forward through the row helper's rows as later rows are
                            // found.
                            if (r != RowIndex && rowInfo != null && rowPos != -1)
                            {
                                ++rowPos;
                            }
                            tempSM = cells.GetCellDisplayStyle(r, cr.EndColumn, BorderType.None);
                        }
                        if (HasCellBorder(tempSM, BorderType.RightBorder))
                        {
                            if (maxThickRight2 == null)
                            {
                                maxThickRight2 = tempSM.Borders[BorderType.RightBorder];
                            }
                        }
                        else
                        {
                            maxThickRight2 = null;
                            break;
                        }
                    }

                    Row row2 = cr.EndRow == cr.StartRow ? _rowHelper.RowInfo : _rowHelper.GetEndRow(rowPos, cr.EndRow);

                    Border maxThickBottom = null;
                    bool first2 = true;

                    Row endRow = null;
                    // Scans the last row from right to left; a cell without a bottom border is
                    // accepted only after a border was found and when the cell below has a top
                    // border.
                    for (int i2 = cr.EndColumn; i2 >= cr.StartColumn; i2--)
                    {
                        Style stxfs = null;
                        if (i2 == ColIndex && cr.EndRow == RowIndex)
                        {
                            stxfs = this.Style;
                        }
                        else
                        {
                            stxfs = cells.GetCellDisplayStyle(cr.EndRow, i2, BorderType.None);
                        }
                        if (HasCellBorder(stxfs, BorderType.BottomBorder))
                        {
                            if (maxThickBottom == null)
                            {
                                maxThickBottom = stxfs.Borders[BorderType.BottomBorder];
                            }
                        }
                        else
                        {
                            if (maxThickBottom != null)
                            {
                                if (first2)
                                {
                                    // The row below the area is fetched once, on the first gap.
                                    endRow = _rowHelper.GetEndRow(rowPos, cr.EndRow + 1);
                                    first2 = false;
                                }
                                Style t1xfs = cells.GetCellStyle(endRow, cr.EndRow + 1, i2, false);
                                if (HasCellBorder(t1xfs, BorderType.TopBorder))
                                {
                                    continue;
                                }
                            }
                            break;
                        }
                    }

                    if (maxThickRight2 != null && maxThickRight2.LineStyle != CellBorderType.None)
                    {
                        Border thisB = this.Style.GetInternalBorders() == null ? null
                            : this.Style.Borders[BorderType.RightBorder];
                        // The right border is overridden only when it differs from the head
                        // style's own.
                        if (thisB == null || (thisB != maxThickRight2 && !thisB.Equals(maxThickRight2)))
                        {
                            RightBorder = maxThickRight2;
                        }
                    }
                    // A bottom border on the head that the area's last row does not carry is
                    // replaced by one with line style None.
                    if (hasRStyle && maxThickBottom == null)
                    {
                        BottomBorder = new Border(this.Style.GetInternalBorders(), BorderType.BottomBorder);
                        BottomBorder.LineStyle = CellBorderType.None;
                    }
                    else if (maxThickBottom != null && maxThickBottom.LineStyle != CellBorderType.None)
                    {
                        Border thisB = this.Style.GetInternalBorders() == null ? null
                            : this.Style.Borders[BorderType.BottomBorder];
                        if (thisB == null || (thisB != maxThickBottom && !thisB.Equals(maxThickBottom)))
                        {
                            BottomBorder = maxThickBottom;
                        }
                    }
                }

                // An empty position whose td stops before the area's end passes the rest on: area
                // columns 2 to 6 with ColIndex 2 become ColSpan 1 and a start column of 3;
                // otherwise the area is consumed.
                if (Cell == null && EndColumn < cr.EndColumn)
                {
                    area.CellArea.StartColumn = this.ColIndex + 1;
                    this.ColSpan -= cr.EndColumn - ColIndex;
                }
                else
                    list.RemoveAt(i--);
                break;
            }
        }

        /// <summary>
        /// A border counts only when it has a line style and is not white; ARGB FFFFFFFF masked to
        /// FFFFFF gives white and so false.
        /// </summary>
        static bool HasCellBorder(Style tempS, BorderType type)
        {
            BorderCollection borders = tempS.GetInternalBorders();
            if (borders == null)
            {
                return false;
            }
            Border border = borders[type];
            if (border.LineStyle == CellBorderType.None || (border.Color.ToArgb() & 0xffffff) == 0xffffff)
            {
                return false;
            }
            return true;
        }

        /// <remarks>
        /// 比如如果是隐藏边框的IconStyle，将生成一个不带边框Style,
        /// 如果该样式是此前没有添加过的，将会添加的StyleCollection 
        /// </remarks>
        internal int GetExpXf(bool isShapeInner, bool isIconSet)
        {
            // The unset index and index 15 are returned unchanged.
            if (XfIdx == -1 || XfIdx == 15)
            {
                return XfIdx;
            }

            WorksheetCollection sheets = _rowHelper.SheetHelper.Sheet.Sheets;
            IStylePool styles = sheets.StylePool;
            Style clonedStyle = null;
            // Icon-set cells drop all borders, set to None and white.
            if (isIconSet && Style.HasBorders)
            {
                clonedStyle = new Style(sheets);
                clonedStyle.InnerCopy(Style, null);
                clonedStyle.Borders.SetStyle(CellBorderType.None);
                clonedStyle.Borders.SetColor(Color.White);
            }
            else if (isShapeInner && Style.HasBorders)
            {
                clonedStyle = new Style(sheets);
                clonedStyle.InnerCopy(Style, null);
                if (TopBorderSetted)
                    clonedStyle.Borders[BorderType.TopBorder].LineStyle = CellBorderType.None;
                if (LeftBorderSetted)
                    clonedStyle.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.None;
                if (RightBorderSetted)
                    clonedStyle.Borders[BorderType.RightBorder].LineStyle = CellBorderType.None;
            }

            // Wrapped text rotated 90 degrees is written with vertical alignment Bottom, and its
            // old vertical alignment becomes the horizontal one: Bottom to Left, Top to Right.
            if (Style.RotationAngle == 90 && Style.IsTextWrapped)
            {
                if (clonedStyle == null)
                {
                    clonedStyle = new Style(sheets);
                    clonedStyle.InnerCopy(Style, null);
                }
                if (Style.VerticalAlignment == TextAlignmentType.Bottom)
                {
                    clonedStyle.HorizontalAlignment = TextAlignmentType.Left;
                }
                else if (Style.VerticalAlignment == TextAlignmentType.Top)
                {
                    clonedStyle.HorizontalAlignment = TextAlignmentType.Right;
                }
                clonedStyle.VerticalAlignment = TextAlignmentType.Bottom;
            }
            if (clonedStyle != null)
            {
                // The lookup index of the changed style is marked as used when it lies within the
                // flag array.
                int idx = styles.FindXFIndex(clonedStyle);
                BoolArray o1 = _rowHelper.SheetHelper._expHelper.StyleUsedFlags;
                if (o1 != null && idx < o1.Length)
                {
                    o1[idx] = true;
                }
                return idx;
            }
            else
                return XfIdx;
        }

        /// <summary>
        /// Moves each row shape whose left column lies inside this td's columns into ShapeList, so
        /// every shape is claimed by one td only.
        /// </summary>
        internal void FillShapes()
        {
            ArrayList shapes = _rowHelper.ShapeList;
            for (int i = 0; i < shapes.Count; i++)
            {
                HTMLExpShapeInfo shape = (HTMLExpShapeInfo)shapes[i];
                if (shape.LeftColumn >= ColIndex && shape.LeftColumn < ColIndex + ColSpan)
                {
                    if (ShapeList == null)
                    {
                        ShapeList = new ArrayList();
                    }
                    ShapeList.Add(shape);
                    shapes.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// Resolves an A1-style name to that cell's string value, or null when no cell is stored
        /// there.
        /// </summary>
        private String GetCellStringVal(String cellName)
        {
            int row, col;
            CellsHelper.CellNameToIndex(cellName, out row, out col);
            Worksheet sheet = _rowHelper.SheetHelper.Sheet;
            Cell cell = sheet.Cells.CheckCell(row, col);
            String str = cell == null ? null : cell.StringValue;
            return str;
        }

        /// <summary>
        /// Drops links ending before this column, stops at the first starting after it, and keeps
        /// the last covering link found.
        /// </summary>
        internal void FillHyperlink()
        {
            ArrayList list = _rowHelper.HrefList;
            for (int i = 0; i < list.Count; i++)
            {
                Hyperlink href = (Hyperlink)list[i];
                CellArea cr = href.Area;
                if (ColIndex < cr.StartColumn)
                {
                    break;
                }
                if (ColIndex > cr.EndColumn)
                {
                    list.RemoveAt(i--);
                }
                else
                    Href = href;
            }
            if (list.Count == 0)
            {
                list = null;
            }

            // A link on a cell whose font has no underline is marked so the exported text gets no
            // decoration.
            if (Href != null && Style!=null && Style.GetInternalFont()!=null && Style.Font.Underline == FontUnderlineType.None)
            {
                ForceNoneTextDecoration = true;
            }
        }

        /// <summary>
        /// Decides whether this td may absorb the next one by style, caching the outcome by
        /// style-index pair and emptiness in the export helper's SpanXfMap.
        /// </summary>
        bool SpanStyle(HTMLHelperTd next, bool isEmpty)
        {
            // A conditionally styled td spans only into another conditionally styled td, comparing
            // their display styles directly.
            if (HasCondStyle)
            {
                if (!next.HasCondStyle)
                {
                    return false;
                }
                else
                    return SpanStyle(next.Style, isEmpty);
            }
            // Identical style indexes on non-empty cells need only the alignment, wrap and
            // rotation checks.
            if (XfIdx == next.XfIdx && !isEmpty)
            {
                return IsStyleSpanEnabled();
            }
            // Key format is "this_next_isEmpty", for example "21_22_True".
            String key = XfIdx + "_" + next.XfIdx + "_" + isEmpty;
            Hashtable xfMap = _rowHelper.SheetHelper._expHelper.SpanXfMap;
            Border b = xfMap[key] as Border;
            // On a cached hit the stored border is restored, then checks tied to this particular
            // pair run again: next's conditional style, next's right border and the right border
            // of the cell before next.
            if (b != null)
            {
                if (b != NoneBorder)
                {
                    RightBorder = b;
                }
                if (next.HasCondStyle)
                {
                    return false;
                }
                if (RightBorder != null)
                {
                    if (!next.Style.HasBorders || next.Style.Borders[BorderType.RightBorder].LineStyle == CellBorderType.None)
                    {
                        return false;
                    }
                }
                if (_rowHelper.RowInfo != null)
                {
                    Style style = _rowHelper.RowInfo.Cells[RowIndex, next.ColIndex - 1].GetRefStyle();
                    if (style.HasBorders && style.Borders[BorderType.RightBorder].LineStyle != CellBorderType.None)
                    {
                        return false;
                    }
                }
                return true;
            }

            // Only successful checks are cached; a failure is evaluated again next time.
            if (SpanStyle(next.Style, isEmpty))
            {
                xfMap[key] = RightBorder == null ? NoneBorder : RightBorder;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Spanning is blocked by shrink-to-fit, justify, rotation, and wrap unless the alignment
        /// is center-across.
        /// </summary>
        bool IsStyleSpanEnabled()
        {
            if (Style.ShrinkToFit)
            {
                return false;
            }
            if (Style.HorizontalAlignment == TextAlignmentType.Justify)
            {
                return false;
            }
            if (Style.IsTextWrapped && Style.HorizontalAlignment != TextAlignmentType.CenterAcross)
            {
                return false;
            }
            if (Style.RotationAngle != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares this style with next's through HTMLHelperStyleSpan; empty cells must also pass
        /// the border test and have no right override, and on success RightBorder becomes the
        /// rightmost border of the pair.
        /// </summary>
        bool SpanStyle(Style next, bool isEmpty)
        {
            if (!isEmpty)
            {
                if (Style.ShrinkToFit)
                {
                    return false;
                }
                if (Style.HorizontalAlignment == TextAlignmentType.Justify)
                {
                    return false;
                }
                if (Style.IsTextWrapped && Style.HorizontalAlignment != TextAlignmentType.CenterAcross)
                {
                    return false;
                }
                if (Style.RotationAngle != 0)
                {
                    return false;
                }
            }
            HTMLHelperStyleSpan span = new HTMLHelperStyleSpan(_rowHelper.SheetHelper._expHelper.DefaultStyleCopy, Style, next);
            span.IsAutoFilter = _rowHelper.GetAutoFilter(RowIndex, ColIndex, false) != null;
            if (isEmpty)
            {
                if (RightBorder != null)
                {
                    return false;
                }
                if (!span.IsBorderPass())
                {
                    return false;
                }
            }
            if (!span.IsAlignPass())
            {
                return false;
            }
            // The fill pattern is compared only when no conditional style is involved.
            if (!HasCondStyle && !span.IsPatternPass())
            {
                return false;
            }

            RightBorder = span.GetRightestBorder();
            return true;
        }

        /// <summary>
        /// Returns whether the next td is folded into this one, so that one td covers both.
        /// </summary>
        internal bool SpanNext(HTMLHelperTd next)
        {
            // Numbers, dates and booleans never spread into neighbours.
            switch (valueType)
            {
                case CellValueType.IsNumeric:
                case CellValueType.IsDateTime:
                case CellValueType.IsBool:
                    return false;
            }
            if (IsIgnored)
            {
                // A plain ignored td before a merged area that started in an earlier row must not
                // span when that row holds a td at or left of this column reaching next's column.
                if (!IsMerged && next.IsMerged)
                {
                    if (next.MergedArea.CellArea.StartRow < RowIndex)
                    {
                        for (HTMLHelperRow helperRow = _rowHelper.PreHelperRow; helperRow != null; helperRow = helperRow.PreHelperRow)
                        {
                            if (helperRow.RowIndex == next.MergedArea.CellArea.StartRow)
                            {
                                for (int i = 0; i < helperRow.TdList.Count; i++)
                                {
                                    HTMLHelperTd td = (HTMLHelperTd)helperRow.TdList[i];
                                    if (td.ColIndex <= ColIndex)
                                    {
                                        if (td.ColIndex + td.ColSpan >= next.ColIndex)
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
                // Otherwise two ignored tds may be folded together.
                return next.IsIgnored;
            }
            if (next.IsIgnored || IsMerged || next.IsMerged || _rowHelper.SheetHelper._expHelper.HtmlSaveOptions.MergeEmptyTdType == MergeEmptyTdType.None
                || _rowHelper.SheetHelper._expHelper.HtmlSaveOptions.HtmlCrossStringType == HtmlCrossType.MSExport)
            {
                return false;
            }
            // Two empty tds fold together only without grid lines and when both widths are zero or
            // both non-zero.
            if (IsEmpty)
            {
                if (!next.IsEmpty)
                {
                    return false;
                }
                if (_rowHelper.SheetHelper._expHelper.HtmlSaveOptions.ExportGridLines)
                {
                    return false;
                }
                if ((TdWidthPx == 0) ^ (next.TdWidthPx == 0))
                {
                    return false;
                }
                if (SpanStyle(next, true))
                {
                    return true;
                }
            }
            else if (!next.IsEmpty)
            {
                return false;
            }
            // A zero-width td spans only into another zero-width td.
            if (TdWidthPx == 0)
            {
                if (next.TdWidthPx != 0)
                {
                    return false;
                }
            }

            switch (_rowHelper.SheetHelper._expHelper.HtmlSaveOptions.HtmlCrossStringType)
            {
                case HtmlCrossType.FitToCell:
                    return false;
                case HtmlCrossType.Default:
                case HtmlCrossType.Cross:
                case HtmlCrossType.CrossHideRight:
                    break;
                case HtmlCrossType.MSExport:
                    {
                        return false;
                    }
                default:
                    break;

            }
            // Text that fits its td does not spread, except with center-across alignment.
            if (TdWidthPx > OrgValWidthPx)
            {
                if (this.Style.HorizontalAlignment != TextAlignmentType.CenterAcross)
                {
                    return false;
                }
            }
            if (valueType != CellValueType.IsString)
            {
                return false;
            }
            if (!SpanStyle(next, false))
            {
                return false;
            }
            return true;
        }

        internal bool NeedExpHeight
        {
            get
            {
                // Height is written for the first column, for tds with shapes, and for multi-row
                // spans.
                if (ColIndex == 0 || ShapeList != null || RowSpan > 1)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// General means no style, or number format 0 or below with no custom format text.
        /// </summary>
        internal bool IsGeneralFormat()
        {
            if (Style == null)
            {
                return true;
            }
            string custom = Style.GetInternalCustom();
            if (Style.GetInternalNumber() <= 0 && (custom == null || custom.Length == 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when a hyperlink, a range name or a reference name calls for an anchor element.
        /// </summary>
        internal bool HasAElement()
        {
            if (Href != null || RangeName != null || currNameDef != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Computes the spanned height once and takes 1 point off when a stored cell has top or
        /// bottom borders.
        /// </summary>
        internal double GetHeightPtForEdge()
        {
            if (_heightPt < 0)
            {
                _heightPt = CalculateHeightPt();
                if (Cell != null)
                {
                    int wfs = GetBorderHeightPixel();
                    if (wfs > 0)
                    {
                        _heightPt--;
                    }
                }
            }
            return _heightPt;
        }

        /// <summary>
        /// Takes the border weight off the height, converted at 96 DPI: 20 px of rows is 15 pt, and
        /// 2 px of borders leaves 13.5 pt.
        /// </summary>
        internal double GetHeightPt(bool hasBorderHeight)
        {
            if (_heightPt < 0)
            {
                _heightPt = CalculateHeightPt();
                if (Cell != null & hasBorderHeight)
                {
                    int wfs = GetBorderHeightPixel();
                    _heightPt -= HTMLUtil.PixelToPoint(96, wfs);
                }
            }
            return _heightPt;
        }
        internal double GetHeightPt()
        {
            return GetHeightPt(true);
        }
        /// <summary>
        /// Pixel height of rows from the row helper's row through RowSpan - 1 rows below it.
        /// </summary>
        internal int GetRotatedCellActualHeight()
        {
            int endRow = _rowHelper.RowIndex + RowSpan - 1;
            return _rowHelper.SheetHelper.Sheet.Cells.Rows.RowHeightAccessor.GetRowHeightPixel(_rowHelper.RowIndex, endRow);
        }

        internal bool ContainsShapes
        {
            get { return ShapeList != null && ShapeList.Count > 0; }
        }

        internal bool ContainsValues
        {
            // Only the value text counts here, while IsEmpty also considers formulas, merges,
            // shapes, names and links.
            get { return !String.IsNullOrEmpty(OrgValue); }
        }

        internal bool IsEmpty
        {
            get
            {
                return String.IsNullOrEmpty(OrgValue) && String.IsNullOrEmpty(Formula) 
                    && MergedArea == null && ShapeList == null && RangeName == null && Href == null;
            }
        }

        internal bool ContainsHidden
        {
            get
            {
                // True when any text or run was cut off by fitting.
                return !(HiddenStringL == null && HiddenStringR == null) || HiddenRunList != null;
            }
        }

        internal string ExcelCoordinate
        {
            get
            {
                // A merged td reports its full range: B2 with RowSpan 2 and ColSpan 3 gives
                // "B2:D3".
                if (IsMerged)
                {
                    string secondName = CellsHelper.CellIndexToName(RowIndex + RowSpan - 1, ColIndex + ColSpan - 1);
                    string area = CellName + ":" + secondName;
                    return area;
                }
                else
                {
                    return CellName;
                }
            }
        }

        /// <summary>
        /// Set by FillData; stays IsNull for empty positions, and many checks key off it.
        /// </summary>
        internal CellValueType valueType = CellValueType.IsNull;

        private double CalculateHeightPt()
        {
            // Sums the pixel heights of the spanned rows and converts them to points.
            int rg2_cond_Format_Max = _rowHelper.RowIndex + RowSpan - 1;
            float end = _rowHelper.SheetHelper.Sheet.Cells.Rows.RowHeightAccessor.GetRowHeightPixel(_rowHelper.RowIndex, rg2_cond_Format_Max);
            return Aspose.Cells.Rendering.UtilDrawing.ToPoint(end);
        }

        private int GetBorderHeightPixel()
        {
            // Adds the pixel weights of the top and bottom border line styles.
            BorderCollection borders = this.Style.Borders;
            CellBorderType top = borders[BorderType.TopBorder].LineStyle;
            CellBorderType bottom = borders[BorderType.BottomBorder].LineStyle;
            return HTMLUtil.GetBorderLineWeightPixel(top) + HTMLUtil.GetBorderLineWeightPixel(bottom);
        }

        internal bool DeleteParentTextDecoration
        {
            get
            {
                // A struck-out cell needs the parent decoration removed when any run lacks
                // strikeout.
                if (this.runList != null && this.Style.Font.IsStrikeout)
                {
                    for (int i = 0; i < this.runList.Count; i++)
                    {
                        DataFormatRun tmp = (DataFormatRun)this.runList[i];
                        if (!tmp.Font.IsStrikeout)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                return false;
            }
        }

        public void Dispose()
        {
            // Drops only the shape list reference.
            ShapeList = null;
        }

        /// <summary>
        /// Tracks integer-truncated bounds of visited cell values, starting from 0, using one
        /// reused CellData buffer.
        /// </summary>
        class CellVisitorGatherMaxMin : ICellVisitor
        {
            public bool Visit(AbstractRow rowData, int position)
            {
                CellData cellData = rowData.ToCellData(position, this.m_Buffer, 5);
                int doubleValue = (int)cellData.GetDoubleValue();
                if (doubleValue > MaxValue)
                {
                    MaxValue = doubleValue;
                }
                else if (doubleValue < MinValue)
                {
                    MinValue = doubleValue;
                }
                return false;
            }

            readonly CellData m_Buffer = new CellData();

            internal int MaxValue = 0;
            internal int MinValue = 0;
        }
    }
}
