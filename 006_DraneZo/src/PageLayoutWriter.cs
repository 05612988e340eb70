/*
 * Lays out a DocumentPageHandler page by page. Lines come from a PathSearchContext, any tables
 * among them have their column and span content collected, and optional header and footer scripts
 * are laid out to set leadingStyle and trailingStyle. MoveToNextPage turns an integer break kind
 * into layout, column or page moves. The isFirstSegment and pageConfigured flags keep Emit and
 * OnSegmentStart from moving or configuring the page window twice for one segment. Retained lines
 * are either applied in place or laid out again across pages, and OnLineLaidOut sequences the
 * finished ranges and sets the remaining page height.
 */
using System;
using System.Collections.Generic;

internal sealed class PageLayoutWriter : PageLayoutBase
{
    private DocumentPageHandler handler;
    /// <summary>
    /// Emit and RelayoutAcrossPages set this after they configure the page window. OnSegmentStart
    /// reads it to skip a second configure, then clears it.
    /// </summary>
    private bool pageConfigured;
    /// <summary>
    /// Recomputed on every AdjustIndent call. It is true only when the current tag is 5 and the top
    /// margin is 48, and while true OnLineRetained always takes the cross-page relayout path.
    /// </summary>
    private bool columnBreakMode;
    private PageWindow pageWindow;
    private ItemLayout headerLayout;
    private ItemLayout footerLayout;
    /// <summary>
    /// Passed to every pageWindow.Configure call. MoveToNextPage sets it true for break kind 5 and
    /// false for kind 95; every other kind leaves it unchanged.
    /// </summary>
    private bool pinnedLayout;
    private PathSearchContext searchContext;
    private InlineFormatter headerFormatter;
    private InlineFormatter footerFormatter;
    /// <summary>
    /// Starts true so that the first segment never moves to a next page. Emit and OnSegmentStart
    /// clear it.
    /// </summary>
    private bool isFirstSegment = true;

    /// <summary>
    /// pageWindow caches the handler's renderer once, here. The search context is created by the
    /// owner node with the given rule and serves every later FindPaths call.
    /// </summary>
    public PageLayoutWriter(DocumentPageHandler handler, NamespaceRule rule)
    {
        this.handler = handler;
        pageWindow = handler.Renderer();
        searchContext = handler.GetOwnerNode().CreatePathSearchContext(handler, rule);
    }

    protected override void OnContextChanged(RenderOptions6 options)
    {
        int depth = handler.GetRenderer().GetLayout().GetLevel();
        options.SetDepth(depth);
    }

    protected override ILayoutNode2 GetCurrentContainer()
    {
        return handler;
    }

    protected override PageWindow GetBorderStyle()
    {
        return handler.Renderer();
    }

    internal void WriteBlock(int length, RenderOptions6 options)
    {
        LayoutPage(length, false, options);
    }

    protected override IGridSetter GetTextStyle()
    {
        return new LineRenderer(this);
    }

    /// <summary>
    /// A nonzero current tag replaces the caller's break kind. With tag 0 the break kind comes back
    /// unchanged and column break mode stays off. For example, tag 5 with top margin 48 returns 5
    /// and turns column break mode on.
    /// </summary>
    protected override int AdjustIndent(RenderOptions6 options, int breakKind)
    {
        columnBreakMode = false;
        if (options.GetCurrentTag() != 0)
        {
            breakKind = options.GetCurrentTag();
            columnBreakMode = options.GetCurrentTag() == 5 && options.GetMarginTop() == 48;
        }
        return breakKind;
    }

    protected override int GetNextBreak(RenderOptions6 options, int breakKind)
    {
        return Emit(options, breakKind, null, null, null);
    }

    /// <summary>
    /// Every call after the first moves to the next page by break kind before configuring the
    /// window. Setting pageConfigured lets the following OnSegmentStart skip its own configure
    /// step.
    /// </summary>
    protected override int Emit(RenderOptions6 options, int breakKind, NodeBase6 node, ILayoutNode2 container, List<IGraphicsState2> lines)
    {
        if (!isFirstSegment)
        {
            MoveToNextPage(breakKind);
        }
        isFirstSegment = false;
        pageConfigured = true;
        pageWindow.Configure(handler.GetPosition(), handler.GetRenderer().GetLayout().GetPageCount(), pinnedLayout);
        return base.Emit(options, breakKind, node, container, lines);
    }

