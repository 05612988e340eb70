/*
 * Computes row heights and finds the row at a given vertical distance by reading the worksheet's
 * row storage on every call, with no cached model. Pixel results go through a pixel builder whose
 * pixels-per-twip ratio is refreshed from UnitHelper.DPI before each pixel calculation. Point,
 * inch and twips results go through a point builder, which the PrintView property swaps between
 * the twip-based and sixteenth-twip builders. Rows missing from storage count at the sheet's
 * standard height, or 0 when default rows are hidden. The two lookup methods share one walk over
 * stored rows that treats the stretches between them as runs of default-height rows.
 */
using Aspose.Cells.Dom.Charts;
using Aspose.Cells.Utility;
using System.Net.Mime;
using Aspose.Cells.Rendering.Graphic;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.CellsSs
{
    /// <summary>
    /// 直接读取结构中的数据
    /// </summary>
    internal class RowHeightAccessorDirect : IRowHeightAccessor
    {
        [CXXRawPointerMember]
        private readonly Cells _cells;
        [CXXRawPointerMember]
        private readonly RowCollection _rows;
        [CXXRawPointerMember]
        private readonly WorksheetCollection _wss;
        private readonly RowHeightModelBuilderPixelBased _pixelBuilder;
        private IRowHeightModelBuilder _pointBuilder;

        /// <summary>
        /// Both builders start with a ratio of 1. The pixel builder's ratio is replaced before
        /// every pixel use. This class never passes pixel input through the point builder, so its
        /// ratio does not affect any result here.
        /// </summary>
        internal RowHeightAccessorDirect(Cells cells, RowCollection rows)
        {
            _wss = cells.sheet.Sheets;
            _cells = cells;
            _rows = rows;
            _pixelBuilder = new RowHeightModelBuilderPixelBased(1d);
            _pointBuilder = new RowHeightModelBuilderPointBased(1d);
            
        }

        /// <summary>
        /// Reads true while the point builder is the print-view builder. Setting it swaps between
        /// the point-based and print-view builders, and setting the value already in effect keeps
        /// the current instance. The pixel builder is not touched, so only point, inch and twips
        /// results change.
        /// </summary>
        public bool PrintView
        {
            get { return _pointBuilder is RowHeightModelBuilderPrintView; }
            set
            {
                if (value)
                {
                    if (_pointBuilder is RowHeightModelBuilderPointBased)
                    {
                        _pointBuilder = new RowHeightModelBuilderPrintView(1d);
                    }
                }
                else
                {
                    if (_pointBuilder is RowHeightModelBuilderPrintView)
                    {
                        _pointBuilder = new RowHeightModelBuilderPointBased(1d);
                    }
                }
            }
        }

        /// <summary>
        /// 每次计算前都重置pixelPerTwips参数
        /// 防止外部变化DPI但没有触发OnChange事件导致错误
        /// </summary>
        private void ResetPixelBuilderParam()
        {
            // Pixels per twip is DPI divided by 1440 twips per inch (20 twips per point, 72 points
            // per inch), about 0.0667 at 96 DPI.
            _pixelBuilder.PixelPerTwips = UnitHelper.DPI / (20 * 72.0);
        }

        /// <summary>
        /// A stored row's raw height is converted through the pixel builder. A missing row returns
        /// 0 when default rows are hidden; otherwise it returns the sheet's standard pixel height
        /// directly, without the builder.
        /// </summary>
        public int GetRowHeightPixel(int rowIndex)
        {
            int position = _rows.GetPosition(rowIndex);
            if (position > -1)
            {
                ResetPixelBuilderParam();
                return _pixelBuilder.ToModelUnit(Row.GetRowRawHeight(_rows.RowsData, position));
            }
            if (_cells.IsDefaultRowHidden)
            {
                return 0;
            }
            ResetPixelBuilderParam();
            return _cells.StandardHeightPixels;
        }

        /// <summary>
        /// Same lookup as the pixel version but through the point builder: raw height to model
        /// unit, then to points. A raw 300 gives 15 points with the point-based builder, and 4800
        /// units (still 15 points) with the print-view builder.
        /// </summary>
        public double GetRowHeightPoint(int rowIndex)
        {
            int position = _rows.GetPosition(rowIndex);
            if (position > -1)
            {
                return _pointBuilder.ToPoint(_pointBuilder.ToModelUnit(Row.GetRowRawHeight(_rows.RowsData, position)));
            }
            if (_cells.IsDefaultRowHidden)
            {
                return 0;
            }

            return _pointBuilder.ToPoint(_pointBuilder.ToModelUnit(_cells.StandardHeightTwip));
        }

        /// <summary>
        /// Inches take the same path; a raw 1440 gives 1 inch with either point builder.
        /// </summary>
        public double GetRowHeightInch(int rowIndex)
        {
            int position = _rows.GetPosition(rowIndex);
            if (position > -1)
            {
                return _pointBuilder.ToInch(_pointBuilder.ToModelUnit(Row.GetRowRawHeight(_rows.RowsData, position)));
            }
            if (_cells.IsDefaultRowHidden)
            {
                return 0;
            }

            return _pointBuilder.ToInch(_pointBuilder.ToModelUnit(_cells.StandardHeightTwip));
        }

        /// <summary>
        /// The pixel builder's model unit is already pixels, so the sum needs no final conversion;
        /// each row is truncated to whole pixels before it is added.
        /// </summary>
        public int GetRowHeightPixel(int startRowIndex, int endRowIndex)
        {
            ResetPixelBuilderParam();
            return GetRowHeight(startRowIndex, endRowIndex, _pixelBuilder);
        }

        /// <summary>
        /// The range is summed in the point builder's model units and converted to points once at
        /// the end.
        /// </summary>
        public double GetRowHeightPoint(int startRowIndex, int endRowIndex)
        {
            return _pointBuilder.ToPoint(GetRowHeight(startRowIndex, endRowIndex, _pointBuilder));
        }

        public double GetRowHeightInch(int startRowIndex, int endRowIndex)
        {
            return _pointBuilder.ToInch(GetRowHeight(startRowIndex, endRowIndex, _pointBuilder));
        }

        #region GetRowByHeight

        /// <param name="arrRH">待计算的距离；
        /// 输出格式：third                                             second
        /// arrRH[0]=行号，arrRH[1]=偏离行顶部的距离，arrRH[2]=行高——正数表示下面的距离，负数表示上面的距离</param>
        public void GetRowByPixelHeight(int[] arrRH)
        {
            // Pixel offsets are already the pixel builder's model unit, so after the ratio refresh
            // they go to the search unconverted.
            ResetPixelBuilderParam();
            GetRowByHeight(arrRH, _pixelBuilder);
        }

        /// <summary>
        /// Offsets arrive in twips and are turned into the point builder's model unit before the
        /// search and back after it. With the print-view builder that means a table value below 45,
        /// or a multiply by 16, and then a right shift by 4 that drops any part of a twip.
        /// </summary>
        public void GetRowByTwipsHeight(int[] arrRH)
        {
            arrRH[1] = _pointBuilder.ToModelUnit(arrRH[1]);
            arrRH[2] = _pointBuilder.ToModelUnit(arrRH[2]);
            GetRowByHeight(arrRH, _pointBuilder);
            arrRH[1] = _pointBuilder.ToTwips(arrRH[1]);
            arrRH[2] = _pointBuilder.ToTwips(arrRH[2]);
        }

        #endregion GetRowByHeight

        /// <summary>
        /// 获取startRow和endRow之间的高度
        /// </summary>
        private int GetRowHeight(int startRowIndex, int endRowIndex, IRowHeightModelBuilder builder)
        {
            // Sums the inclusive range: each stored row adds its own converted height and each
            // unstored row adds the default. Example: default 20, stored row 2 of 30, range 0..4
            // gives 2*20 + 30 for rows 0 to 2, then 40 for rows 3 and 4, so 110.
            int defaultHeight = _cells.IsDefaultRowHidden ? 0 : builder.ToModelUnit(_cells.StandardHeightTwip);
            int height = 0;
            // 遍历rows
            AbstractRowCollection rows = _cells.RowsData;
            IPositionEnumerator iter = rows.GetPositionEnumeratorBetweenId(startRowIndex, endRowIndex, false);
            // A null enumerator means there are no stored rows to visit, so the whole range is
            // counted at default height below.
            if (iter != null)
            {
                while (true)
                {
                    int rowPos = iter.MoveNext();
                    if (rowPos < 0)
                    {
                        break;
                    }
                    int rowId = rows.GetIdByPosition(rowPos);
                    if (rowId > startRowIndex)
                    {// 计算rowId到前一行间的隐藏行高度
                        height += (rowId - startRowIndex) * defaultHeight;
                    }
                    height += builder.ToModelUnit(Row.GetRowRawHeight(rows, rowPos));
                    // startRowIndex now marks the first row not yet counted, so the next gap and
                    // the final tail both begin after this row.
                    startRowIndex = rowId + 1;
                }
            }
            // Counts the unstored rows after the last stored row, up to endRowIndex.
            if (startRowIndex <= endRowIndex)
            {
                height += (endRowIndex - startRowIndex + 1) * defaultHeight;
            }
            return height;
        }

        /// <summary>
        /// Resolves arrRH in the builder's model units. Input is [start row, offset from its top,
        /// distance], where a negative distance searches upward. Output is normally [row, distance
        /// from that row's top to the point, distance from the point to that row's bottom]. Stored
        /// rows are visited one by one from the start row; the gaps between them count at default
        /// height. Going down, a point exactly on a boundary lands in the upper row with 0
        /// remaining.
        /// </summary>
        private void GetRowByHeight(int[] arrRH, IRowHeightModelBuilder builder)
        {
            int rowIndex = arrRH[0];
            if (arrRH[2] < 0)
            {
                // height is how far above the start row's top the point lies. Offset 15 with
                // distance -10 gives -5, meaning the point is still inside the start row.
                int height = -arrRH[2] - arrRH[1];
                if (height <= 0)
                {// 理论上不应该走到这，好象会发生dpi不一样导致覆盖不全的可能
                    // In that example the query becomes a downward move of 5 from the row top. The
                    // recursive call handles it because arrRH[2] is no longer negative.
                    arrRH[2] = -height;
                    arrRH[1] = 0;
                    GetRowByHeight(arrRH, builder);
                    return;
                }
                // 向上寻找rowindex
                AbstractRowCollection rows = _cells.RowsData;
                // The search starts at the row above. Above row 0 the result clamps to the top of
                // row 0: arrRH[0] is left as given and row 0's height is reported.
                rowIndex--;
                if (rowIndex < 0)
                {// top
                    arrRH[1] = 0;
                    int pos = rows.GetPosition(0);
                    arrRH[2] = pos < 0 ? (_cells.IsDefaultRowHidden ? 0 : builder.ToModelUnit(_cells.StandardHeightTwip)) : builder.ToModelUnit(Row.GetRowRawHeight(rows, pos));
                    return;
                }
                // 先确定默认行高
                int defaultHeight = _cells.IsDefaultRowHidden ? 0 : builder.ToModelUnit(_cells.StandardHeightTwip);
                int lastHight;
                int sectionStart;
                // 遍历rows
                IPositionEnumerator iter = rows.GetPositionEnumeratorBetweenId(rowIndex, -1, true);
                if (iter != null)
                {
                    while (true)
                    {
                        int rowPos = iter.MoveNext();
                        if (rowPos < 0)
                        {
                            break;
                        }
                        int rowId = rows.GetIdByPosition(rowPos);
                        // The rows between rowId and rowIndex are unstored and have default
                        // height. lastHight is how many of them the remaining height spans,
                        // rounded up, and sectionStart is the row where it ends. Example: default
                        // 20, 30 left from row 4, next stored row 1: lastHight 2, sectionStart 3,
                        // giving row 3 with 10 above and 10 below the point.
                        if (rowId < rowIndex && defaultHeight > 0)
                        {
                            lastHight = (height - 1)/defaultHeight + 1;
                            sectionStart = rowIndex - lastHight + 1;
                            if (sectionStart > rowId)
                            {// 可以重选范围,并返回
                                height -= (lastHight - 1)*defaultHeight;
                                arrRH[0] = sectionStart;
                                arrRH[1] = defaultHeight - height;
                                arrRH[2] = height;
                                return;
                            }
                            // Otherwise the whole gap is used up and the search goes on with the
                            // stored row.
                            height -= (rowIndex - rowId)*defaultHeight;
                        }
                        int rh = builder.ToModelUnit(Row.GetRowRawHeight(rows, rowPos));
                        if (rh >= height)
                        {// 设置结果，并返回
                            arrRH[0] = rowId;
                            // Going up, height is measured from the row's bottom, so the offset
                            // from its top is rh minus what remains.
                            arrRH[1] = rh - height;
                            arrRH[2] = height;
                            return;
                        }
                        height -= rh;
                        // The search continues from the row just above this stored row.
                        rowIndex = rowId - 1;
                    }
                }
                // 发生这种情况的唯一可能，rowheight全为0
                if (defaultHeight == 0)
                {
                    // With zero default height the rows left above take no space, so the result is
                    // the last row consumed, rowIndex + 1, with no offset.
                    arrRH[0] = rowIndex + 1;
                    arrRH[1] = 0;
                    arrRH[2] = defaultHeight;
                    return;
                }
                // Rows 0 through rowIndex are all unstored. If they cover the height, the answer
                // is computed as in a gap; otherwise it clamps to the top of row 0.
                lastHight = (height - 1)/defaultHeight + 1;
                if (rowIndex >= lastHight - 1)
                {// 可重选范围,并返回
                    height -= (lastHight - 1)*defaultHeight;
                    arrRH[0] = rowIndex - lastHight + 1;
                    arrRH[1] = defaultHeight - height;
                    arrRH[2] = height;
                    return;
                }
                // 强制使用 0—行 0
                arrRH[0] = 0;
                arrRH[1] = 0;
                arrRH[2] = defaultHeight;

            }
            else
            {
                // 向下寻找rowindex
                int height = arrRH[1] + arrRH[2];
                // height is the distance from the top of the start row to the point; offset 5 plus
                // 30 gives 35.
                int defaultHeight = _cells.IsDefaultRowHidden ? 0 : builder.ToModelUnit(_cells.StandardHeightTwip);
                int lastHight;
                // 遍历rows
                AbstractRowCollection rows = _cells.RowsData;
                IPositionEnumerator iter = rows.GetPositionEnumeratorBetweenId(rowIndex, -1, false);
                if (iter != null)
                {
                    while (true)
                    {
                        int rowPos = iter.MoveNext();
                        if (rowPos < 0)
                        {
                            break;
                        }
                        int rowId = rows.GetIdByPosition(rowPos);
                        // Handles the gap rows before the next stored row. With default 20, height
                        // 35, start row 0 and next stored row 3, lastHight is 2, so row 1 holds
                        // the point, 15 below its top and 5 above its bottom.
                        if (rowId > rowIndex && defaultHeight > 0)
                        {
                            lastHight = (height - 1)/defaultHeight + 1;
                            if (rowIndex + lastHight - 1 < rowId)
                            {// 可重选范围,并返回
                                height -= (lastHight - 1)*defaultHeight;
                                arrRH[0] = rowIndex + lastHight - 1;
                                arrRH[1] = height;
                                arrRH[2] = defaultHeight - height;
                                return;
                            }
                            height -= (rowId - rowIndex)*defaultHeight;
                        }
                        int rh = builder.ToModelUnit(Row.GetRowRawHeight(rows, rowPos));
                        if (rh >= height)
                        {// 设置结果，并返回
                            arrRH[0] = rowId;
                            arrRH[1] = height;
                            arrRH[2] = rh - height;
                            return;
                        }
                        height -= rh;
                        // The next gap starts right after this stored row.
                        rowIndex = rowId + 1;
                    }
                }
                // 发生这种情况的唯一可能，rowheight全为0
                if (defaultHeight == 0)
                {
                    // Past the last stored row with zero default height, nothing more takes space.
                    // The result is the row before rowIndex (not below 0), with the leftover as
                    // offset and its negation as the remainder.
                    arrRH[0] = rowIndex < 1 ? 0 : rowIndex - 1;
                    arrRH[1] = height;
                    arrRH[2] = -height;
                    return;
                }
                // All rows from rowIndex on are unstored, so the remaining height is split into
                // whole default rows and the last, partial row receives the point.
                lastHight = (height - 1)/defaultHeight + 1;
                height -= (lastHight - 1)*defaultHeight;
                arrRH[0] = rowIndex + lastHight - 1;
                arrRH[1] = height;
                arrRH[2] = defaultHeight - height;
            }
        }
    }
}
