/*
 * Answers row-height queries from two parallel arrays that hold the index and height, in model
 * units, of each row with its own entry. Every other row takes a single default height, which is 0
 * when default rows are hidden. Lookups binary-search the index array, so that array must be
 * ascending. Besides single-row and range heights, it maps a vertical distance from a point inside
 * a row to the row and offset where it lands.
 */
using System;
using Aspose.Cells.Collections;


namespace Aspose.Cells.CellsSs
{
    internal class RowHeightModelSparse : IRowHeightModel, IIndexedList
    {
        private readonly int _defaultHeight;
        private readonly int[] _rowIndex;
        private readonly int[] _rowHeight;
        private int _rawPos = 0;

        /// <summary>
        /// Copies each stored row's index and converted raw height in enumeration order. Later
        /// lookups depend on that order being ascending.
        /// </summary>
        internal RowHeightModelSparse(Cells cells, RowCollection rows, IRowHeightModelBuilder builder)
        {
            _defaultHeight = cells.IsDefaultRowHidden ? 0 : builder.ToModelUnit(cells.StandardHeightTwip);
            AbstractRowCollection innerRows = rows.RowsData;
            _rowIndex = new int[innerRows.Count];
            _rowHeight = new int[_rowIndex.Length];
            IPositionEnumerator pEnum = innerRows.GetPositionEnumeratorBetweenPosition(-1, -1, false);
            int p;
            for (int i = 0; i < _rowIndex.Length; i++){
                p = pEnum.MoveNext();
                _rowIndex[i] = innerRows.GetIdByPosition(p);
                _rowHeight[i] = builder.ToModelUnit(Row.GetRowRawHeight(innerRows, p));
            }

        }

        internal RowHeightModelSparse(int defaultHeight, int[] rowIndex, int[] rowHeight)
        {
            _defaultHeight = defaultHeight;
            _rowIndex = rowIndex;
            _rowHeight = rowHeight;
        }

        #region Implementation of IIndexedList

        public int Count {
            get{
                return _rowHeight.Length;
            }
        }

        public int GetIndex(int position)
        {
            return _rowIndex[position];
        }

        public IIndexEnumerator GetEnumerator()
        {
            return new IndexEnumeratorOfIndexedList(this);
        }

        public bool ArrayBacked {
            get { return true; }
        }

        /// <summary>
        /// Returns the internal index array itself, so any change a caller makes reaches this
        /// model.
        /// </summary>
        public int[] ToArray()
        {
            return _rowIndex;
        }

        #endregion Implementation of IIndexedList

        /// <summary>
        /// The last hit or insertion point is kept in _rawPos and passed back as the search hint,
        /// so each call writes this shared state.
        /// </summary>
        public int GetInnerUnitRowHeight(int rowIndex) {

            _rawPos = CollectionUtil.BinarySearch(this, rowIndex, _rawPos);
            if (_rawPos < 0){
                _rawPos = -_rawPos - 1;
                return _defaultHeight;
            }else
                return _rowHeight[_rawPos];

        }

        /// <summary>
        /// Sums the heights of rows startRowIndex through endRowIndex inclusive. Each row without
        /// its own entry counts the default height, and stored rows in range add their own heights.
        /// For example, with default 15 and stored rows 3→20 and 5→30, the range 2-6 gives s_pos 0,
        /// e_pos 2 and (5 − 2) × 15 + 20 + 30 = 95.
        /// </summary>
        public int GetInnerUnitRowHeight(int startRowIndex, int endRowIndex) {
            int s_pos = CollectionUtil.BinarySearch(this, startRowIndex, -1);
            int startH;
            if (s_pos < 0){
                if (startRowIndex == endRowIndex){
                    return _defaultHeight;
                }
                s_pos = -s_pos - 1;
                // No stored row falls inside the range.
                if (s_pos >= _rowIndex.Length || _rowIndex[s_pos] > endRowIndex){
                    return (endRowIndex - startRowIndex + 1) * _defaultHeight;
                }
                if (_rowIndex[s_pos] == endRowIndex || s_pos == _rowIndex.Length - 1){
                    return (endRowIndex - startRowIndex) * _defaultHeight + _rowHeight[s_pos];
                }
            } else{
                if (startRowIndex == endRowIndex){
                    return _rowHeight[s_pos];
                }
                if (s_pos == _rowIndex.Length - 1)
                    return (endRowIndex - startRowIndex) * _defaultHeight + _rowHeight[s_pos];
            }

            // e_pos is the exclusive end of the stored rows in range. It is the insertion point
            // when endRowIndex has no entry, or one past that entry when it has one.
            int e_pos = CollectionUtil.BinarySearch(this, endRowIndex, s_pos + 1, _rowHeight.Length - 1);
            if (e_pos < 0){
                e_pos = -e_pos - 1;
            } else{
                e_pos++;
            }
            int rst = (endRowIndex - startRowIndex + 1 - (e_pos - s_pos)) * _defaultHeight;
            for (; s_pos < e_pos; s_pos++){
                rst += _rowHeight[s_pos];
            }
            return rst;
        }