    /// <summary>
    /// Skips lines whose content is not a TableBlock2. Column and span content are collected with
    /// copies of the options whose depth is the width of renderer child 58, and the results are
    /// appended as cell rows or extra rows. Returns whether any table had columns, and hasSpans
    /// reports the same for spans. A null list gives false for both.
    /// </summary>
    private bool ProcessTables(List<IGraphicsState2> lines, RenderOptions6 options, out bool hasSpans)
    {
        bool hasColumns = false;
        hasSpans = false;
        if (lines != null)
        {
            IQueue<IGraphicsState2> cursor = new ListCursor3<IGraphicsState2>(lines);
            while (cursor.MoveNext())
            {
                WxyHolderBase content = cursor.Next().GetContent();
                TableBlock2 table = content as TableBlock2;
                if (!(content is TableBlock2))
                {
                    continue;
                }
                if (table.HasColumns())
                {
                    hasColumns = true;
                    RenderOptions6 columnOptions = new RenderOptions6(options);
                    columnOptions.SetParseMode(options.GetParseMode());
                    columnOptions.SetDepth(handler.GetRenderer().GetChild(58).GetWidth());
                    IQueue<TreeWalker> columns = new ListCursor3<TreeWalker>(table.GetColumns());
                    while (columns.MoveNext())
                    {
                        TreeWalker column = columns.Next();
                        column.Attach(searchContext);
                        column.Prepare();
                        table.AddCellRow(column.Collect(columnOptions, lineLength));
                    }
                }
                if (table.HasSpans())
                {
                    hasSpans = true;
                    RenderOptions6 spanOptions = new RenderOptions6(options);
                    spanOptions.SetParseMode(options.GetParseMode());
                    spanOptions.SetDepth(handler.GetRenderer().GetChild(58).GetWidth());
                    IQueue<ColumnSpan> spans = new ListCursor3<ColumnSpan>(table.GetSpans());
                    while (spans.MoveNext())
                    {
                        ColumnSpan span = spans.Next();
                        span.Attach(searchContext);
                        span.Prepare();
                        table.AddExtraRow(span.Collect(spanOptions, lineLength));
                    }
                }
            }
        }
        return hasColumns;
    }

    /// <summary>
    /// Runs only when the decoded script is found. The header is laid out at the renderer width
    /// with null options, and its height becomes a uniform leadingStyle. When no script is found,
    /// headerLayout and headerFormatter keep their earlier values.
    /// </summary>
    private void LayoutHeader()
    {
        ScriptElement header = handler.Document().FindScript(StringDecoder2.GetString(1580719442));
        if (header != null)
        {
            headerLayout = new ItemLayout();
            headerLayout.SetWidth(handler.GetRenderer().GetChild(58).GetWidth());
            headerFormatter = handler.GetOwnerNode().CreateInlineFormatter(handler, header, headerLayout);
            headerFormatter.LayoutInline(null);
            leadingStyle = IntVector3.CreateUniform(headerLayout.GetHeight());
        }
    }

    /// <summary>
    /// Works like LayoutHeader but runs only when some table had spans, and its height feeds
    /// trailingStyle. Without spans or a script, the footer fields keep their earlier values.
    /// </summary>
    private void LayoutFooter(bool hasSpans)
    {
        if (hasSpans)
        {
            ScriptElement footer = handler.Document().FindScript(StringDecoder2.GetString(1580609027));
            if (footer != null)
            {
                footerLayout = new ItemLayout();
                footerLayout.SetWidth(handler.GetRenderer().GetChild(58).GetWidth());
                footerFormatter = handler.GetOwnerNode().CreateInlineFormatter(handler, footer, footerLayout);
                footerFormatter.LayoutInline(null);
                trailingStyle = IntVector3.CreateUniform(footerLayout.GetHeight());
            }
        }
    }

    /// <summary>
    /// Asks for paths until a list comes back or the context turns dirty. If the context is already
    /// dirty, FindPaths is never called, lines stays null and null is returned. The header is laid
    /// out only when a table had columns.
    /// </summary>
    protected override List<IGraphicsState2> GatherPassLines(RenderOptions6 options, int length)
    {
        List<IGraphicsState2> lines = null;
        while (!searchContext.IsDirty() && lines == null)
        {
            lines = searchContext.FindPaths(options, length);
        }
        bool hasSpans;
        if (ProcessTables(lines, options, out hasSpans))
        {
            LayoutHeader();
        }
        LayoutFooter(hasSpans);
        return lines;
    }

