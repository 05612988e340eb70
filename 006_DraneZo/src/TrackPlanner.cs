/*
 * Sorts the segments of a layout's plot into lanes and then adjusts how many columns each band of
 * a lane covers. AssignLanes walks the plot's segments in order, uses ShouldMerge and its
 * geometric tests to decide whether a segment joins the current lane through AppendToLane, and
 * otherwise starts a new lane in layoutSegment.Voices linked to the one before it.
 * MarkConnectedGroups and ExtendLastSegment rewrite band levels from the flat bands next to them.
 * The shared Margin keeps lanes apart vertically in the obstacle test.
 */
using System;

internal sealed class TrackPlanner : MemberAccessor
{
    public static int Margin;

    static TrackPlanner()
    {
        Margin = 3;
    }

    public TrackPlanner()
    {
        InitializeInstance(this);
    }

    protected static void InitializeInstance(TrackPlanner instance)
    {
    }

    public static bool IsSpacingAcceptable(RangeNode3 range, SegmentNode segment, LayoutSegment layoutSegment)
    {
        // The obstacle test covers the gap between the range's bottom and the segment's top,
        // shrunk by Margin at each end; any obstacle there rejects the pair.
        if (layoutSegment.layout.HasObstacle(segment.Right, segment.Left, range.Bottom + Margin, segment.Top - Margin))
        {
            return false;
        }

        // The threshold is 3 percent of the segment height; with height 100 it is 3, so a vertical
        // segment needs an overlap of at least 6 and any other segment more than 3.
        double threshold = segment.GetHeight() * 0.03;
        double overlap = range.OverlapWidth(segment);

        if (Flags2.IsVertical(segment))
        {
            if (overlap < threshold * 2d)
            {
                return false;
            }
        }

        return overlap > threshold;
    }

    public static bool IsWithinReach(SegmentNode segment, BindingInfo binding)
    {
        return DoubleComparer.AreApproximatelyEqual(binding.LineSpacing, binding.Bottom - segment.Top, default(Tolerance<double>));
    }

    public static bool ShouldMerge(BindingInfo binding, SegmentNode segment, LayoutSegment layoutSegment)
    {
        // Lanes and segments of unequal height skip the reach and spacing tests when the segment
        // is not a follower ahead, and decide only by CanShareLane.
        if (binding.GetHeight() > segment.GetHeight() || binding.GetHeight() < segment.GetHeight())
        {
            if (!IsFollowerAhead(segment))
            {
                return CanShareLane(binding, segment);
            }
        }

        // A segment at exactly one line spacing below the lane's bottom, within the default
        // tolerance, is not merged.
        if (IsWithinReach(segment, binding))
        {
            return false;
        }

        return IsSpacingAcceptable(binding, segment, layoutSegment);
    }

    public static bool IsFollowerAhead(SegmentNode segment)
    {
        // Both the space below and the space above must exceed the segment's own height; either
        // one alone returns false.
        if (!(segment.SpaceBelow > segment.GetHeight()))
        {
            return false;
        }

        return segment.SpaceAbove > segment.GetHeight();
    }

    public static bool IsOverlapping(BindingInfo binding, SegmentNode segment)
    {
        // The lane's top must lie at or below the segment's top and above the segment's midpoint
        // band; with Bottom 10, Top 20 and height 10 it must be in the range from just over 15 up
        // to 20.
        return binding.Top <= segment.Top && binding.Top > segment.Bottom + segment.GetHeight() / 2d;
    }

    public static bool IsPrecedingLane(BindingInfo binding, SegmentNode segment)
    {
        // Mirrors IsOverlapping with the roles swapped, but still uses the segment's height for
        // the half-height offset.
        return segment.Top <= binding.Top && segment.Top > binding.Bottom + segment.GetHeight() / 2d;
    }

    public static bool CanShareLane(BindingInfo binding, SegmentNode segment)
    {
        return IsOverlapping(binding, segment) || IsPrecedingLane(binding, segment);
    }

    public static bool HasPrimaryFlag(BindingInfo binding)
    {
        // A lane with no children or more than one child never counts as flagged.
        if (binding.Children.Count != 1)
        {
            return false;
        }

        SegmentNode first = (SegmentNode)binding.Children[0];
        return first.IsHeader || first.IsSuppressed;
    }

    public static bool HasSecondaryFlag(BindingInfo binding)
    {
        if (binding.Children.Count != 1)
        {
            return false;
        }

        return ((SegmentNode)binding.Children[0]).IsCapped;
    }

