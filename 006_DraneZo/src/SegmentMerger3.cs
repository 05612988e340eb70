/*
 * Decides when chart line nodes should be joined and performs the joins, adding the absorbed
 * line's weight to the line that takes it in. MergeLayer walks every group of every row, letting
 * each line absorb following group-head stops up to its weight. It then runs MergeAllFrom on dirty
 * groups, which keeps applying TryMergeWithParent until a full pass merges nothing.
 * TryMergeWithParent gates each join on CanMergeInto's spacer and x-position test.
 * ShouldMergeSegment is a separate predicate made of geometric checks plus HasOverlappingEdges and
 * HasNearbyNeighbors, the latter measuring against ComputeMidline.
 */
using System;
using System.Linq;

internal sealed class SegmentMerger3 : DynamicMemberBase
{
    public SegmentMerger3()
    {
        InitializeMerger(this);
    }
    protected static void InitializeMerger(SegmentMerger3 merger)
    {

    }
    /// <summary>
    /// Returns false when current_line has an upper spacer and ends to the right of target's XMin.
    /// If target has a lower spacer and starts left of current_line's XMax, it also returns false.
    /// Otherwise the answer rests on current_line: it needs a lower spacer of its own, or a child
    /// that has an upper spacer.
    /// </summary>
    public static bool CanMergeInto(ChartNode target, ChartNode current_line)
    {
        if (current_line.HasUpperSpacer() && !(current_line.EndPoint.X <= target.XMin))
        {
            return false;
        }
        if (!target.HasLowerSpacer() || target.StartPoint.X >= current_line.XMax)
        {
            return current_line.HasLowerSpacer() || current_line.Child != null && current_line.Child.HasUpperSpacer();
        }
        return false;
    }
    /// <summary>
    /// Only group heads are considered. A head with a parent is folded into that parent, which must
    /// pass CanMergeInto and must not itself be a group head. A head without a parent instead
    /// absorbs its mergeable child. Returns true only when a merge happened.
    /// </summary>
    public static bool TryMergeWithParent(ChartNode line)
    {
        if (line.IsGroupHead)
        {
            if (line.Parent != null)
            {
                if (CanMergeInto(line.Parent, line) && !line.Parent.IsGroupHead)
                {
                    ChartNode line_0 = line.Parent;
                    // Weights add up, so a parent of weight 2 absorbing a line of weight 3 ends
                    // with weight 5.
                    line_0.SetWeight(line_0.GetWeight() + line.GetWeight());
                    line.Parent.MergeInto(line, default(OptionalValue<bool>));
                    return true;
                }
            }
            else if (line.Child != null && line.Child.IsMergeable() && CanMergeInto(line, line.Child))
            {
                line.SetWeight(line.GetWeight() + line.Child.GetWeight());
                line.MergeInto(line.Child, default(OptionalValue<bool>));
                // After absorbing its child, the surviving head is restyled with the first
                // provider and passed to ScoreTracker.Resolve.
                line.LineStyle = ProviderRegistry3.FirstProvider;
                ScoreTracker.Resolve(line);
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Scans stops from last to first and restarts the whole scan after the first successful merge,
    /// because a merge can change the stop list being indexed. It ends once a pass finds nothing to
    /// merge, and each merge adds one level of recursion.
    /// </summary>
    public static void MergeAllFrom(RouteGroup group)
    {
        for (int index = group.GetStops().Count - 1; index >= 0; index--)
        {
            if (TryMergeWithParent((ChartNode)group.GetStops()[index]))
            {
                MergeAllFrom(group);
                return;
            }
        }
    }
    /// <summary>
    /// For each group, int_temp carries the previous line's weight minus one, which is how many
    /// following stops it may still absorb. For example, a line of weight 3 may absorb the next two
    /// stops if both are group heads. If the second one is not, the inner loop breaks at mergeIndex
    /// 1 and the weight drops to 2.
    /// </summary>
    public static void MergeLayer(GridLayout3 layout)
    {
        RouteGroup current_group;
        int int_temp = 0;
        int int_count;
        ChartNode line = null;
        DynamicArray<object> rows = layout.Rows;
        for (int rowIndex = 0; rowIndex < rows.Count; rowIndex++)
        {
            Command row = (Command)rows[rowIndex];
            DynamicArray<object> groups = row.Groups;
            for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++)
            {
                current_group = (RouteGroup)groups[groupIndex];
                int_temp = 0;
                // stopCount is captured once, so every later access re-checks the live count and
                // treats positions past the end as null.
                int stopCount = current_group.GetStops().Count;
                for (int_count = 0; int_count < stopCount; int_count++)
                {
                    ChartNode current_line = int_count < current_group.GetStops().Count ? (ChartNode)current_group.GetStops()[int_count] : null;
                    if (int_temp > 0)
                    {
                        for (int mergeIndex = 0; mergeIndex < int_temp; mergeIndex++)
                        {
                            // int_count is not advanced inside this loop, so each pass tests the
                            // same index. It only sees a different stop if MergeInto shifts the
                            // list.
                            if (int_count < current_group.GetStops().Count && ((ChartNode)current_group.GetStops()[int_count]).IsGroupHead)
                                line.MergeInto((ChartNode)current_group.GetStops()[int_count], default(OptionalValue<bool>));
                            else
                            {
                                // Trims the weight to the number of stops actually absorbed plus
                                // the line itself, so a stop that is not a group head ends the
                                // run.
                                line.SetWeight(mergeIndex + 1);
                                break;
                            }
                        }
                        int_temp = 0;
                    }
                    if (int_count < current_group.GetStops().Count)
                    {
                        current_line = (ChartNode)current_group.GetStops()[int_count];
                        int_temp = current_line.GetWeight() - 1;
                        line = current_line;
                    }
                }
                // Only groups flagged dirty get the slower repeated parent/child merge pass.
                if (current_group.IsDirty)
                {
                    MergeAllFrom(current_group);
                }
            }
        }
    }
    /// <summary>
    /// Checks run in a fixed order, and the early exits decide the result. A missing parent, an
    /// open or single-node parent, a line that reaches right of the parent's XMin, or a parent that
    /// is a single one-character label all reject the merge. A negative combined height accepts it
    /// before the flag and size checks are reached. Otherwise the lines must pass those checks and
    /// then show overlapping edges or nearby neighbors.
    /// </summary>
    public static bool ShouldMergeSegment(ChartNode line)
    {
        ChartNode parent_line = line.Parent;
        if (parent_line == null || (parent_line.HasOpenNode() || parent_line.HasSingleNodeFlag()))
        {
            return false;
        }
        if (line.HasUpperSpacer() && line.EndPoint.X > parent_line.XMin)
        {
            return false;
        }
        if (parent_line.Words.Count == 1 && LabelPlacer2.IsSingleCharacterLabel(parent_line.GetFirstNode()))
        {
            return false;
        }
        if (line.CombinedHeight(parent_line) < 0d)
        {
            return true;
        }
        if (parent_line.Words.Count > 0 && parent_line.GetLastNode().IsFlagged && line.Words.Count > 0 && line.GetFirstNode().IsFlagged)
        {
            return false;
        }
        // Compares height per bar rather than total height, so lines with different bar counts are
        // judged by bar size; a 30 percent difference is the limit.
        if (!PixelMath.IsWithinPercent(line.Height() / line.Bars.Count, parent_line.Height() / parent_line.Bars.Count, 30d))
        {
            return false;
        }
        if (HasOverlappingEdges(parent_line, line))
        {
            return true;
        }
        if (HasNearbyNeighbors(parent_line, line))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The edge test only applies when the child is leading and the parent is trailing with a span
    /// under 2. The child also needs zero left clearance and an extent within 1.2 times the larger
    /// font size, for example 14.4 for fonts of 10 and 12. Then any overlapping word pair whose
    /// combined height is under 1.2 times the larger average word width passes; average widths of 5
    /// and 6 give a threshold of 7.2.
    /// </summary>
    public static bool HasOverlappingEdges(ChartNode parent_block_a, ChartNode child_block_a)
    {
        WordBox child_word;
        WordBox parent_word;
        double align_factor = 1.2d;
        double average_width;
        double valid_x_offset = Math.Max(child_block_a.GetFontSize(), parent_block_a.GetFontSize()) * align_factor;
        average_width = 0d;
        if (child_block_a.GetCountIndex().IsLeading())
        {
            if (parent_block_a.GetCountIndex().IsTrailing() && parent_block_a.GetCountIndex().GetSpan() < 2 && child_block_a.GetLeftClearance() == 0d && child_block_a.GetExtent() <= valid_x_offset)
            {
                for (int child_index = 0; child_index < child_block_a.Words.Count; child_index++)
                {
                    child_word = (WordBox)child_block_a.Words[child_index];
                    for (int parent_index = 0; parent_index < parent_block_a.Words.Count; parent_index++)
                    {
                        parent_word = (WordBox)parent_block_a.Words[parent_index];

                        if (child_word.OverlapsNode(parent_word))
                        {
                            average_width = Math.Max(child_word.GetAverageWidth(), parent_word.GetAverageWidth());
                            if (child_word.CombinedHeight(parent_word) < average_width * align_factor)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Counts children of lower_line whose center lies within a quarter of lower_line's font size
    /// of the shared midline, for example within 3 for a 12-point font. Such a child must not line
    /// up with the outer edges of either line and must belong to a layout with more than two stops.
    /// The two lines must also sit within five font sizes of each other. Returns true as soon as a
    /// third such child is found.
    /// </summary>
    public static bool HasNearbyNeighbors(ChartNode upper_line, ChartNode lower_line)
    {
        ChartNode neighbor;
        double X_axis_overlapping_part = ComputeMidline(upper_line, lower_line);
        int int_1 = 0;
        double distances = lower_line.GetFontSize() / 4d;
        int int_8 = 0;
        DynamicArray<object> children = lower_line.GetChildren();
        while (int_8 < children.Count)
        {
            neighbor = (ChartNode)children[int_8];
            int_8++;
            if (!neighbor.HasSingleOpenNode() && PixelMath.AreApproximatelyEqual(neighbor.GetCenter(), X_axis_overlapping_part, new OptionalValue<double>(distances, true)) && !PixelMath.AreApproximatelyEqual(neighbor.XMax, upper_line.XMax, new OptionalValue<double>(distances, true)) && !PixelMath.AreApproximatelyEqual(neighbor.XMax, lower_line.XMax, new OptionalValue<double>(distances, true)) && !PixelMath.AreApproximatelyEqual(neighbor.XMin, lower_line.XMin, new OptionalValue<double>(distances, true)) && upper_line.CombinedHeight(lower_line) < lower_line.GetFontSize() * 5d && neighbor.XMin + neighbor.GetNextOffset() > lower_line.XMin && neighbor.XMax - neighbor.GetExtent() < upper_line.XMax && neighbor.GetLayout().GetStops().Count > 2)
            {
                int_1++;
            }
            if (int_1 > 2)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the midpoint of the horizontal overlap, for example [0,100] and [40,160] give
    /// (40+100)/2 = 70. When the lines do not overlap it gives the middle of the gap between them:
    /// [0,10] and [20,30] give 15.
    /// </summary>
    public static double ComputeMidline(ChartNode first_line, ChartNode second_line)
    {
        double max_x_axis = Math.Max(first_line.XMin, second_line.XMin);
        double X_axis_overlapping_part = (max_x_axis + Math.Min(first_line.XMax, second_line.XMax)) / 2d;
        return X_axis_overlapping_part;
    }
}
