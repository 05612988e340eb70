/*
 * Records a merged cell area's row and column bounds, copied from a CellArea, plus the XF index
 * the export chooses for the whole merged block.
 */
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.Ods.DataInfo
{
    class ODSMergedCellInfo
    {
        internal int StartRow;
        internal int EndRow;
        internal int StartColumn;
        internal int EndColumn;
        internal int XfIndex;
        internal ODSMergedCellInfo(CellArea ca)
        {
            this.StartRow = ca.StartRow;
            this.StartColumn = ca.StartColumn;
            this.EndRow = ca.EndRow;
            this.EndColumn = ca.EndColumn;
        }

    }
}
