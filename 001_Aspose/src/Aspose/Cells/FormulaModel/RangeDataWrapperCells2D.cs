/*
 * Exposes the inclusive block _startRow.._endRow by _startColumn.._endColumn of a sheet as a
 * formula range indexed from its top-left corner. Random reads (GetCellData, GetValue) go straight
 * to the cells accessor. The cursor (ResetIterator or MoveTo, then MoveNext) walks only stored
 * non-null cells row by row, loading each into _data via InitValue. InitEdge scans once for the
 * bounding box of non-null cells and sets MASK_EDGEINITED, after which reads and enumeration are
 * clipped to that box. Sub, GetSingleRow and GetSingleColumn build smaller wrappers in absolute
 * sheet coordinates.
 */
using System;
using Aspose.Cells.CellsSs;
namespace Aspose.Cells.FormulaModel
{
  internal class RangeDataWrapperCells2D : RangeDataWrapperCells
  {
    protected const int MASK_IDLE = 256;
    protected const int MASK_EDGEINITED = 512;
    protected const int MASK_LASTDEFINED3 = 512;
    readonly int _startRow;
    readonly int _endRow;
    readonly int _startColumn;
    readonly int _endColumn;
    readonly ICellsAccessor _accessor;
    /// <summary>
    /// Cursor state, null until ResetIterator or MoveTo sets it; MoveNext relies on it being set.
    /// _rowData is the row the cursor is in.
    /// </summary>
    RowEnumerator _enumRow;
    IPositionEnumerator _enumCell;
    AbstractRow _rowData;
    /// <summary>
    /// This one buffer is handed to every ToCellData call made by this instance except GetValue,
    /// which uses _valueBuffer. Reads do not allocate a new one.
    /// </summary>
    readonly CellData _dataBuffer = new CellData();
    readonly CellData _valueBuffer = new CellData();
    /// <summary>
    /// Bounding box of non-null cells, relative to the start row and column once known. All stay -1
    /// while unknown and also when the block has no non-null cell; with the edge flag set, -1 makes
    /// every clipped read return null.
    /// </summary>
    int _minEnumerableRow = -1;
    int _maxEnumerableRow = -1;
    int _minEnumerableCol = -1;
    int _maxEnumerableCol = -1;

    public RangeDataWrapperCells2D(FormulaCalcRelInfo relInfo, Cells cells, int startRow, int startColumn, int endRow, int endColumn)
      : base(relInfo, cells.sheet)
    {
      _accessor = cells.Rows.CellsAccessor;
      _startRow = startRow;
      _startColumn = startColumn;
      _endRow = endRow;
      _endColumn = endColumn;
    
    }

    public RangeDataWrapperCells2D(RangeDataWrapperCells2D source, int options, int startRow, int startColumn, int endRow, int endColumn) 
      : base(source, options)
    {
      _accessor = source._accessor;
      _startRow = startRow;
      _startColumn = startColumn;
      _endRow = endRow;
      _endColumn = endColumn;
      // Edges are carried over only when the given options mark them valid. The enumerators are
      // not copied, so reset or move the copy before calling MoveNext.
      if ((options & MASK_EDGEINITED) != 0)
      {
        _minEnumerableRow = source._minEnumerableRow;
        _minEnumerableCol = source._minEnumerableCol;
        _maxEnumerableRow = source._maxEnumerableRow;
        _maxEnumerableCol = source._maxEnumerableCol;
      }
    }
    public override IRangeDataWrapperFormulaNode GetCopy()
    {
      return new RangeDataWrapperCells2D(this, _options, _startRow, _startColumn, _endRow, _endColumn);
    }

    public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
    {
      return new RangeDataWrapperCells2D(this, _options, _startRow, _startColumn, _endRow, _endColumn);
    }

    public override bool IsIdle
    {
      get { return (_options & MASK_IDLE) != 0;}
      set {SetFlag(MASK_IDLE, value);}
    }

