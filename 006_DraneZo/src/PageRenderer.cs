/*
 * Renders a batch of pages one by one through a PageIterator, calling OnEnd and OnStart whenever
 * the current page's source object changes. Each render is timed and tagged in a status item with
 * a 1-based counter, and the whole loop is timed into the metrics. Settings and metrics come from
 * the first page's source context, so pages must hold at least one element.
 */
using System;
using System.Threading;

internal sealed class PageRenderer : BuilderBase, IBatchProcessor
{
    public void ProcessBatch(DisposableBase2 doc, EnumerableSourceBase[] pages, IPrintSession session, CancellationToken cancellationToken)
    {
        // Only sessions that are also PropertyHolder3 get the page count recorded.
        var propertyHolder = (object)session as PropertyHolder3;
        if (propertyHolder != null)
        {
            PropertyHolder3.StoreAccess.GetProperties(propertyHolder)[PropertyKey.PageCount] = pages.Length;
        }
        using (Locks.SessionLock.Acquire(session, doc))
        {
        }
        var pageRenderTask = new PageIterator(doc, pages[0].InnerSource(), pages, session);
        try
        {
            var tSettings = ((DocumentSession2)(object)pages[0].InnerSource().Context).GetSettings();
            var tMetrics = ((DocumentSession2)(object)pages[0].InnerSource().Context).GetMetrics();
            using (ElapsedTimer2.Measure(tMetrics.RecordLabeledOk))
            {
                using (var tStatusTriggers = tSettings.GetSpareItem())
                {
                    int pageIndex = 0, index = 0;
                    EnumerableSourceBase tPageAttachedMethodData = null;
                    try
                    {
                        while (pageRenderTask.MoveNext())
                        {
                            // Sources are compared by reference, so OnStart and OnEnd bracket each
                            // run of consecutive pages that share one source object.
                            if (!ReferenceEquals(tPageAttachedMethodData, pageRenderTask.GetCurrentPage().GetSource()))
                            {
                                if (tPageAttachedMethodData != null)
                                {
                                    tPageAttachedMethodData.OnEnd(session);
                                }
                                tPageAttachedMethodData = pageRenderTask.GetCurrentPage().GetSource();
                                tPageAttachedMethodData.OnStart(session);
                            }
                            // pageIndex sums the values the timer passes to this callback for each
                            // page. The total is recorded below only when it is non-zero.
                            using (ElapsedTimer2.Measure(countToSkip => pageIndex += countToSkip))
                            {
                                var tStatusTag = tStatusTriggers.AppendName(StringDecoder2.GetString(1580265262));
                                tStatusTag.AppendPair(StringDecoder2.GetString(1580383480), (++index).ToString());
                                pageRenderTask.GetCurrentPage().Render(session, cancellationToken);
                            }
                        }
                        if (pageIndex != 0)
                        {
                            tMetrics.RecordLabeledOther(pageIndex);
                        }
                    }
                    finally
                    {
                        // The last source is closed here even when rendering throws.
                        if (tPageAttachedMethodData != null)
                        {
                            tPageAttachedMethodData.OnEnd(session);
                        }
                    }
                }
            }
        }
        finally
        {
            ((IDisposable)pageRenderTask).Dispose();
        }
    }
}
