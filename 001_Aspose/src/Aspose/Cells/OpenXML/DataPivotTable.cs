/*
 * Pairs a pivot table with its index string; the cache link is assigned separately after
 * construction.
 */
using Aspose.Cells;
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXML
{
	internal class DataPivotTable
	{
        internal PivotTable PivotTable;
        internal string Idx;
        internal DataPivotCache DataPivotCache;

        internal DataPivotTable(PivotTable pivotTable, string idx)
        {
            Idx = idx;
            PivotTable = pivotTable;
        }

	}
}
