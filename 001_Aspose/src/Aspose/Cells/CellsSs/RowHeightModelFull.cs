/*
 * Precomputes running height totals from row 0 up to the highest stored row, so a single row, a
 * range, or the row at a distance comes from array differences and a short scan. Rows past the
 * array, or every row when nothing is stored, take the default height, which is 0 when default
 * rows are hidden. Lookups use arrRH as [start row, offset from its top, distance], searching
 * upward when the distance is negative. They return [row, distance from its top to the point,
 * distance from the point to its bottom].
 */
using Aspose.Cells.Rendering.Graphic;

namespace Aspose.Cells.CellsSs
{
    internal class RowHeightModelFull : IRowHeightModel
    {
        /// <summary>
        /// 用于设置隐藏行和缺省行高度
        /// </summary>
        private readonly int _defaultHeight;
        /// <summary>
        /// 叠加的行高:数组的值为0位置的叠加值
        /// </summary>
        private readonly int[] _arrRowHeight;

        internal RowHeightModelFull(Cells cells, RowCollection rows, IRowHeightModelBuilder builder)
        {
            _defaultHeight = cells.IsDefaultRowHidden ? 0 : builder.ToModelUnit(cells.StandardHeightTwip); // 隐藏或跳过则设置默认行高为0
            AbstractRowCollection rowsData = rows.RowsData;
            if (rowsData.Count > 0)
            {
                //得到最大行的行高
                IPositionEnumerator rowIter = rowsData.GetPositionEnumeratorBetweenPosition(-1, -1, true);
                // Enumerating positions in reverse yields the highest stored row first, and that
                // row sizes the array to cover rows 0 through it.
                int pos = rowIter.MoveNext();
                _arrRowHeight = new int[rowsData.GetIdByPosition(pos)+1];
                _arrRowHeight[_arrRowHeight.Length - 1] = builder.ToModelUnit(Row.GetRowRawHeight(rowsData, pos));
                // Every earlier row starts at the default height, and stored rows overwrite their
                // own slots below, so unstored rows inside the array keep the default.
                for (int i = _arrRowHeight.Length - 2; i > -1; i--)
                {
                    _arrRowHeight[i] = _defaultHeight;
                }
                //处理非标准行高
                while (true)
                {
                    pos = rowIter.MoveNext();
                    if (pos < 0)
                    {
                        break;
                    }
                    _arrRowHeight[rowsData.GetIdByPosition(pos)] = builder.ToModelUnit(Row.GetRowRawHeight(rowsData, pos));
                }
                //计算p
                for (int i = 1; i < _arrRowHeight.Length; i++)
                {
                    // Turns per-row heights into running totals, where entry i is the height of
                    // rows 0..i. With default 20 and stored row 2 at 30, [20,20,30] becomes
                    // [20,40,70].
                    _arrRowHeight[i] += _arrRowHeight[i - 1];
                }
            }
            else
            {
                // Null means no rows are stored, and every query then uses the default height.
                _arrRowHeight = null;
            }
        }

        /// <summary>
        /// Stores the caller's per-row array and turns it into running totals in place, so the
        /// array passed in is changed and no longer holds per-row heights.
        /// </summary>
        internal RowHeightModelFull(int defaultHeight, int[] rowHeight)
        {
            _defaultHeight = defaultHeight;
            _arrRowHeight = rowHeight;
            for (int i = 1; i < rowHeight.Length; i++)
            {
                rowHeight[i] += rowHeight[i - 1];
            }
        }

        public int GetInnerUnitRowHeight(int rowIndex)
        {
            // Rows past the array take the default. Inside the array a row's height is the
            // difference of adjacent totals, so row 2 in [20,40,70] gives 30.
            if (_arrRowHeight == null || rowIndex >= _arrRowHeight.Length)
            {
                return _defaultHeight;
            }
            return rowIndex > 0 ? _arrRowHeight[rowIndex] - _arrRowHeight[rowIndex - 1] : _arrRowHeight[0];
        }

