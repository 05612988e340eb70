/*
 * A filter action that exposes a sorted list of row indices as its unmatched-row buffer.
 * OnUnmatchedRow adds nothing itself and returns true, and whether rows are updated is fixed at
 * construction.
 */
namespace Aspose.Cells
{
    internal class FilterActionGather : IFilterAction
    {
        readonly Aspose.Cells.Collections.SortedIntList mList;
        readonly bool mUpdateRows;

        internal FilterActionGather(bool updateRows)
        {
            mList = new Aspose.Cells.Collections.SortedIntList();
            mUpdateRows = updateRows;
        }

        #region IFilterAction ≥…‘±

        public bool OnUnmatchedRow(int rowIndex)
        {
            return true;
        }

        public bool UpdateRows
        {
            get { return mUpdateRows; }
        }

        /// <summary>
        /// Gives null rather than an empty array when the list holds no rows.
        /// </summary>
        public int[] GetResult()
        {
            if (mList.Count > 0)
            {
                return mList.ToArray(false);
            }
            return null;
        }

        public Aspose.Cells.Collections.SortedIntList UnmatchedRowsBuffer
        {
            get { return mList; }
        }

        #endregion
    }
}
