/*
 * Lays out rows of items across an array of tag groups on a chart panel. ArrangeRows first builds
 * items for every root channel, then measures each group's head, tail and width. It then passes
 * the groups and the height to the solver, and finally sets styles, spacing and indent on the
 * options from the first and last groups. The groups array is used by every step and must be
 * non-empty, because its first and last elements are read directly.
 */
using System;
using System.Collections.Generic;

internal sealed class GridLayout
{
    private global::TagGroup[] tagGroups;
    private global::ChartBarPanel panel;
    private global::RunLayoutSolver2 solver;

    internal GridLayout
            (global::ChartBarPanel   panel,
             global::TagGroup[] tagGroups,
             global::RunLayoutSolver2   solver)
    {
        this.panel = panel;
        this.tagGroups = tagGroups;
        this.solver = solver;
    }

    /// <summary>
    /// Fallback head and tail for any group without a leading record: X and Y are zero and Z is
    /// int.MaxValue.
    /// </summary>
    private static global::IntVector3 defaultHead;

    static GridLayout()
    {
        defaultHead = global::IntVector3.Create(0,  0,  2147483647);
    }

    public global::System.Collections.Generic.List<global::IGraphicsState2> ArrangeRows
            (global::RenderOptions6 options,
             int width,
             int height)
    {
        var result = new global::System.Collections.Generic.List<global::IGraphicsState2>();
        BuildRows(options,  width,  height,  result);
        options.AddEndStyle(tagGroups[0].BuildLeadingTags());
        options.AddStartStyle(tagGroups[(tagGroups.Length - 1)].BuildTrailingTags());
        // 9 is the fallback when the first group has no leading record. PriorityResolver then
        // combines it with that group's summed leading widths.
        int leading = 9;
        global::ProfileComponent first = tagGroups[0].GetLeadingRecord();
        if (first != null) leading = first.GetColumns();
        options.SetSpacing(global::PriorityResolver.HigherPriority(leading,  tagGroups[0].SumLeadingWidths()));
        // Same fallback on the trailing side, read from the last group's leading record and
        // combined with its summed trailing widths.
        int trailing = 9;
        global::ProfileComponent last;
        last = tagGroups[(tagGroups.Length - 1)].GetLeadingRecord();
        if (last != null) trailing = last.__naa751cacdedd4823cace623f();
        options.SetIndent(global::PriorityResolver.HigherPriority(trailing,  tagGroups[(tagGroups.Length - 1)].SumTrailingWidths()));
        return result;
    }

    private void BuildRows
            (global::RenderOptions6 options,
             int width,
             int height,
             global::System.Collections.Generic.List<global::IGraphicsState2> result)
    {
        global::GridLayout2 layout;
        int groupIndex, depth, column;
        global::RenderOptions6 rowOptions;
        global::ICursor2<global::ChannelBase2> channels;
        global::ChannelBase2 channel;
        global::System.Collections.Generic.List<global::IGraphicsState2> items;
        global::ICursor2<global::ContainerNode3> cells;
        int span;
        for (groupIndex = 0;  groupIndex < tagGroups.Length;  groupIndex++)
        {
            channels = new global::ListCursor3<global::ChannelBase2>(tagGroups[groupIndex].GetItems());
            while (channels.MoveNext())
            {
                channel = channels.Next();
                // Only root channels get a navigator and items built here; other channels are left
                // unchanged.
                if (channel.IsRoot())
                {
                    layout = channel.__n083e0aee11fabb0e00ff2b6f();
                    layout.CreateNavigator();
                    layout.GetNavigator().__n8dd542196a56bc926c9df5d4(panel);
                    // depth is the sum of GetSlot values over span cells from the host list, with
                    // the cursor constructed at the layout's index. For example, span 3 with slots
                    // 2, 1 and 4 gives depth 7.
                    depth = 0;
                    cells = new global::ListCursor3<global::ContainerNode3>(panel.GetHost().dlxf(),  layout.GetIndex());
                    for (column = 0,   span = layout.GetOwner().coea();  column < span;  column++)
                        depth +=
                                ((global::ITimingValues)cells.Next().GetValueNode()).GetSlot
                                        (panel);
                    // Each row gets its own options derived from the caller's, with the parse mode
                    // copied and the depth applied before items are built to the given width.
                    rowOptions = new global::RenderOptions6(0,  options);
                    rowOptions.SetParseMode(options.GetParseMode());
                    rowOptions.SetDepth(depth);
                    items = layout.GetNavigator().BuildItems(rowOptions,  width);
                    global::ListenerRegistry3.NotifyListeners
                            (items,
                             global::StringDecoder2.GetString(1580663370),
                             layout.GetOwner().__n4f2bc02c655fedff825c84d9());
                    // Listeners are notified before the items are stored on the layout.
                    layout.SetItems(items);
                }
            }
        }
        // Measuring and solving run only after every root channel in every group has its items
        // set.
        MeasureGroups();
        var laidOut = solver.Layout(options,  tagGroups,  height);
        result.AddRange(laidOut);
    }

