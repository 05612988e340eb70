/*
 * A filter action that only notes whether any row was unmatched. OnUnmatchedRow sets a flag read
 * through HasUnmatchedRow and returns false, no rows are updated, and no row buffer is kept.
 */
namespace Aspose.Cells
{
    internal class FilterActionDetect : IFilterAction
    {
        private bool mHasUnmatched = false;

        #region IFilterAction ≥…‘±

        public bool OnUnmatchedRow(int rowIndex)
        {
            mHasUnmatched = true;
            return false;
        }

        public bool UpdateRows
        {
            get { return false; }
        }

        public bool HasUnmatchedRow
        {
            get { return this.mHasUnmatched; }
        }

        public Aspose.Cells.Collections.SortedIntList UnmatchedRowsBuffer
        {
            get { return null; }
        }

        #endregion
    }
}