        public int GetInnerUnitRowHeight(int startRowIndex, int endRowIndex)
        {
            if (_arrRowHeight != null)
            {
                if (endRowIndex < _arrRowHeight.Length)
                {
                    // A range that lies wholly inside the array is a difference of two totals.
                    return startRowIndex == 0 ? _arrRowHeight[endRowIndex] : _arrRowHeight[endRowIndex] - _arrRowHeight[startRowIndex - 1];
                }
                //从startRowIndex到_arrRowHeight的长度算的
                if (startRowIndex == 0)
                {
                    // From row 0 the array's full total is used, plus the default height for each
                    // row after the array.
                    return _defaultHeight == 0 ? _arrRowHeight[_arrRowHeight.Length - 1] : _arrRowHeight[_arrRowHeight.Length - 1] + (endRowIndex - _arrRowHeight.Length + 1) * _defaultHeight;
                }
                if (startRowIndex < _arrRowHeight.Length)
                {
                    // Example: start 1, end 4 over [20,40,70] at default 20 gives 70 - 20 + 2*20 =
                    // 90.
                    return _defaultHeight == 0 ? _arrRowHeight[_arrRowHeight.Length - 1] - _arrRowHeight[startRowIndex - 1] : _arrRowHeight[_arrRowHeight.Length - 1] - _arrRowHeight[startRowIndex - 1] + (endRowIndex - _arrRowHeight.Length + 1) * _defaultHeight;
                }
            }
            // A range wholly beyond the array, or with no array at all, counts each row at the
            // default height.
            return _defaultHeight == 0 ? 0 : (endRowIndex - startRowIndex + 1) * _defaultHeight;
        }
        #region GetRowByHeight

