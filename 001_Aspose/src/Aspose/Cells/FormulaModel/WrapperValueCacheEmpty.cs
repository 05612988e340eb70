/*
 * Stands in for a range with no stored cells: every read returns the one default node, iteration
 * yields nothing, and positioning, padding and writes are ignored. It holds only the default and
 * the dimensions, which ToWrapper uses to build an empty range wrapper and which the single-row
 * and single-column views narrow to one.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class WrapperValueCacheEmpty : IWrapperValueCache
    {
        private readonly IFormulaCalcNode _defaultValue;
        private readonly int _rowCount;
        private readonly int _colCount;

        public WrapperValueCacheEmpty(IFormulaCalcNode defaultValue, int rowCount, int colCount)
        {
            _defaultValue = defaultValue;
            _rowCount = rowCount;
            _colCount = colCount;
        }

        /// <summary>
        /// Nothing in the object changes, so the same instance serves every wrapper.
        /// </summary>
        public IWrapperValueCache GetCopy(IRangeDataWrapperFormulaNode wrapper)
        {
            return this;
        }

        public void ResetIterator()
        {
        }

        /// <summary>
        /// There are no cells to walk, so MoveNext and both MoveTo overloads report the end at
        /// once; Current still returns the default.
        /// </summary>
        public bool MoveNext()
        {
            return false;
        }

        public bool MoveTo(int row, int col)
        {
            return false;
        }

        public bool MoveTo(int dataIndex)
        {
            return false;
        }

        public IFormulaCalcNode Current
        {
            get { return _defaultValue; }
        }

        /// <summary>
        /// With no cursor, every position reads as zero.
        /// </summary>
        public int RowIndex
        {
            get { return 0; }
        }

        public int ColumnIndex
        {
            get { return 0; }
        }

        public int DataIndex
        {
            get { return 0; }
        }

        public IRangeDataWrapperFormulaNode ToWrapper(FormulaCalcRelInfo relInfo, RefMode refMode,
                                                      FormulaNodeType baseType)
        {
            return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, _rowCount, _colCount);
        }

        /// <summary>
        /// Keeps the column count and narrows to one row; GetSingleColumn does the reverse.
        /// </summary>
        public IWrapperValueCache GetSingleRow(int row)
        {
            return new WrapperValueCacheEmpty(_defaultValue, 1, _colCount);
        }

        public IWrapperValueCache GetSingleColumn(int column)
        {
            return new WrapperValueCacheEmpty(_defaultValue, _rowCount, 1);
        }

        public void Shift(FormulaCalcRelInfo relInfo)
        {
        }

        public void CacheDefaultTo(int row, int column)
        {
        }

        public void CacheDefaultTo(int dataIndex)
        {
        }

        public void CacheDefaultToEnd()
        {
        }

        /// <summary>
        /// Writes have nowhere to go and are dropped; reads through GetCache keep returning the
        /// default.
        /// </summary>
        public void SetCurrent(IFormulaCalcNode valueCache)
        {
        }

        public IFormulaCalcNode GetCache(int row, int column)
        {
            return _defaultValue;
        }

        public IFormulaCalcNode GetCache(int dataIndex)
        {
            return _defaultValue;
        }

        public void CacheDefault(int row, int column)
        {
        }

        public void CacheDefault(int dataIndex)
        {
        }

        public void SetCache(int row, int column, IFormulaCalcNode valueCache)
        {
        }

        public void SetCache(int dataIndex, IFormulaCalcNode valueCache)
        {
        }
    }
}
