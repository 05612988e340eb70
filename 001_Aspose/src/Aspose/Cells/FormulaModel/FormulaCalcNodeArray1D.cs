/*
 * Presents a one-dimensional source array as a formula array value of RowCount by ColumnCount
 * cells. The source runs along one axis and fills a single line (_indexD2) of a band _countD2 wide
 * on the other axis. Any cell off that line, or outside the source bounds, yields the default
 * value. The vertical bit in _options chooses whether the source runs down rows or across columns,
 * and each member branches on it. DeriveInstance cuts sub-windows by shifting _offsetInArr and
 * _indexD2 instead of copying, so derived instances share one wrapper. BuildArray streams the
 * window into an output builder, and the shape and wrapper members report sizes, with array-wrap
 * mode treating the whole node as one item.
 */
using System.Text;
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaCalcNodeArray1D:FormulaCalcNodeArray
    {
        /// <summary>
        /// Bit in the inherited _options flags. When it is set, the source runs down the rows, so
        /// _totalCount is the row count and _countD2 the column count; when it is clear, the two
        /// roles swap.
        /// </summary>
        protected const int MASK_VERTICAL = 0x100;
        protected const int MASK_LASTDEFINED2 = 0x100;

        /// <summary>
        /// Source wrapper shared with every instance derived from this one. Window positions are
        /// mapped into it by adding _offsetInArr, which may be negative.
        /// </summary>
        private readonly IFormulaArray1DWrapper _arr;
        /// <summary>
        /// Returned for any cell that lies off the data line or outside the source bounds.
        /// </summary>
        private readonly IFormulaCalcNode _defaultValue;

        //内存部分的开始下标
        private readonly int _offsetInArr;
        //内存部分的总数量
        private readonly int _totalCount;
        //内存位置唯一的那个下标
        private readonly int _indexD2;
        //在另一个方向的总数量
        private readonly int _countD2;
        
        /// <summary>
        /// Wraps the whole source as one line: offset 0, length equal to the source length, a band
        /// one wide with the data at index 0, and the null node as default. For example, a 5-item
        /// vertical source gives 5 rows by 1 column.
        /// </summary>
        public FormulaCalcNodeArray1D(IFormulaArray1DWrapper value, bool vertical, RefMode refMode, FormulaNodeType baseType, bool isStatic)
            : base(refMode, baseType, isStatic)
        {
            _arr = value;
            _offsetInArr = 0;
            _totalCount = value.Length;
            _indexD2 = 0;
            _countD2 = 1;
            _defaultValue = FormulaCalcNodeNull.Instance;


            if (vertical)
            {
                _options |= MASK_VERTICAL;
            }
        }

        /// <summary>
        /// Window constructor used by DeriveInstance. offsetInArr may be negative, and the window
        /// may reach past the source end; those positions read as defaultValue. indexD2 is the line
        /// within the countD2-wide band that carries the data.
        /// </summary>
        public FormulaCalcNodeArray1D(IFormulaArray1DWrapper value, bool vertical, int offsetInArr, int totalCount, int indexD2, int countD2, IFormulaCalcNode defaultValue, RefMode refMode, FormulaNodeType baseType, bool isStatic)
            : base(refMode, baseType, isStatic)
        {
            _arr = value;
            _offsetInArr = offsetInArr;
            _totalCount = totalCount;
            _indexD2 = indexD2;
            _countD2 = countD2;
            _defaultValue = defaultValue;

            if (vertical)
            {
                _options |= MASK_VERTICAL;
            }
        }

        /// <summary>
        /// Vertical example: _totalCount 4 and _countD2 3 give 4 rows here and 3 columns from
        /// ColumnCount; a horizontal array swaps them.
        /// </summary>
        public override int RowCount
        {
            get
            {
                return (_options & MASK_VERTICAL) != 0 ? _totalCount : _countD2;
            }
        }

        public override int ColumnCount
        {
            get
            {
                return (_options & MASK_VERTICAL) != 0 ? _countD2 : _totalCount;
            }
        }

        public override IFormulaCalcNode DefaultValue
        {
            get { return _defaultValue; }
        }

        public override object NodeValue
        {
            get { return _arr; }
        }

        /// <summary>
        /// Maps a window cell to a source item. The cell must sit on the data line; its position
        /// along the source axis is then shifted by _offsetInArr and checked against the source
        /// length. For example, vertical with offset 2 over a 5-item source: row 1 reads item 3,
        /// while row 3 maps to 5 and returns the default.
        /// </summary>
        public override IFormulaCalcNode GetItem(int row, int col)
        {
            if ((_options & MASK_VERTICAL) != 0)
            {
                if (col != _indexD2)
                {
                    return _defaultValue;
                }

                row += _offsetInArr;
                if (row < 0 || row >= _arr.Length)
                {
                    return _defaultValue;
                }
                return _arr.ToCalcNode(row);
            }
            else
            {
                if (row != _indexD2)
                {
                    return _defaultValue;
                }

                col += _offsetInArr;
                if (col < 0 || col >= _arr.Length)
                {
                    return _defaultValue;
                }
                return _arr.ToCalcNode(col);
            }
        }
        /// <summary>
        /// Returns a rowCount by colCount window starting at the given offsets, which are relative
        /// to this instance. A window equal to the whole of this instance returns this unchanged.
        /// </summary>
        public override FormulaCalcNodeArray DeriveInstance(int rowOffset, int rowCount, int colOffset, int colCount)
        {
            if ((_options & MASK_VERTICAL) != 0)
            {
                if (rowOffset == 0 && colOffset == 0 && colCount == _countD2 && rowCount == _totalCount)
                {
                    return this;
                }

                // The data line must fall inside the new band. Otherwise every cell would be
                // default, so an empty array of the requested size is returned.
                if (colOffset > _indexD2 || colOffset + colCount <= _indexD2)
                {
                    return new FormulaCalcNodeArrayEmpty(_defaultValue, rowCount, colCount, this.RefMode, BaseType, false);
                }
                // The offset becomes absolute in the source. If the window ends at or before item
                // 0, or starts at or after the source end, nothing overlaps the source.
                rowOffset += _offsetInArr;
                if (rowOffset + rowCount <= 0 || rowOffset >= _arr.Length)
                {
                    return new FormulaCalcNodeArrayEmpty(_defaultValue, rowCount, colCount, this.RefMode, BaseType, false);
                }
                // The data line moves to _indexD2 - colOffset within the new band. For example,
                // _indexD2 2 and colOffset 1 put it at column 1 of the result.
                return new FormulaCalcNodeArray1D(_arr, (_options & MASK_VERTICAL) != 0, rowOffset, rowCount, _indexD2 - colOffset, colCount, _defaultValue, this.RefMode, BaseType, false);
            }
            else
            {
                if (rowOffset == 0 && colOffset == 0 && colCount == _totalCount && rowCount == _countD2)
                {
                    return this;
                }

                // Horizontal case, mirroring the vertical one: the band runs over rows, so the
                // data row must lie inside the requested rows.
                if (rowOffset > _indexD2 || rowOffset + rowCount <= _indexD2)
                {
                    return new FormulaCalcNodeArrayEmpty(_defaultValue, rowCount, colCount, this.RefMode, BaseType, false);
                }
                colOffset += _offsetInArr;
                if (colOffset + colCount <= 0 || colOffset >= _arr.Length)
                {
                    return new FormulaCalcNodeArrayEmpty(_defaultValue, rowCount, colCount, this.RefMode, BaseType, false);
                }
                // The data row moves to _indexD2 - rowOffset, and the absolute column offset
                // becomes the new _offsetInArr.
                return new FormulaCalcNodeArray1D(_arr, (_options & MASK_VERTICAL) != 0, colOffset, colCount, _indexD2 - rowOffset, rowCount, _defaultValue, this.RefMode, BaseType, IsStaticArray);
            }
        }

        /// <summary>
        /// Source coordinates arrive as a row and a column; only the one along the source axis is
        /// used as the item index.
        /// </summary>
        internal override IFormulaCalcNode ItemInSourceToCalcNode(int row, int col)
        {
            return _arr.ToCalcNode((_options & MASK_VERTICAL) != 0 ? row : col);
        }
        internal override IFormulaTreeNode ItemInSourceToTreeNode(int row, int col, FormulaBaseRelInfo relInfo)
        {
            return _arr.ToTreeNode((_options & MASK_VERTICAL) != 0 ? row : col, relInfo);
        }
        internal override object ItemInSourceToCustomFunctionParam(int row, int col, FormulaCalcRelInfo relInfo)
        {
            return _arr.ToCustomFunctionParam((_options & MASK_VERTICAL) != 0 ? row : col, relInfo);
        }
        internal override void ItemInSourceToString(int row, int col, StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            _arr.ToString((_options & MASK_VERTICAL) != 0 ? row : col, sb, relInfo);
        }
        /// <summary>
        /// Feeds the window to the builder row by row. It emits leading defaults for positions
        /// before source item 0, then the source items, then trailing defaults up to _totalCount.
        /// When the builder returns false at a row boundary, the method stops and finishes early.
        /// </summary>
        protected override object BuildArray(IArrayOutputBuilder builder)
        {
            if ((_options & MASK_VERTICAL) != 0)
            {
                builder.InitProcess(_totalCount);
                int index;
                // A negative offset means the first -_offsetInArr window positions come before the
                // source. For example, offset -2 makes rows 0 and 1 default rows, and reading
                // starts at row 2, which maps to item 0.
                if (_offsetInArr < 0)
                {
                    index = -_offsetInArr;
                    if (!builder.ProcessDefaultRow(0, index, _countD2))
                    {
                        return builder.FinishProcess();
                    }
                }
                else
                {
                    index = 0;
                }
                // End of the source-backed part, in window coordinates. For a 5-item source with
                // offset 3 and _totalCount 4, rowTo is 2, so rows 2 and 3 become default rows.
                int rowTo = Math.Min(_arr.Length - _offsetInArr, _totalCount);
                // With a band wider than one, each row is default cells before _indexD2, the item
                // at _indexD2, then default cells after it. A false from a per-cell call skips the
                // rest of that row.
                if (_countD2 > 1)
                {
                    int n1 = _indexD2 + 1;
                    for (; index < rowTo; index++)
                    {
                        if (!builder.InitRowProcess(index, _countD2))
                        {
                            return builder.FinishProcess();
                        }
                        if (_indexD2 > 0 && !builder.ProcessDefault(0, _indexD2))
                        {
                            continue;
                        }
                        // ProcessItem takes the window column, then the source row and source
                        // column; ItemInSource* later reads them back with the axis chosen by
                        // orientation.
                        if (!builder.ProcessItem(_indexD2, index + _offsetInArr, 0))
                        {
                            continue;
                        }
                        if (n1 < _countD2)
                        {
                            builder.ProcessDefault(n1, _countD2);
                        }
                    }
                }
                else
                {
                    // With a band one wide, each row holds only the item.
                    for (; index < rowTo; index++)
                    {
                        if (!builder.InitRowProcess(index, _countD2))
                        {
                            return builder.FinishProcess();
                        }
                        builder.ProcessItem(_indexD2, index + _offsetInArr, 0);
                    }
                }

                if (rowTo < _totalCount)
                {
                    builder.ProcessDefaultRow(rowTo, _totalCount, _countD2);
                }
            }
            else
            {
                // Horizontal: the window has _countD2 rows and only row _indexD2 carries data, so
                // default rows fill the rows above and below it.
                builder.InitProcess(_countD2);
                if (_indexD2 > 0)
                {
                    if (!builder.ProcessDefaultRow(0, _indexD2, _totalCount))
                    {
                        return builder.FinishProcess();
                    }
                }
                if (!builder.InitRowProcess(_indexD2, _totalCount))
                {
                    return builder.FinishProcess();
                }
                int index;
                if (_offsetInArr < 0)
                {
                    index = -_offsetInArr;
                    // Default cells fill the columns that come before source item 0.
                    builder.ProcessDefault(0, index);
                }
                else
                {
                    index = 0;
                }
                int rowTo = Math.Min(_arr.Length - _offsetInArr, _totalCount);
                for (; index < rowTo; index++)
                {
                    // Source row is 0 and source column is the shifted index, which matches how
                    // ItemInSource* picks the column for a horizontal array.
                    builder.ProcessItem(index, 0, index + _offsetInArr);
                }
                if (rowTo < _totalCount)
                {
                    builder.ProcessDefault(rowTo, _totalCount);
                }
                if (_indexD2 + 1 < _countD2)
                {
                    builder.ProcessDefaultRow(_indexD2 + 1, _countD2, _totalCount);
                }
            }
            return builder.FinishProcess();
        }
        /// <summary>
        /// Any window larger than one cell reports that it needs calculation, unless array-wrap
        /// mode is set. A 1 by 1 window reports none.
        /// </summary>
        public override NodeValueVolatileType CheckVolatile(FormulaCalcRelInfo relInfo, int options)
        {
            if (!RangeDataWrapperUtil.IsArrayWrapMode(options) && (_totalCount > 1 || _countD2 > 1))
            {
                return NodeValueVolatileType.Calculate;
            }
            return NodeValueVolatileType.None;
        }

        /// <summary>
        /// The single value is the top-left cell. It exists only when the data line is index 0 and
        /// window position 0 maps inside the source; otherwise the default is returned. A null item
        /// becomes the null node, and a non-null item is reduced through its own GetSingleValue.
        /// </summary>
        public override IFormulaCalcNode GetSingleValue(FormulaCalcRelInfo relInfo)
        {
            if (_offsetInArr < 0 || _offsetInArr >= _arr.Length || _indexD2 != 0)
            {
                return _defaultValue;
            }

            IFormulaCalcNode node = _arr.ToCalcNode(_offsetInArr);
            if (node == null)
            {
                return FormulaCalcNodeNull.Instance;
            }
            return node.GetSingleValue(relInfo);
        }
        /// <summary>
        /// Array-wrap mode wraps the whole node as one value. A band one wide maps to a
        /// one-dimensional range wrapper; wider bands map to the two-dimensional wrapper built from
        /// the same source and window fields.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
        {
            if (RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                return new RangeDataWrapperSingle(this, this.RefMode, BaseType, false);
            }

            if (_countD2 == 1)
            {
                return new RangeDataWrapperArray1D(this.RefMode, BaseType, _arr, (_options & MASK_VERTICAL) != 0, _offsetInArr, _totalCount, _defaultValue, 0, false, false);
            }
            return new RangeDataWrapperArray2DFrom1D(this.RefMode, BaseType, _arr, (_options & MASK_VERTICAL) != 0, _offsetInArr, _totalCount, _indexD2, _countD2, _defaultValue, 0, 0, false, false, false);
        }
        public override bool IsSingle(FormulaCalcRelInfo relInfo, int options)
        {
            return RangeDataWrapperUtil.IsArrayWrapMode(options) || (_countD2 == 1 && _totalCount == 1);
        }
        /// <summary>
        /// A vertical array has a single row only when its window length is 1; a horizontal array
        /// has one only when its band is 1.
        /// </summary>
        public override bool IsSingleRow(FormulaCalcRelInfo relInfo, int options)
        {
            if (RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                return true;

            }
            if ((_options & MASK_VERTICAL) != 0)
            {
                return _totalCount == 1;
            }
            return _countD2 == 1;
        }
        public override bool IsSingleColumn(FormulaCalcRelInfo relInfo, int options)
        {
            if (RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                return true;
            }
            if ((_options & MASK_VERTICAL) != 0)
            {
                return _countD2 == 1;
            }
            return _totalCount == 1;
        }

        /// <summary>
        /// Array-wrap mode reports a single dimension only when relInfo marks the array root
        /// wrapper. Otherwise the encoded size is rows then columns, swapped by orientation.
        /// </summary>
        public override long GetDimension(FormulaCalcRelInfo relInfo, int options)
        {
            if (relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                return DIMENSION_SINGLE;
            }
            if ((_options & MASK_VERTICAL) != 0)
            {
                return BuildDimension(_totalCount, _countD2);
            }
            else
            {
                return BuildDimension(_countD2, _totalCount);
            }
        }
        /// <summary>
        /// rangeInfo carries the requested row and column in, and the array's row and column counts
        /// out. Negative indexes count from the end, so -1 in a 4-row vertical window becomes row
        /// 3. In array-wrap mode the node itself is returned with a size of 1 by 1.
        /// </summary>
        public override IFormulaCalcNode GetItem(int[] rangeInfo, FormulaCalcRelInfo relInfo, int options)
        {
            if (RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                rangeInfo[0] = 1;
                rangeInfo[1] = 1;
                return this;
            }
            int rowIndex = rangeInfo[0];
            int colIndex = rangeInfo[1];
            if ((_options & MASK_VERTICAL) != 0)
            {
                if (rowIndex < 0)
                {
                    rowIndex += _totalCount;
                }
                if (colIndex < 0)
                {
                    colIndex += _countD2;
                }
                rangeInfo[0] = _totalCount;
                rangeInfo[1] = _countD2;
                // Only the data line holds source items. Off that line, or outside the source
                // after shifting, the default is returned.
                if (colIndex == _indexD2)
                {
                    rowIndex += _offsetInArr;
                    if (rowIndex >= 0 && rowIndex < _arr.Length)
                    {
                        return _arr.ToCalcNode(rowIndex);
                    }
                }
                return _defaultValue;
            }
            else
            {
                if (rowIndex < 0)
                {
                    rowIndex += _countD2;
                }
                if (colIndex < 0)
                {
                    colIndex += _totalCount;
                }
                rangeInfo[0] = _countD2;
                rangeInfo[1] = _totalCount;
                if (rowIndex == _indexD2)
                {
                    colIndex += _offsetInArr;
                    if (colIndex >= 0 && colIndex < _arr.Length)
                    {
                        return _arr.ToCalcNode(colIndex);
                    }
                }
                return _defaultValue;
            }
        }
        /// <summary>
        /// Compares by content. It checks orientation, size, data line and default value, then the
        /// items that actually come from each source.
        /// </summary>
        public override bool EqualsValue(IFormulaCalcNode another)
        {
            if (another.NodeType != FormulaNodeType.Array2D || !(another is FormulaCalcNodeArray1D))
            {
                return false;
            }

            FormulaCalcNodeArray1D array1D = (FormulaCalcNodeArray1D)another;
            if (((_options & MASK_VERTICAL) != (array1D._options & MASK_VERTICAL)))
            {
                return false;
            }

            if (_totalCount != array1D._totalCount
                || _indexD2 != array1D._indexD2
                || _countD2 != array1D._countD2)
            {
                return false;
            }
            if (!_defaultValue.EqualsValue(array1D._defaultValue))
            {
                return false;
            }

            // A negative offset must match exactly so the leading defaults line up. With
            // non-negative offsets, both windows start inside their sources and may start at
            // different source positions.
            if (_offsetInArr < 0)
            {
                if (_offsetInArr != array1D._offsetInArr)
                {
                    return false;
                }
            }
            else
            {
                if (array1D._offsetInArr < 0)
                {
                    return false;
                }
            }

            // Trailing defaults must have equal length. For example, offset 3 and total 4 over a
            // 5-item source overrun by 2, so the other window must also overrun by 2. The compared
            // range is then clipped to the source end.
            int rowTo = _offsetInArr + _totalCount;
            if (rowTo > _arr.Length)
            {
                if (rowTo - _arr.Length != (array1D._offsetInArr + array1D._totalCount) - array1D._arr.Length)
                {
                    return false;
                }
                rowTo = _arr.Length;
            }
            else
            {
                if (array1D._offsetInArr + array1D._totalCount > array1D._arr.Length)
                {
                    return false;
                }
            }
            // d2 maps a position in this source to the matching one in the other. With offsets 1
            // and 4, item 1 here is compared with item 4 there.
            int d2 = array1D._offsetInArr - _offsetInArr;
            for (int i = Math.Max(0, _offsetInArr); i < rowTo; i++)
            {
                if (!_arr.ToCalcNode(i).EqualsValue(array1D._arr.ToCalcNode(i + d2)))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns this when the whole array equals toFind. Otherwise it searches each source item
        /// inside the window and returns the first match from the item's own FindEqualsValue, or
        /// null.
        /// </summary>
        public override IFormulaCalcNode FindEqualsValue(IFormulaCalcNode toFind)
        {
            if (EqualsValue(toFind))
            {
                return this;
            }
            int rowTo = Math.Min(_offsetInArr + _totalCount, _arr.Length);
            for (int i = Math.Max(0, _offsetInArr); i < rowTo; i++)
            {
                IFormulaCalcNode node = _arr.ToCalcNode(i).FindEqualsValue(toFind);
                if (node != null)
                {
                    return node;
                }
            }
            return null;
        }
    }
}
