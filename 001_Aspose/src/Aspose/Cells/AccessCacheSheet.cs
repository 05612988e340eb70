using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells
{
    /// <summary>
    /// Stores the special cache settings of one worksheet.
    /// </summary>
    internal class AccessCacheSheet
    {
        [CXXRawPointerMember]
        private readonly Worksheet mWorksheet;

        /// <summary>
        /// Holds only this sheet's flags; book-level flags are read through the workbook's
        /// AccessCache.
        /// </summary>
        private AccessCacheOptions mOptions = AccessCacheOptions.None;
        private bool mConditionalFormattingsEdgeInited = false;
        private CellArea mConditionalFormattingsEdge = CellArea.Empty;

        internal AccessCacheSheet(Worksheet ws)
        {
            mWorksheet = ws;
        }
        /// <summary>
        /// Gets the cache options.
        /// </summary>
        internal AccessCacheOptions CacheOptions { get { return mOptions; } }
        /// <summary>
        /// Sets the worksheet cache options.
        /// </summary>
        /// <param name="opts">The cache options.</param>
        internal void CacheForAccess(AccessCacheOptions opts)
        {
            mOptions |= opts;
        }
        /// <summary>
        /// Clears the worksheet cache options.
        /// </summary>
        /// <param name="opts">The cache options.</param>
        internal void ClearAccessCache(AccessCacheOptions opts)
        {
            mOptions &= ~opts;
        }
        /// <summary>
        /// The edge is built once and reused until ClearConditionalFormattingsCacheData, so later
        /// conditional-format changes are not reflected before that call.
        /// </summary>
        internal CellArea GetConditionalFormattingsEdge()
        {
            if (!mConditionalFormattingsEdgeInited)
            {
                mConditionalFormattingsEdgeInited = true;
                mConditionalFormattingsEdge = mWorksheet.m_ConditionalFormattings.BuildEdge();
            }
            return mConditionalFormattingsEdge;
        }
        internal void ClearConditionalFormattingsCacheData()
        {
            // Does nothing unless the edge was built; otherwise it also drops the formatting
            // result cache.
            if (mConditionalFormattingsEdgeInited)
            {
                mConditionalFormattingsEdgeInited = false;
                mWorksheet.m_ConditionalFormattings.ClearFormattingResultCache();
            }
        }
        /// <summary>
        /// Checks whether the model is readonly
        /// </summary>
        /// <param name="mt">The model type.</param>
        internal bool IsReadOnly(AccessModelType mt)
        {
            int flags = ((int)mt & AccessCacheUtil.MASK_MODELTYPE);
            // Sheet flags are checked first. The workbook is consulted only for models carrying
            // the Book bit.
            if (((int)mOptions & flags) == flags)
            {
                return true;
            }

            return (mt & AccessModelType.Book) != 0 && mWorksheet.Workbook.AccessCache.IsReadOnly(mt);
        }
        /// <summary>
        /// Checks whether the process need to cache this kind of data.
        /// </summary>
        /// <param name="ct">The cache data type.</param>
        internal bool IsCache(AccessCacheType ct)
        {
            // Sheet flags are checked first. The workbook is consulted only for cache types
            // carrying the Book bit.
            if(((int)mOptions & AccessCacheUtil.MASK_CACHETYPE & (int)ct) != 0)
            {
                return true;
            }

            return (ct & AccessCacheType.Book) != 0 && mWorksheet.Workbook.AccessCache.IsCache(ct);
        }
        /// <summary>
        /// Release all resources
        /// </summary>
        public void Dispose()
        {
        }
    }
}
