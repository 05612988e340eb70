/// <summary>
/// Turns page-level events from a conversion into progress notifications, split into analysis,
/// creation and saving phases whose percentage shares must add up to 100. Source pages are reported
/// through ReportSourcePage. Output pages arrive as Range events through
/// DocumentOwner.HandlePageEvent and are routed by save format. Each step adds to the shared
/// running total in currentProgress and then goes through RaiseProgress. RaiseProgress calls the
/// progress handler, drops repeated total values and forwards page-created events to the
/// result-page handler. ResetCounters restarts page numbering and the running total so another pass
/// can be tracked.
/// </summary>
internal sealed class ConversionProgressTracker : DocumentOwner
{
    private DraneZo.UnifiedSaveOptions.ConversionProgressEventHandler progressHandler;

    private DraneZo.UnifiedSaveOptions.ResultPageCreatedEventHandler resultPageHandler;

    /// <summary>
    /// Running overall percentage. It is a float so that fractional per-page shares build up before
    /// the rounding done in each report.
    /// </summary>
    private float currentProgress;

    private int pageCount;

    private int analysisPercent;

    private int creationPercent;

    private int savingPercent;

    /// <summary>
    /// Starts at -1 so that the first TotalProgress value, even 0, is always raised.
    /// </summary>
    private int lastTotalProgress = -1;

    private DraneZo.SaveFormat saveFormat;

    /// <summary>
    /// These counters are 1-based page numbers, used as the Value of created and saved events.
    /// </summary>
    private int createdPageCounter = 1;

    private int savedPageCounter = 1;

    private int htmlPageCounter = 1;

    private System.Guid documentId;

    private ConversionProgressTracker()
    {
    }

    internal ConversionProgressTracker(DraneZo.UnifiedSaveOptions options, int pageCount, int analysisPercent, int creationPercent, int savingPercent, DraneZo.UnifiedSaveOptions.ConversionProgressEventHandler handler, DraneZo.SaveFormat saveFormat, System.Guid documentId)
    {
        // A negative count is always rejected. Zero is accepted only when options implements
        // DraneZo.IPageSetOptions.
        if (pageCount < 0 || !(options is DraneZo.IPageSetOptions) && pageCount == 0)
        {
            throw new DraneZo.PdfException(StringDecoder2.GetString(1581169048));
        }

        if (analysisPercent < 0 || analysisPercent > 100)
        {
            throw new DraneZo.PdfException(StringDecoder2.GetString(1581168715));
        }

        if (creationPercent < 0 || creationPercent > 100)
        {
            throw new DraneZo.PdfException(StringDecoder2.GetString(1581168646));
        }

        if (savingPercent < 0 || savingPercent > 100)
        {
            throw new DraneZo.PdfException(StringDecoder2.GetString(1581168859));
        }

        // Each share must lie in 0..100 and the three must sum to exactly 100, for example
        // 10/60/30. A split such as 10/60/20 throws.
        if (analysisPercent + creationPercent + savingPercent != 100)
        {
            throw new DraneZo.PdfException(StringDecoder2.GetString(1581168786));
        }

        this.pageCount = pageCount;
        this.analysisPercent = analysisPercent;
        this.creationPercent = creationPercent;
        this.savingPercent = savingPercent;
        this.saveFormat = saveFormat;
        this.documentId = documentId;
        if (handler != null)
        {
            this.progressHandler = handler;
        }
    }

    /// <summary>
    /// Lock-free subscription: the combined delegate replaces the field only if the field still
    /// holds the value read. If another thread changed it in between, the loop retries with the
    /// newer value, so no subscriber is lost. The three methods below use the same pattern.
    /// </summary>
    protected internal void AddConversionProgress(DraneZo.UnifiedSaveOptions.ConversionProgressEventHandler handler)
    {
        DraneZo.UnifiedSaveOptions.ConversionProgressEventHandler current = this.progressHandler;
        DraneZo.UnifiedSaveOptions.ConversionProgressEventHandler expected;
        do
        {
            expected = current;
            DraneZo.UnifiedSaveOptions.ConversionProgressEventHandler combined = (DraneZo.UnifiedSaveOptions.ConversionProgressEventHandler)System.Delegate.Combine((System.Delegate)expected, (System.Delegate)handler);
            current = System.Threading.Interlocked.CompareExchange<DraneZo.UnifiedSaveOptions.ConversionProgressEventHandler>(ref this.progressHandler, combined, expected);
        }
        while ((object)current != (object)expected);
    }

