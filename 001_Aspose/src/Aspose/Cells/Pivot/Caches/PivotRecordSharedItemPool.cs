/*
 * Lazily creates and caches shared-item index objects by zero-based position in a growable array.
 * GetIndex first grows the array through EnsureCapacity, then fills an empty slot with a new item
 * built from its index, so repeated calls for the same index return the same object.
 */
namespace Aspose.Cells.Pivot.Caches
{
    /// <summary>
    /// Pivot record Shared Item pool
    /// </summary>
    class PivotRecordSharedItemPool
    {
        internal PivotRecordIndexSharedItem[] IndexList;

        /// <summary>
        /// Default constructor
        /// </summary>
        internal PivotRecordSharedItemPool()
        {
            IndexList = new PivotRecordIndexSharedItem[16];
        }

        /// <summary>
        /// return the item at the zero-based index. cache is expanded if necessary.
        /// </summary>
        internal PivotRecordIndexSharedItem GetIndex(int index)
        {
            EnsureCapacity(index + 1);

            if (IndexList[index] == null)
            {
                IndexList[index] = new PivotRecordIndexSharedItem(index);
            }

            return IndexList[index];
        }

        public void EnsureCapacity(int len)
        {
            if (len > IndexList.Length)
            {
                // Quadruples while small; past 4096 rounds the needed length up to a multiple of
                // 32, e.g. length 2048 gives 8192, so len 2100 becomes 2112.
                var newLen = IndexList.Length << 2;
                if (newLen > 4096)
                {
                    newLen = (len + 31) >> 5 << 5;
                }

                // Quadrupling can still fall short, e.g. length 16 and len 100 gives 64, so the
                // size is based on len instead: 400.
                if (newLen < len)
                {
                    newLen = len << 2;
                    if(newLen > 4096) newLen = (len + 31) >> 5 << 5;
                }
                   

                var newArr = new PivotRecordIndexSharedItem[newLen];
                var arr = IndexList;
                IndexList = newArr;
                // Existing items keep their slots; new slots stay null until GetIndex fills them.
                System.Array.Copy(arr, 0, IndexList, 0, arr.Length);
            }
        }
    }
}