    public override int RowCount
    {
      // Inclusive bounds: rows 10 to 14 give 5.
      get { return _endRow - _startRow + 1; }
    }

    public override int ColumnCount
    {
      get { return _endColumn - _startColumn + 1; }
    }

    public override int DataCount { get { return RowCount * ColumnCount; } }

    public override bool Single { get { return false;  } }
    public override bool SingleRow { get { return false; } }
    public override bool SingleColumn { get { return false; } }

    public override CellData GetCellData(int row, int column)
    {
      // With a known box, positions outside it hold no value, so null is returned without touching
      // the accessor.
      if ((_options & MASK_EDGEINITED) != 0)
      {
        if (!(row >= _minEnumerableRow && row <= _maxEnumerableRow && column >= _minEnumerableCol) ||
          column > _maxEnumerableCol)
        {
          return null;
        }
      }
      // Offsets become sheet coordinates (start column 5 plus column 2 is 7); InitValue loads the
      // cursor cell into this same buffer.
      _dataBuffer.Column = (short)(_startColumn + column);
      return _accessor.ToCellData(_startRow + row, _dataBuffer, 4);
    }
    CellData GetData(int row, int column)
    {
      if ((_options & MASK_EDGEINITED) != 0)
      {
        if (!(row >= _minEnumerableRow && row <= _maxEnumerableRow && column >= _minEnumerableCol) || column > _maxEnumerableCol)
        {
          return null;
        }
      }
      _dataBuffer.Column = (short)(_startColumn + column);
      return _accessor.ToCellData(_startRow + row, _dataBuffer, 4);
    }
    /// <summary>
    /// Reads through its own buffer and leaves the cursor's _data and _value alone. Missing cells and
    /// cells outside the edges give the Null node.
    /// </summary>
    public override IFormulaCalcNode GetValue(int row, int column)
    {
      if ((_options & MASK_EDGEINITED) != 0)
      {
        if (!(row >= _minEnumerableRow && row <= _maxEnumerableRow && column >= _minEnumerableCol) || column > _maxEnumerableCol)
        {
          return FormulaCalcNodeNull.Instance;
        }
      }
      _valueBuffer.Column = (short)(_startColumn + column);
      CellData data = _accessor.ToCellData(_startRow + row, _valueBuffer, 4);
      if (data == null)
      {
        return FormulaCalcNodeNull.Instance;
      }
      return BuildValue(data);
    }
    /// <summary>
    /// Places the cursor on the first row with cells in the window but loads no cell, so the
    /// following MoveNext yields the first cell. An existing enumerator is rewound, a known box
    /// limits the rows, and an empty box leaves the cursor unset. Without a box, a null enumerator
    /// means there are no stored rows, so the edge flag is set with all edges still -1.
    /// </summary>
    public override void ResetIterator()
    {
      if (_enumRow != null)
      {
        _enumRow.Reset();
      }
      else if ((_options & MASK_EDGEINITED) != 0)
      {
        if (_maxEnumerableRow < 0)
        {
          return;
        }
        _enumRow = _accessor.GetRowEnumerator(_startRow + _minEnumerableRow, _startRow + _maxEnumerableRow, false);
      }
      else
      {
        _enumRow = _accessor.GetRowEnumerator(_startRow, _endRow, false);
        if (_enumRow == null)
        {
          _options |= MASK_EDGEINITED;
          return;
        }
      }
      // Rows whose cell enumerator is null have no stored cell in the column span and are skipped.
      if (_enumRow.MoveNext())
      {
        InitRow();
        if (_enumCell != null)
        {
          return;
        }
        while (_enumRow.MoveNext())
        {
          InitRow();
          if (_enumCell != null)
          {
            return;
          }
        }
      }
      // Nothing found. If InitEdge never ran, the edges stay -1, which MoveNext reads as an empty
      // block.
      _enumRow = null;
      _options |= MASK_EDGEINITED;
      return;
    }