    protected internal void RemoveConversionProgress(DraneZo.UnifiedSaveOptions.ConversionProgressEventHandler handler)
    {
        DraneZo.UnifiedSaveOptions.ConversionProgressEventHandler current = this.progressHandler;
        DraneZo.UnifiedSaveOptions.ConversionProgressEventHandler expected;
        do
        {
            expected = current;
            DraneZo.UnifiedSaveOptions.ConversionProgressEventHandler remaining = (DraneZo.UnifiedSaveOptions.ConversionProgressEventHandler)System.Delegate.Remove((System.Delegate)expected, (System.Delegate)handler);
            current = System.Threading.Interlocked.CompareExchange<DraneZo.UnifiedSaveOptions.ConversionProgressEventHandler>(ref this.progressHandler, remaining, expected);
        }
        while ((object)current != (object)expected);
    }

    internal void AddResultPageCreated(DraneZo.UnifiedSaveOptions.ResultPageCreatedEventHandler handler)
    {
        DraneZo.UnifiedSaveOptions.ResultPageCreatedEventHandler current = this.resultPageHandler;
        DraneZo.UnifiedSaveOptions.ResultPageCreatedEventHandler expected;
        do
        {
            expected = current;
            DraneZo.UnifiedSaveOptions.ResultPageCreatedEventHandler combined = (DraneZo.UnifiedSaveOptions.ResultPageCreatedEventHandler)System.Delegate.Combine((System.Delegate)expected, (System.Delegate)handler);
            current = System.Threading.Interlocked.CompareExchange<DraneZo.UnifiedSaveOptions.ResultPageCreatedEventHandler>(ref this.resultPageHandler, combined, expected);
        }
        while ((object)current != (object)expected);
    }

    internal void RemoveResultPageCreated(DraneZo.UnifiedSaveOptions.ResultPageCreatedEventHandler handler)
    {
        DraneZo.UnifiedSaveOptions.ResultPageCreatedEventHandler current = this.resultPageHandler;
        DraneZo.UnifiedSaveOptions.ResultPageCreatedEventHandler expected;
        do
        {
            expected = current;
            DraneZo.UnifiedSaveOptions.ResultPageCreatedEventHandler remaining = (DraneZo.UnifiedSaveOptions.ResultPageCreatedEventHandler)System.Delegate.Remove((System.Delegate)expected, (System.Delegate)handler);
            current = System.Threading.Interlocked.CompareExchange<DraneZo.UnifiedSaveOptions.ResultPageCreatedEventHandler>(ref this.resultPageHandler, remaining, expected);
        }
        while ((object)current != (object)expected);
    }

    /// <summary>
    /// Handlers are read from fields at call time. The result-page handler runs independently of
    /// whether a progress handler is set.
    /// </summary>
    private void RaiseProgress(DraneZo.ProgressEventType eventType, int value, int maxValue)
    {
        if (this.progressHandler != null)
        {
            // Consecutive TotalProgress reports with the same rounded value are suppressed. For
            // example, 33, 33, 34 raises only 33 and 34.
            if (eventType == DraneZo.ProgressEventType.TotalProgress)
            {
                if (this.lastTotalProgress == value)
                {
                    return;
                }

                this.lastTotalProgress = value;
            }

            DraneZo.UnifiedSaveOptions.ProgressEventHandlerInfo info = new DraneZo.UnifiedSaveOptions.ProgressEventHandlerInfo();
            info.EventType = eventType;
            info.Value = value;
            info.MaxValue = maxValue;
            info.DocumentId = this.documentId;
            this.progressHandler(info);
        }

        if (eventType == DraneZo.ProgressEventType.ResultPageCreated && this.resultPageHandler != null)
        {
            // For ResultPageCreated, value carries the page counter, so it is passed as the page
            // number.
            int pageNumber = value;
            this.resultPageHandler(pageNumber);
        }
    }

    internal void ReportSourcePage(int pageNumber)
    {
        // Each source page adds 1/pageCount of the analysis share. With 4 pages and
        // analysisPercent 20, each call adds 5, so the total reaches 20 after all pages.
        this.currentProgress += 1f / pageCount * analysisPercent;
        RaiseProgress(DraneZo.ProgressEventType.SourcePageAnalysed, pageNumber, pageCount);
        RaiseProgress(DraneZo.ProgressEventType.TotalProgress, (int)System.Math.Min(System.Math.Round((double)this.currentProgress), 100d), 100);
    }