        /// <summary>
        /// 根据高度计算它李所在行
        /// </summary>
        /// <param name="arrRH">待计算的距离；
        /// 输出格式：third                                             second
        /// arrRH[0]=行号，arrRH[1]=偏离行顶部的距离，arrRH[2]=行高——正数表示下面的距离，负数表示上面的距离</param>
        public void GetRowByInnerUnitHeight(int[] arrRH)
        {
            int rowId = arrRH[0];
            if (arrRH[2] < 0)
            {
                // This is the distance above the start row's top. A value of zero or less means
                // the point is still inside the start row, and the query is re-run downward from
                // its top.
                int height = -arrRH[2] - arrRH[1];
                if (height <= 0)
                {// 理论上不应该走到这，好象会发生dpi不一样导致覆盖不全的可能
                    arrRH[2] = -height;
                    arrRH[1] = 0;
                    GetRowByInnerUnitHeight(arrRH);
                    return;
                }
                // 向上寻找rowindex
                rowId--;
                // The search starts at the row above. Above row 0 the result clamps to row 0's top
                // with row 0's height, and arrRH[0] is left as it was.
                if (rowId < 0)
                {// top
                    arrRH[1] = 0;
                    arrRH[2] = _arrRowHeight == null ? _defaultHeight : _arrRowHeight[0];
                    return;
                }
                if (_arrRowHeight == null)
                {// 不需要进一步计算
                    if (_defaultHeight == 0)
                    {// error!
                        return;
                    }
                    // With no array the answer is plain default-height arithmetic; if the height
                    // spans more rows than exist above, it clamps to row 0.
                    int rowCount = (height - 1) / _defaultHeight;
                    if (rowCount > rowId)
                    {// bottom
                        arrRH[0] = 0;
                        arrRH[1] = 0;
                        arrRH[2] = _defaultHeight;
                        return;
                    }
                    height -= rowCount * _defaultHeight; ;
                    arrRH[0] = rowId - rowCount;
                    arrRH[1] = _defaultHeight - height;
                    arrRH[2] = height;
                    return;
                }
                // The start lies past the array, so whole default rows are used up first. If the
                // point is still past the array end, the answer is there. Otherwise the default
                // rows between the array end and the start are subtracted, and the search goes on
                // from the last array row.
                if (rowId >= _arrRowHeight.Length)
                {
                    if (_defaultHeight != 0)
                    {
                        // 从实际上开始计算
                        int rowCount = (height - 1)/_defaultHeight;
                        rowId -= rowCount;
                        if (rowId >= _arrRowHeight.Length)
                        {
                            height -= rowCount*_defaultHeight;
                            arrRH[0] = rowId;
                            arrRH[1] = _defaultHeight - height;
                            arrRH[2] = height;
                            return;
                        }
                        height -= (rowId + rowCount - _arrRowHeight.Length + 1)*_defaultHeight;
                    }
                    rowId = _arrRowHeight.Length - 1;
                }
                // 暂存需要的高度
                height = _arrRowHeight[rowId] - height;
                if (height <= 0)
                {// top
                    arrRH[0] = 0;
                    arrRH[1] = 0;
                    arrRH[2] = _arrRowHeight[0];
                    return;
                }
                // 向上逐渐积累高度
                rowId--;
                // Walks up to the first row whose total, its bottom, is at or below the position;
                // the point is then in the row after it. Example: [20,40,70], start row 3, 45
                // above: the position is 25 and row 0's total 20 qualifies, giving row 1 with 5
                // above and 15 below.
                for (; rowId > -1; rowId--)
                {
                    if (height >= _arrRowHeight[rowId])
                    {// 设置结果，并返回
                        arrRH[0] = rowId + 1;
                        arrRH[1] = height - _arrRowHeight[rowId];
                        arrRH[2] = _arrRowHeight[rowId + 1] - height;
                        return;
                    }
                }
                // bottom
                arrRH[0] = 0;
                // No earlier total qualifies, so the point is inside row 0.
                arrRH[1] = height;
                arrRH[2] = _arrRowHeight[0] - height;
                return;
            }
            // The downward distance, measured from the start row's top.
            int offHeight = arrRH[1] + arrRH[2];
            // 向下寻找rowindex
            if (_arrRowHeight != null)
            {
                if (rowId < _arrRowHeight.Length)
                {// 落在计算区内
                    if (rowId > 0)
                    {
                        // Adding the start row's top makes offHeight a position from row 0, and
                        // the first row whose total reaches it holds the point. Example:
                        // [20,40,70], start row 1, offset 5 plus 30 gives position 55, found in
                        // row 2, 15 below its top and 15 above its bottom.
                        offHeight += _arrRowHeight[rowId - 1];
                    }
                    for (; rowId < _arrRowHeight.Length; rowId++)
                    {
                        if (offHeight <= _arrRowHeight[rowId])
                        {// 设置结果，并返回
                            arrRH[0] = rowId;
                            arrRH[1] = rowId > 0 ? offHeight - _arrRowHeight[rowId - 1] : offHeight;
                            arrRH[2] = _arrRowHeight[rowId] - offHeight;
                            return;
                        }
                    }
                    // The walk ran off the array end. What remains below its last row is carried
                    // into the default-height arithmetic, and rowId is now the first row after the
                    // array.
                    offHeight -= _arrRowHeight[_arrRowHeight.Length - 1];
                }
            }
            // 从实际值开始计算
            if (_defaultHeight == 0)
            {
                // Beyond the array with zero default height nothing takes space. rowId is the
                // start row, or the first row after the array, and it is returned with the
                // leftover as offset and its negation as the remainder.
                arrRH[0] = rowId;
                arrRH[1] = offHeight;
                arrRH[2] = -arrRH[1];
                return;
            }
            // Splits the remainder into whole default rows; the last, partial row receives the
            // point.
            int rowCountDown = (offHeight - 1) / _defaultHeight;
            offHeight -= rowCountDown * _defaultHeight;
            arrRH[0] = rowId + rowCountDown;
            arrRH[1] = offHeight;
            arrRH[2] = _defaultHeight - offHeight;
        }

        #endregion GetRowByHeight
    }
}
