using System;

/// <summary>
/// Arranges content painters into grid layers, one page per painter, merging pages into the
/// previous layer when the strategy and row limits allow it.
/// </summary>
internal sealed class LayoutBuilder2 : DynamicMemberBase
{
    public LayoutBuilder2()
        : base()
    {
        InitializeInstanceFields(this);
    }

    protected static void InitializeInstanceFields(LayoutBuilder2 thih)
    {
    }

    /// <summary>
    /// Strict, Relaxed and Modern never merge; every other strategy does.
    /// </summary>
    public static bool CanMerge(Strategy s)
    {
        if (s == Strategy.Strict || s == Strategy.Relaxed)
            return false;
        return s != Strategy.Modern;
    }

    /// <summary>
    /// Pages before options.width are skipped but still counted, and options.offset of -1 means no
    /// upper page limit.
    /// </summary>
    public static void Build(DynamicArray<object> painters, RenderOptions7 options, ComponentState state)
    {
        int pageNumber = 1;
        options.useMerging = CanMerge(options.strategy);
        if (options.strategy == Strategy.Strict)
        {
            options.hidden = true;
        }
        if (!options.useMerging)
        {
            PointSeriesFitter.FitSegments(painters, state);
        }

        PageLayout5 previous = null;
        Dimensions2 current = null;
        int index = 0;
        while (index < painters.Count)
        {
            ContentPainter2 painter = (ContentPainter2)painters[index];
            index++;
            // Painters before the first requested page only advance the page counter, so page
            // numbers stay aligned with painter positions.
            if (pageNumber < options.width)
            {
                pageNumber++;
                continue;
            }
            if (options.offset != -1 && pageNumber > options.offset)
                break;

            PageLayout5 page = new PageLayout5(painter, pageNumber, state);
            page.SetLocked(pageNumber == options.width);
            // The last page is either the last painter or the offset page, whichever comes first.
            page.SetHidden(pageNumber == painters.Count || pageNumber == options.offset);
            state.pages.Add(page);
            AddLayer(page, options, state);

            // A page that starts a group becomes the reference dimensions, so the first page is
            // expected to start one; otherwise current is still null here.
            if (page.StartsGroup())
            {
                current = page.Copy();
            }
            else if (!current.Matches(page))
            {
                // When dimensions change, the previous page gets a closing row carrying the old
                // dimensions, and this page's copy becomes the new reference.
                current = AddCommand(page, previous, current);
            }

            // Each page is clamped to the dimensions of the group it belongs to.
            page.ClampSpacing(current.GetSpacing());
            page.ClampWidth(current.GetWidth());
            page.ClampHeight(current.GetHeight());
            page.ClampDepth(current.GetDepth());
            pageNumber++;
            previous = page;
        }

        if (!options.useMerging)
        {
            if (!state.config.skipArrange)
            {
                ListLayoutHelper.Arrange(state);
            }
            // Requires at least one layer; with no pages added, the index below is -1.
            CloseLastLayer(state);
        }
        else
        {
            DocumentLinker.ProcessDocument(state);
        }
        SegmentLinker.ProcessLayers(state);
        if (!options.useMerging && options.strategy != Strategy.Relaxed)
        {
            LayoutAlgorithm.FillAllGaps(state);
        }
    }

    /// <summary>
    /// Closes the previous page's group with a row holding its dimensions and returns this page's
    /// dimensions as the new reference.
    /// </summary>
    public static Dimensions2 AddCommand(PageLayout5 page, PageLayout5 previous, Dimensions2 dimensions)
    {
        Command command = new Command(previous.Host);
        command.Dimensions = dimensions;
        previous.Host.Rows.Add(command);
        return page.Copy();
    }

    /// <summary>
    /// Marks the last layer's own dimensions as final by appending a closing row.
    /// </summary>
    public static void CloseLastLayer(ComponentState state)
    {
        Command command = new Command((GridLayout3)state.GetLayers()[state.GetLayers().Count - 1]);
        command.Dimensions = ((GridLayout3)state.GetLayers()[state.GetLayers().Count - 1]).GetOwner();
        command.Dimensions.IsFinal = true;
        ((GridLayout3)state.GetLayers()[state.GetLayers().Count - 1]).Rows.Add(command);
    }

    /// <summary>
    /// Either starts a new layer for the page or appends the page's groups, segments and style
    /// entries to the last layer.
    /// </summary>
    public static void AddLayer(PageLayout5 page, RenderOptions7 options, ComponentState state)
    {
        GridLayout3 layout = ProjectCompiler.Build(page, options);
        state.rowCount += layout.Groups.Count;
        int groupOffset = 0;

        // A new layer starts when merging is off or the running row count reaches the sheet limit:
        // 65535 rows for Standard, 1048575 for Compact and Extended. The count then restarts from
        // this page's groups.
        if (!options.useMerging
            || page.GetMode() == 1
            || !options.locked
            || (state.rowCount >= 65535 && options.strategy == Strategy.Standard)
            || (state.rowCount >= 1048575 && (options.strategy == Strategy.Compact || options.strategy == Strategy.Extended)))
        {
            state.GetLayers().Add(layout);
            state.rowCount = layout.Groups.Count;
            return;
        }

        GridLayout3 last = (GridLayout3)state.GetLayers()[state.GetLayers().Count - 1];
        if (!ListLayoutHelper.IsEmptyOrLast(last, layout))
        {
            ListLayoutHelper.TryMerge(last, layout);
        }
        // Merged groups are renumbered after the existing ones; with 10 groups already present, a
        // group with weight 2 gets 12.
        groupOffset += last.Groups.Count;

        DynamicArray<object> groups = layout.Groups;
        int groupIndex = 0;
        while (groupIndex < groups.Count)
        {
            RouteGroup group = (RouteGroup)groups[groupIndex];
            groupIndex++;
            last.Groups.Add(group);
            group.RouteSettings = last;
            group.Weight += groupOffset;
        }

        // The last layer gets any extra segments, so it ends up with at least as many as the page.
        if (layout.Segments.Count > last.Segments.Count)
        {
            int n = last.Segments.Count;
            int end = layout.Segments.Count;
            while (n < end)
            {
                last.Segments.Add((ArcSegment)layout.Segments[n++]);
            }
        }

        int position = 0;
        int segmentIndex = 0;
        DynamicArray<object> segments = last.Segments;
        // Segments at the same position keep the larger width and height of the two.
        while (segmentIndex < segments.Count)
        {
            ArcSegment segment = (ArcSegment)segments[segmentIndex];
            segmentIndex++;
            if (layout.Segments.Count > position)
            {
                segment.Width = Math.Max(segment.Width, ((ArcSegment)layout.Segments[position]).Width);
                segment.Height = Math.Max(segment.Height, ((ArcSegment)layout.Segments[position]).Height);
            }
            position++;
        }

        DynamicArray<object> resources = layout.Style.GetResources();
        int resourceIndex = 0;
        while (resourceIndex < resources.Count)
        {
            object resource = resources[resourceIndex];
            resourceIndex++;
            last.Style.GetResources().Add(resource);
        }

        DynamicArray<object> references = layout.Style.GetReferences();
        int referenceIndex = 0;
        while (referenceIndex < references.Count)
        {
            object reference = references[referenceIndex];
            referenceIndex++;
            last.Style.GetReferences().Add(reference);
        }
    }
}