    public static void AppendToLane(SegmentNode segment, BindingInfo binding, LayoutSegment layoutSegment)
    {
        if (HasPrimaryFlag(binding) || HasSecondaryFlag(binding))
        {
            // A lane holding one flagged segment takes the bottom of the next segment that is not
            // blank.
            if (!segment.ComputeIsBlank())
            {
                binding.Bottom = segment.Bottom;
            }
        }

        // The segment's order is the index of the last lane in Voices.
        segment.SetOrder(layoutSegment.Voices.Count - 1);
        if (segment.IsHeader)
        {
            binding.HasHeader = true;
        }

        binding.Children.Add(segment);
        binding.ExtendBounds(segment);
    }

    public static void AssignLanes(LayoutSegment layoutSegment, Tolerance<bool> reuseOpenRow)
    {
        // A missing option defaults to true, which allows reuse of an open row when a new lane
        // starts.
        Tolerance<bool> options = !reuseOpenRow.HasValue ? new Tolerance<bool>(true, true) : reuseOpenRow;
        BlockNode plot = layoutSegment.GetPlot();
        ProfilerScope.Begin(StringTable5.Lookup(-843930696));

        BindingInfo current = null;
        double minRight = -1d;
        bool previousWasHeader = false;
        ElementList3<object> segments = plot.GetSegments();
        int index = 0;
        while (index < segments.Count)
        {
            SegmentNode segment = (SegmentNode)segments[index];
            index++;

            // minRight is seeded from the first segment, even if that segment is then skipped as
            // blank.
            if (minRight == -1d)
            {
                minRight = segment.Right;
            }

            // Blank segments are skipped unless capped, and they update neither minRight nor
            // previousWasHeader.
            if (segment.ComputeIsBlank() && !segment.IsCapped)
            {
                continue;
            }

            bool startsNewLane = true;
            // A segment lying further left than every earlier kept segment and having no links is
            // marked active.
            if (segment.Right < minRight && segment.GetLinks().Count == 0)
            {
                segment.SetActive(true);
            }

            if (current != null && ShouldMerge(current, segment, layoutSegment))
            {
                AppendToLane(segment, current, layoutSegment);
                startsNewLane = false;
            }

            if (startsNewLane)
            {
                // Directly after a header, for vertical segments, or with reuse switched off, the
                // new lane is chained to the previous lane; otherwise it is chained to the
                // layout's open row.
                if (!previousWasHeader && options.Value && RowLayout.HasOpenRow(layoutSegment) && !Flags2.IsVertical(segment))
                {
                    current = RowLayout.GetOpenRow(layoutSegment);
                }

                BindingInfo lane = BindingInfo.Create(segment, layoutSegment);
                if (current != null)
                {
                    // Lanes form a doubly linked chain through Previous and Next in the order they
                    // are created.
                    lane.Previous = current;
                    current.Next = lane;
                }

                layoutSegment.Voices.Add(lane);
                current = lane;
            }

            minRight = Math.Min(minRight, segment.Right);
            previousWasHeader = segment.IsHeader;
        }

        ProfilerScope.End();
    }

    public static void MarkConnectedGroups(BindingInfo binding, int columnCount)
    {
        ElementList3<object> bands = binding.GetBands();
        int index = 0;
        while (index < bands.Count)
        {
            PriceBand band = (PriceBand)bands[index];
            int position = index++;
            int span = 1;
            // Flat bands and bands at level 1 or below keep their level; the others are limited by
            // the flat bands that follow.
            if (!band.IsFlat)
            {
                if (!band.HasSingleFlaggedEntry() && band.GetLevel() > 1)
                {
                    int level = band.GetLevel();
                    for (int offset = 1; offset < level; offset++)
                    {
                        // Counting stops at the end of the bands or at the first band that is not
                        // flat; a band at level 3 followed by one flat band and then a band that
                        // is not flat ends at span 2.
                        if (position + offset >= binding.GetBands().Count || !((PriceBand)binding.GetBands()[position + offset]).IsFlat)
                        {
                            break;
                        }
                        span++;
                    }
                    band.SetLevel(span);
                }
            }
        }
    }

    public static void ExtendLastSegment(BindingInfo binding, int columnCount)
    {
        int count = binding.GetBands().Count;
        // Bands are walked from the last toward the second, so the first band is never changed.
        for (int step = 0; step < count - 1; step++)
        {
            int position = count - step - 1;
            PriceBand band = (PriceBand)binding.GetBands()[position];
            if (!band.IsFlat)
            {
                if (band.HasTopAnchor() || band.GetLevel() <= 1)
                {
                    break;
                }
                // The first band that is not flat stretches to the last column; with columnCount 5
                // at position 3 its level becomes 2.
                band.SetLevel(columnCount - position);
                return;
            }

            // A flat band with any edge ends the walk without changing any level.
            if (band.HasAnyEdge())
            {
                return;
            }
        }
    }
}