    /// <summary>
    /// Moves to the first non-null cell at or after the relative (row, col) in row-major order.
    /// With a known box, a target above it snaps to its top-left corner, and a column past its
    /// right edge wraps to the next row's left edge; a row below the box fails at once.
    /// </summary>
    public override bool MoveTo(int row, int col)
    {
      if ((_options & MASK_EDGEINITED) != 0)
      {
        if (row > _maxEnumerableRow)
        {
          return false;
        }

        if (row < _minEnumerableRow)
        {
          row = _minEnumerableRow;
          col = _minEnumerableCol;
        }
        else if (col > _maxEnumerableCol)
        {
          ++row;
          if (row > _maxEnumerableRow)
          {
            return false;
          }
          col = _minEnumerableCol;
        }
        if (_enumRow == null)
        {
          _enumRow = _accessor.GetRowEnumerator(_startRow + _minEnumerableRow, _startRow + _maxEnumerableRow, false);
        }
      }
      else
      {
        if (_enumRow == null)
        {
          _enumRow = _accessor.GetRowEnumerator(_startRow, _endRow, false);
          if (_enumRow == null)
          {
            _options |= MASK_EDGEINITED;
            return false;
          }
        }
      }
      col += _startColumn;
      // The row enumerator is only repositioned for a different row. In the same row the current
      // cell enumerator continues from where it is, so cells it has already passed are not
      // revisited.
      if (_rowData == null || _rowData.RowIndex != row + _startRow)
      {
        _enumRow.MoveTo(row + _startRow);
        if (!_enumRow.MoveNext())
        {
          return false;
        }
        _rowData = _enumRow.CurrentRowData;
        // The target row has no stored data and the enumerator landed on a later row, so the
        // column limit no longer applies and the scan starts at the left edge.
        if (_rowData.RowIndex != row + _startRow)
        {
          col = (_options & MASK_EDGEINITED) != 0 ? _minEnumerableCol + _startColumn : _startColumn;
        }
        _enumCell = _rowData.GetPositionEnumeratorBetweenId(col, (_options & MASK_EDGEINITED) != 0 ? _maxEnumerableCol + _startColumn : _endColumn, false);
      }
      // Skip cells left of the requested column; if the row runs out, fall through to later rows.
      if (_enumCell != null && MoveCell())
      {
        if (_data.Column >= col)
        {
          return true;
        }
        while (MoveCell())
        {
          if (_data.Column >= col)
          {
            return true;
          }
        }
      }
      while (_enumRow.MoveNext())
      {
        InitRow();
        if (_enumCell != null)
        {
          if (MoveCell())
          {
            return true;
          }
        }
      }
      return false;
    }
    /// <summary>
    /// Row-major: with 4 columns, index 9 is row 2, column 1.
    /// </summary>
    public override bool MoveToSequence(int dataIndex)
    {
      //index = columnCount * rowIndex + columnIndex
      int columnCount = ColumnCount;
      int columnIndex = dataIndex % columnCount;
      int rowIndex = dataIndex / columnCount;
      return MoveTo(rowIndex, columnIndex);
    }

