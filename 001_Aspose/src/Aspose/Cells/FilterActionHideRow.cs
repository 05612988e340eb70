/*
 * A filter action that returns true for every unmatched row, always asks for rows to be updated,
 * and keeps no buffer of row indices.
 */
namespace Aspose.Cells
{
    internal class FilterActionHideRow : IFilterAction
    {
        #region IFilterAction ≥…‘±

        public bool OnUnmatchedRow(int rowIndex)
        {
            return true;
        }

        public bool UpdateRows
        {
            get { return true; }
        }

        public Aspose.Cells.Collections.SortedIntList UnmatchedRowsBuffer
        {
            get { return null; }
        }

        #endregion
    }
}
