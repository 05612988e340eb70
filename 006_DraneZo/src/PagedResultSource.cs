/*
 * Adapts a DecorationPainter to the WriterBase2 page flow without splitting content. The painter
 * serves as both bounds and size, its layout's prefix and suffix wrap each published layer list,
 * and the vector's Y becomes the style opacity. Initialize must run before Run, NeedsPaging,
 * ComputeRemaining or GetCurrentOffset, because it stores the pager and the header and footer
 * contexts they read.
 */
using System.Collections.Generic;

internal abstract class PagedResultSource : WriterBase2
{
    private DecorationPainter painter;
    private IntVector3 vector;

    public PagedResultSource(DecorationPainter adt, IntVector3 st)
    {
        painter = adt;
        vector = st;
    }

    protected Pager pager;
    private WriterBase2.WriteContext headerContext;
    private WriterBase2.WriteContext footerContext;

    #region Overrides of WriterBase2
    protected override void PublishLayers(List<IShapeLayer> a_taa)
    {
        ListenerHub.Broadcast(a_taa,
            painter.GetLayout().GetPrefix(),
            painter.GetLayout().GetSuffix()
            );
    }

    protected override bool CanSplit()
    {
        return false;
    }

    protected override bool HasFooter()
    {
        return true;
    }

    protected override ITreeNode GetBounds()
    {
        return painter;
    }

    protected override ShapeStyle4 Decorate(ShapeStyle4 a_trg)
    {
        ShapeStyle4 rg = base.Decorate(a_trg);
        rg.SetOpacity(vector.GetY());
        return rg;
    }

    protected override List<IShapeLayer> BuildRows(ShapeStyle4 a_trg, int a_piPage)
    {
        return null;
    }

    /// <summary>
    /// An unlocked painter counts as an empty range.
    /// </summary>
    protected override bool IsEmptyRange()
    {
        return !painter.IsLocked();
    }

    protected override void Initialize(Pager a_lby, int a_iPages, WriterBase2.WriteContext a_he, WriterBase2.WriteContext a_fo)
    {
        pager = a_lby;
        headerContext = a_he;
        footerContext = a_fo;
    }

    protected override void Finish(Pager a_lby, WriterBase2.RangeInfo range)
    {
    }

    #endregion

    protected override ITreeNode GetSize()
    {
        return painter.Extent;
    }

    public void Run()
    {
        if (IsEmpty())
        {
            return;
        }
        // Resets the pager, then writes as many pages as it holds, using the contexts stored by
        // Initialize.
        pager.Reset();
        WritePages(pager, pager.GetPages().Count, headerContext, footerContext);
    }

    public virtual bool NeedsPaging()
    {
        if (IsEmpty())
        {
            return false;
        }
        if (pager.GetPages().Count > 1)
        {
            return true;
        }
        // With at most one page, paging is needed only when the used span exceeds the reserved
        // height. For example, maxy 500, miny 100 and reserved 300 give 400 > 300, so the result
        // is true.
        return pager.maxy - pager.miny > pager.GetReservedHeight();
    }

    public virtual int ComputeRemaining()
    {
        // The result is positive exactly when NeedsPaging's height test holds, and negative when
        // the reserved height is larger than the span.
        return pager.maxy - pager.miny - pager.GetReservedHeight();
    }

    public virtual int GetCurrentOffset()
    {
        return pager.maxy;
    }
}
