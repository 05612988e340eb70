/*
 * Answers value lookups and iteration over a rectangular window whose populated cells are spans of
 * flattened absolute indices, row * _dataColCount + col, with starts in _dataIndices and exclusive
 * ends in _endIndices. Relative data indices count row * _colCount + col from _rowOffset and
 * _colOffset. InitEdges scans the spans for the first and end span positions and for the row,
 * column and data-index edges, which the base receives as initData. A non-negative
 * _dataOffsetOfWholeRow lets the code convert indices by subtracting it; otherwise indices are
 * split into row and column and clipped, as CheckPos does. InitByData2 parks _pos at _endPos until
 * ResetIterator or MoveToSequence runs.
 */
using System;


namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// The enclosed range of cells are divided into fragments by using spans,and rows are sorted by the pattern vertical-cell-first.
    /// </summary>
    /// <remarks>Such as, in a 2-D range , the start index of the first span is 18, end index is  22, and all indices of each column are
    /// between [start, start+colCount-1].</remarks>
    internal class RangeDataWrapperFragments2D : RangeDataWrapperDataIndices2D
    {

        protected const Int32 MASK_LASTDEFINED4 = 0x100;

        /// <summary>
        /// Exclusive absolute end of each span, parallel to _dataIndices.
        /// </summary>
        readonly int[] _endIndices;

        /// <summary>
        /// Exclusive relative end of the current span as seen inside the window.
        /// </summary>
        int _endOfCurrentFragment;

        int _dataIndex;


        internal RangeDataWrapperFragments2D(RefMode refMode, FormulaNodeType baseType, IFormulaCalcNode defaultValue,IFormulaCalcNode value, int[] arrS, int[] arrE, int dataRowCount, int dataColCount, int rowOffset, int colOffset, int rowCount, int colCount, int baseRow, int baseCol, bool hasVar)
            : this(refMode, baseType, defaultValue, value, arrS, arrE, dataRowCount, dataColCount,  rowOffset,colOffset, rowCount, colCount,baseRow,baseCol, hasVar, GetInitData(arrS, arrE, dataColCount, rowOffset, colOffset, rowCount, colCount))
        {
        }

        internal RangeDataWrapperFragments2D(RefMode refMode, FormulaNodeType baseType,IFormulaCalcNode defaultValue, IFormulaCalcNode value, int[] arrS, int[] arrE, int dataRowCount, int dataColCount, int rowOffset, int colOffset, int rowCount, int colCount, int baseRow, int baseCol,bool hasVar,int[] initData)
            : base(refMode,baseType, defaultValue, value, arrS, dataRowCount, dataColCount, rowOffset, colOffset, rowCount, colCount, baseRow, baseCol,hasVar,initData)
        {
            _endIndices = arrE;
            InitByData2();
        }

        /// <summary>
        /// Copies the iterator position as well; the end array reference is shared.
        /// </summary>
        private RangeDataWrapperFragments2D(RangeDataWrapperFragments2D source)
            : base(source)
        {
            _endIndices = source._endIndices;

            _endOfCurrentFragment = source._endOfCurrentFragment;

            _dataIndex = source._dataIndex;
        }

        /// <summary>
        /// initData must match the new offsets and counts, so that InitByData2 and the base agree.
        /// </summary>
        private RangeDataWrapperFragments2D(RangeDataWrapperFragments2D source, int rowOffset, int colOffset, int rowCount, int colCount, int[] initData)
            : base(source, rowOffset,colOffset, rowCount,colCount, initData)
        {
            _endIndices = source._endIndices;
            InitByData2();
        }

        protected override void ResetByOffset()
        {
            // Recomputes all eight edge slots for the current offsets and counts.
            InitByData1( GetInitData(_dataIndices, _endIndices, _dataColCount, _rowOffset, _colOffset, _rowCount, _colCount));
            InitByData2();
        }

        protected void InitByData2()
        {
            // Parks the iterator until ResetIterator or MoveToSequence positions it.
            _pos = _endPos;

            
            // Treats the whole enumerable range as one fragment until a span is selected.
            _endOfCurrentFragment = _maxEnumData + 1;
        }

        protected override RangeDataWrapperDataIndices2D SubWrapper(int rowOffset, int colOffset, int rowCount, int colCount)
        {
            // The given offsets are relative to this window, so they are added to the current
            // ones.
            return new RangeDataWrapperFragments2D(this, _rowOffset + rowOffset, _colOffset + colOffset, rowCount, colCount,
                GetInitData(_dataIndices, _endIndices, _dataColCount, _rowOffset + rowOffset, _colOffset + colOffset, rowCount, colCount));
        }

        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            return new RangeDataWrapperFragments2D(this);
        }
        public override IRangeDataWrapperFormulaNode  GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperFragments2D(this);
        }

        public override IFormulaCalcNode GetValue(int row, int col)
        {
            
            // A cell outside the enumerable bounding box cannot lie in any span.
            if (row > _maxEnumRow || row < _minEnumRow || col > _maxEnumCol || col < _minEnumCol)
            {
                return _defaultValue;
            }
            return GetValueBySequence(row * _colCount + col);
        }

        public override IFormulaCalcNode GetValueBySequence(int dataIndex)
        {
            if (dataIndex > _maxEnumData || dataIndex < _minEnumData)
            {
                return _defaultValue;
            }
            else if(_startPos+1==_endPos)
            {
                return _value;
            }

            // Converts a relative index to an absolute one. With _colCount 3, _dataColCount 10,
            // _rowOffset 2 and _colOffset 4, index 5 is relative row 1, column 2, which gives (1 +
            // 2) * 10 + 2 + 4 = 36.
            int absoluteIndex = ((dataIndex / _colCount + _rowOffset) * _dataColCount + dataIndex % _colCount) + _colOffset;

            int idx = Array.BinarySearch(_dataIndices, _startPos, _endPos - _startPos, absoluteIndex);
            if (idx > -1)
            {
                return _value;
            }
            idx = -idx - 1;
            // There is no earlier span, so nothing can cover the index.
            if (idx == _startPos)
            {
                return _defaultValue;
            }
            // A miss can still be a hit when the preceding span ends after the index.
            if (absoluteIndex < _endIndices[(idx - 1)])
            {
                return _value;
            }
            return _defaultValue;
        }

        

        public override int DataIndex
        {
            get
            {
                return _dataIndex;
            }
        }

        /// <summary>
        /// Row and column are both derived from the flattened relative index.
        /// </summary>
        public override int RowIndex
        {
            get
            {
                return _dataIndex / _colCount;
            }
        }

        public override int ColumnIndex
        {
            get
            {
                return _dataIndex % _colCount;
            }
        }

        
        /// <summary>
        /// Puts _dataIndex one before the first enumerable index. With a single span the fragment
        /// end from InitByData2 stays in place; otherwise the first span's end is mapped into the
        /// window.
        /// </summary>
        public override void ResetIterator()
        {
            _pos = _startPos;            
            if (_maxEnumData < 0)
            {
                _dataIndex = 0;
                return;
            }           
            _dataIndex = _minEnumData - 1;

            if (_startPos + 1 == _endPos)
            {
                return;
            }

            if (_dataOffsetOfWholeRow > -1)
            {
                _endOfCurrentFragment = _endIndices[_pos] - _dataOffsetOfWholeRow;
            }
            else
            {
                int absoluteIndex = _endIndices[_pos];
                // Splits the end into row and column relative to the window. A column left of the
                // window gives (row - 1) * _colCount, and one at or right of the window's width
                // gives row * _colCount. With the numbers above, end 43 is row 2, column -1, so
                // the fragment ends at 3.
                int row = absoluteIndex / _dataColCount - _rowOffset;
                int col = absoluteIndex % _dataColCount - _colOffset;
                if (col < 0)
                {
                    _endOfCurrentFragment = (row - 1) * _colCount;
                }
                else if(col>=_colCount)
                {
                    _endOfCurrentFragment = row * _colCount;
                }
                else
                {
                    _endOfCurrentFragment = row * _colCount + col;
                }
            }
        }

        /// <summary>
        /// Steps within the current fragment, then advances to the next span. In whole-row mode the
        /// span bounds are shifted directly; otherwise CheckPos maps them, and the loop skips spans
        /// that it rejects.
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
            if (_dataOffsetOfWholeRow > -1)
            {
                _dataIndex = _dataIndices[_pos] - _dataOffsetOfWholeRow;
                _endOfCurrentFragment = _endIndices[_pos] - _dataOffsetOfWholeRow;
                return true;
            }           
            if (CheckPos())
            {
                return true;
            }

            while (true)
            {
                _pos++;
                if (CheckPos())
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Maps the span at _pos into the window. A start left of the window moves to the start of
        /// its row, and one right of the window moves to the next row. The last span's fragment
        /// ends at _maxEnumData + 1. When the end falls outside the window's columns, the method
        /// returns whether the mapped end is past the mapped start, and a false result makes
        /// callers try the next span.
        /// </summary>
        private bool CheckPos()
        {
            int absoluteIndex = _dataIndices[_pos];
            int row = absoluteIndex / _dataColCount - _rowOffset;
            int col = absoluteIndex % _dataColCount - _colOffset;
            if (col < 0)
            {
                // With the numbers above, start 33 is row 1, column -1, so it maps to index 3.
                _dataIndex = row * _colCount;
            }
            else if(col>=_colCount)
            {
                _dataIndex = (row + 1) * _colCount;
            }
            else
            {
                _dataIndex = row * _colCount + col;
            }
            if (_pos + 1 == _endPos)
            {
                _endOfCurrentFragment = _maxEnumData + 1;
                return true;
            }

            absoluteIndex = _endIndices[_pos];
            row = absoluteIndex / _dataColCount - _rowOffset;
            col = absoluteIndex % _dataColCount - _colOffset;
            if (col < 0)
            {
                _endOfCurrentFragment = (row - 1) * _colCount;
            }
            else if(col>=_colCount)
            {
                _endOfCurrentFragment = row * _colCount;
            }
            else
            {
                // An end inside the window's columns is accepted without comparing it to the
                // start.
                _endOfCurrentFragment = row * _colCount + col;
                return true;
            }
            return _endOfCurrentFragment > _dataIndex;
        }

        public override bool MoveTo(int row, int col)
        {
            // Flattens the relative row and column the same way GetValue does.
            return MoveToSequence(row * _colCount + col);
        }

        /// <summary>
        /// Places the iterator on dataIndex when a span covers it, otherwise on the next enumerable
        /// cell. It reuses the current span where it can and binary searches otherwise, and returns
        /// false past _maxEnumData.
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
                //init iterator
                ResetIterator();
                return MoveNext();
            }
            //dataIndex >_minEnumData
            if (_pos < _endPos)
            {
                if (dataIndex == _dataIndex)
                {
                    return true;
                }
                if (dataIndex < _endOfCurrentFragment)
                {
                    // The target is ahead of the current position inside the same fragment, or
                    // lies in the first span between the minimum and the fragment end, so it is
                    // covered.
                    if (dataIndex > _dataIndex || _pos == _startPos)
                    {
                        _dataIndex = dataIndex;
                        return true;
                    }

                    // The target is behind the current position: keep it if it is still at or
                    // after this span's mapped start, otherwise search the earlier spans.
                    int absoluteIndex = _dataIndices[_pos];
                    if (_dataOffsetOfWholeRow > -1)
                    {
                        if (absoluteIndex - _dataOffsetOfWholeRow <= dataIndex)
                        {
                            _dataIndex = dataIndex;
                            return true;
                        }
                        else
                        {
                            _pos = Array.BinarySearch(_dataIndices, _startPos, _pos - _startPos, dataIndex + _dataOffsetOfWholeRow);
                        }
                    }
                    else
                    {

                        int row = absoluteIndex / _dataColCount - _rowOffset;
                        int col = absoluteIndex % _dataColCount - _colOffset;
                        if (col < 0)
                        {
                            absoluteIndex = row * _colCount;
                        }
                        else if(col>=_colCount)
                        {
                            absoluteIndex = (row + 1) * _colCount;
                        }
                        else
                        {
                            absoluteIndex = row * _colCount + col;
                        }
                        if (dataIndex >= absoluteIndex)
                        {
                            _dataIndex = dataIndex;
                            return true;
                        }

                        _pos = Array.BinarySearch(_dataIndices, _startPos, _pos - _startPos,
                            (dataIndex / _colCount + _rowOffset) * _dataColCount + dataIndex % _colCount + _colOffset);
                    }
                }
                else if (dataIndex == _endOfCurrentFragment)
                {
                    // At the fragment end, step to the next span.
                    _pos ++;
                    if (_dataOffsetOfWholeRow > -1)
                    {
                        _dataIndex = _dataIndices[_pos] - _dataOffsetOfWholeRow;
                        _endOfCurrentFragment = _endIndices[_pos] - _dataOffsetOfWholeRow;
                        return true;
                    }
                    // Kept as an insertion point so the clipped search below starts at this span.
                    _pos = -_pos - 1;
                }
                else
                {
                    // Past the fragment end, so only later spans are searched.
                    _pos++;
                    if (_dataOffsetOfWholeRow > -1)
                    {
                        _pos = Array.BinarySearch(_dataIndices, _pos, _endPos - _pos, dataIndex + _dataOffsetOfWholeRow);
                    }
                    else
                    {
                        _pos = Array.BinarySearch(_dataIndices, _pos, _endPos - _pos,
                        (dataIndex / _colCount + _rowOffset) * _dataColCount + dataIndex % _colCount + _colOffset);
                    }
                }
            }
            else
            {
                // The iterator is not positioned, so all spans are searched.
                if (_dataOffsetOfWholeRow > -1)
                {
                    _pos = Array.BinarySearch(_dataIndices, _startPos, _endPos - _startPos, dataIndex + _dataOffsetOfWholeRow);
                }
                else
                {
                    _pos = Array.BinarySearch(_dataIndices, _startPos, _endPos - _startPos,
                    (dataIndex / _colCount + _rowOffset) * _dataColCount + dataIndex % _colCount + _colOffset);
                }
            }
            if (_dataOffsetOfWholeRow > -1)
            {
                // On a miss, if the preceding span covers the target, step back to it and land on
                // the target; if no span remains, fail; otherwise land on the next span's start.
                if(_pos<0)
                {
                    _pos=-_pos-1;
                    if(_pos>_startPos)
                    {
                        _endOfCurrentFragment=_endIndices[(_pos-1)] - _dataOffsetOfWholeRow;
                        if (_endOfCurrentFragment > dataIndex)
                        {
                            _dataIndex = dataIndex;
                            _pos--;
                            return true;
                        }
                    }
                    if(_pos>=_endPos)
                    {
                        return false;
                    }
                }
                
                _dataIndex = _dataIndices[_pos] - _dataOffsetOfWholeRow;
                _endOfCurrentFragment = _endIndices[_pos] - _dataOffsetOfWholeRow;
                return true;


            }
            else if (_pos > -1)
            {
                // An exact hit means the target is that span's first cell, so only the fragment
                // end still needs mapping, as in ResetIterator.
                _dataIndex = dataIndex;

                if (_pos + 1 == _endPos)
                {
                    _endOfCurrentFragment = _maxEnumData + 1;
                    return true;
                }

                int absoluteIndex = _endIndices[_pos];
                int row = absoluteIndex / _dataColCount - _rowOffset;
                int col = absoluteIndex % _dataColCount - _colOffset;
                if (col < 0)
                {
                    _endOfCurrentFragment = (row - 1) * _colCount;
                }
                else if(col>=_colCount)
                {
                    _endOfCurrentFragment = row * _colCount;
                }
                else
                {
                    _endOfCurrentFragment = row * _colCount + col;
                }
                return true;
            }
            // Decodes the insertion point and lets CheckPos place the iterator on the first span
            // from there that has a cell in the window.
            _pos = -_pos - 1;

            if (CheckPos())
            {
                return true;
            }

            while (true)
            {
                _pos++;
                if (CheckPos())
                {
                    return true;
                }
            }
        }


        

        


        /// <param name="dataColCount">Total columns</param>
        /// <param name="rowOffset">the offset by row number, from "rowOffset" is valid data's row number.</param>
        /// <param name="colOffset">the offset by column number, from "colOffset" is valid data's col number.</param>
        /// <param name="rowCount">valid data's row count</param>
        /// <param name="colCount">valid data's column count</param>
        private static int[] GetInitData(int[] dataIndices, int[] endIndices, int dataColCount, int rowOffset, int colOffset, int rowCount, int colCount)
        {
            // Slots: 0 first span position, 1 end position, 2 min row, 4 max row, 6 min and 7 max
            // relative data index; 3 and 5 hold the smallest and largest last column seen.
            int[] result =new int[8];
            InitEdges(dataIndices, endIndices, dataColCount, rowOffset, colOffset, rowCount, colCount, result);
            return result;
        }

        /// <summary>
        /// Example: _dataColCount 10, window rows 2-3 and columns 4-6 (rowCount 2, colCount 3),
        /// spans [25,27) and [33,40) at positions 0 and 1. The first span maps to row 0, columns
        /// 1-2. The second starts left of the window, so it is taken from row 1 column 0, and it
        /// ends at row 1 column 2. The result is min index 1, max index 1 * 3 + 2 = 5 and end
        /// position 2.
        /// </summary>
        internal static void InitEdges(int[] dataIndices, int[] endIndices, int dataColCount, int rowOffset, int colOffset, int rowCount, int colCount, int[] initData)
        {

            int absoluteIndex = rowOffset * dataColCount;

            // Finds the first span at or after the first cell of the window's first row, stepping
            // back to a span that starts earlier but ends past that cell.
            int posStart = Array.BinarySearch(dataIndices, absoluteIndex);
            int posEnd = -1;

            int minEnumDataIndex = -1;
            int maxEnumDataIndex = -1;
            int minEnumRow = -1;
            int maxEnumRow = -1;
            int maxEnumCol = -1;
            // Slots 3 and 5 start at the opposite extremes, so the first kept span's last column
            // replaces both; a span covering more than one row forces them to 0 and colCount - 1.
            int maxEnumColTemp = colCount;

            

            if (posStart < 0)
            {
                posStart = -posStart - 1;
                if (posStart > 0 && endIndices[(posStart - 1)] > absoluteIndex)
                {
                    posStart--;
                }
            }
            int posStartTemp = posStart;

            int minEnumColTemp = -1;
          

            // In a full-width window, spans only need clipping by row.
            if (colCount == dataColCount)
            {           
                
                while (posStart < dataIndices.Length)
                {
                    absoluteIndex = dataIndices[posStart];

                    int row = absoluteIndex / dataColCount - rowOffset;
                    if (row >= rowCount)
                    {
                        break;
                    }

                    int col;

                    // A span that starts above the window is taken from the window's first cell.
                    if (row < 0)
                    {
                        row=0;
                        col = 0;
                    }
                    else
                    {
                        col = absoluteIndex % dataColCount - colOffset;
                        
                    }

                   

                    int currentMaxEnumRow;
                    int currentMaxEnumCol;
                    // A one-cell span ends where it starts. Otherwise the last cell is end - 1,
                    // which wraps to the previous row's last column when the end sits at column 0,
                    // and is clamped to the window's last cell when it runs past the last row.
                    if (endIndices[posStart] == absoluteIndex + 1)
                    {
                        currentMaxEnumRow = row;
                        currentMaxEnumCol = col;                       
                    }
                    else
                    {
                        absoluteIndex = endIndices[posStart];
                        currentMaxEnumRow = absoluteIndex / dataColCount - rowOffset;
                        currentMaxEnumCol = absoluteIndex % dataColCount - colOffset;
                        if (currentMaxEnumCol > 0)
                        {
                            currentMaxEnumCol--;
                        }
                        else
                        {
                            currentMaxEnumRow--;
                            currentMaxEnumCol=colCount-1;
                        }
                        if (currentMaxEnumRow >= rowCount)
                        {
                            currentMaxEnumRow = rowCount - 1;
                            currentMaxEnumCol = colCount - 1;
                        }
                        

                         if (currentMaxEnumRow > row)
                        {
                            //complete the first row.
                            maxEnumColTemp = 0;
                            //complete the last row.
                            minEnumColTemp = colCount - 1;
                        }
                         
                    }


                    // The first kept span fixes the start position, the min row and the min index.
                    if (minEnumRow < 0)
                    {
                        minEnumRow = row;
                        posStartTemp = posStart;
                        minEnumDataIndex = row * colCount + col;
                    }

                    // Each kept span moves the end position, the max row and the max column
                    // forward.
                    maxEnumRow = currentMaxEnumRow;
                    posEnd = posStart;

                    if (currentMaxEnumCol < maxEnumColTemp)
                    {
                        maxEnumColTemp = currentMaxEnumCol;
                    }
                    if (currentMaxEnumCol > minEnumColTemp)
                    {
                        minEnumColTemp = currentMaxEnumCol;
                    }

                    maxEnumCol = currentMaxEnumCol;

                    posStart++;
                }
            }
            else
            {
                // In a partial-width window, spans are also clipped by column, and spans with no
                // cell in the window are skipped.
                while (posStart < dataIndices.Length)
                {

                    absoluteIndex = dataIndices[posStart];

                    int row = absoluteIndex / dataColCount - rowOffset;
                    if (row >= rowCount)
                    {
                        break;
                    }

                    bool singleIndex;

                    int col;
                    if (row < 0)
                    {
                        row = 0;
                        col = 0;
                        singleIndex = false;
                    }
                    else
                    {
                        singleIndex = endIndices[posStart] == absoluteIndex + 1;

                        col = absoluteIndex % dataColCount - colOffset;
                        // A start right of the window moves to the next row's first column, or
                        // ends the scan on the last row; a one-cell span there is skipped.
                        if (col >= colCount)
                        {
                            //turn to next row which is valid.
                            if (singleIndex)
                            {
                                posStart++;
                                continue;
                            }

                            if (row == rowCount-1)
                            {
                                break;
                            }
                             row++;
                            col = 0;
                        }
                        else if (col < 0)
                        {
                            // A start left of the window moves to column 0 of the same row; a
                            // one-cell span there is skipped.
                            if (singleIndex)
                            {
                                posStart++;
                                continue;
                            }
                            col = 0;
                        }
                    }

                

                    int currentMaxEnumRow;
                    int currentMaxEnumCol;
                    if (singleIndex)
                    {
                        currentMaxEnumRow = row;
                        currentMaxEnumCol = col;                       
                    }
                    else
                    {
                        absoluteIndex = endIndices[posStart];
                        currentMaxEnumRow = absoluteIndex / dataColCount - rowOffset;
                        currentMaxEnumCol = absoluteIndex % dataColCount - colOffset;
                        // An end at or left of the window's first column makes the last cell the
                        // previous row's last column. An end right of the window clamps to the
                        // last column. An end inside the window puts the last cell one column left
                        // of it.
                        if (currentMaxEnumCol <= 0)
                        {
                            currentMaxEnumRow--;
                            currentMaxEnumCol = colCount - 1;
                        }
                        else if (currentMaxEnumCol >= colCount)
                        {
                            currentMaxEnumCol = colCount - 1;
                        }
                        else
                        {
                            currentMaxEnumCol--;
                        }
                        // The span's clipped last cell lies in an earlier row than its clipped
                        // start, so it covers no window cell.
                        if (currentMaxEnumRow < row)
                        {
                            //turn to next indexed area.
                            posStart++;
                            continue;
                        }
                        if (currentMaxEnumRow >= rowCount)
                        {
                            currentMaxEnumRow = rowCount - 1;
                            currentMaxEnumCol = colCount - 1;
                        }
                        if (currentMaxEnumRow > row)
                        {
                            //complete the first row.
                            maxEnumColTemp = 0;
                            //complete the last row.
                            minEnumColTemp = colCount -1;
                        }
                        
                    }
                
                    
                    if (minEnumRow < 0)
                    {
                        minEnumRow = row;
                        posStartTemp = posStart;
                        minEnumDataIndex = row * colCount + col;
                    }
                    
                    maxEnumRow = currentMaxEnumRow;
                    posEnd = posStart;

                    if (currentMaxEnumCol < maxEnumColTemp)
                    {
                        maxEnumColTemp = currentMaxEnumCol;
                    }
                    if (currentMaxEnumCol > minEnumColTemp)
                    {
                        minEnumColTemp = currentMaxEnumCol;
                    }

                    maxEnumCol = currentMaxEnumCol;

                    posStart++;
                }
            
            
            
            }

            // No span reached the window: the edges stay -1 and the end position equals the start,
            // so the span range is empty.
            if (posEnd < 0)
            {
                posEnd = posStartTemp;
                maxEnumColTemp = -1;
            }
            else
            {
                // Flattens the last kept span's last cell; posEnd becomes exclusive.
                maxEnumDataIndex = maxEnumRow * colCount + maxEnumCol;
                posEnd++;
            }
            

            initData[0] = posStartTemp;
            initData[1] = posEnd;
            initData[2] = minEnumRow;
            initData[3] = maxEnumColTemp;
            initData[4] = maxEnumRow;
            initData[5] = minEnumColTemp;
            initData[6] = minEnumDataIndex;
            initData[7] = maxEnumDataIndex;
        }
    }
}
