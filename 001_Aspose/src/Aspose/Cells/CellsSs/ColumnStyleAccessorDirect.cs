/*
 * Resolves the style XF index of a column in two ways. A direct accessor looks the column up in
 * the column collection on every call. An immutable accessor precomputes a dense array of XF
 * indices spanning the styled columns in a range, plus a default XF for columns from the default
 * column's index onward. -1 is the result when no column style is found.
 */
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.CellsSs
{
    internal class ColumnStyleAccessorDirect : IColumnStyleAccessor
    {

        private ColumnCollection _columns;

        internal ColumnStyleAccessorDirect(Cells cells)
        {
            _columns = cells.Columns;
        }
        /// <summary>
        /// An existing column gives its XF only if it has a custom style, otherwise -1; a column
        /// with no entry gets the collection's default XF.
        /// </summary>
        public int GetColumnXF(int columnIndex)
        {
            int pos = _columns.GetPosition(columnIndex);
            if (pos > -1)
            {
                Column col = _columns.GetColumnByIndex(pos);
                if (col.HasCustomStyle)
                    return col.XFIndex;
            }
            else
            {
                return _columns.GetDefaultXF(columnIndex);
            }
            return -1;
        }
    }

    /// <summary>
    /// Represents a immutable column style accessor
    /// </summary>
    internal class ColumnStyleAccessorImmutable : IColumnStyleAccessor
    {
        /// <summary>
        /// Represents the default column start position which defines the XF-index.
        /// If the column index is less than this value, use position in the array _arrColumnXF, otherwise use the value _defaultColumnXf directly.
        /// </summary>
        private readonly int _startDefaultColumn;
        /// <summary>
        /// Represents the default column XF-index. 
        /// </summary>
        private readonly int _defaultColumnXf;
        /// <summary>
        /// Represents the minimum column index which defines the XF-index.
        /// If the column index is less than this value, return -1
        /// </summary>
        private readonly int _baseColIndex;

        private readonly int[] _arrColumnXF;

        /// <summary>
        /// Initializes the immutable column sytle accessor.
        /// </summary>
        /// <param name="cells">The cells instance.</param>
        /// <param name="minColumn">The minimum column index.</param>
        /// <param name="maxColumn">The maximum column index.</param>
        internal ColumnStyleAccessorImmutable(Cells cells, int minColumn, int maxColumn)
        {
            ColumnCollection cc = cells.Columns;
            // A styled default column info counts only if its index is within maxColumn. Otherwise
            // the default start becomes 1 << 14 with XF -1, so no column below that ever takes a
            // default.
            if (cc.m_DefColInfo != null
                && (maxColumn < 0 || cc.m_DefColInfo.Index <= maxColumn)
                && cc.m_DefColInfo.HasCustomStyle)
            {
                _startDefaultColumn = cc.m_DefColInfo.Index;
                _defaultColumnXf = cc.m_DefColInfo.XFIndex;
            }
            else
            {
                _startDefaultColumn = 1 << 14;
                _defaultColumnXf = -1;
            }
            if (cc.Count < 1)
            {
                _baseColIndex = -1;
                _arrColumnXF = null;
            }
            else
            {
                if (maxColumn < 0)
                {
                    maxColumn = cc.Count - 1;
                }
                else
                {
                    // Turns maxColumn into a position. A result of -1 means no column lies at or
                    // below it; other misses become the last column below it. Example: columns at
                    // [1,4,8] with maxColumn 6 give -3, then position 1 (column 4).
                    maxColumn = cc.GetPosition(maxColumn);
                    if (maxColumn == -1)
                    {
                        _baseColIndex = -1;
                        _arrColumnXF = null;
                        return;
                    }
                    if (maxColumn < 0)
                        maxColumn = -maxColumn - 2;
                }
                Column maxCol = cc.GetColumnByIndex(maxColumn);
                if (minColumn < 0)
                {
                    minColumn = 0;
                }
                else if (maxCol.Index < minColumn)
                {
                    _baseColIndex = -1;
                    _arrColumnXF = null;
                    return;
                }
                // Walks back from the last column in range to the last one with a custom style,
                // giving up once it falls below minColumn.
                if (!maxCol.HasCustomStyle)
                {
                    for (; maxColumn >=minColumn; maxColumn--)
                    {
                        maxCol = cc.GetColumnByIndex(maxColumn);
                        if (maxCol.Index < minColumn)
                        {
                            _baseColIndex = -1;
                            _arrColumnXF = null;
                            return;
                        }
                        if (maxCol.HasCustomStyle)
                            break;
                    }
                }
                if (minColumn > 0)
                {
                    // minColumn becomes the position of the first column at or after it, searching
                    // only up to maxColumn.
                    minColumn = cc.GetPosition(minColumn, 0, maxColumn);
                    if (minColumn < 0)
                        minColumn = -minColumn - 1;
                }
                int basecol = -1;
                int[] arrColumnXF = null;
                for (; minColumn <= maxColumn; minColumn++)
                {
                    Column col = cc.GetColumnByIndex(minColumn);
                    if (col.HasCustomStyle)
                    {
                        if (basecol < 0)
                        {
                            basecol = col.Index;
                            // The array spans column indices from the first to the last styled
                            // column. Slot 0 takes the first XF, slots before the default start
                            // get -1 and the rest get the default XF, and later styled columns
                            // overwrite their own slots. Example: styled columns 3 (XF 7) and 12
                            // (XF 9) with the default at 10 (XF 20) give length 10 and sindex 7,
                            // so slots 1-6 are -1 and 7-9 are 20 before slot 9 becomes 9.
                            arrColumnXF = new int[cc.GetColumnByIndex(maxColumn).Index - basecol + 1];
                            int sindex = _startDefaultColumn - basecol;
                            if (sindex < arrColumnXF.Length)
                            {
                                if (sindex > 1)
                                {
                                    PalArrayUtil.Fill(arrColumnXF, 1, sindex, -1);
                                    PalArrayUtil.Fill(arrColumnXF, sindex, arrColumnXF.Length, _defaultColumnXf);
                                }
                                else
                                {
                                    PalArrayUtil.Fill(arrColumnXF, 1, arrColumnXF.Length, _defaultColumnXf);
                                }
                            }
                            else
                            {
                                PalArrayUtil.Fill(arrColumnXF, 1, arrColumnXF.Length, -1);
                            }
                            arrColumnXF[0] = col.XFIndex;

                        }
                        else arrColumnXF[col.Index - basecol] = col.XFIndex;
                    }
                }
                _baseColIndex = basecol;
                _arrColumnXF = arrColumnXF;
            }
        }

        #region IColumnStyleAccessor success

        /// <summary>
        /// Get the column XF-index.
        /// </summary>
        /// <param name="columnIndex">The zero based column index.</param>
        /// <returns>The column XF index.</returns>
        public int GetColumnXF(int columnIndex)
        {
            // Below the default start only the array can answer; from the default start on,
            // anything outside the array falls back to the default XF. In the example above,
            // column 5 gives -1, 11 gives 20, 12 gives 9 and 15 gives 20.
            if (columnIndex < _startDefaultColumn)
            {
                if (_baseColIndex > -1
                    && columnIndex >= _baseColIndex)
                {
                    columnIndex -= _baseColIndex;
                    if (columnIndex < _arrColumnXF.Length)
                        return _arrColumnXF[columnIndex];
                }
                return -1;
            }
            else if (_baseColIndex < 0 || columnIndex < _baseColIndex)
            {
                return _defaultColumnXf;
            }
            else
            {
                columnIndex -= _baseColIndex;
                return columnIndex < _arrColumnXF.Length ? _arrColumnXF[columnIndex] : _defaultColumnXf;
            }
        }

        /// <summary>
        /// Indicate cells have no any custom column style.
        /// </summary>
        public bool AllDefault
        {
            get { return _baseColIndex < 0 && _defaultColumnXf<0; }
        }

        #endregion
    }
}
