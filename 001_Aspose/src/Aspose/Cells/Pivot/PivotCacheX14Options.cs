/*
 * Holds the 2010-extension settings of a pivot cache. When they are copied into another workbook,
 * the pivot cache id they refer to is remapped.
 */
namespace Aspose.Cells.Pivot
{
    internal class PivotCacheX14Options
    {
        internal bool IsSlicerData;
        internal int pivotCacheId;
        internal bool supportSubqueryNonVisual;
        internal bool supportSubqueryCalcMem;
        internal bool supportAddCalcMems;

        /// <summary>
        /// A value of -1 means no cache id is referenced, and Copy then skips remapping.
        /// </summary>
        public PivotCacheX14Options()
        {
            pivotCacheId = -1;
        }

        internal void Copy(PivotCacheX14Options source, CopyOptions options, PivotCache parent)
        {
            this.IsSlicerData = source.IsSlicerData;
            this.supportSubqueryNonVisual = source.supportSubqueryNonVisual;
            this.supportSubqueryCalcMem = source.supportSubqueryCalcMem;
            this.supportAddCalcMems = source.supportAddCalcMems;
            this.pivotCacheId = source.pivotCacheId;
            // When copying within the same workbook, or when IsTotal is set, the source id is
            // kept. Otherwise X14pivotCacheHash decides the id. If a cache is already stored under
            // the source id, its Id is reused. If not, a new id is issued and parent is stored
            // under the source id, so the next copy with that source id finds it.
            if (options != null && source.pivotCacheId != -1)
            {
                if (options.IsTotal || options.IsInSameWorkbook)
                {
                }
                else
                {
                    PivotCache cache = options.X14pivotCacheHash[source.pivotCacheId] as PivotCache;
                    if (cache != null)
                    {
                        this.pivotCacheId = cache.Id;
                    }
                    else
                    {
                        // The counter is increased before use, so a _maxX14Id of 3 gives this copy
                        // id 4.
                        parent._u_pivotCaches._maxX14Id ++;
                        this.pivotCacheId = parent._u_pivotCaches._maxX14Id;
                        //save for nextSource; --
                        options.X14pivotCacheHash[source.pivotCacheId] = parent;
                    }
                }
            }
        }
    }
}
