/*
 * Splits a sequence of TagGroup rows into pieces at positions taken from the LineLayout4 objects
 * in activeNodes. For each piece it returns a content block followed by an OperatorRange carrying
 * the space, limit and priority there. Layout drives the loop. FirstBreak and NextBreak find each
 * position, and FinishGroup decides whether every line ending in the current group is used up.
 * PrepareNextGroup and AdvanceGroup then move the next group's lines from pendingNodes into
 * activeNodes. groupIndex, maxEnd, groupFinished and breakPriority are shared between these steps,
 * so they must run in the order Layout and NextBreak use.
 */
#nullable disable
using System;
using System.Collections.Generic;

internal sealed class RunLayoutSolver2
{
    private LayoutBuilder4 builder;
    private TagGroup[] groups;
    private int columnCount;
    /// <summary>
    /// Sum of every group's head eecs() value, set by ComputeTotalHeight.
    /// </summary>
    private int totalHeight;
    /// <summary>
    /// Running sum of the head values of finished groups; new LineLayout4 objects take it as their
    /// offset.
    /// </summary>
    private int groupOffset;
    private int groupIndex;
    private bool groupFinished;
    /// <summary>
    /// True while a position lies between the current group and the next, after NextBreak removed
    /// the finished lines.
    /// </summary>
    private bool crossingGroup;
    private int maxEnd;
    /// <summary>
    /// Set when FinishGroup moves the position back; the next OperatorRange then uses
    /// OperandBase.DefaultLimit once.
    /// </summary>
    private bool forceLimit;
    /// <summary>
    /// 9 is the reset value. Any other value left by UpdatePriority replaces the alignment's limit
    /// and priority.
    /// </summary>
    private int breakPriority;
    internal List<LineLayout4> activeNodes = new List<LineLayout4>();
    /// <summary>
    /// Lines of the next group collected early by PrepareNextGroup and held until AdvanceGroup
    /// moves them into activeNodes.
    /// </summary>
    private List<LineLayout4> pendingNodes = new List<LineLayout4>();

    public RunLayoutSolver2(LayoutBuilder4 a)
    {
        builder = a;
        // The column count is read once here and used for every AddColumns call.
        columnCount = a.GetContext().GetHost().dlxh();
    }

    /// <summary>
    /// groupFinished and breakPriority are not reset here, because FirstBreak sets both before they
    /// are read.
    /// </summary>
    private void Reset(TagGroup[] a)
    {
        groups = a;
        groupOffset = 0;
        groupIndex = 0;
        activeNodes.Clear();
        pendingNodes.Clear();
        crossingGroup = false;
        maxEnd = 0;
        forceLimit = false;
    }

    private void ComputeTotalHeight()
    {
        totalHeight = 0;
        for (int i = 0; i < groups.Length; i++)
        {
            totalHeight += groups[i].GetHead().eecs();
        }
    }

    /// <summary>
    /// The result is the largest trailing space left by any active line, plus the heads of every
    /// group after the current one. Each line first subtracts the heads of later groups up to a
    /// bound built from its grid depth, the first group's priority and the owner's coec(), so those
    /// groups are not counted twice.
    /// </summary>
    private int MeasureRemaining()
    {
        int result = 0;
        ICursor2<LineLayout4> cursor = new ListCursor3<LineLayout4>(activeNodes);
        while (cursor.MoveNext())
        {
            LineLayout4 line = cursor.Next();
            int space = line.GetTrailingSpace();
            GridLayout2 grid = line.GetContext();
            for (int i = groupIndex + 1; i < grid.GetDepth() - groups[0].GetPriority() + grid.GetOwner().coec(); i++)
            {
                space -= groups[i].GetHead().eecs();
            }
            result = Math.Max(result, space);
        }
        for (int i = groupIndex + 1; i < groups.Length; i++)
        {
            result += groups[i].GetHead().eecs();
        }
        return result;
    }

