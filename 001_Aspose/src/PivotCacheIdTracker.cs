/// <summary>
/// Holds display flags and a cache id, where -1 means no id, and copies them between instances
/// while remapping the id.
/// </summary>
internal sealed class PivotCacheIdTracker
{
    public PivotCacheIdTracker()
    {
        CacheId = -1;
    }

    internal void CopyFrom(PivotCacheIdTracker source, Aspose.Cells.CopyOptions options, Aspose.Cells.Pivot.PivotCache pivotCache)
    {
        IsHidden = source.IsHidden;
        IsSelected = source.IsSelected;
        IsExpanded = source.IsExpanded;
        IsCollapsed = source.IsCollapsed;
        CacheId = source.CacheId;
        // Remapping through options.ccxx gives every copy of one source id a single shared new id.
        // The first copy takes the incremented cgjp counter and registers pivotCache; later copies
        // reuse mapped.cghz.
        if (options != null && source.CacheId != -1 && !options.cdai() && !options.cdaj()) {
            Aspose.Cells.Pivot.PivotCache mapped = options.ccxx[(object)source.CacheId] as Aspose.Cells.Pivot.PivotCache;
            if (mapped != null) {
                CacheId = mapped.cghz;
                return;
            }
            pivotCache.cgic.cgjp++;
            CacheId = pivotCache.cgic.cgjp;
            options.ccxx[(object)source.CacheId] = (object)pivotCache;
        }
    }

    internal bool IsHidden;

    internal int CacheId;

    internal bool IsSelected;

    internal bool IsExpanded;

    internal bool IsCollapsed;
}
