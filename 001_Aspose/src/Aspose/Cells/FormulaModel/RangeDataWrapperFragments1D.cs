/*
 * Answers value lookups and forward iteration over a one-dimensional window of cells whose
 * populated positions are stored as spans: absolute start indices in _dataIndices and exclusive
 * absolute end indices in _endIndices, in parallel arrays. A relative data index is an absolute
 * index minus _dataIndexOffset. A cell inside a span yields _value and any other cell yields
 * _defaultValue. GetInitData and InitEdges compute the first and end span positions and the first
 * and last enumerable relative index; the constructors, SubWrapper and ResetByOffset pass that
 * array to the base and to InitByData2. InitByData2 parks _pos at _endPos, so iteration starts
 * with ResetIterator or MoveToSequence.
 */
using System;


namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// The enclosed range of cells are divided into fragments by using spans.
    /// </summary>
    internal class RangeDataWrapperFragments1D : RangeDataWrapperDataIndices1D
    {
        protected const int MASK_LASTDEFINED4 = 0x200;

        /// <summary>
        /// Slots of the init-data array that hold the first and last enumerable relative index;
        /// InitEdges reads slots 0 and 1 as the first and end span positions.
        /// </summary>
        internal const int INIT_DATA_MINENUMDATA = 2;
        internal const int INIT_DATA_MAXENUMDATA = 3;

        /// <summary>
        /// Exclusive absolute end of each span: the span at position i covers _dataIndices[i] up to
        /// _endIndices[i] - 1.
        /// </summary>
        readonly int[] _endIndices;

        /// <summary>
        /// First and last relative index inside any span, clipped to totalCount; both are -1 when
        /// the window meets no span.
        /// </summary>
        int _minEnumData;

        int _maxEnumData;

        /// <summary>
        /// Exclusive relative end of the span at _pos; MoveNext stays in the current span while
        /// _dataIndex is below it.
        /// </summary>
        int _endOfCurrentFragment;

        int _dataIndex;

        public RangeDataWrapperFragments1D(RefMode refMode, FormulaNodeType baseType, IFormulaCalcNode defaultValue, IFormulaCalcNode value, int[] starts, int[] ends, int dataIndexOffset, int totalCount, bool vertical, int baseCellIndex, bool hasVar)
            : this(refMode, baseType, defaultValue, value, starts, ends, dataIndexOffset, totalCount, vertical, baseCellIndex, hasVar, GetInitData(starts, ends, dataIndexOffset, totalCount))
        {
        }
        public RangeDataWrapperFragments1D(RefMode refMode, FormulaNodeType baseType,IFormulaCalcNode defaultValue, IFormulaCalcNode value, int[] starts, int[] ends, int dataIndexOffset, int totalCount, bool vertical, int baseCellIndex, bool hasVar, int[] initData)
            : base( refMode,baseType, defaultValue, value, starts, vertical, dataIndexOffset, totalCount, baseCellIndex, hasVar, initData)
        {
            _endIndices = ends;
            InitByData2(initData);
        }

        /// <summary>
        /// Copies the iterator position as well, so the copy continues from where the source
        /// stands; the end array reference is shared.
        /// </summary>
        private RangeDataWrapperFragments1D(RangeDataWrapperFragments1D source)
            :base(source)
        {
            _endIndices = source._endIndices;
            _minEnumData = source._minEnumData;
            _maxEnumData = source._maxEnumData;
            _dataIndex = source._dataIndex;
            _endOfCurrentFragment = source._endOfCurrentFragment;
        }

        /// <summary>
        /// initData must already be computed for the new offset and count, so that InitByData2
        /// agrees with the base.
        /// </summary>
        private RangeDataWrapperFragments1D(RangeDataWrapperFragments1D source, int dataOffset, int dataCount, int[] initData)
            : base(source, dataOffset, dataCount, initData)
        {
            _endIndices = source._endIndices;
            InitByData2(initData);
        }

        protected override void ResetByOffset()
        {
            // Recomputes the edges for the current offset and count and passes them to InitByData1
            // and InitByData2.
            int[] data1 = GetInitData(_dataIndices, _endIndices, _dataIndexOffset, _totalCount);
            InitByData1(data1);
            InitByData2(data1);
        }

        protected void InitByData2(int[] initData)
        {
            _minEnumData = initData[INIT_DATA_MINENUMDATA];
            _maxEnumData = initData[INIT_DATA_MAXENUMDATA];
            // Parks the iterator past the last span, so MoveNext fails until ResetIterator or
            // MoveToSequence positions it.
            _pos = _endPos;

            _endOfCurrentFragment = _maxEnumData + 1;
        }

        protected override RangeDataWrapperDataIndices1D SubWrapper(int dataOffset, int dataCount)
        {
            // The sub-window's offset is relative to this window, so it is added to
            // _dataIndexOffset.
            return new RangeDataWrapperFragments1D(this, _dataIndexOffset + dataOffset, dataCount,
                GetInitData(_dataIndices, _endIndices, _dataIndexOffset + dataOffset, dataCount));
        }

        

        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            return new RangeDataWrapperFragments1D(this);
        }
        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperFragments1D(this);
        }

        /// <summary>
        /// Example with spans [2,5) and [10,12) and offset 0: index 4 misses the start search with
        /// insertion point 1, and _endIndices[0] = 5 &gt; 4 gives _value; index 7 gets the same
        /// insertion point, but 5 &gt; 7 fails, giving _defaultValue.
        /// </summary>
        public override IFormulaCalcNode GetValueBySequence(int dataIndex)
        {
            if (_maxEnumData < 0)
            {
                return _defaultValue;
            }
            if (dataIndex < _minEnumData || dataIndex > _maxEnumData)
            {
                return _defaultValue;
            }
            // With a single span, every index between the edges lies inside it.
            if (_startPos + 1 == _endPos)
            {
                return _value;
            }
            dataIndex += _dataIndexOffset;
            // The search runs on absolute starts, which is why the index was shifted first.
            int idx = Array.BinarySearch(_dataIndices,  _startPos,  _endPos - _startPos,dataIndex);
            if (idx > -1)
            {
                return _value;
            }
            idx = -idx - 1;
            // A miss can still be a hit when the preceding span extends past the index.
            if (idx > _startPos && _endIndices[(idx - 1)] > dataIndex)
            {
                return _value;
            }
            return _defaultValue;
        }
        

        

        


        /// <summary>
        /// Sets _dataIndex one below the first enumerable index, so the first MoveNext lands on it.
        /// With several spans it also loads the first span's end; a single span keeps the fragment
        /// end set by InitByData2.
        /// </summary>
        public override void ResetIterator()
        {
            _pos = _startPos;
            if (_maxEnumData < 0)
            {
                _dataIndex = 0;
            }
            else
            {
                _dataIndex = _minEnumData - 1;
                if (_startPos + 1 < _endPos)
                {
                    _endOfCurrentFragment = _endIndices[_startPos] - _dataIndexOffset;
                }
            }
        }

        /// <summary>
        /// Steps within the current span. At the span's end it jumps to the next span's start and
        /// clips that span's end to _maxEnumData + 1, so the last span cannot run past totalCount.
        /// Returns false once _pos reaches _endPos.
        /// </summary>
        public override bool MoveNext()
        {
            _dataIndex++;
            if (_dataIndex < _endOfCurrentFragment)
            {
                return true;
            }
            _pos++;
            if (_pos >= _endPos)
            {
                return false;
            }
            _dataIndex = _dataIndices[_pos] - _dataIndexOffset;
            _endOfCurrentFragment = Math.Min(_endIndices[_pos] - _dataIndexOffset, _maxEnumData + 1);
            return true;
        }

        

        /// <summary>
        /// Places the iterator on dataIndex when it is inside a span, otherwise on the start of the
        /// next span. It reuses the current span where it can and binary searches otherwise, and
        /// returns false when nothing at or after dataIndex is enumerable.
        /// </summary>
        public override bool MoveToSequence(int dataIndex)
        {
            if (dataIndex > _maxEnumData)
            {
                _pos = _endPos;
                return false;
            }
            // With a single span, the target is clamped up to the first enumerable index.
            if (_startPos + 1 == _endPos)
            {
                _pos = _startPos;
                _dataIndex = Math.Max(_minEnumData, dataIndex);
                return true;
            }
            if (dataIndex <= _minEnumData)
            {
                _pos = _startPos;
                _dataIndex = _minEnumData;
                _endOfCurrentFragment = _endIndices[_pos] - _dataIndexOffset;
                return true;
            }
            if (_pos < _endPos)
            {
                // The target lies before the current fragment's end, so it is inside the current
                // span, in the gap just before it, or in an earlier span.
                if (dataIndex < _endOfCurrentFragment)
                {
                    if (dataIndex >= _dataIndices[_pos] - _dataIndexOffset)
                    {
                        _dataIndex = dataIndex;
                        return true;
                    }
                    // The target falls in the gap after the previous span, so the next enumerable
                    // index is the current span's start.
                    if (_pos == _startPos || dataIndex >= _endIndices[(_pos - 1)] - _dataIndexOffset)
                    {
                        _dataIndex = _dataIndices[_pos] - _dataIndexOffset;
                        return true;
                    }
                    // Only the earlier spans are searched.
                    _pos = Array.BinarySearch(_dataIndices, _startPos, _pos - _startPos, dataIndex + _dataIndexOffset);
                }
                else if (dataIndex == _endOfCurrentFragment)
                {
                    // Exactly at the fragment end, so the next span's start is the answer.
                    _pos++;
                    if (_pos >= _endPos)
                    {
                        return false;
                    }
                    _dataIndex = _dataIndices[_pos] - _dataIndexOffset;
                    _endOfCurrentFragment = _endIndices[_pos]  - _dataIndexOffset;
                    return true;
                }
                else
                {
                    // Past the fragment end, so only the remaining spans are searched.
                    _pos++;
                    if (_pos == _endPos)
                    {
                        return false;
                    }
                    _pos = Array.BinarySearch(_dataIndices, _pos, _endPos - _pos, dataIndex + _dataIndexOffset);
                }
            }
            else
            {
                _pos = Array.BinarySearch(_dataIndices, _startPos, _endPos - _startPos, dataIndex + _dataIndexOffset);
            }
            if (_pos > -1)
            {
                _dataIndex = _dataIndices[_pos] - _dataIndexOffset;
                _endOfCurrentFragment = _endIndices[_pos] - _dataIndexOffset;
            }
            else
            {
                // On a miss, either the preceding span contains the target and _pos steps back to
                // it, or the target is in a gap and the iterator moves to the next span's start.
                _pos = -_pos - 1;
                _endOfCurrentFragment = _endIndices[_pos - 1] - _dataIndexOffset;
                if (_endOfCurrentFragment > dataIndex)
                {
                    _pos--;
                    _dataIndex = dataIndex;
                }
                else
                {
                    _dataIndex = _dataIndices[_pos] - _dataIndexOffset;
                    _endOfCurrentFragment = _endIndices[_pos] - _dataIndexOffset;
                }
            }
            return true;
        }


        public override int DataIndex
        {
            get
            {
                return _dataIndex;
            }
        }

        public override int MinEnumerableDataIndex
        {
            get
            {
                return _minEnumData;
            }
        }

        public override int MaxEnumerableDataIndex
        {
            get
            {
                return _maxEnumData;
            }
        }

        /// <summary>
        /// Slots: 0 is the first span position, 1 the end position, 2 the min and 3 the max
        /// relative index.
        /// </summary>
        internal static int[] GetInitData(int[] dataIndices, int[] endIndices, int dataIndexOffset, int totalCount)
        {
            int[] result = new int[4];
            InitEdges(dataIndices, endIndices, dataIndexOffset, totalCount, result);
            return result;
        }

        internal static void InitEdges(int[] dataIndices,int[] endIndices, int dataIndexOffset,int totalCount, int[] initData)
        {
            // The base overload fills slots 0 and 1, which are adjusted below.
            InitEdges(dataIndices, dataIndexOffset, totalCount, initData);

            int posStart=initData[0];
            // No span starts inside the window, but the window can still lie inside a span that
            // starts before the offset.
            if (posStart == initData[1])
            {
                if (posStart > 0 && endIndices[(posStart - 1)] > dataIndexOffset)
                {
                    posStart--;
                    initData[0]--;
                    initData[INIT_DATA_MINENUMDATA]=0;
                    // Example: offset 5, a preceding span ending at 8 and totalCount 10 give max =
                    // Math.Min(3, 10) - 1 = 2.
                    initData[INIT_DATA_MAXENUMDATA] = Math.Min(endIndices[(posStart)] -dataIndexOffset ,totalCount)-1;
                }
                else
                {
                    initData[INIT_DATA_MINENUMDATA] = -1;
                    initData[INIT_DATA_MAXENUMDATA] = -1;
                }
            }
            else
            {
                // The last enumerable index comes from the last span's end, clipped to totalCount.
                initData[INIT_DATA_MAXENUMDATA]=Math.Min(endIndices[(initData[1]-1)]- dataIndexOffset,totalCount)-1;
                // A span that starts before the offset and reaches into the window makes index 0
                // enumerable and becomes the first span.
                if (posStart > 0 && endIndices[(posStart - 1)] >dataIndexOffset)
                {
                    initData[INIT_DATA_MINENUMDATA]=0 ;
                    initData[0]--;
                }
                else
                {
                    initData[INIT_DATA_MINENUMDATA] = dataIndices[posStart]-dataIndexOffset;
                }
            }
        }
    }
}