    public override bool MoveNext()
    {
      // Edges are known and empty, so there is nothing to enumerate.
      if (_minEnumerableRow < 0 && (_options & MASK_EDGEINITED) != 0)
      {
        return false;
      }
      if (MoveCell())
      {
        return true;
      }
      while (_enumRow.MoveNext())
      {
        InitRow();
        if (_enumCell != null)
        {
          if (MoveCell())
          {
            return true;
          }
        }
      }
      return false;
    }
    /// <summary>
    /// The cell enumerator spans the box columns when they are known, and the whole window
    /// otherwise; a null result marks a row to skip.
    /// </summary>
    void InitRow()
    {
      _rowData = _enumRow.CurrentRowData;
      if ((_options & MASK_EDGEINITED) != 0)
      {
        _enumCell = _rowData.GetPositionEnumeratorBetweenId(_minEnumerableCol + _startColumn, _maxEnumerableCol + _startColumn, false);
      }
      else
      {
        _enumCell = _rowData.GetPositionEnumeratorBetweenId(_startColumn, _endColumn, false);
      }
    }
    /// <summary>
    /// A negative position ends the row; stored cells of Null type are passed over.
    /// </summary>
    bool MoveCell()
    {
      int pos = _enumCell.MoveNext();
      if (pos < 0)
      {
        return false;
      }
      if (!InitValue(pos))
      {
        while (true)
        {
          pos = _enumCell.MoveNext();
          if (pos < 0)
          {
            return false;
          }
          if (InitValue(pos))
          {
            return true;
          }
        }
      }
      return true;
    }
    /// <summary>
    /// Loads the cell into the shared buffer with the _dataFields selection and clears _value so
    /// Current rebuilds the node.
    /// </summary>
    bool InitValue(int pos)
    {
      if (_rowData.GetTypeByPosition(pos) == RawCellValueType.Null)
      {
        return false;
      }
      _data = _rowData.ToCellData(pos, _dataBuffer, _dataFields);
      _value = null;
      return true;
    }
    public override int RowIndex
    {
      get { return _rowData.RowIndex - _startRow; }
    }

    public override int ColumnIndex
    {
      get { return _data.Column - _startColumn; }
    }

    public override int DataIndex
    {
      // With start row 10, start column 5 and 4 columns, sheet row 12, column 7 gives 2 * 4 + 2 =
      // 10.
      get { return (_rowData.RowIndex - _startRow) * (_endColumn - _startColumn + 1) + (_data.Column - _startColumn); }
    }

    /// <summary>
    /// Row is relative. A row with no stored data gives a 1 by ColumnCount empty wrapper holding
    /// the Null node.
    /// </summary>
    public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
    {
      row += _startRow;
      AbstractRow rowData = _accessor.GetRowData(row);
      if (rowData == null)
      {
        return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode, BaseType, 1, ColumnCount);
      }
      RangeDataWrapperCellsSingleRow wrapper = new RangeDataWrapperCellsSingleRow(_relInfo, _sheet, rowData, _startColumn, _endColumn);
      wrapper.Update(RefMode, BaseType);
      return wrapper;
    }

