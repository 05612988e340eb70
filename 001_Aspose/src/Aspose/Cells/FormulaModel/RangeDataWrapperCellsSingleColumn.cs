/*
 * Presents the cells of one worksheet column, from _startRow to _endRow, as a formula range that
 * reads as a column or, after Transpose, as one row, in forward or reversed order. Every
 * positional read maps a sequence index to a sheet row (forward: _startRow + i, reversed: _endRow
 * - i) and reads cells through the sheet's cells accessor. Bit flags in _options hold the
 * orientation, the order, the idle state and whether InitEdge has found the first and last filled
 * rows. Once those edges are known, reads outside them give null or the null node without touching
 * the sheet, and a one-row span is served from cached _data and _value. Iteration goes through
 * ResetIterator or MoveTo/MoveToSequence and then MoveNext, which share _enumRow and _rowIndex;
 * the subset, copy and cache methods build new wrappers that keep the measured edges when they
 * still apply.
 */
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// 单列范围数据包装
    /// </summary>
    internal class RangeDataWrapperCellsSingleColumn : RangeDataWrapperCells
    {
        #region 字段
        /// <summary>
        /// 位掩码  0x100 
        /// </summary>
        protected const int MASK_IDLE = 0x100;
        /// <summary>
        /// 标志首尾值是否已取值：0x200
        /// </summary>
        protected const int MASK_EDGEINITED = 0x200;
        /// <summary>
        /// 位掩码 0x400
        /// </summary>
        protected const int MASK_HORIZONTAL = 0x400;
        /// <summary>
        /// 位掩码 0x800
        /// </summary>
        protected const int MASK_REVERSED = 0x800;

        /// <summary>
        /// <see cref="MASK_LASTDEFINED2"/>
        /// </summary>
        protected new const int MASK_LASTDEFINED3 = MASK_EDGEINITED;

        /// <summary>
        /// 范围起始行
        /// </summary>
        private readonly int _startRow;
        /// <summary>
        /// 范围结束行
        /// </summary>
        private readonly int _endRow;

        /// <summary>
        /// Sheet-level accessor that supplies both the row enumerators and the per-row cell reads;
        /// copies share this same instance.
        /// </summary>
        private readonly ICellsAccessor _accessor;
        /// <summary>
        /// 行枚举器
        /// </summary>
        private RowEnumerator _enumRow;

        /// <summary>
        /// The wrapped column is stored only in this buffer's Column field, which the row scans
        /// pass to GetPosition; the same instance is also handed to every ToCellData call.
        /// </summary>
        private readonly CellData _dataBuffer = new CellData();

        /// <summary>
        /// 最小可枚举行索引，小于<see cref="_minEnumerableRow"/>的数据为空
        /// </summary>
        private int _minEnumerableRow = -1;
        /// <summary>
        /// 最大可枚举行索
        /// </summary>
        private int _maxEnumerableRow = -1;
        /// <summary>
        /// 当前行索引
        /// </summary>
        private int _rowIndex = -1;
        #endregion

        #region 构造函数
        /// <summary>
        /// 获取表单指定列单元格范围数据包装
        /// </summary>
        /// <param name="relInfo"></param>
        /// <param name="sheet"></param>
        /// <param name="column"></param>
        /// <param name="startRow"></param>
        /// <param name="endRow"></param>
        public RangeDataWrapperCellsSingleColumn(FormulaCalcRelInfo relInfo, Worksheet sheet, int column, int startRow, int endRow)
            : base(relInfo, sheet)
        {
            // Nothing is read from the sheet here; the first and last filled rows are found lazily
            // by InitEdge when a property or GetCachedWrapper first needs them. The column index
            // is cast to short to fit CellData.Column.
            _accessor = sheet.Cells.Rows.CellsAccessor;
            _dataBuffer.Column = (short)column;
            _startRow = startRow;
            _endRow = endRow;
        }

        /// <summary>
        /// 获取表单指定列单元格范围数据包装
        /// </summary>
        /// <param name="refMode"></param>
        /// <param name="baseType"></param>
        /// <param name="relInfo"></param>
        /// <param name="sheet"></param>
        /// <param name="column"></param>
        /// <param name="startRow"></param>
        /// <param name="endRow"></param>
        public RangeDataWrapperCellsSingleColumn(RefMode refMode, FormulaNodeType baseType, FormulaCalcRelInfo relInfo, Worksheet sheet, int column, int startRow, int endRow)
            : base(refMode, baseType, relInfo, sheet)
        {
            // Same setup as the other constructor; only the base receives refMode and baseType as
            // well.
            _accessor = sheet.Cells.Rows.CellsAccessor;
            _dataBuffer.Column = (short)column;
            _startRow = startRow;
            _endRow = endRow;
        }

        /// <summary>
        /// 用来生成副本
        /// </summary>
        /// <param name="source"></param>
        /// <param name="options"></param>
        /// <param name="startRow"></param>
        /// <param name="endRow"></param>
        private RangeDataWrapperCellsSingleColumn(RangeDataWrapperCellsSingleColumn source, int options, int startRow, int endRow)
            : base(source, options)
        {
            // The range bounds come from the caller, so the subset methods pass a narrower span
            // while GetCopy, Transpose and Reverse pass the source's own; the accessor, column and
            // current row come from the source.
            _startRow = startRow;
            _endRow = endRow;
            _accessor = source._accessor;
            _dataBuffer.Column = source._dataBuffer.Column;
            // Copying _rowIndex lets the copy's RowIndex and DataIndex report the source's current
            // position.
            _rowIndex = source._rowIndex;
            // Edges are carried over only when the flags mark them as measured and the filled span
            // lies within the new range. Otherwise they stay -1, and InitEdge measures them on
            // first use.
            if ((options & MASK_EDGEINITED) != 0 && source._maxEnumerableRow > -1
                && (startRow > source._minEnumerableRow || source._maxEnumerableRow > endRow))
            {
                // The new range cuts into the source's filled span, so the measured edges and the
                // cached single-cell _data and _value no longer hold. Example: a filled span of
                // 12..15 copied into rows 14..19 gives 14 > 12, so the copy must measure again.
                _options &= ~MASK_EDGEINITED;
                _data = null;
                _value = null;
            }
            // If the flag is still set here, the source's span fits inside the new range or the
            // source was empty, so its bounds stay valid.
            if ((_options & MASK_EDGEINITED) != 0)
            {
                _minEnumerableRow = source._minEnumerableRow;
                _maxEnumerableRow = source._maxEnumerableRow;
                if (_maxEnumerableRow > -1)
                {
                    // The enumerator covers only the filled span and runs in the direction of the
                    // new options, so a Reverse copy walks the same rows from the other end.
                    _enumRow = _accessor.GetRowEnumerator(_minEnumerableRow, _maxEnumerableRow, (_options & MASK_REVERSED) != 0);
                }
            }
        }
        #endregion

        #region 转置
        /// <summary>
        /// 获取该实例的副本
        /// </summary>
        /// <returns></returns>
        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            // The copy keeps the same options and bounds, including any measured edges.
            return new RangeDataWrapperCellsSingleColumn(this, _options, _startRow, _endRow);
        }

        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            // Builds the same copy as GetCopy().
            return new RangeDataWrapperCellsSingleColumn(this, _options, _startRow, _endRow);
        }

        /// <summary>
        /// 转置
        /// </summary>
        /// <returns></returns>
        public override IRangeDataWrapperFormulaNode Transpose()
        {
            // XOR toggles MASK_HORIZONTAL, so transposing twice gives back a column. The rows are
            // unchanged, so the measured edges carry over to the copy.
            return new RangeDataWrapperCellsSingleColumn(this, _options ^ MASK_HORIZONTAL, _startRow, _endRow);
        }

        /// <summary>
        /// 顺序颠倒
        /// </summary>
        /// <returns></returns>
        public override IRangeDataWrapperFormulaNode Reverse()
        {
            // XOR toggles MASK_REVERSED. The same rows are kept, so the edges carry over, and the
            // copy's enumerator at construction runs the other way.
            return new RangeDataWrapperCellsSingleColumn(this, _options ^ MASK_REVERSED, _startRow, _endRow);
        }
        #endregion

        #region 公共属性
        /// <summary>
        /// 是否闲置
        /// </summary>
        public override bool IsIdle
        {
            // The idle state is only a bit in _options and is written through the base SetFlag.
            get { return (_options & MASK_IDLE) != 0; }
            set { SetFlag(MASK_IDLE, value); }
        }

        /// <summary>
        /// 返回当前范围的行数
        /// </summary>
        public override int RowCount
        {
            // A horizontal view shows the column as one row; otherwise the row count is the span
            // length, so rows 10..19 give 10.
            get { return (_options & MASK_HORIZONTAL) != 0 ? 1 : _endRow - _startRow + 1; }
        }

        ///<summary>
        /// 返回当前范围的列数
        ///</summary>
        public override int ColumnCount
        {
            get { return (_options & MASK_HORIZONTAL) != 0 ? _endRow - _startRow + 1 : 1; }
        }

        /// <summary>
        /// 顺序可枚举的数据总数，例如200行为105的数据开始到末尾就是96
        /// </summary>
        public override int DataCount
        {
            // Orientation does not affect this count: a 10x1 view and its 1x10 transpose both give
            // 10.
            get { return _endRow - _startRow + 1; }
        }

        /// <summary>
        /// 表示是否返回<see cref="IRangeDataWrapperFormulaNode"/>表示仅包含一个单元格
        /// </summary>
        public override bool Single
        {
            // Stays false even when _startRow equals _endRow.
            get { return false; }
        }

        ///<summary>
        /// 该范围仅有一行
        ///</summary>
        public override bool SingleRow
        {
            get { return (_options & MASK_HORIZONTAL) != 0; }
        }

        ///<summary>
        /// 该矩阵仅有一列
        ///</summary>
        public override bool SingleColumn
        {
            // SingleRow and SingleColumn are exact opposites driven by one flag, so a one-row
            // range still reports SingleColumn as true unless it has been transposed.
            get { return (_options & MASK_HORIZONTAL) == 0; }
        }

        #endregion

        #region 取值方法
        /// <summary>
        /// 如果行列索引已越界，那么返回的数据无法保证，可以用
        /// <see cref="MoveTo(int, int)"/>方法检测是否越界
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public override CellData GetCellData(int row, int col)
        {
            // A horizontal view is indexed by column and a vertical one by row; the other
            // coordinate is ignored, and no bounds check is made here.
            int dataIndex = (_options & MASK_HORIZONTAL) != 0 ? col : row;
            // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
            if ((_options & MASK_REVERSED) != 0)
            {
                // Maps the sequence index to a sheet row. Example: for rows 10..19, index 3 is row
                // 16 when reversed and row 13 when forward.
                dataIndex = _endRow - dataIndex;
            }
            else
            {
                dataIndex += _startRow;
            }
            if ((_options & MASK_EDGEINITED) != 0)
            {
                // With measured edges, rows outside the filled span are known to be empty, so no
                // sheet read is needed.
                if (dataIndex < _minEnumerableRow || dataIndex > _maxEnumerableRow)
                {
                    return null;
                }
                if (_minEnumerableRow == _maxEnumerableRow)
                {
                    // A one-row span returns the CellData that InitEdge cached for that row
                    // instead of reading it again.
                    return _data;
                }
            }
            // Otherwise the cell is read through the accessor with the wrapper's _dataFields,
            // using the shared buffer.
            return _accessor.ToCellData(dataIndex, _dataBuffer, _dataFields);
        }

        public override IFormulaCalcNode GetValue(int row, int column)
        {
            // Picks the column or the row index according to the orientation, then maps it as
            // GetValueBySequence does.
            return GetValueBySequence((_options & MASK_HORIZONTAL) != 0 ? column : row);
        }

        public override IFormulaCalcNode GetValueBySequence(int dataIndex)
        {
            // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
            if ((_options & MASK_REVERSED) != 0)
            {
                // Same row mapping as GetCellData: counted back from _endRow when reversed,
                // forward from _startRow otherwise.
                dataIndex = _endRow - dataIndex;
            }
            else
            {
                dataIndex += _startRow;
            }
            if ((_options & MASK_EDGEINITED) != 0)
            {
                if (dataIndex < _minEnumerableRow || dataIndex > _maxEnumerableRow)
                {
                    // Rows outside the measured span give the null node rather than a null
                    // reference.
                    return FormulaCalcNodeNull.Instance;
                }
                if (_minEnumerableRow == _maxEnumerableRow)
                {
                    // The value node of the single filled cell is built once and kept in _value;
                    // MoveNext clears _value whenever it loads a new row.
                    return _value ?? (_value = BuildValue());
                }
            }

            // Only the value field is requested. A null CellData, meaning there is no cell at that
            // row, becomes the null node.
            var cellData = _accessor.ToCellData(dataIndex, _dataBuffer, CellDataFields.CellValueField);
            if (cellData == null)
            {
                return FormulaCalcNodeNull.Instance;
            }
            return BuildValue(cellData);

        }

        /// <summary>
        /// 重置迭代器
        /// </summary>
        public override void ResetIterator()
        {
            // Checked in order: an existing enumerator is rewound; otherwise a measured one-row or
            // empty span needs no enumerator; otherwise a new one is built.
            if (_enumRow != null)
            {
                _enumRow.Reset();
            }
            else if ((_options & MASK_EDGEINITED) != 0
                     && _maxEnumerableRow == _minEnumerableRow)
            {
                // Setting _rowIndex to -1 lets MoveNext yield the single filled row once. For an
                // empty range both edges are -1, so MoveNext reports nothing.
                _rowIndex = -1;
            }
            else
            {
                // Edges are unknown, so the whole range is enumerated in the current direction.
                _enumRow = _accessor.GetRowEnumerator(_startRow, _endRow, (_options & MASK_REVERSED) != 0);
                if (_enumRow == null)
                {
                    // A null enumerator means no row of the range has any cells. Setting the flag
                    // while the edges are still -1 from never being measured makes later calls
                    // treat the range as empty.
                    _options |= MASK_EDGEINITED;
                }
            }
        }

        public override bool MoveTo(int row, int col)
        {
            // Chooses the index by orientation exactly as GetValue does.
            return MoveToSequence((_options & MASK_HORIZONTAL) != 0 ? col : row);
        }

        public override bool MoveToSequence(int dataIndex)
        {
            // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
            if ((_options & MASK_REVERSED) != 0)
            {
                // Same sheet-row mapping as the read methods.
                dataIndex = _endRow - dataIndex;
            }
            else
            {
                dataIndex += _startRow;
            }
            // Measured edges let the move fail early, jump to the span, and use an enumerator
            // built over the span only.
            if ((_options & MASK_EDGEINITED) != 0)
            {
                // 性能优化
                if ((_options & MASK_REVERSED) != 0
                        ? dataIndex < _minEnumerableRow || _maxEnumerableRow < 0
                        : dataIndex > _maxEnumerableRow)
                {
                    return false;
                }
                else if (_minEnumerableRow == _maxEnumerableRow)
                {
                    // The target is at or before the single filled row in walk order, so success
                    // is reported and _rowIndex is cleared, leaving the cursor before that row.
                    _rowIndex = -1;
                    return true;
                }
                else if ((_options & MASK_REVERSED) != 0 ? dataIndex > _maxEnumerableRow : dataIndex < _minEnumerableRow)
                {
                    // A target before the span in walk order moves to the span's first row,
                    // because the enumerator covers only the span. Example: forward span 12..15
                    // with target 10 gives 12.
                    dataIndex = (_options & MASK_REVERSED) != 0 ? _maxEnumerableRow : _minEnumerableRow;
                }
                if (_enumRow == null)
                {
                    // The enumerator over the span is built lazily, because InitEdge may have
                    // dropped it.
                    _enumRow = _accessor.GetRowEnumerator(_minEnumerableRow, _maxEnumerableRow, (_options & MASK_REVERSED) != 0);
                }
            }
            else if (_enumRow == null)
            {
                // Edges are unknown, so the enumerator covers the whole range.
                _enumRow = _accessor.GetRowEnumerator(_startRow, _endRow, (_options & MASK_REVERSED) != 0);
                if (_enumRow == null)
                {
                    // 只可能是整行没有任何单元格的数据
                    _options |= MASK_EDGEINITED;
                    return false;
                }
            }
            // Moves the enumerator to the target row; MoveNext then looks for a filled cell from
            // there, and its result is returned.
            _enumRow.MoveTo(dataIndex);
            return MoveNext();

        }

        public override bool MoveNext()
        {
            // Without an enumerator only a measured one-row span can be walked: it yields that row
            // once, while _rowIndex is still below it, and then reports the end.
            if (_enumRow == null)
            {
                if (_minEnumerableRow == _maxEnumerableRow
                    && _rowIndex < _minEnumerableRow)
                {
                    _rowIndex = _minEnumerableRow;
                    return true;
                }
                return false;
            }

            // The enumerator can return rows that lack this column or hold a Null value there;
            // those rows are skipped, so the loop stops only on filled cells.
            while (_enumRow.MoveNext())
            {
                AbstractRow rowData = _enumRow.CurrentRowData;
                int position = rowData.GetPosition(_dataBuffer.Column);
                if (position > -1 && rowData.GetTypeByPosition(position) != RawCellValueType.Null)
                {
                    _rowIndex = rowData.RowIndex;
                    // Loads the current cell with the wrapper's _dataFields and clears _value, so
                    // a value node built for the previous row is not reused.
                    _data = rowData.ToCellData(position, _dataBuffer, _dataFields);
                    _value = null;
                    return true;
                }
            }
            // At the end _data is cleared, so no old cell stays current.
            _data = null;
            return false;
        }
        #endregion

        #region 导航方法
        /// <summary>
        /// 获取当前行对整个范围来说的行偏移量
        /// </summary>
        public override int RowIndex
        {
            // A horizontal view always has row 0. Otherwise this is the offset of _rowIndex in the
            // range, counted from _endRow when reversed. Example: in rows 10..19, current row 13
            // gives 3 forward and 6 reversed.
            get
            {
                // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
                return (_options & MASK_HORIZONTAL) != 0 ? 0 :
                    (_options & MASK_REVERSED) != 0 ? _endRow - _rowIndex : _rowIndex - _startRow;
            }
        }

        /// <summary>
        /// 获取当前行对整个范围来说的列偏移量
        /// </summary>
        public override int ColumnIndex
        {
            // Mirror of RowIndex: a horizontal view gets the offset here, and a vertical view
            // always has column 0.
            get
            {
                // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
                return (_options & MASK_HORIZONTAL) != 0
                           ? (_options & MASK_REVERSED) != 0 ? _endRow - _rowIndex : _rowIndex - _startRow
                           : 0;
            }
        }

        /// <summary>
        /// The same offset as RowIndex or ColumnIndex, whatever the orientation.
        /// </summary>
        public override int DataIndex
        {
            get
            {
                // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
                return (_options & MASK_REVERSED) != 0 ? _endRow - _rowIndex : _rowIndex - _startRow;
            }
        }
        #endregion

        #region 子集获取

        /// <summary>
        /// A range measured as empty returns null-filled shapes without reading the sheet: 1 x n
        /// for a horizontal view, one null cell for a vertical one.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
            if ((_options & MASK_EDGEINITED) != 0 && _maxEnumerableRow < 0)
            {
                if ((_options & MASK_HORIZONTAL) != 0)
                {
                    return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode, BaseType, 1, _endRow - _startRow + 1);
                }
                return new RangeDataWrapperSingle(FormulaCalcNodeNull.Instance, RefMode, BaseType, false);
            }
            if ((_options & MASK_HORIZONTAL) != 0)
            {
                // A horizontal view is already a single row, so this instance is returned for any
                // row requested.
                return this;
            }
            // In a vertical view the row selects one cell, which is wrapped on its own;
            // GetCellData may return null outside the span.
            return BuildSingleWrapper(GetCellData(row, 0), RefMode, BaseType);

        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode,
                                                                  FormulaNodeType baseType)
        {
            // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
            if ((_options & MASK_EDGEINITED) != 0 && _maxEnumerableRow < 0)
            {
                if ((_options & MASK_HORIZONTAL) != 0)
                {
                    return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, refMode, baseType, 1, colCount);
                }
                return new RangeDataWrapperSingle(FormulaCalcNodeNull.Instance, refMode, baseType, false);
            }
            if ((_options & MASK_HORIZONTAL) != 0)
            {
                // A request for the full row returns this instance unchanged.
                if (colOffset == 0 && colCount == _endRow - _startRow + 1)
                {
                    return this;
                }
                if ((_options & MASK_REVERSED) != 0)
                {
                    // When reversed, the offset counts back from _endRow, so the slice covers
                    // sheet rows colOffset-colCount+1 to colOffset. Example: in rows 10..19,
                    // colOffset 2 and colCount 3 give row 17 and the slice 15..17.
                    colOffset = _endRow - colOffset;
                    // The slice is empty when it lies wholly before or after the filled span. For
                    // 15..17 that means 17 < min, or 17 - 3 = 14 >= max, which is 15 > max.
                    if ((_options & MASK_EDGEINITED) != 0
                     && (colOffset < _minEnumerableRow || colOffset - colCount >= _maxEnumerableRow))
                    {
                        return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, refMode, baseType, 1, colCount);
                    }
                    // The copy keeps the options; the copy constructor decides whether the
                    // measured edges still fit the slice.
                    return new RangeDataWrapperCellsSingleColumn(this, _options, colOffset - colCount + 1, colOffset);

                }
                // Forward, the offset counts from _startRow. Example: in rows 10..19, colOffset 2
                // and colCount 3 give 12..14, which is empty when 12 > max or 14 < min.
                colOffset += _startRow;
                if ((_options & MASK_EDGEINITED) != 0
                 && (colOffset > _maxEnumerableRow || colOffset + colCount <= _minEnumerableRow))
                {
                    return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, refMode, baseType, 1, colCount);
                }
                return new RangeDataWrapperCellsSingleColumn(this, _options, colOffset, colOffset + colCount - 1);

            }
            // In a vertical view this behaves as GetSingleRow(row), with the caller's ref mode and
            // base type.
            return BuildSingleWrapper(GetCellData(row, 0), refMode, baseType);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
            if ((_options & MASK_EDGEINITED) != 0 && _maxEnumerableRow < 0)
            {
                // A range measured as empty gives one null cell for a horizontal view, or an n x 1
                // empty shape for a vertical one.
                if ((_options & MASK_HORIZONTAL) != 0)
                {
                    return new RangeDataWrapperSingle(FormulaCalcNodeNull.Instance, RefMode, BaseType, ContainsVariableItem);
                }
                return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance,
                    RefMode,
                    BaseType,
                    _endRow - _startRow + 1,
                    1,
                    false);
            }
            if ((_options & MASK_HORIZONTAL) != 0)
            {
                // In a horizontal view the column selects one cell, which is wrapped on its own; a
                // vertical view is already the column, so this instance is returned.
                return BuildSingleWrapper(GetCellData(0, column), RefMode, BaseType);
            }
            return this;
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode,
                                                                     FormulaNodeType baseType)
        {
            // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
            if ((_options & MASK_EDGEINITED) != 0 && _maxEnumerableRow < 0)
            {
                if ((_options & MASK_HORIZONTAL) != 0)
                {
                    return new RangeDataWrapperSingle(FormulaCalcNodeNull.Instance, refMode, baseType, false);
                }
                return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, refMode, baseType, rowCount, 1);
            }
            if ((_options & MASK_HORIZONTAL) != 0)
            {
                return BuildSingleWrapper(GetCellData(0, column), refMode, baseType);
            }

            // A request for the whole column reuses this instance if IsOf shows the ref mode and
            // base type already match; otherwise it returns a copy retagged through Update.
            if (rowOffset == 0 && rowCount == _endRow - _startRow + 1)
            {
                if (IsOf(refMode, baseType))
                {
                    return this;
                }
                var wrapper = new RangeDataWrapperCellsSingleColumn(this, _options, _startRow, _endRow);
                wrapper.Update(refMode, baseType);
                return wrapper;
            }
            if ((_options & MASK_REVERSED) != 0)
            {
                // Same reversed slicing as GetSingleRow. Example: in rows 10..19, rowOffset 2 and
                // rowCount 3 give rows 15..17; the result is empty when 17 < min or 15 > max.
                rowOffset = _endRow - rowOffset;
                if ((_options & MASK_EDGEINITED) != 0
                 && (rowOffset < _minEnumerableRow || rowOffset - rowCount >= _maxEnumerableRow))
                {
                    return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, refMode, baseType, rowCount, 1);
                }
                var wrapper = new RangeDataWrapperCellsSingleColumn(this, _options, rowOffset - rowCount + 1, rowOffset);
                wrapper.Update(refMode, baseType);
                return wrapper;
            }
            // Forward, the offset counts from _startRow, so rows 10..19 with rowOffset 2 and
            // rowCount 3 give 12..14. Each slice is retagged with the requested ref mode and base
            // type.
            rowOffset += _startRow;
            if ((_options & MASK_EDGEINITED) != 0
             && (rowOffset > _maxEnumerableRow || rowOffset + rowCount <= _minEnumerableRow))
            {
                return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, refMode, baseType, rowCount, 1);
            }
            var wrapper2 = new RangeDataWrapperCellsSingleColumn(this, _options, rowOffset, rowOffset + rowCount - 1);
            wrapper2.Update(refMode, baseType);
            return wrapper2;
        }
        #endregion

        #region 作为计算对象进行缓存
        /// <summary>
        /// Copies the column's values into an array wrapper, so later evaluation does not need to
        /// read the sheet again.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
        {
            // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
            if ((_options & MASK_EDGEINITED) == 0)
            {
                // The edges are measured first, so the array spans only the filled rows.
                InitEdge();
            }
            // An empty range gives a shape-only empty wrapper of RowCount x ColumnCount.
            if (_maxEnumerableRow < 0)
            {
                // 整个区域是空的
                return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode, BaseType, RowCount, ColumnCount);
            }

            bool containsFormula = false;
            IFormulaCalcNode[] data;
            if (_minEnumerableRow == _maxEnumerableRow)
            {
                // A one-row span becomes a one-element array holding the cached value node.
                data = new[] { _value ?? (_value = BuildValue()) };
            }
            else
            {
                // The length is the filled span, so 12..15 gives 4. Prefilling with the null node
                // makes rows without a filled cell read as null.
                data = new IFormulaCalcNode[_maxEnumerableRow - _minEnumerableRow + 1];
                PalArrayUtil.Fill(data, 0, data.Length, FormulaCalcNodeNull.Instance);

                // During an iteration (_rowIndex set), the shared enumerator is rewound here, and
                // its position is restored after the loop.
                if (_rowIndex > -1)
                {
                    _enumRow.Reset();
                }
                else if (_enumRow == null)
                {
                    // With no iteration under way and no enumerator, one is built over the span in
                    // the current direction.
                    _enumRow = _accessor.GetRowEnumerator(_minEnumerableRow, _maxEnumerableRow, (_options & MASK_REVERSED) != 0);
                }
                while (_enumRow.MoveNext())
                {
                    AbstractRow rowData = _enumRow.CurrentRowData;
                    // Rows with no cells, without this column, or holding a Null value are skipped
                    // and keep the null node.
                    if (rowData.Count < 1) continue;

                    int position = rowData.GetPosition(_dataBuffer.Column);
                    if (position < 0) continue;
                    // Each value goes to an index counted from min, or from max when reversed.
                    // Example: span 12..15 puts row 13 at index 1 forward and at index 2 reversed.
                    if (rowData.GetTypeByPosition(position) != RawCellValueType.Null)
                    {
                        var cell = rowData.ToCellData(position, _dataBuffer, CellDataFields.CellValueField);
                        // containsFormula becomes true once any cell's raw type is Formula, and it
                        // is passed on to the array wrapper.
                        if (!containsFormula && cell.RawType == RawCellValueType.Formula)
                        {
                            containsFormula = true;
                        }

                        // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
                        data[(_options & MASK_REVERSED) != 0 ? _maxEnumerableRow - rowData.RowIndex : rowData.RowIndex - _minEnumerableRow] = BuildValue(cell);
                    }

                }

                // Restores the iteration by moving one past the current row in walk order, so the
                // next MoveNext continues after it; with no iteration under way the enumerator is
                // left rewound.
                if (_rowIndex > -1)
                {
                    // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
                    _enumRow.MoveTo((_options & MASK_REVERSED) != 0 ? _rowIndex - 1 : _rowIndex + 1);
                }
                else
                {
                    _enumRow.Reset();
                }
            }

            // The vertical flag comes from the orientation. The offset is the array index that
            // sequence position 0 falls on. Example: for rows 10..19 with span 12..15, it is 10 -
            // 12 = -2 forward and 15 - 19 = -4 reversed.
            return new RangeDataWrapperArray1D(RefMode,
                BaseType,
                FormulaNodeValueUtil.BuildArray(data, 0, data.Length, FormulaCalcNodeNull.Instance),
                (_options & MASK_HORIZONTAL) == 0,
                (_options & MASK_REVERSED) != 0 ? _maxEnumerableRow - _endRow : _startRow - _minEnumerableRow,
                RowCount,
                FormulaCalcNodeNull.Instance,
                -1,
                false,
            containsFormula);
        }

        /// <summary>
        /// 是否已经计算出首行首列值并用来计算可枚举范围
        /// </summary>
        public override bool EnumerableEdgeInited
        {
            // Reports only the flag; it does not trigger InitEdge.
            get { return (_options & MASK_EDGEINITED) != 0; }
        }

        /// <summary>
        /// 可枚举的最小行索引，如果该值小于0，表示该range表达式的枚举对象值为空
        /// </summary>
        public override int MinEnumerableRowIndex
        {
            // Measures on demand and returns -1 for an empty range. A horizontal view has row 0;
            // otherwise the first filled offset, which when reversed comes from the max edge.
            // Example: rows 10..19 with span 12..15 give 2 forward and 4 reversed.
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                if (_minEnumerableRow < 0)
                {
                    return -1;
                }
                // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
                if ((_options & MASK_HORIZONTAL) != 0) return 0;
                return (_options & MASK_REVERSED) != 0 ? _endRow - _maxEnumerableRow : _minEnumerableRow - _startRow;
            }
        }

        ///<summary>
        ///可枚举的最大行索引，如果该值小于0，表示该range表达式的枚举对象值为空
        ///</summary>
        public override int MaxEnumerableRowIndex
        {
            // Same rules as the minimum; for rows 10..19 with span 12..15 this gives 5 forward and
            // 7 reversed.
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                if (_minEnumerableRow < 0)
                {
                    return -1;
                }
                // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
                if ((_options & MASK_HORIZONTAL) != 0) return 0;
                return (_options & MASK_REVERSED) != 0 ? _endRow - _minEnumerableRow : _maxEnumerableRow - _startRow;
            }
        }
        /// <summary>
        ///可枚举的最小列索引，如果该值小于0，表示该range表达式的枚举对象值为空
        /// </summary>
        public override int MinEnumerableColumnIndex
        {
            // Column counterpart of MinEnumerableRowIndex: a vertical view has column 0, and a
            // horizontal one gets the offset.
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                if (_minEnumerableRow < 0)
                {
                    return -1;
                }
                // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
                return (_options & MASK_HORIZONTAL) != 0
                           ? ((_options & MASK_REVERSED) != 0
                                  ? _endRow - _maxEnumerableRow
                                  : _minEnumerableRow - _startRow)
                           : 0;
            }
        }

        /// <summary>
        /// 可枚举的最大列索引，如果该值小于0，表示该range表达式的枚举对象值为空
        /// </summary>
        public override int MaxEnumerableColumnIndex
        {
            // Column counterpart of MaxEnumerableRowIndex, with the reversed case measured from
            // the min edge.
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                if (_minEnumerableRow < 0)
                {
                    return -1;
                }
                // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
                return (_options & MASK_HORIZONTAL) != 0
                           ? (_options & MASK_REVERSED) != 0 ? _endRow - _minEnumerableRow : _maxEnumerableRow - _startRow
                           : 0;
            }
        }

        /// <summary>
        /// 可枚举序列值中的最小索引
        /// </summary>
        public override int MinEnumerableDataIndex
        {
            // Sequence offset of the first filled cell, whatever the orientation; -1 when empty.
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                if (_minEnumerableRow < 0)
                {
                    return -1;
                }
                // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
                return (_options & MASK_REVERSED) != 0 ? _endRow - _maxEnumerableRow : _minEnumerableRow - _startRow;
            }
        }

        /// <summary>
        /// 可枚举的尾部许索引
        /// </summary>
        public override int MaxEnumerableDataIndex
        {
            // Tests the max edge rather than the min edge; InitEdge and the copy constructor set
            // both edges together, so both are -1 when empty.
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                if (_maxEnumerableRow < 0)
                {
                    return -1;
                }
                // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
                return (_options & MASK_REVERSED) != 0 ? _endRow - _minEnumerableRow : _maxEnumerableRow - _startRow;
            }
        }

        /// <summary>
        /// 获取边界用来组织可枚举范围
        /// </summary>
        private void InitEdge()
        {
            // The flag is set first, so an early return leaves the range marked as measured with
            // both edges at -1, which means empty.
            _options |= MASK_EDGEINITED;

            RowEnumerator enumRow;
            // When reversed, the scan for the first row uses a separate forward enumerator that is
            // not stored, because _enumRow must keep running in reverse.
            if ((_options & MASK_REVERSED) != 0)
            {
                enumRow = _accessor.GetRowEnumerator(_startRow, _endRow, false);
            }
            else if (_enumRow == null)
            {
                // Forward with no enumerator: a new one is built and kept in _enumRow.
                enumRow = _accessor.GetRowEnumerator(_startRow, _endRow, false);
                _enumRow = enumRow;
            }
            else
            {
                // An existing forward enumerator is reused from the start; its iteration position
                // is restored further down.
                enumRow = _enumRow;
                enumRow.Reset();
            }
            if (enumRow == null)
            {
                // A null enumerator means no row of the range has cells, so the edges stay -1.
                return;
            }
            // The forward scan stops at the first row with a filled cell in this column, and that
            // row becomes _minEnumerableRow.
            while (enumRow.MoveNext())
            {
                AbstractRow rowData = enumRow.CurrentRowData;
                if (rowData.Count < 1) continue;

                int position = rowData.GetPosition(_dataBuffer.Column);
                if (position < 0 || rowData.GetTypeByPosition(position) == RawCellValueType.Null) continue;

                _minEnumerableRow = rowData.RowIndex;
                // If no row follows the first filled one, that row is also the last, and the
                // backward scan is skipped.
                if (enumRow.MoveNext())
                {
                    // When reversed, the backward scan uses _enumRow itself: either a new one over
                    // min..end or the existing one rewound.
                    if ((_options & MASK_REVERSED) != 0)
                    {
                        if (_enumRow == null)
                        {
                            enumRow = _accessor.GetRowEnumerator(_minEnumerableRow, _endRow, true);
                            _enumRow = enumRow;
                        }
                        else
                        {
                            enumRow = _enumRow;
                            enumRow.Reset();
                        }
                    }
                    else
                    {
                        // Forward order scans backward with a temporary reverse enumerator over
                        // min..end, which is not stored.
                        enumRow = _accessor.GetRowEnumerator(_minEnumerableRow, _endRow, true);
                    }
                    // The first filled cell found from the end gives _maxEnumerableRow.
                    while (enumRow.MoveNext())
                    {
                        rowData = enumRow.CurrentRowData;
                        if (rowData.Count < 1) continue;

                        position = rowData.GetPosition(_dataBuffer.Column);
                        if (position < 0 || rowData.GetTypeByPosition(position) == RawCellValueType.Null) continue;
                        _maxEnumerableRow = rowData.RowIndex;
                        // Reaching the min row from the end means only one row is filled; the
                        // break leads to the single-row handling below.
                        if (_maxEnumerableRow == _minEnumerableRow)
                        {
                            break;
                        }
                        // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
                        if (!((_options & MASK_REVERSED) != 0
                              || _minEnumerableRow <= _startRow)
                            || _maxEnumerableRow < _endRow)
                        {
                            if (_rowIndex > -1)
                            {
                                _enumRow = _accessor.GetRowEnumerator(_minEnumerableRow,
                                    _maxEnumerableRow,
                                    // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
                                    (_options & MASK_REVERSED) != 0);
                                _enumRow.MoveTo((_options & MASK_REVERSED) != 0 ? _rowIndex - 1 : _rowIndex + 1);
                            }
                            else
                            {
                                _enumRow = null;
                            }
                        }
                        else if (_rowIndex > -1)
                        {
                            // The enumerator still fits the span: it resumes past the current row
                            // if an iteration is under way, or is rewound.
                            _enumRow.MoveTo((_options & MASK_REVERSED) != 0 ? _rowIndex - 1 : _rowIndex + 1);
                        }
                        else
                        {
                            _enumRow.Reset();
                        }
                        return;
                    }
                }
                // Only one filled row was found, so both edges point at it.
                _maxEnumerableRow = _minEnumerableRow;
                if (_data == null)
                {
                    // Caches the full cell, so GetCellData can answer any read of the span without
                    // touching the sheet; an existing _data is kept.
                    _data = rowData.ToCellData(position, _dataBuffer, CellDataFields.AllFileds);
                }


                // A one-row span uses no enumerator, and MoveNext steps through it with _rowIndex.
                _enumRow = null;
                

                return;

            }
        }
        #endregion


    }

}