        /// <summary>
        /// arrRH is both input and output. On input, [0] is the row, [1] the offset from that row's
        /// top, and [2] the distance to move, negative for upward. On return, [0] is the row
        /// reached, [1] the offset into it, and [2] the height left below that offset. A distance
        /// that ends exactly on a boundary lands at the bottom of the upper row: with default 15
        /// and no stored rows, {0, 0, 30} becomes {1, 15, 0}.
        /// </summary>
        public void GetRowByInnerUnitHeight(int[] arrRH)
        {
            int rowIndex = arrRH[0];
            int pos = CollectionUtil.BinarySearch(this, rowIndex, -1);
            if (pos < 0) {
                pos = -pos - 1;
            }
            if (arrRH[2] < 0){ //向前计算
                // invalidRH is how far the target lies above the top of the starting row. Zero or
                // less means the target stays in that row, so the move is redone once as a forward
                // move from the row's top.
                int invalidRH = -arrRH[2] - arrRH[1];
                if (invalidRH <= 0){
                    arrRH[2] = -invalidRH;
                    arrRH[1] = 0;
                    GetRowByInnerUnitHeight(arrRH);
                    return;
                }
                rowIndex--;
                pos--;
                // Moving up past row 0 clamps the result to the top of row 0.
                if (rowIndex < 0){
                    arrRH[1] = 0;
                    arrRH[2] = _rowIndex.Length > 0 && _rowIndex[0] == 0 ? _rowHeight[0] : _defaultHeight;
                    return;
                }
                for (; pos > -1; pos--){
                    int p;
                    if (_rowIndex[pos] < rowIndex && _defaultHeight > 0){
                        // p counts whole default rows crossed. Using invalidRH - 1 makes an exact
                        // multiple stop at the top of a row rather than beyond it.
                        p = (invalidRH - 1) / _defaultHeight;
                        if (rowIndex - p > _rowIndex[pos]){
                            invalidRH -= p * _defaultHeight;
                            arrRH[0] = rowIndex - p;
                            arrRH[1] = _defaultHeight - invalidRH;
                            arrRH[2] = invalidRH;
                            return;
                        }
                        invalidRH -= (rowIndex - _rowIndex[pos]) * _defaultHeight;
                    }
                    if (invalidRH <= _rowHeight[pos]){
                        arrRH[0] = _rowIndex[pos];
                        arrRH[1] = _rowHeight[pos] - invalidRH;
                        arrRH[2] = invalidRH;
                        return;
                    }
                    invalidRH -= _rowHeight[pos];
                    rowIndex = _rowIndex[pos] - 1;
                }
                // With a zero default height, rows above the stored ones add no height.
                if (_defaultHeight == 0){
                    arrRH[0] = rowIndex + 1;
                    arrRH[1] = 0;
                    arrRH[2] = _defaultHeight;
                    return;
                }
                int p2 = (invalidRH - 1) / _defaultHeight;
                if (rowIndex < p2){
                    arrRH[0] = 0;
                    arrRH[1] = 0;
                    arrRH[2] = _defaultHeight;
                    return;
                }
                invalidRH -= p2 * _defaultHeight;
                arrRH[0] = rowIndex - p2;
                arrRH[1] = _defaultHeight - invalidRH;
                arrRH[2] = invalidRH;
                return;
            }
            // 向后计算
            int invalidRH2 = arrRH[1] + arrRH[2];
            // Distance is measured from the top of the starting row. Each pass first crosses the
            // default rows before the next stored row, then the stored row itself.
            for (; pos < _rowIndex.Length; pos++){
                int p;
                if (_rowIndex[pos] > rowIndex && _defaultHeight > 0){
                    p = (invalidRH2 - 1) / _defaultHeight;
                    if (rowIndex + p < _rowIndex[pos]){
                        invalidRH2 -= p * _defaultHeight;
                        arrRH[0] = rowIndex + p;
                        arrRH[1] = invalidRH2;
                        arrRH[2] = _defaultHeight - invalidRH2;
                        return;
                    }
                    invalidRH2 -= (_rowIndex[pos] - rowIndex) * _defaultHeight;
                }
                if (invalidRH2 <= _rowHeight[pos]){
                    arrRH[0] = _rowIndex[pos];
                    arrRH[1] = invalidRH2;
                    arrRH[2] = _rowHeight[pos] - invalidRH2;
                    return;
                }
                invalidRH2 -= _rowHeight[pos];
                rowIndex = _rowIndex[pos] + 1;
            }

            // Rows ran out with a zero default height. [2] comes back negative, equal to minus the
            // distance that could not be covered.
            if (_defaultHeight == 0){
                arrRH[0] = rowIndex < 1 ? 0 : rowIndex - 1;
                arrRH[1] = invalidRH2;
                arrRH[2] = -invalidRH2;
                return;
            }
            int p3 = (invalidRH2 - 1) / _defaultHeight;
            invalidRH2 -= p3 * _defaultHeight;
            arrRH[0] = rowIndex + p3;
            arrRH[1] = invalidRH2;
            arrRH[2] = _defaultHeight - invalidRH2;
        }
    }
}