    /// <summary>
    /// Only columns whose item is attached and a root get a LineLayout4, tagged with group index b
    /// and the current groupOffset.
    /// </summary>
    private void AddColumns(List<LineLayout4> a, int b)
    {
        TagGroup group = groups[b];
        for (int i = 0; i < columnCount; i++)
        {
            ChannelBase2 item = group.GetItem(i);
            if (!item.IsDetached())
            {
                if (item.IsRoot())
                {
                    a.Add(new LineLayout4((GridLayout2)item, group, b, groupOffset, GetPanel()));
                }
            }
        }
    }

    public List<IGraphicsState2> Layout(RenderOptions6 a, TagGroup[] b, int c)
    {
        Reset(b);
        AddColumns(activeNodes, 0);
        ComputeTotalHeight();
        int consumed = 0;
        LinkAnnotation2 last = null;
        List<IGraphicsState2> result = new List<IGraphicsState2>();
        int position = FirstBreak();
        do
        {
            // Worked example with totalHeight 100 and nothing consumed yet. Position 50 with
            // remaining 30 gives overflow -20, so height is 50, consumed becomes 70, and a 20-unit
            // Segment is added. Position 80 with remaining 40 gives overflow 20, so height is 60,
            // consumed becomes 60, and the 20 becomes the OperatorRange space.
            int overflow = position + MeasureRemaining() - totalHeight;
            int height = position - consumed - Math.Max(0, overflow);
            consumed += height + Math.Max(0, -overflow);
            List<TreeWalker> walkers = new List<TreeWalker>();
            List<Revision> revisions = new List<Revision>(activeNodes.Count);
            ICursor2<LineLayout4> lines = new ListCursor3<LineLayout4>(activeNodes);
            while (lines.MoveNext())
            {
                LineLayout4 line = lines.Next();
                Revision revision = line.CreateFragment();
                revisions.Add(revision);
                line.TakeAnnotations(walkers);
            }
            LinkAnnotation2 link = new LinkAnnotation2(GetPanel(), revisions, groups[groupIndex]);
            // While crossing, the piece also points at the next group; crossingGroup is only set
            // when a next group exists.
            if (crossingGroup)
            {
                link.SetCurrentTarget(groups[groupIndex + 1]);
            }
            // Only the first piece is marked open; the last one is marked closed after the loop.
            if (result.Count == 0)
            {
                link.SetBit(LinkAnnotation2.OpenBit, true);
            }
            last = link;
            // A piece without annotations becomes a StatusDescriptor; otherwise the walkers go
            // into a TableBlock2.
            if (walkers.Count == 0)
            {
                result.Add(new StatusDescriptor(height, link, false));
            }
            else
            {
                result.Add(new TableBlock2(height, walkers, new List<ColumnSpan>(), link, false));
            }
            int space = Math.Max(0, overflow);
            ParenthesizedList list = new ParenthesizedList(GetPanel());
            // Leading and trailing builder items are added only when c is 0, and each only when
            // the host's dlxl() or dlxm() flag is not set.
            if (c == 0)
            {
                if (!GetPanel().GetHost().dlxl())
                {
                    space += builder.GetLeadingWidth();
                    list.bexd = builder.GetLeadingItems();
                }
                if (!GetPanel().GetHost().dlxm())
                {
                    space += builder.GetTrailingWidth();
                    list.bexe = builder.GetTrailingItems();
                }
            }
            AlignmentKind alignment = GetPanel().__n76e06fa73dc726a98feecbca();
            int measure = 0;
            ICursor2<LineLayout4> breaks = new ListCursor3<LineLayout4>(activeNodes);
            while (breaks.MoveNext())
            {
                LineLayout4 line = breaks.Next();
                alignment = alignment.avrs(line.GetBreakType());
                measure = Math.Max(measure, line.GetMeasure());
            }
            // An unfinished group contributes its fallback tags. A finished group that is not the
            // last contributes its trailing tags and the next group's leading tags, and their
            // widths can raise breakPriority.
            if (!groupFinished)
            {
                alignment = alignment.avrs(groups[groupIndex].BuildFallbackTags());
            }
            else if (groupIndex < groups.Length - 1)
            {
                alignment = alignment.avrs(groups[groupIndex].BuildTrailingTags());
                alignment = alignment.avrs(groups[groupIndex + 1].BuildLeadingTags());
                breakPriority = PriorityResolver.HigherPriority(breakPriority, groups[groupIndex].SumTrailingWidths());
                breakPriority = PriorityResolver.HigherPriority(breakPriority, groups[groupIndex + 1].SumLeadingWidths());
            }
            int limit = alignment.avrq();
            if (forceLimit)
            {
                forceLimit = false;
                limit = OperandBase.DefaultLimit;
            }
            // The limit never falls below the largest measure among the active lines.
            limit = Math.Max(limit, measure);
            int priority = alignment.avrp();
            // A breakPriority other than 9 forces the limit to -DefaultLimit and replaces the
            // alignment's priority.
            if (breakPriority != 9)
            {
                limit = -OperandBase.DefaultLimit;
                priority = breakPriority;
            }
            result.Add(new OperatorRange(list, space, limit, priority, a));
            if (overflow < 0)
            {
                result.Add(new Segment(-overflow, 0, 0, new NodeBase6((ILayoutNode2)null), true));
            }
            // NextBreak returns -1 once the last group is finished, which ends the loop.
            position = NextBreak();
        } while (position >= 0);
        last.SetBit(LinkAnnotation2.ClosedBit, true);
        return result;
    }

