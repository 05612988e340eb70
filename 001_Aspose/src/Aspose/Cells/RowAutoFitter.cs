/*
 * Computes automatic row heights for a block of rows and columns in a worksheet's cell store and
 * writes them back to the rows. AutoFitRow may swap in fixed column-style and column-width
 * accessors for the run. AutoFitHeight then walks each stored row and measures wrapped or rotated
 * string cells through GetRichTextHeight. It keeps the tallest of those heights and the per-column
 * default heights, adds a pixel for thick borders shared with neighbouring rows, and stores the
 * result in twips, capped by the configured maximum. Merged areas spanning several rows are
 * skipped in that walk and resized afterwards by AutoFitMerged, which grows the first, last or
 * every row of an area to fit the area's top-left cell.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells.Collections;
using Aspose.Cells.Format;
using Aspose.Cells.OpenXML;
using Aspose.Cells.PdfFD;
using Aspose.Cells.Rendering;
using Aspose.Cells.CellsSs;
namespace Aspose.Cells
{
    /// <summary>
    /// Stateless helper: every member is static, and the row walk keeps its state in locals and in
    /// options.MergedRowMap.
    /// </summary>
    internal class RowAutoFitter
    {
        /// <summary>
        /// Entry point. For ranges of more than three rows (endRow - startRow &gt; 2, so rows 0..3
        /// qualify but 0..2 do not), it installs replacement accessors for the whole walk. Shorter
        /// ranges use the live accessors directly. Both paths run the same AutoFitHeight.
        /// </summary>
        internal static void AutoFitRow(Cells cells, int startRow, int endRow, int startColumn, int endColumn,
            AutoFitterOptions options)
        {
            if (endRow - startRow > 2)
            {
                // The accessors are fields on the Cells object, so every width lookup made during
                // the walk goes through these replacements. That includes the CenterAcross spans,
                // merged-cell widths and AutoFitMerged.
                cells.ColumnStyleAccessor = new ColumnStyleAccessorImmutable(cells, -1, -1); //忽略列格式加速自动调整行高
                cells.ColumnWidthAccessor = new ColumnWidthAccessorImmutablePixelBased(cells, 16383); //忽略设置过的列宽
                try
                {
                    AutoFitHeight(cells, startRow, endRow, startColumn, endColumn, options);
                }
                finally
                {
                    // Runs in finally, so the original accessors come back even when measuring
                    // throws. Without this, later width queries on the sheet would keep using the
                    // replacement objects.
                    cells.RecoverColumnStyleAccessor();
                    cells.RecoverColumnWidthAccessor();
                }
            }
            else
            {
                AutoFitHeight(cells, startRow, endRow, startColumn, endColumn, options);
            }
        }

        /// <summary>
        /// Lays out the runs as a paragraph at the given pixel width and returns its height in
        /// pixels at dpi. For rotated styles it combines the laid-out width and height instead. The
        /// caller passes int.MaxValue as the width when it only needs the single-line height of a
        /// style.
        /// </summary>
        internal static int GetRichTextHeight(Cell cell, Style style, ArrayList runs, int columnWidth, int dpi,
            AutoFitterOptions options)
        {
            GarmenixExcelPage.CheckFontForTextInFormatRun(runs, cell.InCells.Sheets.Workbook);
            // The line gap comes from the first run's font only. It is used solely as padding on
            // the rotated width (4 * gap + 1). With no runs, or no font on the first run, it stays
            // 0.
            int gap = 0;
            if (runs.Count > 0)
            {
                DataFormatRun run = (DataFormatRun) runs[0];
                Font runFont = run.Font;
                if (runFont != null)
                {
                    gap = LineInParagraph.GetGap(runFont.Name, runFont.Size, runFont.GetFontStyle());
                }
            }

            CellInfo info = new CellInfo(cell.Row, cell.Column);
            info.Cell = cell;
            info.CellStyle = style;
            // Vertical Justify and Distributed are swapped for Top plus wrapping on a private copy
            // of the style, so the shared style object the caller passed stays unchanged.
            if (style != null && (style.VerticalAlignment == TextAlignmentType.Justify ||
                                  style.VerticalAlignment == TextAlignmentType.Distributed))
            {
                Style NewStyle = new Style(style.Sheets);
                NewStyle.InnerCopy(style, null);
                NewStyle.VerticalAlignment = TextAlignmentType.Top;
                NewStyle.IsTextWrapped = true;
                info.CellStyle = NewStyle;
            } //justify don't work when height is autofit.

            info.DataFormatRuns = runs;
            info.IsRTL = false;
            CellTextParagraph.SeperateFormatRunsBySpace(info.DataFormatRuns, options.DefaultEditLanguage, info.IsRTL,
                false);
            SizeF size;
            // In normal view the paragraph is laid out at columnWidth with a height limit of 600.
            // In print view both values are multiplied by the sheet's default scale times the page
            // zoom, and the measured size is divided back by the same factors. Both branches
            // therefore yield unscaled points; for example a zoom of 50 gives userZoom 0.5.
            if (!options.ForRendering)
            {
                CellTextParagraph paragraph = CellTextParagraphFactory.CreateNormalView(info, columnWidth, 600);
                size = new SizeF(paragraph.ContentWidthPt, paragraph.ContentHeightPt);
            }
            else
            {
                double[] xyscale = PageHelper.GetDefaultScale(cell.Worksheet);
                float userZoom = (float) cell.Worksheet.InnerPageSetup.Zoom / 100.0f;
                double[] finalScale = new double[] {xyscale[0] * userZoom, xyscale[1] * userZoom};
                CellTextParagraph paragraph = CellTextParagraphFactory.CreatePrintView(info,
                    columnWidth * (float) finalScale[0], 600 * (float) finalScale[1], userZoom, finalScale, null,
                    false);
                size = new SizeF(paragraph.ContentWidthPt / (float) finalScale[0],
                    paragraph.ContentHeightPt / (float) finalScale[1]);
            }

            // Points to pixels with rounding: 15 pt at 96 dpi gives 15 * 96 / 72 + 0.5 = 20.5,
            // truncated to 20.
            int height = (int) (size.Height * dpi / 72 + 0.5);
            // An angle of 90 or -90 returns the padded text width as the height. The value 255
            // keeps the unrotated height. Any other angle projects both sides: width 100, height
            // 20 at 45 degrees gives 70.71 + 14.14 + 6.5 = 91.35, so 91.
            if (style != null && style.RotationAngle != 0)
            {
                int widthContent = (int) (size.Width * dpi / 72 + 0.5) + 4 * gap + 1;
                int rotaAngle = System.Math.Abs(style.RotationAngle);
                if (rotaAngle == 90)
                    return widthContent;
                else if (style.RotationAngle == 255)
                    return height;
                else
                    return (int)(widthContent * Math.Sin((Math.PI * rotaAngle) / 180) + height * Math.Cos((Math.PI * rotaAngle) / 180) + 6.5);
            }
            return height;
        }

        /// <summary>
        /// Linear scan over all merged areas, returning the first one that contains (row, column)
        /// as a boxed CellArea, or null. Each cell costs one pass over the merge list, which is why
        /// a row index is built when there are many areas.
        /// </summary>
        private static object CheckMerge(Cells cells, int row, int column)
        {
            for (int i = 0; i < cells.mergeAreaList.Count; i++)
            {
                CellArea area = cells.mergeAreaList[i];
                if (area.StartRow <= row && area.EndRow >= row && area.StartColumn <= column && area.EndColumn >= column)
                {
                    return area;
                }
            }

            return null;
        }

        /// <summary>
        /// Indexed lookup using the map from MergedCells. The map is keyed by row, so only the
        /// column bounds need testing. A row with no entry, including one the walk has already
        /// removed, yields null.
        /// </summary>
        private static object CheckMerge(Cells cells, Hashtable maps, int row, int column)
        {
            object rowMaps = maps[row];
            if (rowMaps == null)
                return null;
            IntArrayList rowMapList = (IntArrayList) rowMaps;
            for (int i = 0; i < rowMapList.Count; i++)
            {
                CellArea area = cells.mergeAreaList[rowMapList[i]];
                if (area.StartColumn <= column && area.EndColumn >= column)
                {
                    return area;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a map from row index to the indices of the merged areas covering that row,
        /// limited to startRow..endRow. For example, an area on rows 3..6 with a range of 5..10
        /// adds its index under rows 5 and 6 only. Rows covered by no area get no entry.
        /// </summary>
        private static Hashtable MergedCells(Cells cells, int startRow, int endRow, int startColumn, int endColumn)
        {
            Hashtable mergedMap = new Hashtable();
            for (int i = 0; i < cells.mergeAreaList.Count; i++)
            {
                CellArea area = cells.mergeAreaList[i];
                if (area.StartRow > endRow)
                    continue;
                if (area.EndRow < startRow)
                    continue;
                for (int row = area.StartRow; row <= area.EndRow; row++)
                {
                    if (row < startRow)
                        continue;
                    if (row > endRow)
                        break;
                    object realMerges = mergedMap[row];
                    if (realMerges == null)
                    {
                        realMerges = new IntArrayList(4);
                        mergedMap[row] = realMerges;
                    }

                    ((IntArrayList) realMerges).Add(i);
                }
            }

            return mergedMap;
        }

        /// <summary>
        /// Records a column's default row height. If the column falls inside the array it goes into
        /// its slot, with later calls overwriting earlier ones. Otherwise it raises the height used
        /// for unformatted columns. In whole-row mode every column beyond the array can raise it.
        /// Otherwise columns left of startColumn are ignored, and those right of the array count
        /// only up to endColumn. The updated height is returned because the int parameter is passed
        /// by value.
        /// </summary>
        private static int InitDefaultRowHeightOfColumn(int[] defaultRowHeights, int otherRowsHeight, int columnIndex,
            int rowHeightOfColumn, int startColumn, int endColumn, AutoFitterOptions options)
        {
            int index = columnIndex - startColumn;
            if (options.IsWholeRow)
            {
                if (index >= 0 && index < defaultRowHeights.Length)
                {
                    defaultRowHeights[index] = rowHeightOfColumn; //所有行都是AutoFitWholeRow
                }
                else if (rowHeightOfColumn > otherRowsHeight)
                {
                    otherRowsHeight = rowHeightOfColumn; //没有自定义格式的行
                }
            }
            else
            {
                if (index < 0)
                    //columnIndex<startColumn
                {
                    //跳过
                }
                else if (index < defaultRowHeights.Length)
                {
                    defaultRowHeights[index] = rowHeightOfColumn; //最后的格式优先, 在前面被其他单元格方式所跳过的单元格
                }
                else if (columnIndex <= endColumn && rowHeightOfColumn > otherRowsHeight) //or columnIndex within range
                {
                    otherRowsHeight = rowHeightOfColumn; //最后全是缺省列宽的格式
                }
            }

            return otherRowsHeight;
        }

        /// <summary>
        /// Main row walk. It collects per-column default heights, then visits each stored row in
        /// range. For each row it takes the maximum of its style's default height, the column
        /// defaults for gaps and each measured cell, folds border flags, and writes RowRawHeight in
        /// twips. Merged areas are handed to AutoFitMerged at the end.
        /// </summary>
        private static void AutoFitHeight(Cells cells, int startRow, int endRow, int startColumn, int endColumn,
            AutoFitterOptions options)
        {
            // Twips per pixel. At 96 DPI this is 15, so a 20-pixel row becomes 300 twips (15 pt).
            float twip = 1440.0f / UnitHelper.DPI;
            // Cache from style index to pixel height. It is shared by row styles and cell styles,
            // and both -1 and 15 start with the sheet default. Row styles are cached only when
            // unwrapped; cells are cached on the non-measuring path.
            Hashtable xfs = new Hashtable();
            int defRowHeight = PdfHelper.GetDefaultRowHeight(cells.Sheets.DefaultFont);
            xfs.Add(-1, defRowHeight); //缺省格式的行高
            xfs.Add(15, defRowHeight);
            // Pixel width of three spaces in the default font. Each indent level removes this much
            // from the width available to text.
            int blanksWidth = PdfHelper.GetStringWidthByFrameworkVersion("   ", cells.Sheets.DefaultFont, 1);
            RowCollection rows = cells.Rows;
            Worksheet sheet = cells.sheet;
            CellArea auto_fliter_area = default(CellArea);
            bool has_autofilter = false;

            // Hidden rows inside the autofilter range are always left hidden and unfitted,
            // whatever IgnoreHidden says.
            if (sheet.HasAutofilter)
            {
                has_autofilter = true;
                auto_fliter_area = sheet.AutoFilter.RangeArea;
            }

            Hashtable mergedRealMerged = null;
            // Above 1024 merged areas, a per-row index replaces the linear merge scan for each
            // cell.
            if (cells.mergeAreaList.Count > 1024)
            {
                mergedRealMerged = MergedCells(cells, startRow, endRow, startColumn, endColumn);
            }

            int[] heightsInColumn = null;
            // One slot per stored-column position from startColumn up to the last stored column,
            // plus a trailing slot for every column beyond. For example, start 2, end 10 and last
            // stored column 5 give length 5 - 2 + 2 = 5: slots 0..3 for columns 2..5 and slot 4
            // for the rest. If the range starts past every stored column, only the trailing slot
            // exists.
            if (cells.Columns.Count > 0)
            {
                int lastIndex = cells.Columns.GetColumnByIndex(cells.Columns.Count - 1).Index;
                if (startColumn > lastIndex)
                {
                    heightsInColumn = new int[1];
                    //所有单元格的都将用缺省列来填补, 所以除最后一列外都是缺省行高.
                }
                else if (endColumn > lastIndex)
                {
                    heightsInColumn = new int[lastIndex - startColumn + 2];
                }
                else
                {
                    heightsInColumn = new int[endColumn - startColumn + 2];
                }

                // Every slot starts at the sheet default; styled columns and the default column
                // overwrite their slots below.
                Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(heightsInColumn, 0, heightsInColumn.Length,
                    defRowHeight);
            }
            else
            {
                heightsInColumn = new int[] {defRowHeight};
            }
            //set def column type height avoid include cells out column
            if (cells.Columns.DefColInfo != null)
            {
                // Columns past the last stored one inherit the default column, so a custom style
                // there sets the trailing slot's height from its font.
                Column defCol = cells.Columns.DefColInfo;
                if (defCol.HasCustomStyle)
                    heightsInColumn[heightsInColumn.Length - 1] =
                        PdfHelper.GetDefaultRowHeight(defCol.GetRefStyle().Font);
            }

            // Each stored column in range overwrites its own slot. Its index minus startColumn
            // always stays below the trailing slot because the array was sized from the last
            // stored index.
            foreach (Column column in cells.Columns)
            {
                if (column.Index < startColumn)
                    continue;
                if (column.Index > endColumn)
                    continue;
                int hinc = defRowHeight;
                if (column.HasCustomStyle)
                    hinc = PdfHelper.GetDefaultRowHeight(column.GetRefStyle().Font);
                heightsInColumn[column.Index - startColumn] = hinc;
            }

            // In whole-row mode, when the sheet default height is auto-matched, the default used
            // for every row becomes the tallest column default. When the whole table or rows 0 to
            // at least 65535 are fitted, that height is also written as the sheet default in
            // twips: points * 20, rounded.
            if (options.IsWholeRow && cells.IsDefaultRowHeightMatched)
            {
                int maxDefColHeight = -1;
                for (int i0 = 0; i0 < heightsInColumn.Length; i0++)
                {
                    if (heightsInColumn[i0] > maxDefColHeight)
                    {
                        maxDefColHeight = heightsInColumn[i0];
                    }
                }

                if (maxDefColHeight == -1)
                {
                    maxDefColHeight = defRowHeight;
                }

                defRowHeight = maxDefColHeight;
                if (options.IsWholeTable || (options.IsWholeRow && startRow == 0 && endRow >= 65535))
                {
                    double pt = UnitHelper.PxToPt(maxDefColHeight, (int) CellsHelper.DPI);
                    cells.DefRowHeightTwip = (int) (pt * 20 + 0.5f);
                }
            }

            // Reset on each call. AutoFitMerged marks every row that belongs to a processed merged
            // area, and the height-matched decision near the end of the row loop reads this map.
            options.MergedRowMap = new Hashtable();
            FormatOptions formatOptions = new FormatOptions();
            formatOptions.Globalization = cells.sheet.Workbook.Settings.GlobalizationSettings;
            // Only rows that exist in storage are visited, so rows without a record keep their
            // current height.
            RowEnumerator rowEnumer = rows.CellsAccessor.GetRowEnumerator(startRow, endRow, false);
            AbstractRow curRow = null;
            // Holds the previously fitted row only while rows are contiguous. A gap in row indices
            // clears it, so border adjustments never reach across missing rows.
            AbstractRow prevConsecutivePos = null;
            RowProperties tempRp = new RowProperties();
            RowProperties ans;
            int prevRow = -1;
            int cellPos;
            int pos = 0;
            int cellAcrossPos = 0;
            // Two reusable buffers. CenterAcross scanning reads the next cell into the spare one
            // while the current cell is still being measured, and the swap after measuring rotates
            // them.
            CellData data = new CellData();
            CellData currentCellData = data;
            CellData data1 = new CellData();
            CellData valueCellData = data1;

            Style bodyStyle = null;
            int index = -1;
            int prevCellXfIndex = -1;
            // A row holding as many cells as the format has columns (16384 or 256) counts as
            // written column by column. Border flag propagation is switched off for such rows when
            // they start a new run.
            int maxFormatCount = (cells.sheet.InnerWorkbook.Is2007Process)
                ? 16384
                : 256;
            // Bit meanings follow GetBorderFlag: 8 and 4 describe the row's top edge, and 2 and 1
            // its bottom edge. Shifting left by two moves the previous row's bottom bits into the
            // current row's top bits.
            int defBorderFlag = XfCollection.BuildBorderFlag(cells.Sheets.DefaultStyle);
            int outBorderFlag = defBorderFlag;
            outBorderFlag >>= 2;
            while (rowEnumer.MoveNext())
            {
                curRow = rowEnumer.CurrentRowData;
                ans = curRow.ToRowProperties(tempRp, 15);

                // A gap in row indices (for example 4 followed by 7) restarts border tracking from
                // the default style instead of shifting the previous row's flags.
                if (ans.RowIndex != prevRow + 1)
                {
                    prevRow = ans.RowIndex;
                    prevConsecutivePos = null;

                    if (defBorderFlag != 0)
                    {
                        if (curRow.Count == maxFormatCount)
                        {
                            //按列格式书写的行, 不能用加速器
                            outBorderFlag = 0;
                        }
                        else
                        {
                            outBorderFlag = defBorderFlag;
                            // Keeps only the default style's top bits. If the default has bit 1
                            // but not bit 4 and this is not row 0, both top bits are forced on.
                            outBorderFlag = outBorderFlag & 0xC;
                            if ((defBorderFlag & 4) == 0 && prevRow > 0 && (defBorderFlag & 1) != 0)
                            {
                                outBorderFlag |= 12; //分隔可能存在的上下相连的格式
                            }
                        }
                    }
                    else
                    {
                        //默认是向上不粗, 向下不粗
                        outBorderFlag = 0;
                    }
                }
                else
                {
                    // For a contiguous row, the previous row's bottom bits 2 and 1 become this
                    // row's top bits 8 and 4. Higher bits left by the shift are never tested.
                    prevRow++;
                    outBorderFlag <<= 2;
                }

                // Skipped rows still advanced prevRow, so the next row counts as contiguous.
                // However, prevConsecutivePos keeps pointing at the last fitted row.
                if (ans.IsRowHidden && (options.IgnoreHidden || (has_autofilter &&
                                                                 curRow.RowIndex >= auto_fliter_area.StartRow &&
                                                                 curRow.RowIndex <= auto_fliter_area.EndRow)))
                {
                    continue;
                }

                // With OnlyAuto, rows whose height was set explicitly keep it.
                if (options.OnlyAuto && !ans.IsRowHeightMatched)
                {
                    continue;
                }

                // A hidden row that is not skipped is made visible before fitting and stays
                // visible.
                if (ans.IsRowHidden && !options.IgnoreHidden)
                {
                    //不会做隐藏, 设置以后就保持这样了
                    ans.IsRowHidden = false;
                    curRow.SetRowOption(0, ans.OptionCommon);
                }

                // prevRow now equals the current row index, so this drops the index entry for the
                // row just above. Only entries for rows still ahead are needed.
                if (mergedRealMerged != null)
                {
                    mergedRealMerged.Remove(prevRow - 1);
                }

                // The row's height starts at the default and only grows as cells and column
                // defaults are compared against it.
                int otherRowsHeight = defRowHeight;
                // cellPos is the row's own style index, or -1 when the row has no explicit style.
                // In that case gaps between cells take the column default heights.
                cellPos = ans.IsRowExplicit ? ans.XfIndex : -1;
                bool hasRowStyle = true;
                // hasRowStyle is true when the row has no explicit style. A styled row uses its
                // style's font height for empty columns and ignores heightsInColumn.
                if (cellPos > -1)
                {
                    hasRowStyle = false;
                    bodyStyle = cells.Sheets.GetRefStyle(cellPos);

                    if (xfs[cellPos] != null)
                    {
                        otherRowsHeight = (int) xfs[cellPos];
                    }
                    else
                    {
                        otherRowsHeight = PdfHelper.GetDefaultRowHeight(bodyStyle.Font);
                        // Only unwrapped row styles are cached, so a wrapped row style is measured
                        // again on each row that uses it.
                        if (!bodyStyle.IsTextWrapped)
                            xfs[cellPos] = otherRowsHeight;
                    }

                    // The row style's borders are folded into the flags before any cell's borders.
                    outBorderFlag = GetBorderFlag(bodyStyle, outBorderFlag);
                }

                int height = 0;
                // Enumerates only stored cells between startColumn and endColumn; it is null when
                // the row holds none.
                IPositionEnumerator consecutivePos =
                    curRow.GetPositionEnumeratorBetweenId(startColumn, endColumn, false); //少一次遍历
                // Last column already accounted for. It starts one left of the range so that the
                // first gap is measured from startColumn.
                int lastCellId = startColumn - 1;
                if (consecutivePos != null)
                {
                    //has data
                    bool firstCell = true;
                    Style refStyle = null;

                    while (true)
                    {
                        // When firstCell is false, a CenterAcross scan has already loaded the next
                        // cell into currentCellData, so no MoveNext is made.
                        if (firstCell)
                        {
                            pos = consecutivePos.MoveNext();
                            if (pos < 0)
                                break;
                            currentCellData = curRow.ToCellData(pos, data, 7);
                        }

                        // Empty columns between the last handled cell and this one take their
                        // column default heights. For example, with start 0, last 2 and current 6,
                        // slots 3..5 are compared.
                        if (hasRowStyle && (currentCellData.Column > (lastCellId + 1)))
                        {
                            //统计左边空列的高度
                            int otherHeight = GetHeightInColumn(heightsInColumn, ((lastCellId + 1) - startColumn),
                                ((currentCellData.Column - 1) - startColumn));
                            if (otherRowsHeight < otherHeight)
                                otherRowsHeight = otherHeight;
                        }

                        lastCellId = currentCellData.Column; //即将处理这个单元格, 有前继单元格进入lastCellId
                        object foundMergedCell = null;

                        // Uses the linear scan unless the per-row index was built.
                        if (mergedRealMerged == null)
                            foundMergedCell = CheckMerge(cells, curRow.RowIndex, lastCellId);
                        else
                            foundMergedCell = CheckMerge(cells, mergedRealMerged, curRow.RowIndex, lastCellId);

                        if (foundMergedCell != null)
                        {
                            //found a merged cell at row,column
                            CellArea area = (CellArea) foundMergedCell;
                            // A merged area is measured here only if it lies on this row and
                            // starts at this cell. Any other area is skipped, and the next
                            // iteration reads a fresh cell.
                            if (area.StartRow == area.EndRow &&
                                curRow.RowIndex == area.StartRow &&
                                lastCellId == area.StartColumn)
                            {
                                //okay, a single cell, goon ..., autofit this now
                            }
                            else
                            {
                                //okay, autofit later as part of a big merged cell
                                firstCell = true;
                                continue;
                            }
                        }

                        if (firstCell)
                        {
                            // The cell's effective style index combines the cell with the row
                            // style. It is kept in prevCellXfIndex for the cache lookup on the
                            // non-measuring path.
                            prevCellXfIndex = Cell.GetXFIndex(cells, cellPos, currentCellData);
                            refStyle = cells.Sheets.GetRefStyle(prevCellXfIndex); //use refstyle
                            outBorderFlag = GetBorderFlag(refStyle, outBorderFlag);
                        }
                        else
                        {
                            // This cell was loaded by the CenterAcross scan, and the swap below
                            // already set refStyle to its style.
                            firstCell = true;
                        }

                        // Only non-blank string values in a wrapped or rotated style are measured
                        // at their real width. Every other cell gets a single-line height per
                        // style.
                        if ((refStyle.IsViewWrapped || refStyle.RotationAngle != 0) &&
                            currentCellData.GetExportValueType() == CellValueType.IsString &&
                            !currentCellData.IsBlankContent)
                        {
                            //string value and merged and can wrap text --------------------------------------------
                            int cWidth = cells.Columns.GetColumnRawWidthPixel(lastCellId);

                            if (foundMergedCell != null)
                            {
                                //accumulate the width
                                cWidth += cells.ColumnWidthAccessor.GetColumnWidthPixel(lastCellId + 1,
                                    ((CellArea) foundMergedCell).EndColumn);
                            }

                            // CenterAcross widens the text box over following cells that are empty
                            // and CenterAcross-styled. The scan stops at the first cell that
                            // breaks the run. If it stops at a non-empty cell, that cell is loaded
                            // as the next one to process and firstCell is set false.
                            if (refStyle.HorizontalAlignment == TextAlignmentType.CenterAcross)
                            {
                                //this code segment will reset the styles of currentCellData and valueCellData
    #region Calculate AcrossWidth
                                //find first centerMerged cell, now, move to next cell and try to merge with 
                                //all centeracross state cells

                                lastCellId++;
                                // Reads stored cells after this one in order. Unstored columns
                                // between them are judged by their inherited row or column style.
                                while (true)
                                {
                                    cellAcrossPos = consecutivePos.MoveNext();
                                    if (cellAcrossPos < 0)
                                        break;
                                    //from check first cell, now, check next cell
                                    valueCellData = curRow.ToCellData(cellAcrossPos, data1, 7);

                                    // Columns with no stored cell before the next value continue
                                    // the span only while their inherited style is CenterAcross.
                                    if (valueCellData.Column > lastCellId)
                                    {
                                        //missing some cells
                                        int pos1 = lastCellId;
                                        for (; lastCellId < valueCellData.Column; lastCellId++)
                                        {
                                            Style nextStyle =
                                                cells.Sheets.GetRefStyle(Cell.GetInheritedXFIndex(cells, cellPos,
                                                    lastCellId));
                                            outBorderFlag = GetBorderFlag(nextStyle, outBorderFlag);
                                            if (nextStyle.HorizontalAlignment != TextAlignmentType.CenterAcross)
                                            //check style alignment
                                            {
                                                break;
                                            }
                                        }

                                        // The span ended at an unstored column with a different
                                        // style. The covered columns before it are added, and the
                                        // stored cell reached is queued as the next cell.
                                        if (lastCellId < valueCellData.Column)
                                        {
                                            // H #1024  Found another maybe empty cell with customized center across style, woo.!
                                            if (lastCellId > pos1) //此时lastCellId是新遇到的cell的column, 且这个cell有格式
                                            {
                                                cWidth += cells.ColumnWidthAccessor.GetColumnWidthPixel(pos1,
                                                    lastCellId - 1);
                                            }

                                            index = Cell.GetXFIndex(cells, cellPos, valueCellData);
                                            bodyStyle = cells.Sheets.GetRefStyle(index);
                                            outBorderFlag = GetBorderFlag(bodyStyle, outBorderFlag);

                                            firstCell = false;
                                            //don't merge, exit loop
                                            break;
                                        }
                                        else
                                        {
                                            // H #1024  We have gone special cases... So cells were all empty with customized center across style, woo.!
                                            // Also check for formated empty cell now... wow!
                                            cWidth += cells.ColumnWidthAccessor.GetColumnWidthPixel(pos1,
                                                lastCellId - 1);
                                        }
                                    }

                                    index = Cell.GetXFIndex(cells, cellPos, valueCellData);
                                    bodyStyle = cells.Sheets.GetRefStyle(index);
                                    outBorderFlag = GetBorderFlag(bodyStyle, outBorderFlag);

                                    // An empty CenterAcross cell extends the span by its column.
                                    // Any other cell ends it and becomes the next cell to process.
                                    if (valueCellData.RawType == CellValueType.IsNull &&
                                        bodyStyle.HorizontalAlignment == TextAlignmentType.CenterAcross)
                                    {
                                        cWidth +=
                                            cells.ColumnWidthAccessor.GetColumnWidthPixel((int) valueCellData.Column);
                                        lastCellId = ((int) valueCellData.Column) + 1;
                                    }
                                    else
                                    {
                                        //don't merge, exit loop
                                        firstCell = false;
                                        break;
                                    }
                                }
                                //while try loop end

                                if (firstCell)
                                {
                                    //supperted first cell exit compute for last cells
                                    if (lastCellId <= endColumn)
                                    {
                                        // Stored cells ran out with the span still open, so
                                        // inherited styles decide how far it reaches within the
                                        // fit range.
                                        int pos1 = lastCellId;
                                        for (; lastCellId <= endColumn; lastCellId++)
                                        {
                                            Style nextStyle =
                                                cells.Sheets.GetRefStyle(Cell.GetInheritedXFIndex(cells, cellPos,
                                                    lastCellId));
                                            outBorderFlag = GetBorderFlag(nextStyle, outBorderFlag);
                                            if (nextStyle.HorizontalAlignment != TextAlignmentType.CenterAcross)
                                            {
                                                break;
                                            }
                                        }

                                        cWidth += cells.ColumnWidthAccessor.GetColumnWidthPixel(pos1, lastCellId - 1);
                                    }

                                    // The span reached past endColumn. Since the visible text box
                                    // is not limited by the fit range, stored cells beyond it are
                                    // scanned the same way.
                                    if (lastCellId > endColumn)
                                    {
                                        //need continue search for CenterAcross content
                                        //has column effect 
                                        IPositionEnumerator restPos = curRow.GetPositionEnumeratorBetweenId(
                                            endColumn + 1, -1, false);
                                        cellAcrossPos = -1;
                                        if (restPos != null)
                                        {
                                            while (true)
                                            {
                                                cellAcrossPos = restPos.MoveNext();
                                                if (cellAcrossPos < 0)
                                                    break;
                                                valueCellData = curRow.ToCellData(cellAcrossPos, data1, 7);
                                                if (valueCellData.Column > lastCellId)
                                                {
                                                    int pos1 = lastCellId;
                                                    for (; lastCellId < valueCellData.Column; lastCellId++)
                                                    {
                                                        Style nextStyle =
                                                            cells.Sheets.GetRefStyle(Cell.GetInheritedXFIndex(cells,
                                                                cellPos, lastCellId));
                                                        outBorderFlag = GetBorderFlag(nextStyle, outBorderFlag);
                                                        if (nextStyle.HorizontalAlignment !=
                                                            TextAlignmentType.CenterAcross)
                                                        {
                                                            break;
                                                        }
                                                    }

                                                    if (lastCellId < valueCellData.Column)
                                                    {
                                                        if (lastCellId > pos1)
                                                        {
                                                            cWidth += cells.ColumnWidthAccessor.GetColumnWidthPixel(
                                                                pos1, lastCellId - 1);
                                                        }

                                                        break;
                                                    }
                                                    else
                                                    {
                                                        cWidth += cells.ColumnWidthAccessor.GetColumnWidthPixel(
                                                            pos1, lastCellId - 1);
                                                    }
                                                }

                                                index = Cell.GetXFIndex(cells, cellPos, valueCellData);
                                                bodyStyle = cells.Sheets.GetRefStyle(index);
                                                outBorderFlag = GetBorderFlag(bodyStyle, outBorderFlag);
                                                if (valueCellData.RawType == CellValueType.IsNull &&
                                                    bodyStyle.HorizontalAlignment ==
                                                    TextAlignmentType.CenterAcross)
                                                {
                                                    cWidth += cells.ColumnWidthAccessor.GetColumnWidthPixel(
                                                        (int) valueCellData.Column);
                                                    lastCellId = ((int) valueCellData.Column) + 1;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                        }

                                        // No stopping cell was found among stored cells. The span
                                        // can then continue over the remaining columns, decided by
                                        // the row style if present or by stored column styles
                                        // otherwise.
                                        if (cellAcrossPos < 0)
                                        {
                                            //okay, fill up the rest cells
                                            bool fillRest = false;
                                            if (cellPos > -1)
                                            {
                                                if ((cells.Sheets.GetRefStyle(cellPos).HorizontalAlignment ==
                                                     TextAlignmentType.CenterAcross))
                                                {
                                                    fillRest = true;
                                                }
                                            }
                                            else
                                            {
                                                int defStyleCount = cells.Columns.Count;
                                                fillRest = (cells.Sheets.DefaultStyle.HorizontalAlignment ==
                                                            TextAlignmentType.CenterAcross);
                                                if (defStyleCount > 0)
                                                {
                                                    // A negative position is decoded as -pos - 1, giving
                                                    // the insertion point: -3 becomes 2. The scan then
                                                    // starts at the first stored column at or after
                                                    // lastCellId.
                                                    cellAcrossPos = cells.Columns.GetPosition(lastCellId);
                                                    if (cellAcrossPos < 0)
                                                        cellAcrossPos = -cellAcrossPos - 1;
                                                    for (; cellAcrossPos < defStyleCount; cellAcrossPos++)
                                                    {
                                                        Column scanCol = cells.Columns.GetColumnByIndex(cellAcrossPos);
                                                        if (scanCol.Index > lastCellId)
                                                        {
                                                            if (!fillRest)
                                                                break;
                                                            else
                                                            {
                                                                cWidth +=
                                                                    cells.ColumnWidthAccessor.GetColumnWidthPixel(
                                                                        lastCellId, scanCol.Index - 1);
                                                            }
                                                        }

                                                        Style nextStyle =
                                                            cells.Sheets.GetRefStyle(scanCol.XFIndex);
                                                        outBorderFlag = GetBorderFlag(nextStyle, outBorderFlag);
                                                        if (nextStyle.HorizontalAlignment !=
                                                            TextAlignmentType.CenterAcross)
                                                        {
                                                            fillRest = false;
                                                            break;
                                                        }

                                                        cWidth += scanCol.GetWidthPixel(true);
                                                        lastCellId = scanCol.Index + 1;
                                                    }
                                                }
                                            }

                                            // If the span is still open after the last styled
                                            // column, it takes in every column up to the sheet's
                                            // last column.
                                            if (fillRest)
                                            {
                                                //fill rest width to limit (16384).
                                                int fillRestWidth = cells.ColumnWidthAccessor.GetColumnWidthPixel(
                                                    lastCellId, 16383);
                                                // A negative summed width is replaced by
                                                // int.MaxValue, so the text is laid out without a
                                                // width limit.
                                                if (fillRestWidth < 0)
                                                {
                                                    cWidth = int.MaxValue;
                                                }
                                                else
                                                    cWidth += fillRestWidth;
                                            }
                                        }
                                    }
                                } //if firstCell

    #endregion

                                //end process for centeracross 
                            }

                            // Each indent level removes three spaces of width, but only while the
                            // width stays larger than the indent. For example, 100 px with two
                            // levels of 12 px gives 76 px.
                            int indentSp = 0;
                            if (refStyle.IndentLevel != 0)
                            {
                                indentSp = blanksWidth * refStyle.IndentLevel;
                                if (cWidth > indentSp)
                                {
                                    cWidth -= indentSp;
                                }
                            }

                            // Wraps the current buffer without creating a stored cell. The last
                            // argument tells whether the buffer is the primary data one.
                            Cell sc = new Cell(rowEnumer.CurrentRow, pos, currentCellData,
                                (currentCellData == data)
                                ); //stack only, because it is a readonly in box cell insteading of a standard cell

                            // Numbers are formatted with the cell's style and column. The flag
                            // passes whether the style index is -1 or 15, the same test
                            // AutoFitMerged uses.
                            formatOptions.DigitsCalculator = new CellsDigitCalculatorDynamicCell(cells, sc.Row,
                                currentCellData.Column, refStyle,
                                (prevCellXfIndex < 0) || (prevCellXfIndex == 15));

                            ArrayList runs = sc.GetDisplayFormatRuns(formatOptions, refStyle);
                            //only first row content should be added
                            if (foundMergedCell != null)
                            {
                                // For a one-row merged cell with merged fitting off, only the text
                                // before the first line break is measured. For example, runs
                                // "ab\ncd" and "ef" become the single run "ab".
                                CellArea arr = (CellArea) foundMergedCell;

                                if ((arr.StartRow == arr.EndRow && curRow.RowIndex == arr.StartRow &&
                                     lastCellId == arr.StartColumn)
                                    && options.AutoFitMergedCellsType == AutoFitMergedCellsType.None)
                                {
                                    //a single cell
                                    for (int k = 0; k < runs.Count; k++)
                                    {
                                        DataFormatRun dfr = (DataFormatRun) runs[k];
                                        int tmpi = dfr.Text.IndexOf('\n', 0);
                                        if (tmpi != -1)
                                        {
                                            dfr.Text = dfr.Text.Substring(0, tmpi);
                                            for (int j = runs.Count - 1; j > k; j--)
                                                runs.RemoveAt(j);
                                            break;
                                        }
                                    }
                                }
                            }

                            // The measured height includes rotation and the width gathered above
                            // for merges, CenterAcross and indent.
                            height = GetRichTextHeight(sc, refStyle, runs, cWidth, UnitHelper.DPI, options);

                            // Rotates the buffers: the queued cell becomes current in what is now
                            // data, and data1 points to the free buffer. The next scan therefore
                            // cannot overwrite the cell about to be processed. pos and refStyle
                            // follow the queued cell.
                            if (!firstCell)
                            {
                                //swap ------------------------
                                currentCellData = valueCellData;
                                valueCellData = data;
                                data = data1;
                                data1 = valueCellData;

                                pos = cellAcrossPos;
                                refStyle = bodyStyle;
                            }
                        }
                        else
                        {
                            //blank content cell or other types cell
                            if (xfs[prevCellXfIndex] != null)
                            {
                                // Non-measured cells share one height per style index, computed
                                // once at unlimited width from plain format runs.
                                height = (int) xfs[prevCellXfIndex];
                            }
                            else
                            {
                                Cell sc = new Cell(rowEnumer.CurrentRow, pos, currentCellData,
                                    (currentCellData == data)
                                    ); //stack only, because it is a readonly in box cell insteading of a standard cell
                                height = GetRichTextHeight(sc, refStyle, sc.GetFormatRuns(), int.MaxValue,
                                    UnitHelper.DPI, options);
                                xfs[prevCellXfIndex] = height;
                            }
                        }

                        // The row keeps the tallest cell seen so far.
                        if (height > otherRowsHeight)
                            otherRowsHeight = height;
                    }

                    //while loop end..
                } //has data

                // Columns after the last handled cell up to endColumn use their column default
                // heights. A row with no cells checks the whole range.
                if (hasRowStyle)
                {
                    //这里需要将缺省列格式中的列和实际行的单元格之间的列补充为缺省行高
                    //没有自定义格式的行将使用列的宽度

                    if (!(endColumn < (lastCellId + 1)))
                    {
                        int otherHeight = GetHeightInColumn(heightsInColumn, ((lastCellId + 1) - startColumn),
                            (endColumn - startColumn));
                        if (otherRowsHeight < otherHeight)
                            otherRowsHeight = otherHeight;
                    }
                }

                // This row carries a top-edge flag (bit 8, either from its own styles or shifted
                // from the row above), or meets the hidden-row condition. The row above then gets
                // its bottom-border option and one extra pixel, unless it already has that option.
                // For example, 300 twips is 20 px, plus 1 gives 21 px, which is 315 twips; the
                // result is capped at MaxRowHeight * 20.
                if (prevConsecutivePos != null)
                {
                    if ((((outBorderFlag & 8) != 0) ||
                         ((((prevConsecutivePos.GetRowOption(1) & 0x20) == 0) &&
                           (ans.IsRowHidden && ((prevConsecutivePos.RowIndex + 1) == curRow.RowIndex)))
                          && ((outBorderFlag & 2) != 0))))
                    {
                        byte borderFormat = (byte) (prevConsecutivePos.GetRowOption(1));
                        if (!RowProperties.GetThickOrMediumBottomBorder(borderFormat))
                        {
                            prevConsecutivePos.SetRowOption(1,
                                RowProperties.SetThickOrMediumBottomBorder(borderFormat, true));
                            int hei = (int) (((int) ((prevConsecutivePos.RowRawHeight) / twip + 0.5) + 1) * twip + 0.5);
                            if (hei > (options.MaxRowHeight * 20))
                            {
                                hei = (int) (options.MaxRowHeight * 20);
                            }

                            prevConsecutivePos.RowRawHeight = hei;
                            curRow.Sync();
                        }
                    }
                }

                // Existing border flags on this row are cleared before being set from this pass.
                // Each thick edge adds one pixel to the height.
                byte rowOption = RowProperties.ClearBorderFlags(curRow.GetRowOption(1));
                if ((outBorderFlag & 4) != 0)
                {
                    rowOption = RowProperties.SetThickTopBorder(rowOption, true);
                    otherRowsHeight++;
                }

                if ((outBorderFlag & 2) != 0)
                {
                    rowOption = RowProperties.SetThickOrMediumBottomBorder(rowOption, true);
                    otherRowsHeight++;
                }

                curRow.SetRowOption(1, rowOption);
                // Pixels back to twips with rounding, for example 21 px at 15 twips per pixel
                // gives 315. The result is capped at MaxRowHeight points times 20.
                int rawHeight = (int) (otherRowsHeight * twip + 0.5);
                if (rawHeight > (options.MaxRowHeight * 20))
                {
                    rawHeight = (int) (options.MaxRowHeight * 20);
                }

                curRow.RowRawHeight = rawHeight;
                // In whole-row mode the row's height-matched flag comes from the options.
                // Otherwise a row that ended at exactly the default height is marked as not
                // matched, and any other row keeps its flag.
                if (options.IsWholeRow && (options.AutoFitMergedCellsType == AutoFitMergedCellsType.None ||
                                           options.MergedRowMap[curRow.RowIndex] == null))
                {
                    Row.SetRowHeightMatched(curRow, options._IsHeightMatched);
                }
                else if (otherRowsHeight == defRowHeight)
                {
                    Row.SetRowHeightMatched(curRow, false);
                }

                // Becomes the row above for the next iteration if that row is contiguous.
                prevConsecutivePos = curRow;
            }

            // Rows below the range are not visited. So when the default style gives a top edge to
            // the next row (default bit 8) and the last fitted row has no bottom flag, that row
            // gets its bottom border and one extra pixel here. This is skipped on the sheet's
            // final row.
            if ((outBorderFlag & 2) == 0 && (defBorderFlag & 8) != 0 && prevRow > -1 && prevConsecutivePos != null &&
                prevRow < ((cells.sheet.InnerWorkbook.Is2007Process) ? 1048575 : 65535))
            {
                prevConsecutivePos.SetRowOption(1,
                    RowProperties.SetThickOrMediumBottomBorder(prevConsecutivePos.GetRowOption(1), true));
                int rawPos = (int) (((int) ((prevConsecutivePos.RowRawHeight) / twip + 0.5) + 1) * twip + 0.5);
                if (rawPos > (options.MaxRowHeight * 20))
                {
                    rawPos = (int) (options.MaxRowHeight * 20);
                }

                prevConsecutivePos.RowRawHeight = rawPos;
            }

            // Merged areas run last, so their comparison uses the heights just written for their
            // rows.
            AutoFitMerged(cells, startRow, endRow, startColumn, endColumn, options);
        }

        /// <summary>
        /// Does nothing when merged fitting is off. For each merged area whose top-left cell lies
        /// in the range, it measures that cell across the summed column width. If the area's rows
        /// are already taller, it only clears their height-matched flags; otherwise it adds the
        /// missing pixels to the first, last or every row.
        /// </summary>
        private static void AutoFitMerged(Cells cells, int startRow, int endRow, int startColumn, int endColumn,
            AutoFitterOptions options)
        {
            if (options.m_mergedType == AutoFitMergedCellsType.None)
                return;
            FormatOptions formatOptions = new FormatOptions();
            for (int i = 0; i < cells.mergeAreaList.Count; i++)
            {
                //所有的合并单元格, 调整合并区域的高度
                CellArea area = cells.mergeAreaList[i];
                if (area.StartRow < startRow || area.StartRow > endRow //不在需要自动调整行高的Row内
                    || area.StartColumn < startColumn || area.StartColumn > endColumn)
                {
                    continue;
                }

                // Areas whose top-left cell does not exist are skipped.
                Cell cell = cells.GetCell(area.StartRow, area.StartColumn, true); //不检查MergedCells
                if (cell == null)
                    continue;

                // Every row of the area is recorded in the map, including rows outside
                // startRow..endRow.
                for (int i2 = area.StartRow; i2 <= area.EndRow; i2++)
                {
                    options.MergedRowMap[i2] = Constants.True;
                }

                //单元格的宽度
                int cWidth = cells.ColumnWidthAccessor.GetColumnWidthPixel(area.StartColumn, area.EndColumn);
                int xf = cell.XFIndexRead;
                Style refStyle = cell.GetRefStyle();
                formatOptions.DigitsCalculator =
                    new CellsDigitCalculatorDynamicCell(cells, cell.Row, cell.Column, refStyle, (xf < 0) || (xf == 15));
                ArrayList runs = cell.GetDisplayFormatRuns(formatOptions, refStyle);
                int usedHeight = GetRichTextHeight(cell, refStyle, runs, cWidth, UnitHelper.DPI, options);

                int heightPerRow = usedHeight / (area.EndRow - area.StartRow + 1);

                //计算合并行现有的高度
                int heightOfRows = 0;
                // Slots stay null for rows that do not exist. Those rows count at the standard
                // pixel height and are created later by SetRowHeight if they grow.
                Row[] rowArray = new Row[area.EndRow - area.StartRow + 1];
                for (int i3 = area.StartRow; i3 <= area.EndRow; i3++)
                {
                    Row row = cells.CheckRow(i3);
                    if (row != null)
                    {
                        heightOfRows += UnitHelper.PtToPx(row.Height, CellsHelper.DPI);
                        rowArray[i3 - area.StartRow] = row;
                    }
                    else
                    {
                        heightOfRows += cells.StandardHeightPixels;
                    }
                }

                // Only a strictly taller total skips growth. Equal totals fall through and add a
                // zero height.
                if (heightOfRows > usedHeight)
                {
                    //已经足够, 不调整
                    switch (options.m_mergedType)
                    {
                        case AutoFitMergedCellsType.Last_First:
                        case AutoFitMergedCellsType.FirstLine:
                            // FirstLine adjusts the area's first row; Last_First adjusts its last
                            // row.
                            int idx = options.m_mergedType == AutoFitMergedCellsType.FirstLine ? 0 : rowArray.Length - 1;
                            Row r2 = rowArray[idx];
                            if (r2 == null)
                            {
                                cells.Rows[area.StartRow + idx].IsHeightMatched = false;
                            }
                            else
                            {
                                r2.IsHeightMatched = false;
                            }
                            break;
                        case AutoFitMergedCellsType.EachLine:
                            for (int ri = 0; ri < rowArray.Length; ri++)
                            {
                                Row r = rowArray[ri];
                                if (r == null)
                                {
                                    cells.Rows[area.StartRow + ri].IsHeightMatched = false;
                                }
                                else
                                {
                                    r.IsHeightMatched = false;
                                }
                            }
                            break;
                    }

                    continue;
                }

                // Pixel deficit. For example, text needing 60 px over two 20 px rows leaves 20 px.
                // FirstLine or Last_First adds all 20 px, converted to points, to one row, while
                // EachLine adds 10 px to each.
                double height1 = (usedHeight - heightOfRows);
                switch (options.m_mergedType)
                {
                    case AutoFitMergedCellsType.Last_First:
                    case AutoFitMergedCellsType.FirstLine:
                        int idx = options.m_mergedType == AutoFitMergedCellsType.FirstLine ? 0 : rowArray.Length - 1;
                        Row r2 = rowArray[idx];
                        if (r2 == null)
                        {
                            // A missing row is created at the standard height plus the deficit.
                            cells.SetRowHeight(area.StartRow + idx,
                                cells.StandardHeight + UnitHelper.PxToPt(height1, CellsHelper.DPI));
                        }
                        else
                        {
                            r2.Height = r2.Height + UnitHelper.PxToPt(height1, CellsHelper.DPI);
                        }

                        break;
                    case AutoFitMergedCellsType.EachLine:
                        // The share per row is rounded to the nearest pixel, so 25 px over three
                        // rows gives 8 each, 24 in total.
                        int height = (int) ((height1 / (area.EndRow - area.StartRow + 1)) + .5);
                        for (int ri = 0; ri < rowArray.Length; ri++)
                        {
                            Row r = rowArray[ri];
                            if (r == null)
                            {
                                cells.SetRowHeight(area.StartRow + ri,
                                    cells.StandardHeight + UnitHelper.PxToPt(height, CellsHelper.DPI));
                            }
                            else
                            {
                                r.Height = r.Height + UnitHelper.PxToPt(height, CellsHelper.DPI);
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// 如果end没有超过数组, 返回最大值;
        /// 否则, [startColumn, EndColumn]之间的最大值, 如果没有, 返回最后一列值.
        /// </summary>
        /// <param name="heightsInColumn"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private static int GetHeightInColumn(int[] heightsInColumn, int start, int end)
        {
            // -1 marks that no slot in start..end existed. For example, with four slots and start
            // 5, the loop never runs and the trailing slot's value is returned.
            int height = -1;
            for (int i = start; i < heightsInColumn.Length && i <= end; i++)
            {
                if (heightsInColumn[i] > height)
                {
                    height = heightsInColumn[i];
                }
            }

            if (height == -1)
            {
                return heightsInColumn[heightsInColumn.Length - 1];
            }

            return height;
        }

        /// <summary>
        /// 如果列集合中包含了所有列， 并且都有格式
        /// </summary>
        /// <param name="columns"></param>
        /// <returns></returns>
        private static bool IsAllColumnsFormatted(ColumnCollection columns, int maxColumn)
        {
            // Column indices must run 0, 1, 2 … without gaps, and each must have a custom style.
            // If they stop before maxColumn, the default column must be styled as well. An empty
            // collection leaves i0 at -1, so it depends on the default column unless maxColumn is
            // -1.
            int i0 = -1;
            foreach (Column col in columns)
            {
                if (col.Index != i0 + 1)
                    return false;
                if (!col.HasCustomStyle)
                    return false;
                i0++;
            }

            if (i0 != maxColumn)
            {
                Column defCol = columns.m_DefColInfo;
                if (defCol == null || !defCol.HasCustomStyle)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Folds a style's top and bottom borders into the flags and returns them unchanged when
        /// all four bits are already set. A thick top sets 12 and a thick-or-medium top sets 8.
        /// When bit 8 is already present, a thick top adds only 4. The bottom edge does the same
        /// with 3, 2 and 1. For example, flags 0 with a thick top and a medium bottom give 14.
        /// </summary>
        private static int GetBorderFlag(Style style, int borderFlag)
        {
            if ((borderFlag & (1 | 2 | 4 | 8)) != (1 | 2 | 4 | 8) && style.GetInternalBorders() != null)
            {
                BorderCollection borders = style.Borders;
                if ((borderFlag & 8) == 0) //检查样式中是否有需要断开连接的上边框
                {
                    CellBorderType border = borders[BorderType.TopBorder].LineStyle;
                    if (RowProperties.IsThickTopBorder(border))
                    {
                        borderFlag |= 12;
                    }
                    else if (RowProperties.IsThickOrMediumBottomBorder(border))
                    {
                        borderFlag |= 8;
                    }
                }
                else if ((borderFlag & 4) == 0 && RowProperties.IsThickTopBorder(borders[BorderType.TopBorder].LineStyle))
                {
                    borderFlag |= 4;
                }

                if ((borderFlag & 2) == 0)
                {
                    CellBorderType border = borders[BorderType.BottomBorder].LineStyle;
                    if (RowProperties.IsThickTopBorder(border))
                    {
                        borderFlag |= 3;
                    }
                    else if (RowProperties.IsThickOrMediumBottomBorder(border))
                    {
                        borderFlag |= 2;
                    }
                }
                else if ((borderFlag & 1) == 0 &&
                         RowProperties.IsThickTopBorder(borders[BorderType.BottomBorder].LineStyle))
                {
                    borderFlag |= 1;
                }
            }

            return borderFlag;
        }
    }
}