    /// <summary>
    /// Unlike GatherPassLines, this calls FindPaths at least once even when the context is already
    /// dirty. The loop stops on dirty even if lines is still null.
    /// </summary>
    protected override List<IGraphicsState2> Fetch(RenderOptions6 options, int length, NodeBase6 node, ILayoutNode2 container)
    {
        List<IGraphicsState2> lines = null;
        do
        {
            lines = searchContext.FindPaths(options, length, node, container);
            if (searchContext.IsDirty())
            {
                break;
            }
        }
        while (lines == null);
        bool hasSpans;
        if (ProcessTables(lines, options, out hasSpans))
        {
            LayoutHeader();
        }
        LayoutFooter(hasSpans);
        return lines;
    }

    protected override int GetLayoutMode()
    {
        return handler.GetSettings().GetSource().GetElement(58).GetWidth();
    }

    /// <summary>
    /// More pages remain while the search context is not dirty; the same condition ends the fetch
    /// loops.
    /// </summary>
    protected override bool HasMorePages()
    {
        return !searchContext.IsDirty();
    }

    /// <summary>
    /// The header and footer are laid out again, this time with the given options, but only if they
    /// were laid out before. The search context is applied last.
    /// </summary>
    protected override void Apply(ICursor2<NodeBase6> cursor, RenderOptions6 options)
    {
        if (headerFormatter != null)
        {
            ScriptElement header = handler.Document().FindScript(StringDecoder2.GetString(1580719442));
            headerLayout = new ItemLayout();
            headerLayout.SetWidth(handler.GetRenderer().GetChild(58).GetWidth());
            headerFormatter = handler.GetOwnerNode().CreateInlineFormatter(handler, header, headerLayout);
            headerFormatter.LayoutInline(options);
        }
        if (footerFormatter != null)
        {
            ScriptElement footer = handler.Document().FindScript(StringDecoder2.GetString(1580609027));
            footerLayout = new ItemLayout();
            footerLayout.SetWidth(handler.GetRenderer().GetChild(58).GetWidth());
            footerFormatter = handler.GetOwnerNode().CreateInlineFormatter(handler, footer, footerLayout);
            footerFormatter.LayoutInline(options);
        }
        searchContext.Apply(cursor, options);
    }

    /// <summary>
    /// Column break mode always lays the line out again across pages. Otherwise that happens only
    /// when no more pages remain and the document has facing pages; every other case applies the
    /// line directly.
    /// </summary>
    protected override void OnLineRetained(Document2 document, int lineIndex, PageLayoutBase.LineBox first, PageLayoutBase.LineBox last)
    {
        if (columnBreakMode)
        {
            RelayoutAcrossPages(document, lineIndex, first, last);
            return;
        }
        bool facingPages = handler.Document().HasFacingPages();
        if (!HasMorePages())
        {
            if (facingPages)
            {
                RelayoutAcrossPages(document, lineIndex, first, last);
                return;
            }
        }
        Apply(document, lineIndex, first, last);
    }

    /// <summary>
    /// Finds the page holding lineIndex. Past the first page, it applies up to that page index, and
    /// spacing becomes the previous label's ordinal plus one, followed by a move with break kind
    /// 104 when spacing is positive. For example, pageIndex 3 whose label 2 has ordinal 4 gives
    /// spacing 5. It then reconfigures the window and lays the lines out again, using a
    /// SpacingCostModel in column break mode or a fresh Document2 otherwise.
    /// </summary>
    private void RelayoutAcrossPages(Document2 document, int lineIndex, PageLayoutBase.LineBox first, PageLayoutBase.LineBox last)
    {
        int spacing = 0;
        int pageIndex = pageWindow.FindPageIndex(lineIndex);
        if (pageIndex > 0)
        {
            Apply(document, pageIndex, first, last);
            spacing = document.GetLabels()[pageIndex - 1].GetOrdinal() + 1;
            if (spacing > 0)
            {
                MoveToNextPage(104);
            }
        }
        pageConfigured = true;
        int position = handler.GetPosition();
        pageWindow.Configure(position, handler.GetRenderer().GetLayout().GetPageCount(), pinnedLayout);
        last.Spacing = spacing;
        Document2 layout;
        ContainerNode7 previousPage;
        if (columnBreakMode)
        {
            layout = new SpacingCostModel(GetCurrentContainer(), GetBorderStyle(), GetTextStyle(), lineLength, 135, leadingStyle, trailingStyle, AllowStretch(), handler.GetRenderer().GetPageInfo().GetEndOffset());
        }
        else
        {
            // previousPage is read before SetPageParity pins the window. Its items are then copied
            // onto whatever page the window returns for the same position afterwards.
            previousPage = pageWindow.GetPage(false, position).GetLayout().GetPageInfo();
            SetPageParity(position);
            pageWindow.GetPage(false, position).GetLayout().GetPageInfo().GetChildren5().SetItems(previousPage.GetChildren5().GetItems());
            layout = new Document2(GetCurrentContainer(), GetBorderStyle(), GetTextStyle(), document.GetLineLength(), document.GetLineMode(), leadingStyle, trailingStyle, AllowStretch(), false, false);
        }
        int fitted = layout.LayoutLines(last, spacing, 1d, true, DefaultFlags.Normal);
        // The fitted count is compared with the current limit of the renderer page's children.
        bool fits = fitted <= handler.GetRenderer().GetPageInfo().GetChildren5().GetLimits().GetCurrent();
        // The fit result is used only outside column break mode. When the lines fit, the handler
        // moves to the window's page and the new layout is applied. Otherwise the range from
        // pageIndex to lineIndex is applied to the old document, parity is set for the next
        // position, the handler advances, and the final Apply is skipped.
        if (!columnBreakMode)
        {
            if (fits)
            {
                handler.SetCurrent(pageWindow.GetPage(false, position));
            }
            else
            {
                Apply(document, pageIndex, lineIndex - pageIndex, first, last);
                SetPageParity(position + 1);
                handler.SetCurrent(handler.Advance(true));
                return;
            }
        }
        Apply(layout, fitted, first, last);
    }

