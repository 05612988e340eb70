/*
 * Presents a window onto a two-dimensional source array whose rows may differ in length, as a
 * formula array value. Any cell outside the source rows, or beyond a row's length, reads as the
 * default value. Offsets may be negative and the window may overrun the source, so every read
 * shifts by _offsetRow and _offsetCol and then bounds-checks against the source. DeriveInstance
 * narrows the window; when at most one source row can fall inside it, it returns a horizontal
 * one-dimensional array over that row, or an empty array. BuildArray streams the window into an
 * output builder, and the shape and wrapper members report sizes, with array-wrap mode treating
 * the node as one item.
 */
using System.Text;
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaCalcNodeArray2D : FormulaCalcNodeArray
    {
        /// <summary>
        /// Source wrapper shared by this instance and every window derived from it.
        /// </summary>
        private readonly IFormulaArray2DWrapper _arr;
        private readonly IFormulaCalcNode _defaultValue;

        /// <summary>
        /// Offsets are absolute in the source and may be negative; the counts give the window size,
        /// not the source size.
        /// </summary>
        private readonly int _offsetRow;
        private readonly int _offsetCol;
        private readonly int _rowCount;
        private readonly int _colCount;
        /// <summary>
        /// Longest row length in the source, read once at construction. DeriveInstance uses it to
        /// tell whether a column window misses every row.
        /// </summary>
        private readonly int _maxRowLength;

        /// <summary>
        /// Whole-source view. The width is the longest row, so cells past the end of shorter rows
        /// read as the null node.
        /// </summary>
        public FormulaCalcNodeArray2D(IFormulaArray2DWrapper arr, RefMode refMode, FormulaNodeType baseType, bool isStatic)
            : base(refMode, baseType, isStatic)
        {
            _arr = arr;
            _defaultValue = FormulaCalcNodeNull.Instance;

            _offsetRow = 0;
            _offsetCol = 0;
            _rowCount = arr.RowCount;
            _colCount = arr.GetMaxRowLength();
            _maxRowLength = _colCount;
        }

        /// <summary>
        /// Window constructor; the offsets and counts are used exactly as given.
        /// </summary>
        public FormulaCalcNodeArray2D(IFormulaArray2DWrapper arr, int offsetRow, int rowCount, int offsetCol, int colCount, IFormulaCalcNode defaultValue, RefMode refMode, FormulaNodeType baseType, bool isStatic)
            :base(refMode, baseType, isStatic)
        {
            _arr = arr;
            _defaultValue = defaultValue;

            _offsetRow = offsetRow;
            _offsetCol = offsetCol;
            _rowCount = rowCount;
            _colCount = colCount;
            _maxRowLength = arr.GetMaxRowLength();
        }

        /// <summary>
        /// Same as the window constructor, but copies the inherited option bits as one value.
        /// DeriveInstance uses this to carry over this instance's flags.
        /// </summary>
        public FormulaCalcNodeArray2D(IFormulaArray2DWrapper arr, int offsetRow, int rowCount, int offsetCol, int colCount
            , IFormulaCalcNode defaultValue
            , int options)
            : base(options)
        {
            _arr = arr;
            _defaultValue = defaultValue;

            _offsetRow = offsetRow;
            _offsetCol = offsetCol;
            _rowCount = rowCount;
            _colCount = colCount;
            _maxRowLength = arr.GetMaxRowLength();
        }

        public override int RowCount
        {
            get { return _rowCount; }
        }

        public override int ColumnCount
        {
            get { return _colCount; }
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
        /// Row and column are shifted into the source, then checked against the row count and that
        /// row's own length. For example, with _offsetRow 1 and source row 2 of length 3, cell
        /// (1,2) reads source (2,2), while cell (1,3) returns the default.
        /// </summary>
        public override IFormulaCalcNode GetItem(int row, int col)
        {
            row += _offsetRow;
            if (row < 0 || row >= _arr.RowCount)
            {
                return _defaultValue;
            }
            col += _offsetCol;
            if (col < 0 || col >= _arr.GetRowLength(row))
            {
                return _defaultValue;
            }
            return _arr.ToCalcNode(row, col);
        }

        /// <summary>
        /// Returns a window relative to this one. A window covering exactly this instance returns
        /// this unchanged.
        /// </summary>
        public override FormulaCalcNodeArray DeriveInstance(int rowOffset, int rowCount, int colOffset, int colCount)
        {
            if (rowOffset == 0
                && colOffset == 0
                && colCount == _colCount
                && rowCount == _rowCount)
            {
                return this;
            }
            rowOffset += _offsetRow;
            // If no window row overlaps a source row, the result is an empty array of the
            // requested size.
            if (rowOffset + rowCount <= 0 || rowOffset >= _arr.RowCount)
            {
                return new FormulaCalcNodeArrayEmpty(_defaultValue, rowCount, colCount, this.RefMode, BaseType, IsStaticArray);
            }
            colOffset += _offsetCol;
            int colTo = colOffset + colCount;
            // This column test uses the longest row, so a window can pass here and still miss a
            // shorter row. Per-row length checks in the readers then return defaults for that row.
            if (colTo <= 0 || colOffset >= _maxRowLength)
            {
                return new FormulaCalcNodeArrayEmpty(_defaultValue, rowCount, colCount, this.RefMode, BaseType, false);
            }
            if (rowCount == 1)
            {
                IFormulaArray1DWrapper tmp = _arr.GetRow(rowOffset);
                if (tmp == null || colOffset >= tmp.Length)
                {
                    return new FormulaCalcNodeArrayEmpty(_defaultValue, rowCount, colCount, this.RefMode, BaseType, false);
                }
                return new FormulaCalcNodeArray1D(tmp, false, colOffset, colCount, 0, 1, _defaultValue, this.RefMode, BaseType, IsStaticArray);
            }
            if (rowOffset == _arr.RowCount - 1)
            {
                IFormulaArray1DWrapper tmp = _arr.GetRow(rowOffset);
                if (tmp == null || colOffset >= tmp.Length)
                {
                    return new FormulaCalcNodeArrayEmpty(_defaultValue, rowCount, colCount, this.RefMode, BaseType, false);
                }
                return new FormulaCalcNodeArray1D(tmp, false, colOffset, colCount, 0, rowCount, _defaultValue, this.RefMode, BaseType, IsStaticArray);
            }
            // When the window ends exactly at source row 0, only that row is real and it becomes
            // the window's last line. For example, rowOffset -2 and rowCount 3 put source row 0 at
            // index 2.
            if (rowOffset + rowCount == 1)
            {
                IFormulaArray1DWrapper tmp = _arr.GetRow(0);
                if (tmp == null || colOffset >= tmp.Length)
                {
                    return new FormulaCalcNodeArrayEmpty(_defaultValue, rowCount, colCount, this.RefMode, BaseType, false);
                }
                return new FormulaCalcNodeArray1D(tmp, false, colOffset, colCount, rowCount - 1, rowCount, _defaultValue, this.RefMode, BaseType, IsStaticArray);
            }
            // Otherwise the window may overlap two or more source rows, so a 2D window with the
            // absolute offsets is returned, keeping this instance's option bits.
            return new FormulaCalcNodeArray2D(_arr, rowOffset, rowCount, colOffset, colCount, _defaultValue, _options);
        }

        /// <summary>
        /// Row and column are absolute source coordinates, as passed to the builder by BuildArray's
        /// ProcessItem calls.
        /// </summary>
        internal override IFormulaCalcNode ItemInSourceToCalcNode(int row, int col)
        {
            return _arr.ToCalcNode(row, col);
        }
        internal override IFormulaTreeNode ItemInSourceToTreeNode(int row, int col, FormulaBaseRelInfo relInfo)
        {
            return _arr.ToTreeNode(row, col, relInfo);
        }
        internal override object ItemInSourceToCustomFunctionParam(int row, int col, FormulaCalcRelInfo relInfo)
        {
            return _arr.ToCustomFunctionParam(row, col, relInfo);
        }
        internal override void ItemInSourceToString(int row, int col, StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            _arr.ToString(row, col, sb, relInfo);
        }
        /// <summary>
        /// Walks source rows from max(0, _offsetRow) to whichever ends first, the window or the
        /// source. Each row is emitted as default cells before column 0, items up to the row length
        /// or window width, then default cells after. Window rows before or after the source become
        /// whole default rows.
        /// </summary>
        protected override object BuildArray(IArrayOutputBuilder builder)
        {
            builder.InitProcess(_rowCount);
            int rowIndex;
            // Example: _offsetRow -2 makes window rows 0 and 1 default rows, and the loop then
            // starts at source row 0.
            if (_offsetRow < 0)
            {
                rowIndex = 0;
                if (!builder.ProcessDefaultRow(0, -_offsetRow, _colCount))
                {
                    return builder.FinishProcess();
                }
            }
            else
            {
                rowIndex = _offsetRow;
            }
            int rowTo = Math.Min(_arr.RowCount, _rowCount + _offsetRow);
            for (; rowIndex < rowTo; rowIndex++)
            {
                int rowLength = _arr.GetRowLength(rowIndex);
                // A row too short to reach the window's first column is emitted as one whole
                // default row.
                if (_offsetCol >= rowLength)
                {
                    if (!builder.ProcessDefaultRow(rowIndex - _offsetRow, _colCount))
                    {
                        return builder.FinishProcess();
                    }
                    continue;
                }
                if (!builder.InitRowProcess(rowIndex - _offsetRow, _colCount))
                {
                    return builder.FinishProcess();
                }
                int colIndex;
                if (_offsetCol < 0)
                {
                    colIndex = 0;
                    if (!builder.ProcessDefault(0, -_offsetCol))
                    {
                        return builder.FinishProcess();
                    }
                }
                else
                {
                    colIndex = _offsetCol;
                }
                // Example: row length 4, _offsetCol 1 and _colCount 5 give colTo 4, which is 3 in
                // window terms, so window columns 3 and 4 are defaults.
                int colTo = Math.Min(rowLength, _colCount + _offsetCol);
                for (; colIndex < colTo; colIndex++)
                {
                    if (!builder.ProcessItem(colIndex - _offsetCol, rowIndex, colIndex))
                    {
                        // A false from ProcessItem ends this row's items, but the row's tail is
                        // still padded and the loop moves to the next row.
                        break;
                    }
                }
                colTo -= _offsetCol;
                if (colTo < _colCount)
                {
                    builder.ProcessDefault(colTo, _colCount);
                }
            }
            rowTo -= _offsetRow;
            if (rowTo < _rowCount)
            {
                builder.ProcessDefaultRow(rowTo, _rowCount, _colCount);
            }
            return builder.FinishProcess();
        }
        /// <summary>
        /// Any window larger than one cell needs calculation unless array-wrap mode is set.
        /// </summary>
        public override NodeValueVolatileType CheckVolatile(FormulaCalcRelInfo relInfo, int options)
        {
            if (!RangeDataWrapperUtil.IsArrayWrapMode(options) && (_rowCount > 1 || _colCount > 1))
            {
                return NodeValueVolatileType.Calculate;
            }
            return NodeValueVolatileType.None;
        }
        /// <summary>
        /// The single value is the top-left window cell, checked against the source row count and
        /// that row's length. A null item becomes the null node.
        /// </summary>
        public override IFormulaCalcNode GetSingleValue(FormulaCalcRelInfo relInfo)
        {
            if (_offsetRow < 0 || _offsetCol < 0 || _offsetRow >= _arr.RowCount || _offsetCol >= _arr.GetRowLength(_offsetRow))
            {
                return _defaultValue;
            }
            IFormulaCalcNode node = _arr.ToCalcNode(_offsetRow, _offsetCol);
            if (node == null)
            {
                return FormulaCalcNodeNull.Instance;
            }
            return node.GetSingleValue(relInfo);
        }
        /// <summary>
        /// A single-row window over a source row becomes a one-dimensional wrapper over that row. A
        /// single row outside the source becomes an empty wrapper one row high.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
        {
            if (RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                return new RangeDataWrapperSingle(this, this.RefMode, BaseType, false);
            }
            if (_rowCount == 1)
            {
                if (_offsetRow < 0 || _offsetRow >= _arr.RowCount)
                {
                    return new RangeDataWrapperEmpty(_defaultValue, this.RefMode, BaseType, 1, _colCount);
                }
                IFormulaArray1DWrapper tmp = _arr.GetRow(_offsetRow);
                return new RangeDataWrapperArray1D(this.RefMode, BaseType, tmp, false, _offsetCol, _colCount, _defaultValue, 0, false, false);
            }
            return new RangeDataWrapperArray2D(this.RefMode, BaseType, _arr, _offsetRow, _offsetCol, null, _rowCount, _colCount, _defaultValue, 0, 0, false, false, _colCount, false);
        }
        public override bool IsSingle(FormulaCalcRelInfo relInfo, int options)
        {
            return (_rowCount == 1 && _colCount == 1) || RangeDataWrapperUtil.IsArrayWrapMode(options);
        }
        public override bool IsSingleRow(FormulaCalcRelInfo relInfo, int options)
        {
            return _rowCount == 1 || RangeDataWrapperUtil.IsArrayWrapMode(options);
        }
        public override bool IsSingleColumn(FormulaCalcRelInfo relInfo, int options)
        {
            return _colCount == 1 || RangeDataWrapperUtil.IsArrayWrapMode(options);
        }

        public override long GetDimension(FormulaCalcRelInfo relInfo, int options)
        {
            if (relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                return DIMENSION_SINGLE;
            }
            return BuildDimension(_rowCount, _colCount);
        }

        /// <summary>
        /// rangeInfo carries the requested indexes in and the window size out, and negative indexes
        /// count from the end. Indexes still outside the window after that wrap yield the NA error
        /// node. In-window cells that fall outside the source yield the default.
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
            if (rowIndex < 0)
            {
                rowIndex += _rowCount;
            }
            if (colIndex < 0)
            {
                colIndex += _colCount;
            }
            rangeInfo[0] = _rowCount;
            rangeInfo[1] = _colCount;
            if (rowIndex < 0 || colIndex < 0 || rowIndex >= _rowCount || colIndex >= _colCount)
            {
                return FormulaNodeError.NAInstance;
            }
            rowIndex += _offsetRow;
            if (rowIndex < 0 || rowIndex >= _arr.RowCount)
            {
                return _defaultValue;
            }
            colIndex += _offsetCol;
            if (colIndex < 0 || colIndex >= _arr.GetRowLength(rowIndex))
            {
                return _defaultValue;
            }
            return _arr.ToCalcNode(rowIndex, colIndex);
        }


        /// <summary>
        /// Two windows are equal only when they have the same size and the same offsets, source
        /// arrays equal by EqualsArray, and equal defaults. The same cells seen through different
        /// offsets do not match.
        /// </summary>
        public override bool EqualsValue(IFormulaCalcNode another)
        {
            if (another.NodeType != FormulaNodeType.Array2D || !(another is FormulaCalcNodeArray2D))
            {
                return false;
            }

            FormulaCalcNodeArray2D array2D = (FormulaCalcNodeArray2D)another;
            return (_rowCount == array2D._rowCount && _offsetRow == array2D._offsetRow && _colCount == array2D._colCount)
                && (_offsetCol == array2D._offsetCol)
                && _arr.EqualsArray(array2D._arr)
                && _defaultValue.EqualsValue(array2D._defaultValue);
        }
        /// <summary>
        /// Only the whole array is matched against toFind; individual items are not searched.
        /// </summary>
        public override IFormulaCalcNode FindEqualsValue(IFormulaCalcNode toFind)
        {
            if (EqualsValue(toFind))
            {
                return this;
            }
            return null;
        }
    }
}
