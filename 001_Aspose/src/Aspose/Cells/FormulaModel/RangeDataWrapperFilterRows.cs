/*
 * Presents a chosen list of rows of a wrapped range as a smaller range. Row i of this view is row
 * _indices[i] of the wrapped range, and columns pass through unchanged. Subclasses supply MoveTo
 * and MoveNext for ordered or unordered index lists, while this base keeps the mapping, the counts
 * and the enumerable edges. Edges are found lazily: the first edge property read calls InitEdge,
 * which walks the wrapped range once and sets MASK_EDGEINITED in _options, and InitEmpty sets the
 * same flag with every edge at -1. A separate bound on where the wrapped range's data ends only
 * shrinks as failed moves reveal it, so later moves can return false without touching the wrapped
 * range.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// 根据指定的行筛选数据
    /// </summary>
    internal abstract class RangeDataWrapperFilterRows : RangeDataWrapperWrapper
    {
        /// <summary>
        /// Bit in _options that marks the enumerable edges as final, whether InitEdge computed them
        /// or InitEmpty set them to -1. When the options passed to the copy constructor carry it,
        /// the cached edges are copied.
        /// </summary>
        protected const int MASK_EDGEINITED = 0x80;
        protected const int MASK_LASTDEFINED3 = 0x80;

        /// <summary>
        /// Selected rows of the wrapped range. The InOrder subclass relies on the values ascending.
        /// Element [0] and the last element are read directly, so an empty array would throw
        /// wherever those reads happen.
        /// </summary>
        protected readonly int[] _indices;
        /// <summary>
        /// Edges of the filtered view. InitEdge sets the rows to positions in _indices, and the
        /// columns are columns of the wrapped range. All are -1 when the view has no data.
        /// </summary>
        protected int _minEnumerableRow;
        protected int _minEnumerableCol;
        protected int _maxEnumerableCol;

        /// <summary>
        /// Last cell of the wrapped range that may still hold data, given as a row plus the column
        /// limit on that row. It starts at the wrapped range's edge or its last cell and is lowered
        /// as moves fail. Selected rows beyond it are then skipped without calling the wrapped
        /// range.
        /// </summary>
        protected int _wrapperMaxEnumerableRow;
        protected int _wrapperMaxEnumerableColOfMaxRow;

        /// <summary>
        /// Subclasses forward to InitEdge(bool) with their own disorder flag. The edge properties
        /// call it until MASK_EDGEINITED is set.
        /// </summary>
        protected abstract void InitEdge();

        /// <summary>
        /// Current position in _indices, or -1 before the first MoveNext. RowIndex reports it.
        /// </summary>
        protected int _pos = -1;
        /// <summary>
        /// -1 means not yet known. CheckEnumerableEdgeInited treats any larger value as already
        /// probed and returns false.
        /// </summary>
        protected int _maxEnumerableRow = -1;

        internal RangeDataWrapperFilterRows(RefMode refMode, FormulaNodeType baseType, 
            IRangeDataWrapperFormulaNode source, int[] indices, bool disorder)
            : base(source, refMode, baseType)
        {
            _indices = indices;
            // Tightens the wrapped-range bound at once, and can mark the view empty before any
            // enumeration.
            InitBySourceEdge(disorder);
        }

        protected RangeDataWrapperFilterRows(RangeDataWrapperFilterRows source, int options, 
            IRangeDataWrapperFormulaNode wrapper)
            : base(wrapper, options)
        {
            _indices = source._indices;
            // Options carrying MASK_EDGEINITED come from GetInstance with the same data, so the
            // cached edges and bound are copied. Without it they are recomputed against the new
            // wrapper.
            if ((options & MASK_EDGEINITED) != 0)
            {
                _minEnumerableRow = source._minEnumerableRow;
                _maxEnumerableRow = source._maxEnumerableRow;
                _minEnumerableCol = source._minEnumerableCol;
                _maxEnumerableCol = source._maxEnumerableCol;
                _wrapperMaxEnumerableRow = source._wrapperMaxEnumerableRow;
                _wrapperMaxEnumerableColOfMaxRow = source._wrapperMaxEnumerableColOfMaxRow;
            }
            else
            {
                // The source's concrete type decides whether the indices are tested as unordered.
                InitBySourceEdge(source is RangeDataWrapperFilterRowsNoOrder);
            }
        }

        private void InitBySourceEdge(bool disorder)
        {
            var wrapper = _wrapper;
            // The selection can only be tested against the wrapped range's edges when those are
            // known. Otherwise the bound is the whole range's last cell.
            if (wrapper.EnumerableEdgeInited)
            {
                _wrapperMaxEnumerableRow = wrapper.MaxEnumerableRowIndex;
                _wrapperMaxEnumerableColOfMaxRow = wrapper.MaxEnumerableColumnIndex;
                if (_wrapperMaxEnumerableRow < 0)
                {
                    //源范围没有数据
                    InitEmpty();
                }
                else if (disorder)
                {
                    // Unordered indices make the view empty only if no index falls inside the
                    // wrapped data rows. For example, indices {9, 2} against data rows 3 to 7
                    // match none, so InitEmpty runs. With {9, 4} the scan stops at 4 and the edges
                    // stay open.
                    int minWrapperRow = wrapper.MinEnumerableRowIndex;
                    int row = _indices[0];
                    if (row < minWrapperRow || row > _wrapperMaxEnumerableRow)
                    {
                        bool inited = true;
                        if (_indices.Length > 1)
                        {
                            for (int n = 1; n < _indices.Length; n++)
                            {
                                row = _indices[n];
                                if (row >= minWrapperRow && row <= _wrapperMaxEnumerableRow)
                                {
                                    inited = false;
                                    break;
                                }
                            }
                        }
                        if (inited)
                        {
                            InitEmpty();
                        }
                    }
                }
                else
                {
                    // Ordered indices need only their ends checked. With data rows 5 to 8, indices
                    // {1, 2} end below 5 and {10, 12} start above 8, so both give an empty view.
                    if (_indices[0] > _wrapperMaxEnumerableRow
                        || _indices[_indices.Length - 1] < wrapper.MinEnumerableRowIndex)
                    {
                        InitEmpty();
                    }
                }
            }
            else
            {
                _wrapperMaxEnumerableRow = wrapper.RowCount - 1;
                _wrapperMaxEnumerableColOfMaxRow = wrapper.ColumnCount - 1;
            }
        }

        /// <summary>
        /// Reports whether the edges are settled without a full InitEdge walk. It returns true when
        /// they are already initialised, or when the wrapped range's row span proves that no
        /// selected row can hold data, in which case InitEmpty is called. False means enumeration
        /// must find out. It stores the wrapped range's MaxEnumerableRowIndex in _maxEnumerableRow,
        /// so a later call returns false early.
        /// </summary>
        protected bool CheckEnumerableEdgeInited(bool disorder)
        {
            if ((_options & MASK_EDGEINITED) != 0)
                return true;

            if (_maxEnumerableRow > -1)
                return false;

            if (!_wrapper.EnumerableEdgeInited)
                return false;

            _maxEnumerableRow = _wrapper.MaxEnumerableRowIndex;
            if (_maxEnumerableRow < 0)
            {
                InitEmpty();
                return true;
            }


            // A first index equal to the last data row means that row still has data to enumerate.
            if (_maxEnumerableRow == _indices[0])
            {
                return false;
            }

            // All data lies above the first index. For unordered indices, any later index at or
            // below the last data row still needs enumeration. For example, with last data row 4
            // and indices {6, 3}, index 3 is at most 4, so the method returns false.
            if (_maxEnumerableRow < _indices[0])
            {
                if (disorder)
                {
                    for (int n = 1; n < _indices.Length; n++)
                    {
                        if (_indices[n] <= _maxEnumerableRow)
                            return false;
                    }
                }
                InitEmpty();
                return true;
            }

            _minEnumerableRow = _wrapper.MinEnumerableRowIndex;
            // Mirror test at the low end: data starts after the last index. Unordered indices are
            // scanned backwards for one at or above the first data row.
            if (_minEnumerableRow > _indices[_indices.Length - 1])
            {
                if (disorder)
                {
                    for (int n = _indices.Length - 2; n > -1; n--)
                    {
                        if (_indices[n] >= _minEnumerableRow)
                            return false;
                    }
                }
                InitEmpty();
                return true;
            }

            return false;
        }
        /// <summary>
        /// 初始化边界
        /// </summary>
        /// <param name="disorder"></param>
        protected void InitEdge(bool disorder)
        {
            // Walks every selected row to find the first and last positions whose wrapped row
            // holds data, and the least and greatest data columns over those rows, tightening the
            // wrapped-range bound on the way. It must not disturb a position the caller is
            // iterating from: mid-enumeration it walks a copy, or, when no copy is given, it saves
            // the wrapped range's position and restores it at the end.
            IRangeDataWrapperFormulaNode temp;
            int savedRow;
            int savedCol;
            // Before the first move, or with an idle wrapped range, no position needs keeping.
            if (_pos < 0 || _wrapper.IsIdle)
            {
                temp = _wrapper;
                savedRow = -1;
                savedCol = -1;
            }
            else
            {
                temp = _wrapper.GetCopy();
                if (temp == null)
                {
                    temp = _wrapper;
                    savedRow = temp.RowIndex;
                    savedCol = temp.ColumnIndex;

                    // A saved position outside the range is not restored later.
                    if (!(savedRow >= 0 && savedCol >= 0 && savedRow < temp.RowCount && savedCol < temp.ColumnCount))
                    {
                        savedRow = -1;
                        savedCol = -1;
                    }
                }
                else
                {
                    savedRow = -1;
                    savedCol = -1;
                }
            }
            // Highest column any row can reach. Once the running maximum equals it, no row scan
            // can raise it, so later rows skip scanning.
            int maxCol = temp.EnumerableEdgeInited ? temp.MaxEnumerableColumnIndex : (temp.ColumnCount - 1);
            int minColInMinRow = -1;
            int maxColInMinRow = -1;
            for (int n = 0; n < _indices.Length; n++)
            {
                int row = _indices[n];
                // Past the bound, ascending indices can only grow further, so the walk ends.
                // Unordered ones may come back in range, so only this one is skipped.
                if (row > _wrapperMaxEnumerableRow)
                {
                    if (!disorder)
                        break;
                    continue;
                }
                // MoveTo failing at column 0 means no data at or after this row. At row 0 the
                // whole range is empty; otherwise the bound drops to the previous row's last
                // column.
                if (!temp.MoveTo(row, 0))
                {
                    if (row == 0)
                    {
                        InitEmpty();
                        return;
                    }
                    _wrapperMaxEnumerableRow = row - 1;
                    _wrapperMaxEnumerableColOfMaxRow = temp.EnumerableEdgeInited
                        ? temp.MaxEnumerableColumnIndex : (temp.ColumnCount - 1);
                    if (!disorder)
                        break;
                }
                int tempRow = temp.RowIndex;
                // The wrapped range may land on a later row when this one is empty. Only a landing
                // on the requested row counts as data for position n.
                if (tempRow == row)
                {
                    _maxEnumerableRow = n;
                    int tempCol = temp.ColumnIndex;
                    // The first row with data fixes the minimum position. From then on the column
                    // pair accumulates the least first column and the greatest last column over
                    // all data rows.
                    if (minColInMinRow < 0)
                    {
                        _minEnumerableRow = n;
                        minColInMinRow = tempCol;
                        maxColInMinRow = tempCol;
                    }
                    else if (tempCol < minColInMinRow)
                    {
                        minColInMinRow = tempCol;
                    }

                    if (maxColInMinRow == maxCol)
                        continue;
                    // When this row starts at or near the running maximum, it is scanned with
                    // MoveNext until the row changes, and the last column seen is this row's end.
                    // MoveNext failing means this row ends all data, so the bound shrinks to its
                    // last cell.
                    if (tempCol >= maxColInMinRow - 1)
                    {
                        //最大列可能从头开始
                        while (true)
                        {
                            if (!temp.MoveNext())
                            {
                                if (_wrapperMaxEnumerableRow >= row)
                                {
                                    _wrapperMaxEnumerableRow = row;
                                    _wrapperMaxEnumerableColOfMaxRow = tempCol;
                                }
                                break;
                            }
                            if (temp.RowIndex != row)
                            {
                                break;
                            }
                            tempCol = temp.ColumnIndex;
                        }
                        if (tempCol > maxColInMinRow)
                        {
                            maxColInMinRow = tempCol;
                        }
                    }
                    else if (maxColInMinRow < maxCol)
                    {
                        // Otherwise the already known span is skipped. The scan runs only when the
                        // bound allows data past column maxColInMinRow on this row: it jumps to
                        // the next column and scans the rest. For example, with a running maximum
                        // of 4 and a row starting at column 1, it calls MoveTo(row, 5) and scans
                        // on from there.
                        if (_wrapperMaxEnumerableRow > row
                            || (_wrapperMaxEnumerableRow == row && _wrapperMaxEnumerableColOfMaxRow > maxColInMinRow))
                        {
                            if (temp.MoveTo(row, maxColInMinRow + 1))
                            {
                                // Landing on a later row means nothing lies past the running
                                // maximum on this row.
                                if (temp.RowIndex != row)
                                    continue;

                                tempCol = temp.ColumnIndex;
                                while (true)
                                {
                                    if (!temp.MoveNext())
                                    {
                                        if (_wrapperMaxEnumerableRow >= row)
                                        {
                                            _wrapperMaxEnumerableRow = row;
                                            _wrapperMaxEnumerableColOfMaxRow = tempCol;
                                        }
                                        break;
                                    }
                                    if (temp.RowIndex != row)
                                    {
                                        break;
                                    }
                                    tempCol = temp.ColumnIndex;
                                }
                                maxColInMinRow = tempCol;
                            }
                            else if (_wrapperMaxEnumerableRow >= row)
                            {
                                _wrapperMaxEnumerableRow = row;
                                _wrapperMaxEnumerableColOfMaxRow = maxColInMinRow;
                            }
                        }
                    }
                }
            }
            // No selected row held data.
            if (minColInMinRow < 0)
            {
                InitEmpty();
            }
            else
            {
                _options |= MASK_EDGEINITED;
                _minEnumerableCol = minColInMinRow;
                _maxEnumerableCol = maxColInMinRow;
            }
            // Puts the wrapped range back where it was. A copy used for the walk is marked idle
            // instead.
            if (savedRow > -1)
            {
                temp.MoveTo(savedRow, savedCol);
            }
            else if (!ReferenceEquals(temp, _wrapper))
            {
                temp.IsIdle = true;
            }
        }

        #region IRangeDataWrapper 成员

        public override int RowIndex
        {
            get
            {
                return _pos;
            }
        }

        public override int DataIndex
        {
            get
            {
                // Example: position 2 in a 5-column range at column 3 gives 2 * 5 + 3 = 13.
                return _pos * _wrapper.ColumnCount + _wrapper.ColumnIndex;
            }
        }

        public override int RowCount
        {
            get
            {
                return _indices.Length;
            }
        }

        public override int DataCount
        {
            get
            {
                return _indices.Length * _wrapper.ColumnCount;
            }
        }

        public override bool Single
        {
            get
            {
                return _indices.Length == 1 && _wrapper.SingleColumn;
            }
        }

        public override bool SingleRow
        {
            get
            {
                return _indices.Length == 1;
            }
        }

        public override IFormulaCalcNode GetValue(int row, int column)
        {
            // The row is a position in _indices and is mapped to its wrapped row; the column
            // passes through.
            return _wrapper.GetValue(_indices[row], column);
        }

        public override void ResetIterator()
        {
            _pos = -1;
        }

        public override bool MoveToSequence(int dataIndex)
        {
            int columnCount = _wrapper.ColumnCount;
            // Inverse of DataIndex: 13 with 5 columns becomes MoveTo(2, 3).
            return MoveTo(dataIndex / columnCount, dataIndex % columnCount);
        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            return _wrapper.GetSingleRow(_indices[row]);
        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount,
            RefMode refMode, FormulaNodeType baseType)
        {
            return _wrapper.GetSingleRow(_indices[row], colOffset, colCount, refMode, baseType);
        }

        public override int MaxEnumerableRowIndex
        {
            get
            {
                // Runs the subclass InitEdge on the first read; later reads use the cached fields.
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                return _maxEnumerableRow;
            }
        }

        public override int MaxEnumerableColumnIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                return _maxEnumerableCol;
            }
        }

        public override int MinEnumerableRowIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                return _minEnumerableRow;
            }
        }

        public override int MinEnumerableColumnIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                return _minEnumerableCol;
            }
        }

        public override int MinEnumerableDataIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                // Flattened like DataIndex: minimum position 1 and minimum column 2 with 5 columns
                // give 7. An empty view, with -1 edges, yields -ColumnCount - 1.
                return _minEnumerableRow * _wrapper.ColumnCount + _minEnumerableCol;
            }
        }

        public override int MaxEnumerableDataIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                return _maxEnumerableRow * _wrapper.ColumnCount + _maxEnumerableCol;
            }
        }

        #endregion

        /// <summary>
        /// Settles the edges with -1 everywhere. The subclasses' MoveNext then returns false at
        /// once, because it sees the flag with _minEnumerableRow below zero. Their MoveTo rejects
        /// every row, since each is above _maxEnumerableRow.
        /// </summary>
        protected void InitEmpty()
        {
            _options |= MASK_EDGEINITED;
            _minEnumerableRow = -1;
            _maxEnumerableRow = -1;
            _minEnumerableCol = -1;
            _maxEnumerableCol = -1;
        }
    }
}
