/*
 * Data holders for formula calculation: a snapshot of a formula cell's calculation state, a
 * per-node cache, wrappers shared along one dimension of a range formula area, and cached data for
 * table formulas. The per-node cache holds a calculated result plus shared wrapper and
 * calculation-data caches. FormulaNodeValuesCache uses BuildWrapperCache to keep a range wrapper
 * directly, per row or column in SharedWrapperCache1D, or not at all through the
 * SharedWrapperCacheNone singleton. Copies share the caches and mark them in use with IsIdle
 * false, and Discharge marks them idle again. Shifting a node drops its result and refactors and
 * shifts its caches.
 */
using System.Runtime.CompilerServices;
using Aspose.Cells.AddInFunction;
using Aspose.Cells.AddInFunction.Engineering;
using Aspose.Cells.CbbFunction;
using Aspose.Cells.GrCSTypedArray;
using System;
using System.Collections;
using Aspose.Cells.Collections;
using Aspose.Cells.Shapes.Chart;
using Aspose.Cells.Services;
using Aspose.Cells.Utility;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Holds a copy of a FormulaCell's CalculationFlag, RawType and Value, which Recover writes
    /// back. SN stays -1 unless the four-argument constructor sets it.
    /// </summary>
    internal class FormulaCellBackupData
    {
        internal short SN = -1;
        private byte CalculationFlag;
        private CellsSs.RawCellValueType RawType;
        private object Value;
        internal FormulaCellBackupData(byte calcFlag, CellsSs.RawCellValueType type, object value)
        {
            CalculationFlag = calcFlag;
            RawType = type;
            Value = value;
        }
        internal FormulaCellBackupData(byte calcFlag, CellsSs.RawCellValueType type, object value, short sn)
        {
            CalculationFlag = calcFlag;
            RawType = type;
            Value = value;
            SN = sn;
        }
        internal void InitData(FormulaCell fc)//刷新值
        {
            CalculationFlag = fc.CalculationFlag;
            RawType = fc.RawType;
            Value = fc.Value;
        }
        internal void Recover(FormulaCell fc)
        {
            fc.CalculationFlag = CalculationFlag;
            fc.RawType = RawType;
            fc.Value = Value;
        }
    }
    internal class FormulaNodeValuesCache
    {
        internal const int CLONE_OPT_NOCACHE = 0;
        internal const int CLONE_OPT_EMPTY = 1;
        /// <summary>
        /// Item bits tested by DeepCopy; CLONE_ITEM_ALL contains all three.
        /// </summary>
        internal const int CLONE_ITEM_CALCULATEDVALUE = 0x40000000;
        internal const int CLONE_ITEM_WRAPPER = 0x20000000;
        internal const int CLONE_ITEM_CALCULATIONDATA = 0x10000000;
        internal const int CLONE_ITEM_ALL = 0x7F000000;
        internal IFormulaCalcNode CalculatedValue;
        internal ISharedWrapperCache CachedWrapper;
        internal ICalculationDataCache CachedData;
        internal bool NoCloneParent = false;

        internal virtual void Clear()
        {
            CalculatedValue = null;
            CachedWrapper = null;
            CachedData = null;
        }
        /// <summary>
        /// The base cache has no anchor cell: it reports -1 and ignores assignments, here and for
        /// BaseColumn.
        /// </summary>
        internal virtual int BaseRow
        {
            get
            {
                return -1;
            }
            set
            {

            }
        }
        internal virtual int BaseColumn
        {
            get
            {
                return -1;
            }
            set
            {

            }
        }
        /// <summary>
        /// The base keeps the result without using row or col.
        /// </summary>
        internal virtual void SetCalculatedResult(IFormulaCalcNode res, int row, int col)
        {
            CalculatedValue = res;
        }
        internal virtual void ClearCalculatedResult()
        {
            CalculatedValue = null;
        }
        /// <summary>
        /// The calculated value is discarded rather than moved, so it must be computed again;
        /// origRow, origCol and useRange are not used here.
        /// </summary>
        internal void Shift(FormulaCalcRelInfo relInfo, int origRow, int origCol, bool useRange)
        {
            CalculatedValue = null;
            ShiftDataCache(relInfo);
        }
        internal void ShiftDataCache(FormulaCalcRelInfo relInfo)
        {
            if (CachedWrapper != null)
            {
                // Refactor may return a different cache. A replacement is marked idle before it
                // takes over, and Shift is then applied to whichever cache is current.
                ISharedWrapperCache newWrapper = CachedWrapper.Refactor(relInfo);
                if (CachedWrapper != newWrapper)
                {
                    newWrapper.IsIdle = true;
                    CachedWrapper = newWrapper;
                }
                CachedWrapper.Shift(relInfo);
            }
            if (CachedData != null)
            {
                CachedData.Shift(relInfo);
            }
        }
        internal virtual FormulaNodeValuesCache DeepClone(int cloneFlags)
        {
            FormulaNodeValuesCache res = new FormulaNodeValuesCache();
            res.DeepCopy(this, cloneFlags);
            return res;
        }
        /// <summary>
        /// Each part is copied only when its bit is set in cloneFlags and src has it. The
        /// calculated value is deep-cloned, while the wrapper and data caches are shared by
        /// reference with src and marked in use.
        /// </summary>
        internal virtual void DeepCopy(FormulaNodeValuesCache src, int cloneFlags)
        {
            if ((cloneFlags & CLONE_ITEM_CALCULATEDVALUE) != 0 && src.CalculatedValue != null)
            {
                CalculatedValue = src.CalculatedValue.DeepClone(cloneFlags);
            }
            if ((cloneFlags & CLONE_ITEM_WRAPPER) != 0 && src.CachedWrapper != null)
            {
                CachedWrapper = src.CachedWrapper;
                CachedWrapper.IsIdle = false;
            }
            if ((cloneFlags & CLONE_ITEM_CALCULATIONDATA) != 0 && src.CachedData != null)
            {
                CachedData = src.CachedData;
                CachedData.IsIdle = false;
            }
        }
        /// <summary>
        /// Sets the shared caches back to idle, undoing the marking done in DeepCopy.
        /// </summary>
        internal virtual void Discharge()
        {
            if (CachedWrapper != null)
            {
                CachedWrapper.IsIdle = true;
            }
            if (CachedData != null)
            {
                CachedData.IsIdle = true;
            }
        }
        /// <summary>
        /// Picks how the wrapper is cached from relInfo.SharedWrapperCacheType and returns the
        /// wrapper to use. When res prefers cached items, it is replaced by what
        /// RangeDataWrapperUtil.GetCachedWrapper returns.
        /// </summary>
        internal IRangeDataWrapperFormulaNode BuildWrapperCache(IRangeDataWrapperFormulaNode res, FormulaCalcRelInfo relInfo)
        {
            switch (relInfo.SharedWrapperCacheType)
            {
                case ShareableDimensionType.All:
                    if (res.CacheItemPreference)
                    {
                        res = RangeDataWrapperUtil.GetCachedWrapper(res, relInfo);
                    }
                    CachedWrapper = res;
                    return res;
                case ShareableDimensionType.SharedVertically:
                    // Vertical sharing needs more than one row. With several columns, each column
                    // gets its own slot; with one column, the wrapper is stored directly.
                    if (relInfo.RangeFormulaArea.Height > 1)
                    {
                        if (res.CacheItemPreference)
                        {
                            res = RangeDataWrapperUtil.GetCachedWrapper(res, relInfo);
                        }
                        if (relInfo.RangeFormulaArea.Width > 1)
                        {
                            if (CachedWrapper == null)
                            {
                                // false makes slots indexed by column, one wrapper shared down
                                // each column.
                                CachedWrapper = new SharedWrapperCache1D(relInfo, false);
                            }
                            CachedWrapper.SetCachedWrapper(relInfo, res);
                        }
                        else
                        {
                            CachedWrapper = res;
                        }
                        return res;
                    }
                    break;
                case ShareableDimensionType.SharedHorizontally:
                    if (relInfo.RangeFormulaArea.Width > 1)
                    {
                        if (res.CacheItemPreference)
                        {
                            res = RangeDataWrapperUtil.GetCachedWrapper(res, relInfo);
                        }
                        if (relInfo.RangeFormulaArea.Height > 1)
                        {
                            if (CachedWrapper == null)
                            {
                                // true makes slots indexed by row, one wrapper shared along each
                                // row.
                                CachedWrapper = new SharedWrapperCache1D(relInfo, true);
                            }
                            CachedWrapper.SetCachedWrapper(relInfo, res);
                        }
                        else
                        {
                            CachedWrapper = res;
                        }
                        return res;
                    }
                    break;
            }
            // Reached for other types, or when the area has only one cell in the sharing
            // direction: no sharing.
            CachedWrapper = SharedWrapperCacheNone.Instance;
            return res;
        }
    }
    /// <summary>
    /// One wrapper slot per row when vertical, or per column otherwise, sized from the area's
    /// height or width.
    /// </summary>
    internal class SharedWrapperCache1D : ISharedWrapperCache, ICalculationDataCache
    {
        private readonly bool _vertical;
        private readonly IRangeDataWrapperFormulaNode[] _array;
        internal SharedWrapperCache1D(FormulaCalcRelInfo relInfo, bool vertical)
        {
            _vertical = vertical;
            _array = new IRangeDataWrapperFormulaNode[vertical ? relInfo.RangeFormulaArea.Height : relInfo.RangeFormulaArea.Width];
        }
        /// <summary>
        /// The slot is BaseRow minus StartRow when vertical, else BaseColumn minus StartColumn; for
        /// example, StartRow 5 and BaseRow 8 give slot 3. A filled slot is replaced by what the
        /// node's own GetCachedWrapper returns.
        /// </summary>
        public IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
        {
            int index = _vertical ? relInfo.BaseRow - relInfo.RangeFormulaArea.StartRow : relInfo.BaseColumn - relInfo.RangeFormulaArea.StartColumn;
            IRangeDataWrapperFormulaNode node = _array[index];
            if (node == null)
            {
                return node;
            }
            node = node.GetCachedWrapper(relInfo);
            _array[index] = node;
            return node;
        }
        public void SetCachedWrapper(FormulaCalcRelInfo relInfo, IRangeDataWrapperFormulaNode wrapper)
        {
            _array[_vertical ? relInfo.BaseRow - relInfo.RangeFormulaArea.StartRow : relInfo.BaseColumn - relInfo.RangeFormulaArea.StartColumn] = wrapper;
        }
        /// <summary>
        /// Refactors each filled slot in place, marks replacements idle, and always returns this
        /// cache.
        /// </summary>
        public ISharedWrapperCache Refactor(FormulaCalcRelInfo relInfo)
        {
            IRangeDataWrapperFormulaNode ori, dest;
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null)
                {
                    ori = _array[i] as IRangeDataWrapperFormulaNode;
                    dest = ori.Refactor(relInfo) as IRangeDataWrapperFormulaNode;
                    if (ori != dest)
                    {
                        dest.IsIdle = true;
                        _array[i] = dest;
                    }
                }
            }
            return this;
        }
        public ShareableDimensionType ShareableType
        {
            get
            {
                return _vertical ? ShareableDimensionType.SharedVertically : ShareableDimensionType.SharedHorizontally;
            }
        }
        public void Shift(FormulaCalcRelInfo relInfo) { }
        /// <summary>
        /// Reading gives true; setting passes the value to every filled slot.
        /// </summary>
        public bool IsIdle
        {
            get
            {
                return true;
            }
            set
            {
                foreach (IRangeDataWrapperFormulaNode wrapper in _array)
                {
                    if (wrapper != null)
                    {
                        wrapper.IsIdle = value;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Singleton meaning no shared wrapper: lookups return null and updates are ignored.
    /// </summary>
    internal class SharedWrapperCacheNone : ISharedWrapperCache, ICalculationDataCache
    {
        private SharedWrapperCacheNone() { }
        internal static readonly SharedWrapperCacheNone Instance = new SharedWrapperCacheNone();
        public IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
        {
            return null;
        }
        public ISharedWrapperCache Refactor(FormulaCalcRelInfo relInfo)
        {
            return this;
        }
        public void SetCachedWrapper(FormulaCalcRelInfo relInfo, IRangeDataWrapperFormulaNode wrapper) { }
        public ShareableDimensionType ShareableType
        {
            get
            {
                return ShareableDimensionType.None;
            }
        }
        public void Shift(FormulaCalcRelInfo relInfo) { }
        public bool IsIdle
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
    }
    /// <summary>
    /// Keeps table formula state: dependents, a cached result, variable cells keyed by
    /// Cell.ToKey(sheet, row, column), and a wrapper cache created on first access.
    /// </summary>
    internal class TableFormulaDataCache : IDisposable
    {
        internal Hashtable TableDependents;
        internal CachedTableFormulaResult TableFormulaInstance;
        internal Hashtable VariableCells;

        private CircularArray mRawAreaWrapperCache;

        /// <summary>
        /// TableDependents is cleared and released, while VariableCells is only emptied and stays
        /// usable. The wrapper cache is disposed and is rebuilt on next access.
        /// </summary>
        public void Dispose()
        {
            if (TableDependents != null)
            {
                TableDependents.Clear(); TableDependents = null;
            }
            if (VariableCells != null)
            {
                VariableCells.Clear();
            }
            if (mRawAreaWrapperCache != null)
            {
                mRawAreaWrapperCache.Dispose();
                mRawAreaWrapperCache = null;
            }
        }
        internal CircularArray RawAreaWrapperCache
        {
            get
            {
                if (mRawAreaWrapperCache == null)
                {
                    mRawAreaWrapperCache = new CircularArray(100);
                }
                return mRawAreaWrapperCache;
            }
        }
        /// <summary>
        /// Returns the bounding box of the variable cells on sheetIndex that lie inside ca. Despite
        /// their names, newEndColumn tracks the smallest column and newStartColumn the largest. All
        /// four start just outside ca so the first hit sets them; with no hit, the start row stays
        /// after the end row. Example: ca rows 2–10, columns 1–5, with cells (4, 3) and (7, 2),
        /// gives rows 4–7 and columns 2–3.
        /// </summary>
        internal CellArea GatherVariableCell(CellArea ca, int sheetIndex)
        {
            int newStartRow = ca.EndRow + 1, newEndColumn = ca.EndColumn + 1;
            int newEndRow = ca.StartRow - 1, newStartColumn = ca.StartColumn - 1;
            long key;
            foreach (object obj in VariableCells.Keys)
            {
                key = (long)obj;
                if (Cell.GetSheetFromKey(key) != sheetIndex)
                {
                    continue;
                }
                int curRow = Cell.GetRowFromKey(key);
                if (!ca.ContainsRow(curRow))
                {
                    continue;
                }
                int curCol = Cell.GetColumnFromKey(key);
                if (!ca.ContainsColumn(curCol))
                {
                    continue;
                }
                if (curRow < newStartRow)
                {
                    newStartRow = curRow;
                }
                if (curRow > newEndRow)
                {
                    newEndRow = curRow;
                }
                if (curCol < newEndColumn)
                {
                    newEndColumn = curCol;
                }
                if (curCol > newStartColumn)
                {
                    newStartColumn = curCol;
                }
            }
            return CellArea.CreateCellArea(newStartRow, newEndColumn, newEndRow, newStartColumn);
        }
        /// <summary>
        /// Scans every variable cell and stops at the first one on sheetIndex inside ca.
        /// </summary>
        internal bool ContainsVariableCell(CellArea ca, int sheetIndex)
        {
            long key;
            foreach (object obj in VariableCells.Keys)
            {
                key = (long)obj;
                if (Cell.GetSheetFromKey(key) == sheetIndex && ca.ContainsRow(Cell.GetRowFromKey(key)) && ca.ContainsColumn(Cell.GetColumnFromKey(key)))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Uses a direct key lookup instead of a scan.
        /// </summary>
        internal bool IsVariable(int sheetIndex, int row, int column)
        {
            return VariableCells.ContainsKey(Cell.ToKey(sheetIndex, row, column));
        }
    }
}