    /// <summary>
    /// Places every active line at the furthest end position, then lets FinishGroup move that
    /// position back if the first group is already complete.
    /// </summary>
    private int FirstBreak()
    {
        CollectEnds(activeNodes);
        MoveAllToEnd();
        int position = FinishGroup(maxEnd);
        UpdatePriority(position);
        return position;
    }

    /// <summary>
    /// After a finished group, lines ending in it are dropped and the solver enters the crossing
    /// state. A crossing position is kept only if one is found, it lies before maxEnd, and it is
    /// not past the current group's tail eect(). Otherwise the solver advances to the next group,
    /// places all lines at maxEnd and tries to finish that group.
    /// </summary>
    private int NextBreak()
    {
        if (groupFinished)
        {
            if (groupIndex == groups.Length - 1)
            {
                return -1;
            }
            groupFinished = false;
            RemoveFinished();
            crossingGroup = true;
        }
        int position;
        if (crossingGroup)
        {
            position = NearestLine();
            if (position < 0 || position >= maxEnd || position > groups[groupIndex].GetTail().eect())
            {
                crossingGroup = false;
                position = maxEnd;
                AdvanceGroup();
                MoveAllToEnd();
                position = FinishGroup(position);
            }
            UpdatePriority(position);
            return position;
        }
        // Outside a crossing, a -1 from NearestLine ends Layout unless FinishGroup finishes the
        // group and returns a start position instead.
        int next = NearestLine();
        next = FinishGroup(next);
        UpdatePriority(next);
        return next;
    }

    private void CollectEnds(List<LineLayout4> a)
    {
        ICursor2<LineLayout4> cursor = new ListCursor3<LineLayout4>(a);
        while (cursor.MoveNext())
        {
            LineLayout4 line = cursor.Next();
            maxEnd = Math.Max(maxEnd, line.GetEndPosition());
        }
    }

    /// <summary>
    /// Returns the smallest non-negative NextLine() among the active lines, or -1 when none has
    /// one.
    /// </summary>
    private int NearestLine()
    {
        int nearest = int.MaxValue;
        bool found = false;
        ICursor2<LineLayout4> cursor = new ListCursor3<LineLayout4>(activeNodes);
        while (cursor.MoveNext())
        {
            int line = cursor.Next().NextLine();
            if (line >= 0)
            {
                found = true;
                nearest = Math.Min(nearest, line);
            }
        }
        if (found)
        {
            return nearest;
        }
        return -1;
    }

