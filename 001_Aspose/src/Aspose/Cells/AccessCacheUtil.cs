namespace Aspose.Cells
{
    /// <summary>
    /// Provides the helper methods for cache.
    /// </summary>
    internal class AccessCacheUtil
    {
        /// <summary>
        /// One int packs both kinds of flag: cache types in the high 12 bits and model types in the
        /// low 20 bits.
        /// </summary>
        internal const int MASK_CACHETYPE = unchecked((int)0xFFF00000);
        internal const int MASK_MODELTYPE = unchecked((int)0x000FFFFF);

        /// <summary>
        /// Builds the access cache options from cache information and model information.
        /// </summary>
        /// <param name="ct">Cache type.</param>
        /// <param name="mt">Model type.</param>
        internal static AccessCacheOptions BuildCacheOptions(AccessCacheType ct, AccessModelType mt)
        {
            // Bits outside each mask are dropped. Example: ct 0x00100000 with mt 0x1 gives
            // 0x00100001.
            return (AccessCacheOptions)(((int)ct & MASK_CACHETYPE) | ((int)mt & MASK_MODELTYPE));
        }
        /// <summary>
        /// Checks whether the model is readonly
        /// </summary>
        /// <param name="mt">The model type.</param>
        internal static bool IsReadOnly(AccessCacheOptions opts, AccessModelType mt)
        {
            int flags = ((int)mt & MASK_MODELTYPE);
            return ((int)opts & flags) == flags;
        }
        /// <summary>
        /// Checks whether the process need to cache this kind of data.
        /// </summary>
        /// <param name="ct">The cache data type.</param>
        internal static bool IsCache(AccessCacheOptions opts, AccessCacheType ct)
        {
            return ((int)opts & MASK_CACHETYPE & (int)ct) != 0;
        }
        internal static bool IsCacheNonCellCalc(AccessCacheOptions opts)
        {
            // Any of the lookup-array or area-aggregate flags counts as non-cell calculation
            // caching.
            return ((int)opts & MASK_CACHETYPE & (int)(AccessCacheType.VLookupValueArray
                | AccessCacheType.HLookupValueArray | AccessCacheType.AreaAggregate)) != 0;
        }
        /// <summary>
        /// Indicates the book-scope of the specified model.
        /// </summary>
        /// <param name="mt">The model.</param>
        internal static bool BookScopeModel(AccessModelType mt)
        {
            return (mt & AccessModelType.Book) != 0;
        }
        /// <summary>
        /// Indicates the book-scope of the specified cache flag.
        /// </summary>
        /// <param name="ct">The cache flag.</param>
        internal static bool BookScopeCache(AccessCacheType ct)
        {
            return (ct & AccessCacheType.Book) != 0;
        }
    }
}