    /// <summary>
    /// With start column 5, colOffset 2 and colCount 3, the row wrapper spans sheet columns 7 to 9.
    /// </summary>
    public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
    {
      row += _startRow;
      AbstractRow rowData = _accessor.GetRowData(row);
      if (rowData == null)
      {
        return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, refMode, baseType, 1, colCount);
      }
      colOffset += _startColumn;
      RangeDataWrapperCellsSingleRow wrapper = new RangeDataWrapperCellsSingleRow(_relInfo, _sheet, rowData, colOffset, colOffset + colCount - 1);
      wrapper.Update(refMode, baseType);
      return wrapper;
    }

    /// <summary>
    /// There is no empty shortcut here: a column wrapper is built even when no cell is stored.
    /// </summary>
    public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
    {
      RangeDataWrapperCellsSingleColumn wrapper = new RangeDataWrapperCellsSingleColumn(_relInfo, _sheet,
        column + _startColumn, _startRow, _endRow);
      wrapper.Update(RefMode, BaseType);
      return wrapper;
    }

    public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
    {
      rowOffset += _startRow;
      RangeDataWrapperCellsSingleColumn wrapper = new RangeDataWrapperCellsSingleColumn(_relInfo, _sheet,
        column + _startColumn, rowOffset, rowOffset + rowCount - 1);
      wrapper.Update(refMode, baseType);
      return wrapper;
    }

    /// <summary>
    /// Chooses by shape. One cell goes through BuildSingleWrapper, where a missing cell gives the
    /// Null node. One row or one column uses the dedicated wrappers. Larger shapes get a fresh 2D
    /// wrapper with no inherited edges.
    /// </summary>
    public override IRangeDataWrapperFormulaNode Sub(int rowOffset, int colOffset, int rowCount, int colCount, RefMode refMode, FormulaNodeType baseType)
    {
      if (rowCount == 1)
      {
        if (colCount == 1)
        {
          return BuildSingleWrapper(GetCellData(rowOffset, colOffset), refMode, baseType);
        }
        return GetSingleRow(rowOffset, colOffset, colCount, refMode, baseType);
      }
      if (colCount == 1)
      {
        return GetSingleColumn(colOffset, rowOffset, rowCount, refMode, baseType);
      }
      rowOffset += _startRow;
      colOffset += _startColumn;
      RangeDataWrapperCells2D wrapper = new RangeDataWrapperCells2D(_relInfo, _sheet.Cells, rowOffset,
        colOffset, rowOffset + rowCount - 1, colOffset + colCount - 1);
      wrapper.Update(refMode, baseType);
      return wrapper;
    }

    public override bool EnumerableEdgeInited
    {
      get
      {
        return (_options & MASK_EDGEINITED) != 0; 
      }
    }

    /// <summary>
    /// Each edge accessor runs InitEdge on first use and then returns the stored value.
    /// </summary>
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

    public override int MaxEnumerableRowIndex
    {
      get
      {
        if ((_options & MASK_EDGEINITED) == 0)
        {
          InitEdge();
        }
        return _maxEnumerableRow;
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


    /// <summary>
    /// Row-major index of the box corner: 4 columns with the top-left at row 2, column 1 gives 9.
    /// </summary>
    public override int MinEnumerableDataIndex
    {
      get
      {
        if ((_options & MASK_EDGEINITED) == 0)
        {
          InitEdge();
        }
        return _minEnumerableRow * (_endColumn - _startColumn + 1) + _minEnumerableCol;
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
        return _maxEnumerableRow * (_endColumn - _startColumn + 1) + _maxEnumerableCol;
      }
    }

    /// <summary>
    /// Finds the smallest box holding every non-null cell in one pass over the stored rows. The
    /// flag is set first, so returning early on no stored rows leaves all edges at -1.
    /// _minEnumerableCol starts one past the right edge as a sentinel, and each row does only the
    /// work that can still widen the box.
    /// </summary>
    void InitEdge()
    {
      _options |= MASK_EDGEINITED;
      int[] rangeResult = new int[2]{-1, -1};
      int rawPos;
      RowEnumerator rowEnum = _accessor.GetRowEnumerator(_startRow, _endRow, false);
      if (rowEnum == null)
      {
        return;
      }
      IPositionEnumerator cellEnum = null;
      _minEnumerableCol = _endColumn + 1;
      while (rowEnum.MoveNext())
      {
        int minCol;
        AbstractRow rowData = rowEnum.CurrentRowData;
        if (rowData.Count > 0 && rowData.RangeIdToPos(_startColumn, _endColumn, rangeResult))
        {
          // The left edge can still move. The row's first non-null cell sets the first row if it
          // is unset and may lower the minimum column.
          if (_minEnumerableCol > _startColumn)
          {
            cellEnum = rowData.GetPositionEnumeratorBetween(_startColumn, rangeResult[0], _endColumn, rangeResult[1], false);
            while ((rawPos = cellEnum.MoveNext()) >= 0)
            {
              if (rowData.GetTypeByPosition(rawPos) != RawCellValueType.Null)
              {
                _maxEnumerableRow = rowData.RowIndex;
                if (_minEnumerableRow < 0)
                {
                  _minEnumerableRow = _maxEnumerableRow;
                }
                minCol = rowData.GetIdByPosition(rawPos);
                if (minCol < _minEnumerableCol)
                {
                  _minEnumerableCol = minCol;
                }

                // Then find the rightmost non-null cell. The scan stops at the first non-null cell
                // at or right of the current maximum column, or once a column below that maximum
                // comes up.
                if (_maxEnumerableCol < _endColumn)
                {
                  if (rawPos < rangeResult[1])
                  {
                    cellEnum = rowData.GetPositionEnumeratorBetween(minCol, rawPos, _endColumn, rangeResult[1], true);
                    while (true)
                    {
                      rawPos = cellEnum.MoveNext();
                      minCol = rowData.GetIdByPosition(rawPos);
                      if (minCol >= _maxEnumerableCol)
                      {
                        if (rowData.GetTypeByPosition(rawPos) != RawCellValueType.Null)
                        {
                          _maxEnumerableCol = minCol;
                          break;
                        }
                      }
                      else
                      {
                        break;
                      }
                    }
                  }
                  else if (_maxEnumerableCol < minCol)
                  {
                    // The found cell is the last stored position in the window, so it may be the
                    // new right edge.
                    _maxEnumerableCol = minCol;
                  }
                }
                break;
              }
            }
          }
          else if (_maxEnumerableCol < _endColumn)
          {
            // The left edge is already at the first column, so only the row's rightmost non-null
            // cell matters. The row counts toward the maximum row only if it has one.
            cellEnum = rowData.GetPositionEnumeratorBetween(_startColumn, rangeResult[0], _endColumn, rangeResult[1], true);
            while ((rawPos = cellEnum.MoveNext()) >= 0)
            {
              if (rowData.GetTypeByPosition(rawPos) != RawCellValueType.Null)
              {
                _maxEnumerableRow = rowData.RowIndex;
                minCol = rowData.GetIdByPosition(rawPos);
                if (_maxEnumerableCol < minCol)
                {
                  _maxEnumerableCol = minCol;
                }
                break;
              }
            }
          }
          else
          {
            // The box already spans the full width, so only the last row with data remains to be
            // found. After this row is checked, the rows after the current maximum row are
            // searched with a new enumerator. The first one yielded with a non-null cell becomes
            // the maximum row, and the scan ends.
            cellEnum = rowData.GetPositionEnumeratorBetween(_startColumn, rangeResult[0], _endColumn, rangeResult[1], false);
            while ((rawPos = cellEnum.MoveNext()) >= 0)
            {
              if (rowData.GetTypeByPosition(rawPos) != RawCellValueType.Null)
              {
                _maxEnumerableRow = rowData.RowIndex;
                break;
              }
            }
            if (rowEnum.MoveNext())
            {
              rowEnum = _accessor.GetRowEnumerator(_maxEnumerableRow + 1, _endRow, true);
              bool findRow = false;
              while (rowEnum.MoveNext())
              {
                rowData = rowEnum.CurrentRowData;
                cellEnum = rowData.GetPositionEnumeratorBetweenId(_startColumn, _endColumn, false);
                if (cellEnum != null)
                {
                  while ((rawPos = cellEnum.MoveNext()) >= 0)
                  {
                    if (rowData.GetTypeByPosition(rawPos) != RawCellValueType.Null)
                    {
                      _maxEnumerableRow = rowData.RowIndex;
                      findRow = true;
                      break;
                    }
                  }
                }
                if (findRow)
                {
                  break;
                }
              }
            }
            break;
          }
        }
      }
      if (_minEnumerableCol > _endColumn) // 说明所有数据都为空值
      {
        _minEnumerableCol = -1;
      }
      else
      {
        // Converts to relative indices: start row 10, start column 5 and data from sheet row 12,
        // column 6 to row 14, column 9 give rows 2 to 4 and columns 1 to 4.
        _minEnumerableCol -= _startColumn;
        _maxEnumerableCol -= _startColumn;
        _minEnumerableRow -= _startRow;
        _maxEnumerableRow -= _startRow;
      }
    }
  }
}
