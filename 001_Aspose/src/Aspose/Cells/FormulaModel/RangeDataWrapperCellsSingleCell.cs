/*
 * Wraps one already-read cell as a one-by-one formula range. Every value read returns
 * DefaultValue, which builds the node from the held CellData once and caches it; a Null cell gives
 * the Null node without consulting the calculation cache. The cursor methods never move and all
 * edge indices are -1, so callers that enumerate stored cells see nothing and must read the value
 * directly.
 */
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.FormulaModel
{
  internal class RangeDataWrapperCellsSingleCell : RangeDataWrapperCells
  {

    public RangeDataWrapperCellsSingleCell(FormulaCalcRelInfo relInfo, Worksheet sheet, CellData data)
      : base(relInfo, sheet)
    {
      // Holds the given CellData for the wrapper's whole life; GetCellData returns it for any
      // position.
      _data = data;
    }

    /// <summary>
    /// Copies share the cell and any node already built.
    /// </summary>
    private RangeDataWrapperCellsSingleCell(RangeDataWrapperCellsSingleCell source, int options)
      : base(source, options)
    {
    }

    public override IRangeDataWrapperFormulaNode GetCopy()
    {
      return new RangeDataWrapperCellsSingleCell(this, _options);
    }

    public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
    {
      return new RangeDataWrapperCellsSingleCell(this, _options);
    }

    public override IRangeDataWrapperFormulaNode Transpose()
    {
      return this;
    }
    public override IRangeDataWrapperFormulaNode Reverse()
    {
      return this;
    }

    /// <summary>
    /// Always reports idle; assignments are ignored.
    /// </summary>
    public override bool IsIdle { get { return true; } set {} }

    public override int RowCount{get { return 1; }}
    public override int ColumnCount{get { return 1; }}
    public override int DataCount { get { return 1; } }

    public override bool Single { get { return true; } }

    public override bool SingleRow{get { return true; }}

    public override bool SingleColumn{get { return true; }}

    /// <summary>
    /// Position arguments are ignored, since every position is the one cell.
    /// </summary>
    public override CellData GetCellData(int row, int col)
    {
      return _data;
    }

    public override IFormulaCalcNode GetValue(int row, int column)
    {
      return DefaultValue;
    }
    public override IFormulaCalcNode GetValueBySequence(int dataIndex)
    {
      return DefaultValue;
    }

    public override IFormulaCalcNode DefaultValue
    {
      get
      {
        // Built on first read and kept, since the held cell never changes. A Null cell skips
        // BuildValue and its cache handling.
        if (_value == null)
        {
          if (_data.RawType == RawCellValueType.Null)
          {
            _value = FormulaCalcNodeNull.Instance;
          }
          else
          {
            _value = BuildValue();
          }
        }
        return _value;
      }
    }

    public override IFormulaCalcNode DefaultValueWithoutRecursion { get { return DefaultValue;} }

    public override void ResetIterator() { }
    public override bool MoveTo(int row, int col) { return false; }
    public override bool MoveToSequence(int dataIndex) { return false; }
    public override bool MoveNext() { return false; }

    public override int RowIndex { get { return 0; } }
    public override int ColumnIndex { get { return 0; } }
    public override int DataIndex { get { return 0; } }

    public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
    {
      return this;
    }

    /// <summary>
    /// Offset and count are ignored because the result is one cell either way. Only a different
    /// reference mode or base type needs a copy, adjusted through Update.
    /// </summary>
    public override IRangeDataWrapperFormulaNode GetSingleRow(
      int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
    {
      if (IsOf(refMode, baseType))
      {
        return this;
      }
      RangeDataWrapperCellsSingleCell wrapper = new RangeDataWrapperCellsSingleCell(this, _options);
      wrapper.Update(refMode, baseType);
      return wrapper;
    }

    public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
    {
      return this;
    }

    public override IRangeDataWrapperFormulaNode GetSingleColumn(
      int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
    {
      if (IsOf(refMode, baseType))
      {
        return this;
      }
      RangeDataWrapperCellsSingleCell wrapper = new RangeDataWrapperCellsSingleCell(this, _options);
      wrapper.Update(refMode, baseType);
      return wrapper;
    }

    public override bool EnumerableEdgeInited { get { return true; } }
    /// <summary>
    /// -1 edges report that there is nothing to enumerate, matching MoveNext, which always returns
    /// false.
    /// </summary>
    public override int MinEnumerableRowIndex { get { return -1; } }
    public override int MaxEnumerableRowIndex { get { return -1; } }

    public override int MinEnumerableColumnIndex { get { return -1; } }
    public override int MaxEnumerableColumnIndex { get { return -1; } }

    /// <summary>
    /// Narrower than the base rule: a non-formula cell is never variable, even when the cache has
    /// variable cells.
    /// </summary>
    public override bool ContainsVariableItem
    {
      get { return _relInfo.Cache != null && _relInfo.Cache.HasVariableCells && _data.RawType == RawCellValueType.Formula; }
    }
  }
}
