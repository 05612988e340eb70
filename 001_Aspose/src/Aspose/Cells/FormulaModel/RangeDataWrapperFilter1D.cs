/*
 * Presents a one-dimensional selection of another range wrapper: items _offset to _end-1 of
 * _indices, each shifted by _indexOffset, name the source data indices shown in order. Reads are
 * passed on to the source's GetValueBySequence. Enumeration moves the source with MoveToSequence
 * and accepts an item only when the source lands exactly on the requested index, which leaves the
 * source positioned for Current. MASK_VERTICAL decides whether the items form a column or a row,
 * and MASK_DISORDER says the indices may not ascend, which turns off the skip-ahead search.
 * Enumerable edges are kept as positions in _indices; InitEdge works them out lazily, and
 * CheckEmpty can settle them early when the source's own edges are known.
 */
using System;
using Aspose.Cells.FormulaModel.CachedSheetEvaluate;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// One demension data wrapper with filter.
    /// </summary>
    internal class RangeDataWrapperFilter1D : RangeDataWrapperWrapper
    {
        protected const int MASK_EDGEINITED = 0x0080;
        protected const int MASK_VERTICAL = 0x0100;
        protected const int MASK_DISORDER = 0x0200;
        protected const int MASK_LASTDEFINED3 = 0x0200;

        /// <summary>
        /// Shared index array of which only the slice from _offset to _end is used; the search in
        /// MoveToSequence relies on the entries ascending unless MASK_DISORDER is set.
        /// </summary>
        readonly int[] _indices;

        readonly int _offset;
        readonly int _end;

        /// <summary>
        /// Added to every entry before it is used as a source data index.
        /// </summary>
        readonly int _indexOffset;

        /// <summary>
        /// Absolute position in _indices of the first item with a value; it starts at _end so that
        /// the first match recorded lowers it.
        /// </summary>
        int _minEnumerable;

        internal RangeDataWrapperFilter1D(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode source, int[] indices,
            bool disorder, bool vertical)
            : this(refMode, baseType, source, indices, 0, indices.Length, 0, disorder, vertical)
        {
        }
        /// <summary>
        /// count items starting at offset form the selection, with _end exclusive; e.g. offset 2
        /// and count 3 use items 2..4.
        /// </summary>
        internal RangeDataWrapperFilter1D(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode source, int[] indices, int offset, int count,
            int indexOffset, bool disorder, bool vertical)
            : base(source, refMode, baseType)
        {
            this._indices = indices;

            this._offset = offset;
            this._end = offset + count;

            this._indexOffset = indexOffset;

            if (vertical)
            {
                this._options |= MASK_VERTICAL;
            }
            if (disorder)
            {
                this._options |= MASK_DISORDER;
            }

            this._minEnumerable = _end;

            // When the source already knows its edges, an empty selection can be detected now.
            if (source.EnumerableEdgeInited)
            {
                CheckEmpty();
            }
        }
        /// <summary>
        /// Rewraps another source with the same selection; the edges are copied only if the options
        /// keep MASK_EDGEINITED.
        /// </summary>
        private RangeDataWrapperFilter1D(RangeDataWrapperFilter1D source, IRangeDataWrapperFormulaNode wrapper, int options)
            : base(wrapper, options)
        {
            this._indices = source._indices;

            this._offset = source._offset;
            this._end = source._end;

            this._indexOffset = source._indexOffset;

            if ((options & MASK_EDGEINITED) != 0)
            {
                this._minEnumerable = source._minEnumerable;
                this._maxEnumerable = source._maxEnumerable;
            }
        }

        /// <summary>
        /// Edges stay valid only when the new source holds the same data; otherwise the flag is
        /// dropped so they are recomputed.
        /// </summary>
        protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
        {
            return new RangeDataWrapperFilter1D(this, source, sameData ? this._options : this._options & ~MASK_EDGEINITED);
        }

        /// <summary>
        /// Absolute position in _indices of the current item, or one before _offset after
        /// ResetIterator.
        /// </summary>
        int _pos = -1;

        /// <summary>
        /// Absolute position of the last item with a value, -1 while unknown; MoveToSequence widens
        /// it as matches are found before the edges are final.
        /// </summary>
        int _maxEnumerable = -1;

        public override int RowIndex
        {
            get { return (_options & MASK_VERTICAL) != 0 ? _pos - _offset : 0; }
        }
        public override int ColumnIndex
        {
            get { return (_options & MASK_VERTICAL) != 0 ? 0 : _pos - _offset; }
        }

        /// <summary>
        /// Relative position in the selection, not the source index.
        /// </summary>
        public override int DataIndex
        {
            get { return _pos - _offset; }
        }

        public override int RowCount
        {
            get { return (_options & MASK_VERTICAL) != 0 ? _end - _offset : 1; }
        }
        public override int ColumnCount
        {
            get { return (_options & MASK_VERTICAL) != 0 ? 1 : _end - _offset; }
        }
        public override int DataCount
        {
            get { return _end - _offset; }
        }
        public override bool Single
        {
            get { return _end - _offset == 1; }
        }
        public override bool SingleRow
        {
            get { return (this._options & MASK_VERTICAL) == 0 || this._end - _offset == 1; }
        }
        public override bool SingleColumn
        {
            get { return (this._options & MASK_VERTICAL) != 0 || this._end - _offset == 1; }
        }

        /// <summary>
        /// Maps the row, or the column when horizontal, through the index slice; e.g. _offset 2,
        /// _indices {7,3,9,4}, _indexOffset 1 and row 1 read source index 5.
        /// </summary>
        public override IFormulaCalcNode GetValue(int row, int column)
        {
            return _wrapper.GetValueBySequence(_indices[_offset + ((_options & MASK_VERTICAL) != 0 ? row : column)] + _indexOffset);
        }

        public override void ResetIterator()
        {
            // One before _offset, so the first MoveNext tries the first item.
            _pos = _offset - 1;
        }

        public override bool MoveTo(int row, int col)
        {
            // A horizontal selection moves by column, a vertical one by row.
            return MoveToSequence((_options & MASK_VERTICAL) == 0 ? col : row);
        }
        /// <summary>
        /// Moves to the first item at or after the relative position whose source index holds a
        /// value and sets _pos; returns false if none remains.
        /// </summary>
        public override bool MoveToSequence(int dataIndex)
        {
            // From here on, dataIndex is an absolute position in _indices.
            dataIndex += _offset;
            if ((_options & MASK_EDGEINITED) != 0 && dataIndex > _maxEnumerable)
            {
                return false;
            }

            int sourcePos = _indices[dataIndex] + _indexOffset;
            // Unordered indices: every later item is tried in turn with its own source lookup,
            // since where the source lands says nothing about later items.
            if ((_options & MASK_DISORDER) != 0)
            {
                for (; dataIndex < _end; dataIndex++)
                {
                    sourcePos = _indices[dataIndex] + _indexOffset;
                    // A match needs the source to land exactly on this index; landing later means
                    // this item is empty.
                    if (_wrapper.MoveToSequence(sourcePos) && _wrapper.DataIndex == sourcePos)
                    {
                        this._pos = dataIndex;

                        // Before the edges are final, each match widens the tracked bounds.
                        if ((_options & MASK_EDGEINITED) == 0)
                        {
                            if (_minEnumerable > dataIndex)
                            {
                                _minEnumerable = dataIndex;
                            }
                            if (_maxEnumerable < dataIndex)
                            {
                                _maxEnumerable = dataIndex;
                            }
                        }
                        return true;
                    }
                }
                return false;
            }
            else
            {
                // Ordered indices: the source lands on its first value at or after sourcePos.
                // Items whose index lies before that landing index are skipped without another
                // lookup, and the source is asked again only when an item's index passes it.
                while (_wrapper.MoveToSequence(sourcePos))
                {
                    int temp = _wrapper.DataIndex;
                    if (temp == sourcePos)
                    {
                        this._pos = dataIndex;

                        if ((_options & MASK_EDGEINITED) == 0)
                        {
                            if (_minEnumerable > dataIndex)
                            {
                                _minEnumerable = dataIndex;
                            }
                            if (_maxEnumerable < dataIndex)
                            {
                                _maxEnumerable = dataIndex;
                            }
                        }
                        return true;
                    }
                    else for (; ; )
                        {
                            // E.g. indices {2,4,7} with source values at 5 and 7: asking for 2
                            // lands on 5, item 4 is skipped, and item 7 exceeds 5, so the source
                            // is asked for 7 and matches.
                            dataIndex++;
                            if (dataIndex == _end)
                            {
                                return false;
                            }
                            sourcePos = _indices[dataIndex] + _indexOffset;
                            if (temp == sourcePos)
                            {
                                this._pos = dataIndex;

                                if ((_options & MASK_EDGEINITED) == 0)
                                {
                                    if (_minEnumerable > dataIndex)
                                    {
                                        _minEnumerable = dataIndex;
                                    }
                                    if (_maxEnumerable < dataIndex)
                                    {
                                        _maxEnumerable = dataIndex;
                                    }
                                }
                                return true;
                            }
                            // An item past the landing index needs a fresh source lookup.
                            if (temp < sourcePos)
                            {
                                break;
                            }
                        }
                }
                return false;
            }
        }

        /// <summary>
        /// Advances to the next item that has a value, letting MoveToSequence skip over empty
        /// items.
        /// </summary>
        public override bool MoveNext()
        {
            // The selection is known to be empty.
            if ((_options & MASK_EDGEINITED) != 0 && this._minEnumerable < 0)
            {
                return false;
            }

            this._pos++;
            // Known edges let the walk stop after the last item with a value.
            if (this._pos >= this._end || (_options & MASK_EDGEINITED) != 0 && this._pos > _maxEnumerable)
            {
                return false;
            }
            else return MoveToSequence(_pos - _offset);
        }

        public override IFormulaCalcNode Current
        {
            // Valid after a successful move, which leaves the source on the matching index.
            get { return _wrapper.Current; }
        }

        /// <summary>
        /// Vertical: a row is one item, built as a single-value wrapper. Horizontal: the only row
        /// is this wrapper.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            if ((_options & MASK_VERTICAL) != 0)
            {
                return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(_indices[_offset + row] + _indexOffset), this.RefMode, BaseType, this.ContainsVariableItem);
            }
            else return this;
        }
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            if ((_options & MASK_VERTICAL) != 0)
            {
                return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(_indices[_offset + row] + _indexOffset), refMode, baseType, ContainsVariableItem);
            }
            else return this;
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            if ((_options & MASK_VERTICAL) != 0)
            {
                return this;
            }
            else return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(_indices[_offset + column] + _indexOffset), this.RefMode, BaseType, this.ContainsVariableItem);
        }
        /// <summary>
        /// For a vertical selection the column is this wrapper, re-moded through a copy when
        /// needed; a horizontal one gives the single item at that column.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            if ((_options & MASK_VERTICAL) != 0)
            {
                if (IsOf(refMode, baseType))
                {
                    return this;
                }
                else
                {
                    RangeDataWrapperFilter1D result = new RangeDataWrapperFilter1D(this, _wrapper, _options);
                    result.Update(refMode, baseType);
                    return result;
                }
            }
            else return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(_indices[_offset + column] + _indexOffset), refMode, baseType, this.ContainsVariableItem);
        }

        /// <summary>
        /// Uses the source's known edges, moved into index space by subtracting _indexOffset, to
        /// detect a selection with no value; it sets the edges only when it proves emptiness.
        /// </summary>
        void CheckEmpty()
        {
            int max = _wrapper.MaxEnumerableDataIndex - _indexOffset;
            if (max < 0)
            {
                InitEmpty();
            }
            else if ((this._options & MASK_DISORDER) == 0)
            {
                // With ascending indices, if the first lies above the source's last value or the
                // last lies below its first, every item misses; e.g. indices {1,3} against source
                // values 5..8 are empty.
                if (_indices[_offset] > max || _indices[_end - 1] < _wrapper.MinEnumerableDataIndex - _indexOffset)
                {
                    InitEmpty();
                }
            }
            else
            {
                int min = _wrapper.MinEnumerableDataIndex - _indexOffset;
                int pos = _indices[_offset];
                if (pos >= min && pos <= max)
                {
                    return;
                }

                // Once the first index misses, _maxEnumerable becomes _offset, which also stops
                // EnumerableEdgeInited from repeating this check; any later index inside the
                // source's span keeps the selection possibly non-empty.
                this._maxEnumerable = _offset;
                for (int i = _offset + 1; i < _end; i++)
                {

                    pos = _indices[i];
                    if (pos >= min && pos <= max)
                    {
                        return;
                    }
                }

                InitEmpty();
            }
        }

        public override bool EnumerableEdgeInited
        {
            get
            {
                // Runs CheckEmpty only while nothing has been tracked and the source's edges are
                // known, so an empty selection can report its edges as final.
                if ((_options & MASK_EDGEINITED) == 0 && this._maxEnumerable < 0 && _wrapper.EnumerableEdgeInited)
                {
                    CheckEmpty();
                }
                return (this._options & MASK_EDGEINITED) != 0;
            }
        }
        public override int MaxEnumerableRowIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                // Horizontal with a value: the one row is 0; otherwise the relative item position.
                return (this._options & MASK_VERTICAL) == 0 && this._maxEnumerable >= 0 ? 0 : _maxEnumerable - _offset;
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
                return (this._options & MASK_VERTICAL) != 0 && this._maxEnumerable >= 0 ? 0 : _maxEnumerable - _offset;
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
                return (this._options & MASK_VERTICAL) == 0 && this._maxEnumerable >= 0 ? 0 : _minEnumerable - _offset;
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
                return (this._options & MASK_VERTICAL) != 0 && this._maxEnumerable >= 0 ? 0 : _minEnumerable - _offset;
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
                // Edges are stored as absolute positions; e.g. _offset 3 and a first match at 5
                // give 2.
                return _minEnumerable - _offset;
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
                return _maxEnumerable - _offset;
            }
        }

        /// <summary>
        /// Marks the edges final with -1 bounds, which MoveNext and MoveToSequence read as nothing
        /// to enumerate.
        /// </summary>
        void InitEmpty()
        {
            this._options |= MASK_EDGEINITED;
            this._minEnumerable = -1;
            this._maxEnumerable = -1;
        }

        /// <summary>
        /// Finds the first and last items whose source index holds a value by probing the source
        /// with MoveToSequence. So that an enumeration in progress is not disturbed, it probes a
        /// copy when the source offers one, and otherwise restores the source's position
        /// afterwards.
        /// </summary>
        void InitEdge()
        {
            IRangeDataWrapperFormulaNode source;
            int interval;
            // Not enumerating yet, or the source is idle, so probing it directly loses nothing.
            if (this._pos < 0 || this._wrapper.IsIdle)
            {
                source = this._wrapper;
                interval = -1;
            }
            else
            {
                source = this._wrapper.GetCopy();
                if (source == null)
                {
                    source = this._wrapper;
                    // No copy is available: the current source index is remembered and restored at
                    // the end.
                    interval = source.DataIndex;
                }
                else
                {
                    interval = -1;
                }
            }

            // Upper bound on source indices that can hold values, lowered as lookups fail.
            int max = source.EnumerableEdgeInited ? source.MaxEnumerableDataIndex : source.DataCount - 1;
            int stop = -1, end = -1;
            for (int i = _offset; i < _end; i++)
            {
                int pos = _indices[i] + _indexOffset;
                // An index past max has no value; with ascending indices no later one can have one
                // either.
                if (pos > max)
                {
                    if ((this._options & MASK_DISORDER) == 0)
                    {
                        break;
                    }
                    else continue;
                }

                // A failed lookup means nothing lies at or after pos, so max drops below it.
                if (!source.MoveToSequence(pos))
                {
                    max = pos - 1;
                    if ((this._options & MASK_DISORDER) == 0)
                    {
                        break;
                    }
                }
                // The source landed on a later index, so this item has no value.
                if (source.DataIndex != pos)
                {
                    continue;
                }

                // First item with a value; e.g. with _offset 0 and a match at i = 2, stop is 2.
                stop = i;

                if (i == _end - 1)
                {
                    end = i;
                    break;
                }

                // Scans back from the last item for the last one with a value; if none matches,
                // end stops at stop and the two edges are equal.
                end = _end - 1;
                for (; end > stop; end--)
                {
                    pos = _indices[end] + this._indexOffset;
                    if (pos > max)
                    {
                        continue;
                    }

                    if (!source.MoveToSequence(pos))
                    {
                        if (max >= pos)
                        {
                            max = pos - 1;
                        }
                        continue;
                    }
                    if (source.DataIndex == pos)
                    {
                        break;
                    }
                }

                break;
            }

            // No item matched, so the selection is empty.
            if (stop < 0)
            {
                InitEmpty();
            }
            else
            {
                this._options |= MASK_EDGEINITED;
                this._minEnumerable = stop;
                this._maxEnumerable = end;
            }

            // Puts the live source back where it was, or marks the probe copy idle, the state in
            // which InitEdge probes a wrapper directly.
            if (interval > -1)
            {
                source.MoveToSequence(interval);
            }
            else if (!object.ReferenceEquals(source, this._wrapper))
            {
                source.IsIdle = true;
            }
        }
    }
}
