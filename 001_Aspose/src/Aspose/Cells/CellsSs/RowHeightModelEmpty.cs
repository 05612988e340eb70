/*
 * Models rows that all share one default height (0 when rows are hidden), so heights and lookups
 * are plain arithmetic with no per-row data. Lookups use the same arrRH layout as the other
 * models: [row, offset, distance] on input, and [row, distance from its top, distance to its
 * bottom] on output.
 */
namespace Aspose.Cells.CellsSs
{
    /// <summary>
    /// 所有行都是空白行的情况(没有rowhight或者隐藏)
    /// </summary>
    internal class RowHeightModelEmpty : IRowHeightModel
    {
        private readonly int _defaultHeight;

        internal RowHeightModelEmpty(int defaultHeight)
        {
            _defaultHeight = defaultHeight;
        }

        public int GetInnerUnitRowHeight(int rowIndex)
        {
            return _defaultHeight;
        }

        /// <summary>
        /// The inclusive row count times the default height: rows 2 to 4 at 20 give 60.
        /// </summary>
        public int GetInnerUnitRowHeight(int startRowIndex, int endRowIndex)
        {
            return (endRowIndex - startRowIndex + 1) * _defaultHeight;
        }

        public void GetRowByInnerUnitHeight(int[] arrRH)
        {
            int rowIndex = arrRH[0];
            if (arrRH[2] < 0)
            {
                // This is the distance above the start row's top. A value of zero or less means
                // the point is still inside the start row, and the query is re-run downward from
                // the row top.
                int height = -arrRH[2] - arrRH[1];
                if (height <= 0)
                {// 理论上不应该走到这，好象会发生dpi不一样导致覆盖不全的可能
                    arrRH[2] = -height;
                    arrRH[1] = 0;
                    GetRowByInnerUnitHeight(arrRH);
                    return;
                }
                // With zero height every row is empty, so the start row is returned with no offset
                // and no height.
                if (_defaultHeight == 0)
                {
                    arrRH[0] = rowIndex;
                    arrRH[1] = 0;
                    arrRH[2] = _defaultHeight;
                    return;
                }
                // Whole default rows passed above the start row. If that reaches rowIndex,
                // the result is clamped to the top of row 0.
                int rowCount = (height - 1) / _defaultHeight;
                if (rowIndex <= rowCount)
                {// 强制使用 0—行 0
                    arrRH[0] = 0;
                    arrRH[1] = 0;
                    arrRH[2] = _defaultHeight;
                    return;
                }
                height -= rowCount * _defaultHeight;
                // Example: default 20, start row 5, 30 above its top: rowCount 1, height 10, so
                // the result is row 3 with 10 above and 10 below the point.
                arrRH[0] = rowIndex - rowCount - 1;
                arrRH[1] = _defaultHeight - height;
                arrRH[2] = height;
                return;
            }
            // 向下寻找rowindex
            int offHeight = arrRH[1] + arrRH[2];

            if (_defaultHeight == 0)
            {
                // With zero height no row takes space, so the result is the row before the start
                // (not below 0), with the leftover as offset and its negation as the remainder.
                arrRH[0] = rowIndex < 1 ? 0 : rowIndex - 1;
                arrRH[1] = offHeight;
                arrRH[2] = -offHeight;
                return;
            }
            int rowCountDown = (offHeight - 1) / _defaultHeight;
            offHeight -= rowCountDown * _defaultHeight;
            arrRH[0] = rowIndex + rowCountDown;
            arrRH[1] = offHeight;
            arrRH[2] = _defaultHeight - offHeight;
        }
    }
}
