/*
 * Keeps one array formula's result node and whether it is a dynamic array, alongside the range
 * stored by the CachedAreaFormulaResult base.
 */
using Aspose.Cells.FormulaModel.ArrayCalcResultRange;

namespace Aspose.Cells.FormulaModel
{
    //  Cache calculation result of single CSE formula
    internal class CachedArrayFormulaResult : CachedAreaFormulaResult
    {
        internal readonly IRangeDataWrapperFormulaNode Result;

        internal readonly bool IsDynamicArray;
        internal CachedArrayFormulaResult(CellArea range, IRangeDataWrapperFormulaNode result, bool isDynamic) : base(range)
        {
            this.Result = result;
            IsDynamicArray = isDynamic;
        }
    }
}