    /// <summary>
    /// The handler adjusts the position for parity, and the resulting page is pinned in the window.
    /// </summary>
    private void SetPageParity(int position)
    {
        int page = handler.AdjustParity(position);
        pageWindow.Pin(page);
    }

    /// <summary>
    /// Throws when the handler has no settings. If Emit has not already configured this segment, it
    /// moves to the next page (except for the first segment) and configures the window here. Either
    /// way, both flags are cleared for the next segment.
    /// </summary>
    protected override void OnSegmentStart(PageLayoutBase.LineBox line, int breakKind)
    {
        if (handler.GetSettings() == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1579533784));
        }
        if (!pageConfigured)
        {
            if (!isFirstSegment)
            {
                MoveToNextPage(breakKind);
            }
            pageWindow.Configure(handler.GetPosition(), handler.GetRenderer().GetLayout().GetPageCount(), pinnedLayout);
        }
        pageConfigured = false;
        isFirstSegment = false;
    }

    protected override void OnEmptySegment()
    {
        handler.GetRenderer().GetStyleTree().Reset();
    }

    protected override void OnLineLaidOut(Document2 document, PageLayoutBase.AreaSpec area)
    {
        if (area.Leading <= area.Trailing)
        {
            for (int lineIndex = area.Leading; lineIndex <= area.Trailing; lineIndex++)
            {
                List<IGraphicsState2> footerLines = document.GetAuxiliaryLines(lineIndex);
                int start = 0;
                int end = footerLines.Count - 1;
                SegmentMerger2.MarkBoundaries(footerLines, start, end, -1);
                RenderOptions6 footerOptions = new RenderOptions6(0, null);
                NodeSequencer.ProcessNodes(null, new RangeEnumerator2<IGraphicsState2>(footerLines, start, end + 1), footerOptions);
            }
            handler.GetRenderer().GetPageInfo().GetOrCreateAnnotations().Add(footerLayout);
        }
        if (area.Left < area.Before || area.Right <= area.After)
        {
            for (int lineIndex = area.Left; lineIndex <= area.Before; lineIndex++)
            {
                List<IGraphicsState2> lines = document.GetLines(lineIndex);
                int start = lineIndex == area.Left ? area.Right : 0;
                int end = lineIndex == area.Before ? area.After : lines.Count - 1;
                SegmentMerger2.MarkBoundaries(lines, start, end, -1);
                RenderOptions6 lineOptions = new RenderOptions6(0, null);
                NodeSequencer.ProcessNodes(null, new RangeEnumerator2<IGraphicsState2>(lines, start, end + 1), lineOptions);
            }
            SumTerm resources = handler.GetRenderer().GetPageInfo().GetOrCreateResources();
            // For example, page height 700 minus resources 50, annotations 40 and header 30 leaves
            // a count of 580.
            int height = handler.GetRenderer().GetPageInfo().GetHeight() - resources.GetHeight() - handler.GetRenderer().GetPageInfo().GetOrCreateAnnotations().GetHeight();
            if (headerLayout != null)
            {
                height -= headerLayout.GetHeight();
            }
            resources.SetCount(height);
            resources.SetOperand(headerLayout);
        }
        handler.GetRenderer().GetLayout().Complete();
    }

    protected override ILayoutNode2 GetParentContainer()
    {
        return searchContext;
    }

    protected override void ValidateLine(List<IGraphicsState2> lines)
    {
        ListenerRegistry3.NotifyListeners(lines, StringDecoder2.GetString(1579547711), handler.GetBounds().GetKey());
    }

    /// <summary>
    /// Kinds 5 and 95 create a new layout, pinned or not. For kinds -1, 9, 28 and 104: when the
    /// source element has more than one caption and the current value is 1, the handler advances
    /// and a pinned layout is created; otherwise the column advances if it can; otherwise the
    /// handler advances. Any other kind falls through to the parity checks, which may advance
    /// forward, backward, both or neither.
    /// </summary>
    private void MoveToNextPage(int breakKind)
    {
        LabelBinding2 settings = handler.GetSettings();
        switch (breakKind)
        {
            case 5:
                settings.GetLayout().CreateLayout(true);
                pinnedLayout = true;
                return;
            case 95:
                settings.GetLayout().CreateLayout(false);
                pinnedLayout = false;
                return;
            case -1:
            case 9:
            case 28:
            case 104:
                LayoutNode9 layout = settings.GetLayout();
                if (((TableLayout2)settings.GetSource().GetElement(58)).GetCaptionCount() > 1 && layout.GetLayout().GetCurrent() == 1)
                {
                    settings = handler.Advance(false);
                    settings.GetLayout().CreateLayout(true);
                    return;
                }
                if (layout.GetLayout().CanAdvance())
                {
                    layout.GetLayout().AdvanceColumn();
                    return;
                }
                handler.Advance(false);
                return;
        }
        if (ShouldAdvanceForward(breakKind))
        {
            handler.Advance(true);
        }
        if (ShouldAdvanceBackward(breakKind))
        {
            handler.Advance(false);
        }
    }

    /// <summary>
    /// Always false for kind 104 or a compact style tree. Otherwise odd positions advance on kind
    /// 100 and even positions on kind 44.
    /// </summary>
    private bool ShouldAdvanceForward(int breakKind)
    {
        if (breakKind == 104)
        {
            return false;
        }
        if (handler.GetSettings().GetLayout().GetStyleTree().IsCompact())
        {
            return false;
        }
        if (handler.GetPosition() % 2 != 0)
        {
            return breakKind == 100;
        }
        return breakKind == 44;
    }

    /// <summary>
    /// Always true without a compact style tree. With one, kind 104 gives false, odd positions need
    /// kind 44 and even positions need kind 100. For example, a compact tree at position 4 with
    /// kind 100 gives backward true and forward false.
    /// </summary>
    private bool ShouldAdvanceBackward(int breakKind)
    {
        if (!handler.GetSettings().GetLayout().GetStyleTree().IsCompact())
        {
            return true;
        }
        if (breakKind == 104)
        {
            return false;
        }
        if (handler.GetPosition() % 2 != 0)
        {
            return breakKind == 44;
        }
        return breakKind == 100;
    }

    /// <summary>
    /// The grid setter handed out by GetTextStyle. Each SetCell looks up the page in window mode,
    /// resolves a reporter from the table descriptor's service id, and reports the cell.
    /// </summary>
    private sealed class LineRenderer : IGridSetter
    {
        private PageLayoutWriter owner;

        internal LineRenderer(PageLayoutWriter owner)
        {
            this.owner = owner;
        }

        public void SetCell(int pageIndex, int column, TreeNodeBase node)
        {
            LabelBinding2 binding = owner.pageWindow.GetPage(false, pageIndex, PageWindow.ModeWindow);
            TableLayout2 table = (TableLayout2)binding.GetSource().GetElement(58);
            ResolutionReporter reporter = ServiceLocator3.ResolveService(table.GetDescriptor().GetServiceId());
            // Height 42 is the only height that makes isOpen false; both 42 and 57 count as edge.
            bool isOpen = table.GetHeight() != 42;
            bool isEdge = table.GetHeight() == 57 || table.GetHeight() == 42;
            reporter.Report(this, table.GetLabel(), binding.GetLayout().GetTypeName(), column, isEdge, isOpen, table.GetFlags());
        }
    }
}
