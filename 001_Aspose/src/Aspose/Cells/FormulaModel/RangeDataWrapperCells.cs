/*
 * Base for formula range wrappers backed by worksheet cells. It holds the sheet, the calculation
 * context (_relInfo), the current cell (_data) and that cell's lazily built node (_value). A
 * subclass loads a cell into _data and clears _value; Current then builds the node through
 * BuildValue, which depends on the cache in _relInfo and on the raw-mode bit of _options.
 * BuildSingleWrapper turns one cell into a single-value wrapper when a range narrows to one cell.
 */
using System;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.FormulaModel
{
  internal abstract class RangeDataWrapperCells : RangeDataWrapperAbstract
  {
    protected const int MASK_RAWMODE = 128;
    /// <summary>
    /// Same bit as MASK_RAWMODE, the top flag used at this level; the 2D subclass starts its own
    /// masks at 256.
    /// </summary>
    protected const int MASK_LASTDEFINED2 = 128;
    [CXXRawPointerMember]
    protected readonly Worksheet _sheet;
    protected readonly FormulaCalcRelInfo _relInfo;
    [CXXRawPointerMember]
    protected CellData _data;
    protected IFormulaCalcNode _value;
    public abstract CellData GetCellData(int row, int col);
    protected int _dataFields = 5;
    protected RangeDataWrapperCells(FormulaCalcRelInfo relInfo, Worksheet sheet)
      : base(FormulaModel.RefMode.Reference, FormulaNodeType.Reference)
    {
      _sheet = sheet;
      _relInfo = relInfo;
    }

    protected RangeDataWrapperCells(RefMode refMode, FormulaNodeType baseType, FormulaCalcRelInfo relInfo, Worksheet sheet)
      : base(refMode, baseType)
    {
      _sheet = sheet;
      _relInfo = relInfo;
    }

    /// <summary>
    /// A copy shares the sheet, context, current cell and cached node, so it starts on the source's
    /// current cell.
    /// </summary>
    protected RangeDataWrapperCells(RangeDataWrapperCells source, int options)
      : base(options)
    {
      _sheet = source._sheet;
      _relInfo = source._relInfo;
      _dataFields = source._dataFields;
      _data = source._data;
      _value = source._value;
    }

    public int CellDataFields
    {
      get { return _dataFields; }
      set { _dataFields = value; }
    }

    public CellData CurrentData
    {
      get { return _data;}
    }

    public override IFormulaCalcNode Current
    {
      get
      {
        // Cached per cell: the 2D wrapper's InitValue resets _value to null on every new cell, so
        // the next read rebuilds it.
        if (_value == null)
        {
          _value = BuildValue();
        }
        return _value;
      }
    }

    public override bool RawValueMode
    {
      get { return (_options & MASK_RAWMODE) != 0; }
      set { SetFlag(MASK_RAWMODE, value); }
    }
    /// <summary>
    /// A missing cache is replaced by a single-calculation cache so the conversion can go on. In
    /// raw mode, when the cache has variable cells, a formula cell becomes an unevaluated cell node
    /// rather than its value; all other cases go through ToFormulaNode with the raw-mode flag.
    /// </summary>
    protected IFormulaCalcNode BuildValue()
    {
      if (_relInfo.Cache == null)
      {
        PalDebugUtil.Debug("Cache has been disposed when using cells wrapper. Logic should be improved.");
        _relInfo.Cache = new FormulaRelCache(_sheet.InnerWorkbook, FormulaProcessType.CalcSingle, new CalculationOptions());
      }
      if ((_options & MASK_RAWMODE) != 0 && _data.RawType == RawCellValueType.Formula)
      {
        if (_relInfo.Cache.HasVariableCells)
        {
          
          return new FormulaCalcNodeFormulaCalcCell(_sheet.Index, (FormulaCell)_data.Value);
        }
      }
      return FormulaNodeValueUtil.ToFormulaNode(_sheet, _data, (_options & MASK_RAWMODE) != 0, _relInfo);
    }

    // 避免暴力调用 GetCellData 的时候产生额外的 _data 成员变量的读取
    protected IFormulaCalcNode BuildValue(CellData data)
    {
      if (_relInfo.Cache == null)
      {
        PalDebugUtil.Debug("Cache has been disposed when using cells wrapper. Logic should be improved.");
        _relInfo.Cache = new FormulaRelCache(_sheet.InnerWorkbook, FormulaProcessType.CalcSingle, new CalculationOptions());
      }
      if ((_options & MASK_RAWMODE) != 0 && data.RawType == RawCellValueType.Formula)
      {
        if (_relInfo.Cache.HasVariableCells)
        {
          
          return new FormulaCalcNodeFormulaCalcCell(_sheet.Index, (FormulaCell)data.Value);
        }
      }
      return FormulaNodeValueUtil.ToFormulaNode(_sheet, data, (_options & MASK_RAWMODE) != 0, _relInfo);
    }

    /// <summary>
    /// A formula cell whose CalculationFlag is 2 gives its stored FormulaCalcNodeValue, and any
    /// other formula cell gives a cell node. Only these formula cases carry ContainsVariableItem;
    /// null or plain cells are never marked variable.
    /// </summary>
    protected IRangeDataWrapperFormulaNode BuildSingleWrapper(CellData data, RefMode refMode, FormulaNodeType baseType)
    {
      if (data == null)
      {
        return new RangeDataWrapperSingle(FormulaCalcNodeNull.Instance, refMode, baseType, false);
      }
      if (data.RawType != RawCellValueType.Formula)
      {
        return new RangeDataWrapperSingle(FormulaNodeValueUtil.ToFormulaNode(data.RawType, data.Value), refMode, baseType, false);
      }
      FormulaCell fc = (FormulaCell)data.Value;
      if (fc.CalculationFlag == 2)
      {
        return new RangeDataWrapperSingle(fc.FormulaCalcNodeValue, refMode, baseType, ContainsVariableItem);
      }
      return new RangeDataWrapperSingle(new FormulaCalcNodeFormulaCalcCell(_sheet.Index, fc), refMode, baseType, ContainsVariableItem);
    }

     
    public override bool ContainsVariableItem
    {
      get { return _relInfo.Cache != null && _relInfo.Cache.HasVariableCells; }
    }
  }
}