    private void MoveAllToEnd()
    {
        ICursor2<LineLayout4> cursor = new ListCursor3<LineLayout4>(activeNodes);
        while (cursor.MoveNext())
        {
            cursor.Next().MoveTo(maxEnd);
        }
    }

    /// <summary>
    /// Resets to 9, then folds in each line's break class at position a through
    /// PriorityResolver.HigherPriority.
    /// </summary>
    private void UpdatePriority(int a)
    {
        breakPriority = 9;
        ICursor2<LineLayout4> cursor = new ListCursor3<LineLayout4>(activeNodes);
        while (cursor.MoveNext())
        {
            LineLayout4 line = cursor.Next();
            breakPriority = PriorityResolver.HigherPriority(breakPriority, line.GetBreakClass(a));
        }
    }

    /// <summary>
    /// The group counts as finished when every line whose last index is groupIndex is at its last
    /// line at a; with no such line it is finished at once. A finished group moves the position
    /// back to the latest start among those lines (0 if none) and calls MoveForward with it on the
    /// continuing lines. It sets forceLimit when that start is before a. Example: a = 120 with
    /// ending lines starting at 90 and 100 returns 100 and sets forceLimit.
    /// </summary>
    private int FinishGroup(int a)
    {
        groupFinished = true;
        ICursor2<LineLayout4> check = new ListCursor3<LineLayout4>(activeNodes);
        while (check.MoveNext())
        {
            LineLayout4 line = check.Next();
            if (line.IsLastIndex(groupIndex))
            {
                groupFinished &= line.IsLastLineAt(a);
            }
        }
        if (groupFinished)
        {
            int start = 0;
            ICursor2<LineLayout4> starts = new ListCursor3<LineLayout4>(activeNodes);
            while (starts.MoveNext())
            {
                LineLayout4 line = starts.Next();
                if (line.IsLastIndex(groupIndex))
                {
                    start = Math.Max(start, line.GetStartPosition());
                }
            }
            ICursor2<LineLayout4> moves = new ListCursor3<LineLayout4>(activeNodes);
            while (moves.MoveNext())
            {
                LineLayout4 line = moves.Next();
                line.AdjustMargin(groupIndex);
                if (!line.IsLastIndex(groupIndex))
                {
                    line.MoveForward(start);
                }
            }
            if (start < a)
            {
                forceLimit = true;
            }
            a = start;
            PrepareNextGroup();
        }
        return a;
    }

    /// <summary>
    /// groupOffset is raised before AddColumns, so the next group's lines get an offset that
    /// includes this group's head. CollectEnds then folds their end positions into maxEnd before
    /// they become active.
    /// </summary>
    private void PrepareNextGroup()
    {
        if (groupIndex < groups.Length - 1)
        {
            groupOffset += groups[groupIndex].GetHead().eecs();
            AddColumns(pendingNodes, groupIndex + 1);
            CollectEnds(pendingNodes);
        }
    }

    /// <summary>
    /// Lines whose last index is the current group are removed through the cursor while it walks
    /// activeNodes.
    /// </summary>
    private void RemoveFinished()
    {
        ICursor2<LineLayout4> cursor = new ListCursor3<LineLayout4>(activeNodes);
        while (cursor.MoveNext())
        {
            if (cursor.Next().IsLastIndex(groupIndex))
            {
                cursor.RemoveCurrent();
            }
        }
    }

    /// <summary>
    /// ShiftLine runs on the lines already active before the pending lines are appended, so the
    /// newly added lines are not shifted.
    /// </summary>
    private void AdvanceGroup()
    {
        groupIndex++;
        ICursor2<LineLayout4> cursor = new ListCursor3<LineLayout4>(activeNodes);
        while (cursor.MoveNext())
        {
            cursor.Next().ShiftLine();
        }
        activeNodes.AddRange(pendingNodes);
        pendingNodes.Clear();
    }

    private ChartBarPanel GetPanel()
    {
        return builder.GetContext();
    }
}