    private void MeasureGroups()
    {
        int groupIndex;
        global::GridLayout2 layout;
        // heads is filled in group order, so the earlier groups' entries are already final when a
        // channel subtracts them.
        var heads = new global::IntVector3[tagGroups.Length];
        for (groupIndex = 0;  groupIndex < tagGroups.Length;  groupIndex++)
        {
            int size;
            global::ChannelBase2 channel;
            int extra;
            var group = tagGroups[groupIndex];
            global::BoundsTracker3 bounds;
            global::StyleSpec style;
            int needed, previous, itemWidth;
            var maxWidth = 0;
            global::IntVector3 tail;
            var record = tagGroups[groupIndex].GetLeadingRecord();
            if (record == null)
            {
                heads[groupIndex] = defaultHead;
                tail = defaultHead;
            }
            else
            {
                var owner = record.Owner();
                heads[groupIndex] = owner.GetRange(panel);
                // tail is read separately from the head, so raising the head below leaves tail at
                // the record's unraised range.
                tail = owner.GetRange(panel);
            }

            var channels = new global::ListCursor3<global::ChannelBase2>(group.GetItems());
            while (channels.MoveNext())
            {
                channel = channels.Next();
                // Only attached channels on track 0 that pass the last check are measured. The
                // others add nothing to the head or to maxWidth.
                if (!channel.IsDetached() &&
                    channel.GetTrackIndex() == 0 &&
                    channel.__neef7334bf0c187c427bbb1eb())
                {
                    layout = channel.__n083e0aee11fabb0e00ff2b6f();
                    size = 0;
                    bounds = layout.GetOwner().coed();
                    if (!bounds.GetLowBound(panel).cota())
                    {
                        size =
                                ((global::ITimingValues)bounds.GetLowBound(panel).__na0ba9654c4432c8d4b8ad9cf()).GetSlot
                                        (panel);
                    }

                    // When the mid bound is present, its slot replaces the low bound's value, so
                    // the mid bound takes precedence.
                    if (!bounds.GetMidBound(panel).cota())
                    {
                        size =
                                ((global::ITimingValues)bounds.GetMidBound(panel).__na0ba9654c4432c8d4b8ad9cf()).GetSlot
                                        (panel);
                    }

                    // A level-0 channel is at least as large as the tail's Y, and every measured
                    // channel is at least its item count.
                    if (channel.GetLevelIndex() == 0) size = global::System.Math.Max(size,  tail.GetY());
                    size = global::System.Math.Max(size,  layout.ComputeItemCount());
                    var totalWidth = layout.ComputeTotalWidth();
                    extra = 0;
                    style = layout.GetOwner().__n89beabd38111474e9e069940();
                    extra += style.SizedKindZero(false,  layout.GetNavigator());
                    extra += style.SizedKindOne(false,  layout.GetNavigator());
                    needed = (size + extra) + totalWidth;
                    // A channel at level L also covers the L preceding groups, so their head Y
                    // values are subtracted. This requires L <= groupIndex, or the index drops
                    // below zero. Example: size 4, extra 2 and width 10 give 16; at level 2 with
                    // previous Y values 5 and 3, needed is 8, which raises a head X of 6 to 8.
                    for (previous = (groupIndex - 1);  previous >= (groupIndex - channel.GetLevelIndex());  previous--) needed -= heads[previous].GetY();
                    if (needed > heads[groupIndex].GetX()) heads[groupIndex] = heads[groupIndex].RaiseX(needed);
                    itemWidth = layout.GetNavigator().bbtv();
                    itemWidth += style.SizedKindZero(false,  layout.GetNavigator()) + style.CountKindZero(false);
                    if (itemWidth > maxWidth) maxWidth = itemWidth;
                }
            }

            // maxWidth stays 0 when no channel in the group qualifies.
            group.SetFlags(maxWidth);
            group.SetHead(heads[groupIndex]);
            group.SetTail(tail);
        }
    }
}