    /// <summary>
    /// Doc and DocX use separate created and saved counters, and Html uses one shared counter. Any
    /// other save format throws.
    /// </summary>
    void DocumentOwner.HandlePageEvent(Range range)
    {
        if (this.saveFormat == DraneZo.SaveFormat.Doc || this.saveFormat == DraneZo.SaveFormat.DocX)
        {
            this.TrackDocumentProgress(range);
            return;
        }

        if (this.saveFormat == DraneZo.SaveFormat.Html)
        {
            TrackHtmlProgress(range);
            return;
        }

        throw new DraneZo.PdfException(StringDecoder2.GetString(1581169490));
    }

    /// <summary>
    /// PageStarted counts toward the creation share and PageFinished toward the saving share. Every
    /// other range kind is ignored without reporting.
    /// </summary>
    private void TrackDocumentProgress(Range range)
    {
        Range.RangeKind kind = range.GetKind();
        int percent;
        if (kind != Range.RangeKind.PageStarted)
        {
            if (kind != Range.RangeKind.PageFinished)
            {
                return;
            }
        }
        else
        {
            // The increment is range.GetStart()/pageCount times the phase share. For example, with
            // GetStart 1, 4 pages and creationPercent 60, it adds 15.
            this.currentProgress += (float)range.GetStart() / (float)this.pageCount * this.creationPercent;
            RaiseProgress(DraneZo.ProgressEventType.ResultPageCreated, this.createdPageCounter, pageCount);
            percent = (int)System.Math.Min(System.Math.Round((double)this.currentProgress), 100d);
            // A rounded total of 100 is held back until the last page, so 100% is not reported
            // while pages remain.
            if (percent < 100f || this.createdPageCounter == pageCount)
            {
                RaiseProgress(DraneZo.ProgressEventType.TotalProgress, percent, 100);
            }

            this.createdPageCounter++;
            return;
        }

        this.currentProgress += (float)range.GetStart() / (float)this.pageCount * this.savingPercent;
        RaiseProgress(DraneZo.ProgressEventType.ResultPageSaved, this.savedPageCounter, pageCount);
        percent = (int)System.Math.Min(System.Math.Round((double)this.currentProgress), 100d);
        if (percent < 100f || this.savedPageCounter == pageCount)
        {
            RaiseProgress(DraneZo.ProgressEventType.TotalProgress, percent, 100);
        }

        this.savedPageCounter++;
    }

    /// <summary>
    /// Unlike the document path, one counter serves both events. It advances only on PageFinished,
    /// so a page's started and finished events carry the same page number.
    /// </summary>
    private void TrackHtmlProgress(Range range)
    {
        // Default for PageStarted. It is changed to ResultPageSaved for PageFinished.
        DraneZo.ProgressEventType eventType = DraneZo.ProgressEventType.ResultPageCreated;
        Range.RangeKind kind = range.GetKind();
        if (kind == Range.RangeKind.PageStarted)
        {
            this.currentProgress += (float)range.GetStart() / (float)this.pageCount * this.creationPercent;
        }
        else if (kind == Range.RangeKind.PageFinished)
        {
            eventType = DraneZo.ProgressEventType.ResultPageSaved;
            this.currentProgress += (float)range.GetStart() / (float)this.pageCount * this.savingPercent;
        }
        else
        {
            return;
        }

        RaiseProgress(eventType, this.htmlPageCounter, pageCount);
        int percent = (int)System.Math.Min(System.Math.Round((double)this.currentProgress), 100d);
        if (percent < 100f || this.htmlPageCounter == pageCount)
        {
            RaiseProgress(DraneZo.ProgressEventType.TotalProgress, percent, 100);
        }

        if (range.GetKind() == Range.RangeKind.PageFinished)
        {
            this.htmlPageCounter++;
        }
    }

    /// <summary>
    /// lastTotalProgress is left as is, so the first total after a reset is still compared with the
    /// last total raised before it.
    /// </summary>
    internal void ResetCounters()
    {
        this.createdPageCounter = 1;
        this.savedPageCounter = 1;
        this.htmlPageCounter = 1;
        this.currentProgress = 0f;
    }
}
