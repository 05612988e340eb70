/*
 * Presents several range blocks placed side by side as one range: the row count is read from the
 * first block, and the column count is the sum of the block widths. Cell lookups and column or row
 * slices map a combined column to a block and a local column with a binary search over the
 * cumulative end array. Iteration runs row by row and, within a row, block by block; each
 * block-and-row pair is a segment, and each block's own iterator is advanced in step with it. A
 * segment whose block default differs from the combined default is walked cell by cell; otherwise
 * only the block's own items are visited. Enumerable edges are computed lazily and cached under an
 * option bit.
 */
using System;
using Aspose.Cells.Collections;
using Aspose.Cells.FormulaCalc;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Horizontal concatenate
    /// </summary>
    internal class RangeDataWrapperConcatH : RangeDataWrapperAbstract
    {
        #region const
        /// <summary>
        /// MASK_EDGEINITED is set once the four edge fields hold computed values; MASK_SKIPDEFAULT
        /// is set while the current segment visits only the block's own items instead of every
        /// cell.
        /// </summary>
        protected const int MASK_EDGEINITED = 0x80,
            MASK_SKIPDEFAULT = 0x100,
            MASK_LASTDEFINED2 = 256;
        #endregion

        #region field
        /// <summary>
        /// Blocks in left-to-right order; their iterators are driven by this object's MoveNext and
        /// MoveTo.
        /// </summary>
        private readonly IRangeDataWrapperFormulaNode[] _wrappers;

        /// <summary>
        /// Default of the combined range; any block whose default differs from it has every one of
        /// its cells visited during iteration.
        /// </summary>
        private readonly IFormulaCalcNode _defaultValue;

        private readonly int _rowCount;

        private readonly int _colCount;

        private readonly int[] _colEnds;

        /// <summary>
        /// One flag per block, true once that block's iterator has no further item to offer.
        /// </summary>
        private readonly BoolArray _wrappersEnd;

        /// <summary>
        /// Index of the block of the current segment; it becomes -1 once iteration runs past the
        /// last row, and MoveNext then returns false until ResetIterator.
        /// </summary>
        private int _wrapperIndex;

        /// <summary>
        /// _segRowIndex is the current row and _segColIndex the column inside the current block, -1
        /// before the first MoveNext; the four edge fields stay -1 until InitEdge fills them.
        /// </summary>
        private int
                _segRowIndex = -1,
                _segColIndex = -1,
                _minEnumRow = -1,
                _maxEnumRow = -1,
                _minEnumCol = -1,
                _maxEnumCol = -1;

        #endregion

        #region construct

        internal RangeDataWrapperConcatH(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode[] wrappers, IFormulaCalcNode defaultValue)
            : base(refMode, baseType)
        {
            this._wrappers = wrappers;
            _defaultValue = defaultValue;
            // Only the first block's row count is read.
            _rowCount = wrappers[0].RowCount;

            // _colEnds holds the exclusive end column of each block in the combined layout. For
            // example, widths 3, 2 and 4 give {3, 5, 9} and 9 columns. It is written only in the
            // constructors and is shared by copies that keep the same blocks.
            _colEnds = new int[wrappers.Length];
            int col = 0;
            for (int i = 0; i < wrappers.Length; i++)
            {
                int colCount = wrappers[i].ColumnCount;
                col += colCount;
                _colEnds[i] = col;
            }
            _colCount = col;

            // The end flags start cleared and are filled by the first MoveNext or MoveTo.
            _wrappersEnd = BoolArray.CreateBoolArray(wrappers.Length);
        }

        /// <summary>
        /// Copying constructor: options, default, width and end array come from the source, and
        /// copiedWrapper says whether the given blocks are copies of the source's blocks in their
        /// current positions.
        /// </summary>
        private RangeDataWrapperConcatH(RangeDataWrapperConcatH source, IRangeDataWrapperFormulaNode[] wrappers, bool copiedWrapper)
            : base(source._options)
        {
            this._wrappers = wrappers;
            _wrappersEnd = (BoolArray)source._wrappersEnd.GetCopy();
            _defaultValue = source._defaultValue;
            _colCount = source._colCount;
            _colEnds = source._colEnds;

            // When the blocks are copies of the source's blocks, the cursor state is kept
            // alongside them. Otherwise the blocks have new shapes: the row count is re-read, the
            // column ends are rebuilt, the edge cache and the mode flag are cleared, and the
            // caller must call ResetIterator.
            if (copiedWrapper)
            {
                _rowCount = source._rowCount;
                _wrapperIndex = source._wrapperIndex;
                _segRowIndex = source._segRowIndex;
                _segColIndex = source._segColIndex;
                _minEnumRow = source._minEnumRow;
                _maxEnumRow = source._maxEnumRow;
                _minEnumCol = source._minEnumCol;
                _maxEnumCol = source._maxEnumCol;
            }
            else
            {
                _rowCount = wrappers[0].RowCount;
                _colEnds = new int[wrappers.Length];
                int col = 0;
                for (int i = 0; i < wrappers.Length; i++)
                {
                    col += wrappers[i].ColumnCount;
                    _colEnds[i] = col;
                }
                // Clearing the edge bit makes the next edge query recompute from the new blocks,
                // starting from the -1 values the field initializers gave this object.
                _options &= ~(MASK_EDGEINITED | MASK_SKIPDEFAULT);
            }
        }
        #endregion

        #region impl
        /// <summary>
        /// Each block is copied, and passing true carries the cursor fields along with the block
        /// copies.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            IRangeDataWrapperFormulaNode[] wrappers = new IRangeDataWrapperFormulaNode[this._wrappers.Length];
            for (int i = wrappers.Length - 1; i > -1; i--)
            {
                wrappers[i] = this._wrappers[i].GetCopy();
            }
            return new RangeDataWrapperConcatH(this, wrappers, true);
        }

        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            IRangeDataWrapperFormulaNode[] wrappers = new IRangeDataWrapperFormulaNode[this._wrappers.Length];
            for (int i = wrappers.Length - 1; i > -1; i--)
            {
                wrappers[i] = this._wrappers[i].GetCopy(relInfo);
            }
            return new RangeDataWrapperConcatH(this, wrappers, true);
        }

        /// <summary>
        /// Reverses the block order and each block. Widths 3, 2 and 4 become 4, 2 and 3 with ends
        /// {4, 6, 9}, so the constructor is told to rebuild the ends and the iterator is reset.
        /// </summary>
        public override IRangeDataWrapperFormulaNode Reverse()
        {
            IRangeDataWrapperFormulaNode[] wrappers = new IRangeDataWrapperFormulaNode[this._wrappers.Length];
            for (int i = wrappers.Length - 1; i > -1; i--)
            {
                wrappers[i] = this._wrappers[wrappers.Length - i - 1].Reverse();
            }
            RangeDataWrapperConcatH wrapper = new RangeDataWrapperConcatH(this, wrappers, false);
            wrapper.ResetIterator();
            return wrapper;
        }

        /// <summary>
        /// Blocks side by side become blocks stacked in the same order: each block is transposed
        /// and handed to the vertical concatenation with the same default.
        /// </summary>
        public override IRangeDataWrapperFormulaNode Transpose()
        {
            IRangeDataWrapperFormulaNode[] wrappers = new IRangeDataWrapperFormulaNode[_wrappers.Length];
            for (int i = wrappers.Length - 1; i > -1; i--)
            {
                wrappers[i] = _wrappers[i].Transpose();
            }
            return new RangeDataWrapperConcatV(RefMode, BaseType, wrappers, _defaultValue);
        }

        /// <summary>
        /// whether has any variable item
        /// </summary>
        public override bool ContainsVariableItem
        {
            get
            {
                // True as soon as any block has a variable item.
                foreach (IRangeDataWrapperFormulaNode wrapper in _wrappers)
                {
                    if (wrapper.ContainsVariableItem) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Row count
        /// </summary>
        public override int RowCount => _rowCount;

        /// <summary>
        /// Column count
        /// </summary>
        public override int ColumnCount => _colCount;

        /// <summary>
        /// Data count
        /// </summary>
        public override int DataCount => _rowCount * _colCount;

        /// <summary>
        /// Whether it's just a single.
        /// </summary>
        public override bool Single => false;

        /// <summary>
        /// Whether has single row
        /// </summary>
        public override bool SingleRow => _rowCount < 2;

        /// <summary>
        /// Whether has single column
        /// </summary>
        public override bool SingleColumn => false;

        /// <summary>
        /// Current row index
        /// </summary>
        public override int RowIndex => _segRowIndex;

        /// <summary>
        /// Current column index
        /// </summary>
        public override int ColumnIndex => _wrapperIndex == 0 ? _segColIndex : _colEnds[_wrapperIndex - 1] + _segColIndex;

        /// <summary>
        /// Gets an item of this wrapper.
        /// </summary>
        /// <param name="row">the row</param>
        /// <param name="col">the column</param>
        /// <returns>item</returns>
        public override IFormulaCalcNode GetValue(int row, int col)
        {
            // Columns before the first end belong to block 0 unchanged. Otherwise a miss returns
            // the complement of the insertion point, the first end greater than col, which is the
            // block index; with ends {3, 5, 9}, col 4 returns -2, giving block 1 at local column 4
            // - 3 = 1.
            if (col < _colEnds[0])
            {
                return _wrappers[0].GetValue(row, col);
            }

            int index = Array.BinarySearch(_colEnds, col);

            if (index < 0)
            {
                // -index - 2 is at least 0 here because col is not below _colEnds[0], so the
                // insertion point is 1 or more.
                return _wrappers[-index - 1].GetValue(row, col - _colEnds[-index - 2]);
            }

            // An exact hit means col equals a block's end, so it is the first column of the next
            // block; with ends {3, 5, 9}, col 5 is block 2, column 0.
            return _wrappers[index + 1].GetValue(row, 0);
        }

        /// <summary>
        /// This only forces a restart on the next MoveNext.
        /// </summary>
        public override void ResetIterator()
        {
            // _wrapperIndex 0 lets MoveNext pass its end check, and _segColIndex -1 makes it
            // rewind every block before moving.
            _wrapperIndex = 0;
            _segColIndex = -1;
        }

        /// <summary>
        /// Advances to the next cell to visit, row by row and block by block, and returns false
        /// when no cell is left.
        /// </summary>
        public override bool MoveNext()
        {
            if (_wrapperIndex < 0)
            {
                return false;
            }

            // First call after a reset: each block is rewound and stepped onto its first item,
            // with empty blocks marked ended; starting from block -1 at row 0 makes MoveToNextSeg
            // land on block 0.
            if (_segColIndex < 0)
            {
                for (int i = 0; i < _wrappers.Length; i++)
                {
                    _wrappers[i].ResetIterator();
                    _wrappersEnd[i] = !_wrappers[i].MoveNext();
                }
                _wrapperIndex = -1;
                _segRowIndex = 0;
                return MoveToNextSeg();
            }

            IRangeDataWrapperFormulaNode wrapper = _wrappers[_wrapperIndex];

            // Dense segment: if the block's iterator sits on the cell just visited, it is stepped
            // on, so it stays on or ahead of the cursor for Current.
            if ((_options & MASK_SKIPDEFAULT) == 0)
            {
                if (!_wrappersEnd[_wrapperIndex] && _segColIndex == wrapper.ColumnIndex && _segRowIndex == wrapper.RowIndex && !wrapper.MoveNext())
                {
                    _wrappersEnd[_wrapperIndex] = true;
                }

                // Then the cursor moves one local column; leaving the block's width ends the
                // segment.
                _segColIndex++;
                if (_segColIndex < wrapper.ColumnCount)
                {
                    return true;
                }
            }
            else if (!wrapper.MoveNext())
            {
                // Sparse segment: the block's iterator is the cursor itself, so an exhausted block
                // ends the segment.
                _wrappersEnd[_wrapperIndex] = true;
            }
            else if (wrapper.RowIndex == _segRowIndex)
            {
                // The next item is still on this row, so the cursor jumps straight to its column;
                // an item on a later row is left in place for when that row's segment starts.
                _segColIndex = wrapper.ColumnIndex;
                return true;
            }
            return MoveToNextSeg();
        }

        /// <summary>
        /// Gets the current member
        /// </summary>
        public override IFormulaCalcNode Current
        {
            get
            {
                // The block's iterator sits on the current cell only when that cell holds one of
                // its items; any other cell of a dense segment reads as the block's default.
                IRangeDataWrapperFormulaNode wrapper = _wrappers[_wrapperIndex];

                return _segColIndex == wrapper.ColumnIndex && _segRowIndex == wrapper.RowIndex ? wrapper.Current : wrapper.DefaultValue;
            }
        }

        /// <summary>
        /// Move to cell of specified data index, where index = rowIndex * ColumnCount + ColumnIndex
        /// </summary>
        /// <param name="dataIndex">data index</param>
        /// <returns>succeed or no</returns>
        public override bool MoveToSequence(int dataIndex)
        {
            // Row-major split: with 9 columns, data index 23 gives row 2, column 5.
            return MoveTo(dataIndex / _colCount, dataIndex % _colCount);
        }

        /// <summary>
        /// Move to cell of specified location.
        /// </summary>
        /// <param name="row">row index</param>
        /// <param name="col">column index</param>
        /// <returns>succeed or no</returns>
        public override bool MoveTo(int row, int col)
        {
            // Fast paths on the current row: the same column needs nothing, and the next column is
            // reached with one MoveNext step.
            if (_wrapperIndex > -1 && row == _segRowIndex)
            {
                if (col == ColumnIndex)
                {
                    return true;
                }
                if (col == ColumnIndex + 1)
                {
                    return MoveNext();
                }
            }
            // The target block is found as in GetValue: a miss gives the insertion point, and an
            // exact hit on an end means the next block.
            int wrapperIndex = Array.BinarySearch(_colEnds, col);
            if (wrapperIndex < 0)
            {
                wrapperIndex = -wrapperIndex - 1;
            }
            else
            {
                wrapperIndex++;
            }
            _wrapperIndex = wrapperIndex;

            IRangeDataWrapperFormulaNode[] wrappers = _wrappers;
            BoolArray wpEnds = _wrappersEnd;
            // Blocks left of the target are done with this row, so they are placed at the start of
            // the next row, or marked ended when this is the last row; col then becomes local to
            // the target block.
            if (wrapperIndex > 0)
            {
                col -= _colEnds[wrapperIndex - 1];
                if (row + 1 < _rowCount)
                {
                    for (int i = 0; i < wrapperIndex; i++)
                    {
                        wpEnds[i] = !wrappers[i].MoveTo(row + 1, 0);
                    }
                }
                else
                {
                    wpEnds.Fill(0, wrapperIndex, true);
                }
            }

            IRangeDataWrapperFormulaNode wrapper = wrappers[wrapperIndex];

            // The target block goes to the local cell and the blocks to its right go to the start
            // of this row, so every iterator is positioned for the cells still ahead in row-major
            // order.
            wpEnds[wrapperIndex] = !wrapper.MoveTo(row, col);

            if (wrapperIndex + 1 < wrappers.Length)
            {
                for (int i = wrapperIndex + 1; i < wrappers.Length; i++)
                {
                    wpEnds[i] = !wrappers[i].MoveTo(row, 0);
                }
            }

            // Same choice as InitSeg: a block whose default differs is walked cell by cell from
            // the requested column.
            if (!wrapper.DefaultValue.EqualsValue(_defaultValue))
            {
                _options &= ~MASK_SKIPDEFAULT;
                _segRowIndex = row;
                _segColIndex = col;
                return true;
            }

            // With the shared default, a block that has no item left on this row sends the search
            // on to the next segment; otherwise the cursor stops at the block's next item, which
            // may lie right of col.
            if (wpEnds[wrapperIndex] || wrapper.RowIndex != row)
            {
                _segRowIndex = row;
                return MoveToNextSeg();
            }

            _options |= MASK_SKIPDEFAULT;
            _segRowIndex = row;
            _segColIndex = wrapper.ColumnIndex;
            return true;
        }

        /// <summary>
        /// Steps to the next block, wrapping to block 0 of the next row, until InitSeg accepts a
        /// segment; past the last row it parks at -1 and returns false.
        /// </summary>
        private bool MoveToNextSeg()
        {
            _wrapperIndex++;
            if (_wrapperIndex >= _wrappers.Length)
            {
                _segRowIndex++;
                if (_segRowIndex >= _rowCount)
                {
                    _wrapperIndex = -1;
                    return false;
                }
                else
                {
                    _wrapperIndex = 0;
                }
            }

            if (InitSeg())
            {
                return true;
            }

            // Segments that InitSeg rejects are skipped one by one; with three blocks and only
            // block 2 having items on row 0, blocks 0 and 1 are passed to reach it.
            while (true)
            {
                _wrapperIndex++;
                if (_wrapperIndex == _wrappers.Length)
                {
                    _segRowIndex++;
                    if (_segRowIndex >= _rowCount)
                    {
                        _wrapperIndex = -1;
                        return false;
                    }

                    _wrapperIndex = 0;
                }

                if (InitSeg())
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Chooses how the current segment is walked and sets its starting local column; returns
        /// false when the segment has nothing to visit.
        /// </summary>
        private bool InitSeg()
        {
            IRangeDataWrapperFormulaNode wrapper = _wrappers[_wrapperIndex];
            if (!wrapper.DefaultValue.EqualsValue(_defaultValue))
            {
                _options &= ~MASK_SKIPDEFAULT;
                _segColIndex = 0;
                return true;
            }

            // With the shared default, a segment whose block has no item on this row has nothing
            // to visit.
            if (_wrappersEnd[_wrapperIndex] || _segRowIndex != wrapper.RowIndex)
            {
                return false;
            }

            // The segment starts at the block's next item, which MoveNext or MoveTo has already
            // positioned.
            _options |= MASK_SKIPDEFAULT;
            _segColIndex = wrapper.ColumnIndex;
            return true;
        }

        /// <summary>
        /// default value
        /// </summary>
        public override IFormulaCalcNode DefaultValue => _defaultValue;

        /// <summary>
        /// default value with out recursion
        /// </summary>
        public override IFormulaCalcNode DefaultValueWithoutRecursion => _defaultValue;

        /// <summary>
        /// Gets a wrapper only contains the specified row of this wrapper.
        /// </summary>
        /// <param name="row">row index</param>
        /// <returns>Wrapper</returns>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            // A one-row concatenation is already its own row and is returned as is, sharing its
            // cursor.
            if (_rowCount == 1)
            {
                return this;
            }
            // Each block gives its row, and the copying constructor is told to rebuild the ends;
            // the new object's iterator is reset.
            IRangeDataWrapperFormulaNode[] wrappers = new IRangeDataWrapperFormulaNode[_wrappers.Length];
            for (int i = 0; i < wrappers.Length; i++)
            {
                wrappers[i] = _wrappers[i].GetSingleRow(row);
            }
            RangeDataWrapperConcatH wrapper = new RangeDataWrapperConcatH(this, wrappers, false);
            wrapper.ResetIterator();
            return wrapper;
        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            // With one row, this object is returned when it already has the requested mode and
            // type, otherwise a copy updated to them.
            if (_rowCount == 1)
            {
                if (IsOf(refMode, baseType))
                {
                    return this;
                }
                else
                {
                    RangeDataWrapperConcatH wrapper = (RangeDataWrapperConcatH)GetCopy();
                    wrapper.Update(refMode, baseType);
                    return wrapper;
                }
            }

            // The global start column is mapped to a block and a local offset as in GetValue; an
            // exact hit on an end starts the next block at offset 0.
            int wStart;
            if (colOffset < _colEnds[0])
            {
                wStart = 0;
            }
            else
            {
                wStart = Array.BinarySearch(_colEnds, colOffset);
                if (wStart < 0)
                {
                    wStart = -wStart - 1;
                    colOffset -= _colEnds[wStart - 1];
                }
                else
                {
                    wStart++;
                    colOffset = 0;
                }
            }

            // A span that fits inside the starting block is served by that block alone.
            if (colOffset + colCount <= _wrappers[wStart].ColumnCount)
            {
                return _wrappers[wStart].GetSingleRow(row, colOffset, colCount, refMode, baseType);
            }

            // The exclusive global end is the block's start plus the local offset plus colCount,
            // and it is searched among the later ends; an exact hit means the span ends with that
            // block. With ends {3, 5, 9}, colOffset 4 and colCount 4: start block 1 at offset 1,
            // global end 8, a miss, so block 2.
            int wEnd = Array.BinarySearch(_colEnds, wStart + 1, _colEnds.Length - wStart - 1, (wStart == 0 ? colOffset : colOffset + _colEnds[wStart - 1]) + colCount);
            if (wEnd < 0)
            {
                wEnd = -wEnd - 1;
            }

            IRangeDataWrapperFormulaNode[] wrappers = new IRangeDataWrapperFormulaNode[wEnd - wStart + 1];
            // The first piece runs from the local offset to its block's end and the last from
            // column 0 to the global end; in the example that is 1 column of block 1 and 8 - 5 = 3
            // columns of block 2.
            wrappers[0] = _wrappers[wStart].GetSingleRow(row, colOffset, _wrappers[wStart].ColumnCount - colOffset, refMode, baseType);
            wrappers[wrappers.Length - 1] = _wrappers[wEnd].GetSingleRow(row, 0, (wStart == 0 ? colOffset : colOffset + _colEnds[wStart - 1]) + colCount - _colEnds[wEnd - 1], refMode, baseType);
            if (wStart + 1 < wEnd)
            {
                // Blocks strictly between the first and last are taken whole.
                for (int i = wStart + 1; i < wEnd; i++)
                {
                    wrappers[i - wStart] = _wrappers[i].GetSingleRow(row, 0, _wrappers[i].ColumnCount, refMode, baseType);
                }
            }
            // The pieces form a new concatenation under the requested mode and type.
            return new RangeDataWrapperConcatH(refMode, baseType, wrappers, _defaultValue);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int col)
        {
            // A column lies in one block only, so it is taken from that block using the same
            // lookup as GetValue.
            if (col < _colEnds[0])
            {
                return _wrappers[0].GetSingleColumn(col);
            }

            int index = Array.BinarySearch(_colEnds, col);

            if (index < 0)
            {
                return _wrappers[-index - 1].GetSingleColumn(col - _colEnds[-index - 2]);
            }

            return _wrappers[index + 1].GetSingleColumn(0);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int col, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            // Same lookup as GetValue, with the row range passed through to the block.
            if (col < _colEnds[0])
            {
                return _wrappers[0].GetSingleColumn(col, rowOffset, rowCount, refMode, baseType);
            }

            int index = Array.BinarySearch(_colEnds, col);

            if (index < 0)
            {
                return _wrappers[-index - 1].GetSingleColumn(col - _colEnds[-index - 2], rowOffset, rowCount, refMode, baseType);
            }            
            return _wrappers[index + 1].GetSingleColumn(0, rowOffset, rowCount, refMode, baseType);
        }

        public override IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
        {
            // Copy on write: the new array is made only when a block returns a different object,
            // and the unchanged blocks before it are copied in then; null blocks are skipped and
            // stay null.
            IRangeDataWrapperFormulaNode[] copiedWrappers = null;
            for (int i = 0; i < _wrappers.Length; i++)
            {

                IRangeDataWrapperFormulaNode wrapper = _wrappers[i];
                if (wrapper == null) continue;

                IRangeDataWrapperFormulaNode newWrapper = wrapper.GetCachedWrapper(relInfo);
                if (!ReferenceEquals(newWrapper, wrapper))
                {
                    if (copiedWrappers == null)
                    {
                        copiedWrappers = new IRangeDataWrapperFormulaNode[_wrappers.Length];
                        if (i > 0)
                        {
                            Array.Copy(_wrappers, 0, copiedWrappers, 0, i);
                        }
                    }
                    copiedWrappers[i] = newWrapper;
                }
                else if (copiedWrappers != null)
                {
                    copiedWrappers[i] = newWrapper;
                }
            }

            // Nothing changed returns this; otherwise passing true keeps the cursor fields.
            return copiedWrappers == null ? this : new RangeDataWrapperConcatH(this, copiedWrappers, true);
        }

        public override bool IsIdle
        {
            get
            {
                // Idle only when each non-null block is idle; the setter passes the value to each
                // non-null block.
                for (int i = 0; i < _wrappers.Length; i++)
                {
                    if (_wrappers[i] != null && !_wrappers[i].IsIdle)
                    {
                        return false;
                    }
                }
                return true;
            }
            set
            {
                for (int i = 0; i < _wrappers.Length; i++)
                {
                    if (_wrappers[i] != null)
                    {
                        _wrappers[i].IsIdle = value;
                    }
                }
            }
        }

        public override bool ShiftableRowForRangeFormula
        {
            get
            {
                // Shiftable only when every non-null block is.
                for (int i = 0; i < _wrappers.Length; i++)
                {
                    if (_wrappers[i] != null && !_wrappers[i].ShiftableRowForRangeFormula)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public override bool ShiftableColumnForRangeFormula
        {
            get
            {
                // Shiftable only when every non-null block is.
                for (int i = 0; i < _wrappers.Length; i++)
                {
                    if (_wrappers[i] != null && !_wrappers[i].ShiftableColumnForRangeFormula)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public override bool EnumerableEdgeInited => (this._options & 0x80) != 0;

        public override int MinEnumerableRowIndex
        {
            get
            {
                // 0x80 is MASK_EDGEINITED; each edge getter computes all four edges on first use.
                if ((this._options & 0x80) == 0)
                {
                    this.InitEdge();
                }
                return this._minEnumRow;
            }
        }

        public override int MaxEnumerableRowIndex
        {
            get
            {
                if ((this._options & 0x80) == 0)
                {
                    this.InitEdge();
                }
                return this._maxEnumRow;
            }
        }

        public override int MinEnumerableColumnIndex
        {
            get
            {
                if ((this._options & 0x80) == 0)
                {
                    this.InitEdge();
                }
                return this._minEnumCol;
            }
        }

        public override int MaxEnumerableColumnIndex
        {
            get
            {
                if ((this._options & 0x80) == 0)
                {
                    this.InitEdge();
                }
                return this._maxEnumCol;
            }
        }

        public override int MinEnumerableDataIndex
        {
            get
            {
                if ((this._options & 0x80) == 0)
                {
                    this.InitEdge();
                }
                // No enumerable row gives -1; otherwise a row-major index, so row 1, column 4 with
                // 9 columns gives 13.
                return (this._maxEnumRow < 0) ? -1 : (this._minEnumRow * this._colCount + this._minEnumCol);
            }
        }

        public override int MaxEnumerableDataIndex
        {
            get
            {
                if ((this._options & 0x80) == 0)
                {
                    this.InitEdge();
                }
                // Same row-major index for the last enumerable cell, or -1 when there is none.
                return (this._maxEnumRow < 0) ? -1 : (this._maxEnumRow * this._colCount + this._maxEnumCol);
            }
        }

        /// <summary>
        /// Computes the box of cells that differ from the combined default. Blocks are scanned left
        /// to right, so the first block that contributes sets the minimum column and the last sets
        /// the maximum column, while rows take the minimum and maximum over all contributing
        /// blocks.
        /// </summary>
        private void InitEdge()
        {
            // The flag is set first, so the getters do not call this again.
            this._options |= MASK_EDGEINITED;
            // _rowCount marks that no row has been found yet; it is turned into -1 at the end.
            this._minEnumRow = this._rowCount;
            for (int i = 0; i < this._wrappers.Length; i++)
            {
                IRangeDataWrapperFormulaNode wrapper = this._wrappers[i];
                int maxEnumRowIndex = wrapper.MaxEnumerableRowIndex;
                if (maxEnumRowIndex < 0)
                {
                    // A block with no enumerable row but a different default makes all of its
                    // cells count, over every row.
                    if (!wrapper.DefaultValue.EqualsValue(this._defaultValue))
                    {
                        this._minEnumRow = 0;
                        this._maxEnumRow = this._rowCount - 1;
                        if (this._minEnumCol < 0)
                        {
                            this._minEnumCol = ((i > 0) ? this._colEnds[i - 1] : 0);
                        }
                        this._maxEnumCol = this._colEnds[i] - 1;
                    }
                }
                else
                {
                    // Block edges are local, so the block's start column is added; local columns 0
                    // to 1 of block 1 with ends {3, 5, 9} give 3 to 4.
                    if (this._minEnumCol < 0)
                    {
                        this._minEnumCol = wrapper.MinEnumerableColumnIndex + ((i > 0) ? this._colEnds[i - 1] : 0);
                    }
                    this._maxEnumCol = wrapper.MaxEnumerableColumnIndex + ((i > 0) ? this._colEnds[i - 1] : 0);
                    this._minEnumRow = Math.Min(this._minEnumRow, wrapper.MinEnumerableRowIndex);
                    this._maxEnumRow = Math.Max(this._maxEnumRow, wrapper.MaxEnumerableRowIndex);
                }
            }
            // No block contributed, so the minimum row becomes -1 like the other unset edges.
            if (this._minEnumRow == this._rowCount)
            {
                this._minEnumRow = -1;
            }
        }
        #endregion
    }
}
