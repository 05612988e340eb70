/// <summary>
/// Finds commands whose segments are even enough to share columns, lays them out, and inserts
/// separator commands carrying split dimensions into the layout host's items wherever a run of such
/// commands starts or ends. IsMergeable requires a non-fixed command with more than one segment,
/// and every neighbouring pair of segments must pass CanMergeWith, which checks marks,
/// break-bounded groups and extents.
/// </summary>
internal sealed class RunSplitter : DynamicMemberBase
{
    public RunSplitter()
    {
        InitializeBase(this);
    }
    protected static void InitializeBase(RunSplitter splitter)
    {
    }

    public static void SplitRuns(PageLayout5 layout, Strategy strategy)
    {
        Profiler2.StartProfile(StringDecoder2.GetString(1579382002));
        // index mirrors the slot of the current command and position the next item to read; an
        // insertion shifts the current command, so both are bumped together.
        int index = 0;
        Command command;
        Command previous = null;
        bool merging = false;
        int position = 0;
        DynamicArray<object> items = layout.Host.Items;
        while (position < items.Count)
        {
            command = (Command)items[position];
            position++;
            if (command.IsBlank())
            {
                index++;
                continue;
            }

            if (!IsMergeable(command))
            {
                if (merging)
                {
                    // A merging run has ended: the separator goes into the current command's slot,
                    // ahead of it.
                    CreateGroup(layout, previous, index);
                    index++;
                    position++;
                    merging = false;
                }

                previous = command;
                index++;
                continue;
            }

            if (!merging && previous != null)
            {
                CreateGroup(layout, previous, index);
                index++;
                position++;
            }

            command.SegmentCount = command.Segments.Count;
            // Gap between the first two segments, e.g. segment 0 ending at 100 and segment 1
            // starting at 112 gives 12; IsMergeable has already ensured two segments exist.
            command.Spacing = ((ArcSegment)command.Segments[1]).StartAngle - ((ArcSegment)command.Segments[0]).EndAngle;
            TextLayoutPass.LayoutLines(command, strategy);
            merging = true;
            previous = command;
            index++;
        }
        if (previous != null)
        {
            // The last non-blank command decides the final column count.
            layout.ColumnCount = previous.SegmentCount;
        }
        Profiler2.StopProfile();
    }

    public static bool IsGapOutOfRange(ArcSegment segment, Command command)
    {
        if (!segment.HasMark())
        {
            return false;
        }

        // A segment without a mark never counts; one with a mark counts when its first mark
        // differs from the layout's offset.
        return !(segment.FirstMark == command.Layout.GetDimensions().Offset);
    }

    public static bool HasBoundaryRun(Command command)
    {
        // True when any group but the first starts with a break, or any group but the last ends
        // with one.
        int position = 0;
        DynamicArray<object> groups = command.Groups;
        while (position < groups.Count)
        {
            int index;
            RouteGroup group;
            RouteGroup item = (RouteGroup)groups[position];
            index = position++;
            group = item;
            if (index != 0)
            {
                if (group.StartsWithBreak())
                {
                    return true;
                }
            }

            if (index != command.Groups.Count - 1 && group.EndsWithBreak())
            {
                return true;
            }
        }
        return false;
    }

    public static bool CanMergeWith(Command command, ArcSegment current, ArcSegment previous)
    {
        if (IsGapOutOfRange(previous, command))
        {
            return false;
        }

        if (HasBoundaryRun(command))
        {
            return false;
        }

        double extent = previous.Extent;
        // The segments must together cover at least 70% of the offset: extent 30 with 3 segments
        // is 90, under 140 for an offset of 200, so the pair fails.
        if (extent * command.Segments.Count < command.Layout.GetDimensions().Offset * 0.7)
        {
            return false;
        }

        // Neighbouring extents must be within 10 percent as PixelMath measures it.
        if (!PixelMath.IsWithinPercent(extent, current.Extent, 10d))
        {
            return false;
        }

        return true;
    }

    public static bool IsMergeable(Command command)
    {
        if (command.IsFixed || command.Segments.Count <= 1)
        {
            return false;
        }

        ArcSegment previous = null;
        bool first = true;
        int position = 0;
        DynamicArray<object> segments = command.Segments;
        while (position < segments.Count)
        {
            ArcSegment segment = (ArcSegment)segments[position];
            position++;
            if (first)
            {
                first = false;
            }
            else if (!CanMergeWith(command, segment, previous))
            {
                return false;
            }

            previous = segment;
        }
        return true;
    }

    public static Dimensions2 CreateGroup(PageLayout5 layout, Command command, int index)
    {
        // Sets the layout's column count, then copies its dimensions as split ones with the
        // command's spacing; the separator and the command share that one object.
        layout.ColumnCount = command.SegmentCount;
        Dimensions2 dimensions = layout.Copy();
        dimensions.IsSplit = true;
        dimensions.Spacing = command.Spacing;
        Command separator = new Command(layout.Host);
        separator.Dimensions = dimensions;
        command.SplitDimensions = dimensions;
        layout.Host.Items.Insert(index, separator);
        return dimensions;
    }
}
