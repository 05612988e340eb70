/*
 * Caches only the rows that have at least one cell whose raw type is Formula, and serves row and
 * cell access from them.
 */
using Aspose.Cells.Collections;

namespace Aspose.Cells.CellsSs
{
    internal class CellsAccessorFormulaCellCache : CellsAccessorConditionalCellCache
    {
        internal CellsAccessorFormulaCellCache(Cells cells, RowCollection rows)
            : base(cells, rows)
        {
        }
        protected override bool Cache(AbstractRow rowData, int pos)
        {
            return rowData.GetTypeByPosition(pos) == RawCellValueType.Formula;
        }
    }


}
