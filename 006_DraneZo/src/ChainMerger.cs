/*
 * Decides whether neighbouring RouteGroup entries in a list should be combined, and carries out
 * the merge. MergeAll, MergeSequence and MergeConsecutive each walk a list from left to right,
 * keeping the last surviving group as previous. When a predicate (ShouldAbsorb or MatchesPattern)
 * accepts the current group, that group is folded into previous and removed from its containers,
 * and the index is not advanced. ShouldAbsorb applies a fixed order of vetoes and acceptances and
 * ends with a pairwise stop check through AreRelated and ShouldConnect. MergeInto then re-checks
 * the tail of the target's layout and can cascade further merges.
 */
using System;

internal sealed class ChainMerger : DynamicMemberBase
{
    /// <summary>
    /// Shared by every caller and read only by IsEnclosing, where overlap above minus this value
    /// (-5 by default) still counts as enclosing if the real stop counts differ.
    /// </summary>
    public static int MergeTolerance;

    static ChainMerger()
    {
        MergeTolerance = 5;
    }

    public ChainMerger()
    {
        Prepare(this);
    }

    protected static void Prepare(ChainMerger merger)
    {
    }

    /// <summary>
    /// Uses non-strict mode, so ShouldConnect may accept blank leading nodes, narrow fits and long
    /// bridges. Returns true if at least one merge happened.
    /// </summary>
    public static bool MergeAll(Command command)
    {
        bool merged = false;
        Profiler2.StartProfile(StringDecoder2.GetString(1579382198));
        RouteGroup previous = null;
        int index = 0;
        while (index < command.Items.Count)
        {
            RouteGroup current = (RouteGroup)command.Items[index];
            // After a merge the same index is examined again. The loop therefore relies on
            // MergeInto having removed current from command.Items through its RouteSettings or
            // ParentTrack list.
            if (previous != null && ShouldAbsorb(previous, current, false))
            {
                previous = MergeInto(previous, current, true);
                // The grown group is reprocessed before it is compared with the next item, so
                // later decisions see the merged shape.
                HitGrouper.ProcessSequence(previous);
                merged = true;
            }
            else
            {
                previous = current;
                index++;
            }
        }
        Profiler2.StopProfile();
        return merged;
    }

    /// <summary>
    /// Strict counterpart of the MergeAll step: blank leading nodes, narrow fits and long bridges
    /// do not justify the merge here.
    /// </summary>
    public static bool TryMerge(RouteGroup previous, RouteGroup current, int index)
    {
        if (previous != null && ShouldAbsorb(previous, current, true))
        {
            previous = MergeInto(previous, current, true);
            HitGrouper.ProcessSequence(previous);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same left-to-right walk as MergeAll, but each step goes through TryMerge in strict mode and
    /// no result is returned.
    /// </summary>
    public static void MergeSequence(GridLayout3 layout)
    {
        Profiler2.StartProfile(StringDecoder2.GetString(1579382198));
        RouteGroup previous = null;
        int index = 0;
        while (index < layout.Items.Count)
        {
            RouteGroup current = (RouteGroup)layout.Items[index];
            if (!TryMerge(previous, current, index))
            {
                previous = current;
                index++;
            }
        }
        Profiler2.StopProfile();
    }

    /// <summary>
    /// Expects at least two items; CanMergeLast is the check that guards this same tail indexing
    /// elsewhere.
    /// </summary>
    public static RouteGroup GetLastPair(GridLayout3 layout)
    {
        RouteGroup first = (RouteGroup)layout.Items[layout.Items.Count - 2];
        RouteGroup second = (RouteGroup)layout.Items[layout.Items.Count - 1];
        return MergeInto(first, second, false);
    }

    /// <summary>
    /// The source hands its contents to the target and is removed from its layout and parent track.
    /// If the last two items of the target's layout then pass ShouldMerge, they are merged
    /// recursively. The cascade stops when the tail pair no longer qualifies or fewer than two
    /// items remain.
    /// </summary>
    public static RouteGroup MergeInto(RouteGroup target, RouteGroup source, bool keepOrder)
    {
        source.TransferTo(target, keepOrder);
        source.RouteSettings.Items.Remove(source);
        if (source.ParentTrack != null)
        {
            source.ParentTrack.Items.Remove(source);
        }
        // This check runs on the target's layout after the source has been removed, so the tail
        // pair may now be a different pair.
        if (CanMergeLast(target.RouteSettings))
        {
            GridLayout3 layout = target.RouteSettings;
            MergeInto((RouteGroup)layout.Items[layout.Items.Count - 2], (RouteGroup)layout.Items[layout.Items.Count - 1], keepOrder);
        }
        return target;
    }

    /// <summary>
    /// Unlike the static MergeInto, this goes through the instance merge with an index and strategy
    /// and removes the source from command.Items and the container. It does no reprocessing and no
    /// tail cascade.
    /// </summary>
    public static RouteGroup MergeAt(RouteGroup target, RouteGroup source, Command command, int index, Strategy strategy)
    {
        source.MergeInto(target, index, strategy);
        command.Items.Remove(source);
        command.Container.Items.Remove(source);
        return target;
    }

    public static bool CanMergeLast(GridLayout3 layout)
    {
        // With fewer than two items there is no pair, and the Count - 2 indexing below would be
        // out of range.
        if (layout.Items.Count < 2)
        {
            return false;
        }
        return ShouldMerge((RouteGroup)layout.Items[layout.Items.Count - 2], (RouteGroup)layout.Items[layout.Items.Count - 1], layout);
    }

    /// <summary>
    /// The layout argument is replaced by first's RouteSettings before use. A separator or a
    /// blocker between the groups vetoes the merge. A clear upward lead, or more than 18.5 percent
    /// overlap, accepts it unless second is too short.
    /// </summary>
    public static bool ShouldMerge(RouteGroup first, RouteGroup second, GridLayout3 layout)
    {
        layout = first.RouteSettings;
        if (AssignClosest(layout, second, first))
        {
            return false;
        }
        if (IsCrossingPath(second, first))
        {
            return false;
        }
        // Example: with a height of 120 the threshold is -10. A LeadDistance of -11 merges at
        // once, while -9 falls through to the overlap test.
        if (second.LeadDistance < -second.Height() / 12d)
        {
            return true;
        }
        if (first.OverlapPercentage(second) > 18.5)
        {
            if (IsShorterThanRatio(second, first))
            {
                return false;
            }
            return true;
        }
        return false;
    }

    public static bool IsShorterThanRatio(RouteGroup group, RouteGroup other)
    {
        // Example: if other's last segment is 50 high the limit is 30, so a group 25 high counts
        // as shorter and blocks an overlap-based merge.
        return other.GetLastSegment().Height() * 0.6 > group.Height();
    }

    /// <summary>
    /// Anchors or open nodes on the facing sides veto the connection. An empty entry list on either
    /// side accepts it; otherwise the continuity of first's last bar and second's first bar
    /// decides.
    /// </summary>
    public static bool CanConnect(ChartNode first, ChartNode second, Command command)
    {
        if (first.HasUpperAnchor() || second.HasLowerAnchor() || first.HasOpenNode() || second.HasOpenNode())
        {
            return false;
        }
        if (first.Entries.Count == 0 || second.Entries.Count == 0)
        {
            return true;
        }
        if (RunLayoutSolver.IsContinuous(first.GetLastBar(), second.GetFirstBar(), command, true, true))
        {
            return true;
        }
        return false;
    }

    public static bool MatchesPattern(RouteGroup first, RouteGroup second, Command command)
    {
        // Stops are paired by position, so the counts must match. Two groups with no stops match
        // trivially.
        if (first.GetStops().Count != second.GetStops().Count)
        {
            return false;
        }
        DynamicArray<object> stops = first.GetStops();
        for (int index = 0; index < stops.Count; index++)
        {
            if (!CanConnect((ChartNode)stops[index], (ChartNode)second.GetStops()[index], command))
            {
                return false;
            }
        }
        return true;
    }

    public static void MergeConsecutive(Command command, Strategy strategy)
    {
        RouteGroup previous = null;
        int index = 0;
        // The loop relies on MergeAt removing current from command.Items, the list items was read
        // from.
        DynamicArray<object> items = command.Items;
        while (index < items.Count)
        {
            RouteGroup current = (RouteGroup)items[index];
            // Position keeps the current index for MergeAt. After a merge removes an item,
            // the index stays put so the next one is compared.
            int position = index;
            if (previous != null && MatchesPattern(previous, current, command))
            {
                previous = MergeAt(previous, current, command, position, strategy);
            }
            else
            {
                previous = current;
                index++;
            }
        }
    }

    public static bool IsContainedBy(RouteGroup group, RouteGroup other)
    {
        // ShouldAbsorb treats either anchor as a veto before any overlap is considered.
        return other.HasUpperAnchor() || group.HasLowerAnchor();
    }

    /// <summary>
    /// Example with a tolerance of 5: any positive overlap encloses. An overlap of -3 encloses only
    /// if the real stop counts differ, for instance 2 against 3. An overlap of -6 never encloses.
    /// An overlap of exactly 0 reaches the second test.
    /// </summary>
    public static bool IsEnclosing(RouteGroup group, RouteGroup other)
    {
        if (!other.HasLowerAnchor() || !group.HasUpperAnchor())
        {
            return false;
        }
        if (other.OverlapPercentage(group) > 0d)
        {
            return true;
        }
        if (other.OverlapPercentage(group) > 0 - MergeTolerance && other.CountRealStops() != group.CountRealStops())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Every pair of stops that are separated and not linked through Parent or Next must pass
    /// ShouldConnect. The first failing pair rejects, and if no pair qualifies the result is false.
    /// </summary>
    public static bool AreRelated(RouteGroup group, RouteGroup other, bool strict)
    {
        int related = 0;
        DynamicArray<object> otherStops = other.GetStops();
        for (int i = 0; i < otherStops.Count; i++)
        {
            ChartNode outer = (ChartNode)otherStops[i];
            DynamicArray<object> stops = group.GetStops();
            for (int j = 0; j < stops.Count; j++)
            {
                ChartNode inner = (ChartNode)stops[j];
                if (outer.IsSeparatedFrom(inner) && !IsLinked(outer, inner))
                {
                    related++;
                    if (!ShouldConnect(outer, inner, strict))
                    {
                        return false;
                    }
                }
            }
        }
        return related > 0;
    }

    public static bool ShouldAbsorb(RouteGroup previous, RouteGroup current, bool strict)
    {
        // The order matters: anchors veto before enclosure can accept, and a blocker between the
        // groups outranks both the split test and the stop test.
        if (IsContainedBy(current, previous))
        {
            return false;
        }
        if (IsEnclosing(current, previous))
        {
            return true;
        }
        if (IsCrossingPath(current, previous))
        {
            return false;
        }
        if (IsSplitCandidate(current, previous))
        {
            return true;
        }
        return AreRelated(current, previous, strict);
    }

    public static bool IsSplitCandidate(RouteGroup group, RouteGroup other)
    {
        // Only a single-stop group with a following group can split off from a previous group that
        // has more than two stops.
        if (group.GetStops().Count != 1 || other.GetStops().Count <= 2 || group.NextGroup == null)
        {
            return false;
        }
        // Accepts when current is no farther from previous than from its next group, is closer
        // than its own height, has conflicting pairs with previous, and reaches right past
        // previous's first stop.
        if (group.CombinedSpanEnd(other) <= group.CombinedSpanEnd(group.NextGroup) && group.CombinedSpanEnd(other) < group.Height() && PathAnalyzer.HasConflictingPairs(other, group) && group.GetFirstStop().XMax > other.GetFirstStop().XMin)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when either node's Parent or Next is separated from the other node. AreRelated then
    /// skips the pair.
    /// </summary>
    public static bool IsLinked(ChartNode first, ChartNode second)
    {
        if (first.Parent != null && first.Parent.IsSeparatedFrom(second))
        {
            return true;
        }
        if (first.Next != null && first.Next.IsSeparatedFrom(second))
        {
            return true;
        }
        if (second.Parent != null && second.Parent.IsSeparatedFrom(first))
        {
            return true;
        }
        if (second.Next != null && second.Next.IsSeparatedFrom(first))
        {
            return true;
        }
        return false;
    }

    public static bool IsLongSpan(ChartNode node, double distance)
    {
        if (node.Previous == null)
        {
            return false;
        }
        // Example: a distance of 10 needs a span to Previous of at least 75 that also exceeds the
        // first bar's height, plus a left gap above 25.
        if (node.CombinedSpanEnd(node.Previous) >= distance * 7.5 && node.CombinedSpanEnd(node.Previous) > node.GetFirstBar().Height() && distance < node.GetLeftGap() / 2.5)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A node whose width is within 10 percent of the layout width is rejected by ShouldConnect.
    /// </summary>
    public static bool IsNearlyLevel(ChartNode node, GridLayout3 layout)
    {
        if (PixelMath.IsWithinPercent(layout.Width(), node.Width(), 10d))
        {
            return true;
        }
        return PixelMath.IsWithinPercent(layout.Width(), node.Width(), 10d);
    }

    public static bool DiffersInFlag(ChartNode first, ChartNode second)
    {
        if (second.HasUpperSpacer() != first.HasUpperSpacer())
        {
            return true;
        }
        return second.HasLowerSpacer() != first.HasLowerSpacer();
    }

    /// <summary>
    /// Reached only after ShouldConnect's vetoes, so a node without bars connects without any
    /// distance test.
    /// </summary>
    public static bool HasNoChildren(ChartNode first, ChartNode second)
    {
        return first.Bars.Count == 0 || second.Bars.Count == 0;
    }

    public static bool IsLeadingBranch(ChartNode node)
    {
        // Example: with a layout width of 400, a node wider than 200 is leading and blocks a long
        // bridge.
        return node.Width() > node.GetLayout().RouteSettings.Width() / 2d;
    }

    public static bool IsLongBridge(ChartNode first, ChartNode second, double distance)
    {
        if (IsLeadingBranch(first) || IsLeadingBranch(second))
        {
            return false;
        }
        if (first.GetRightSpan() == 0d)
        {
            return false;
        }
        // Example: with a last bar 40 high and a distance of 15, the right span must lie strictly
        // between 15 and 60. Then 20 > 15 accepts. A zero span or a layout that IsParentsHead
        // rejects.
        if (!first.GetLayout().IsParentsHead() && first.GetRightSpan() > distance && first.GetRightSpan() < first.GetLastBar().Height() * 1.5)
        {
            return first.GetLastBar().Height() / 2d > distance;
        }
        return false;
    }

    /// <summary>
    /// Vetoes come first, then acceptances from cheapest to loosest. Strict mode turns a blank
    /// leading node from an acceptance into a veto and disables the narrow-fit and long-bridge
    /// acceptances.
    /// </summary>
    public static bool ShouldConnect(ChartNode first, ChartNode second, bool strict)
    {
        GridLayout3 layout = first.GetLayout().RouteSettings;
        if (first.HasUpperAnchor() || second.HasLowerAnchor() || first.HasOpenNode() || second.HasOpenNode())
        {
            return false;
        }
        if (strict && second.GetFirstNode().IsBlank())
        {
            return false;
        }
        if (DiffersInFlag(first, second))
        {
            return false;
        }
        if (IsNearlyLevel(first, layout))
        {
            return false;
        }
        if (HasNoChildren(first, second))
        {
            return true;
        }
        // True only when both nodes have spacers both above and below.
        bool spaced = first.HasUpperSpacer() && second.HasUpperSpacer() && first.HasLowerSpacer() && second.HasLowerSpacer();
        double distance = first.CombinedSpanEnd(second);
        // Example: if first has 2 bars and a minimum spacing of 8, a distance of 6 accepts. If
        // second has a left gap of 50, any distance up to 10 accepts when second has several bars
        // or spacing is complete.
        if (((spaced || first.Bars.Count > 1) && distance <= first.GetMinSpacing()) || ((second.Bars.Count > 1 || spaced) && distance <= second.GetLeftGap() / 5d))
        {
            return true;
        }
        if (!strict && second.GetFirstNode().IsBlank())
        {
            return true;
        }
        if (IsLongSpan(first, distance))
        {
            return true;
        }
        if (IsSameBranch(first, second) && IsBelowAllMinimums(distance, first, second))
        {
            return true;
        }
        if (!strict && IsNarrowFit(first, second, distance))
        {
            return true;
        }
        if (!strict && IsLongBridge(first, second, distance))
        {
            return true;
        }
        return false;
    }

    public static bool IsNarrowFit(ChartNode first, ChartNode second, double distance)
    {
        // Only a node with more than one bar can lend its maximum spacing; first is tried before
        // second.
        if (first.Bars.Count > 1 && distance <= first.GetMaxSpacing())
        {
            return true;
        }
        if (second.Bars.Count > 1)
        {
            return distance <= second.GetMaxSpacing();
        }
        return false;
    }

    public static bool IsBelowAllMinimums(double distance, ChartNode first, ChartNode second)
    {
        // The distance must be strictly below the smallest of the two left boundaries and the two
        // spacings.
        return distance < Math.Min(Math.Min(first.GetLeftBoundary(), second.GetLeftBoundary()), Math.Min(first.GetSpacing(), second.GetSpacing()));
    }

    public static bool IsSameBranch(ChartNode first, ChartNode second)
    {
        // Same branch means all four spacers exist and both the upper and the lower rule positions
        // are equal.
        if (!first.HasUpperSpacer() || !second.HasUpperSpacer() || !first.HasLowerSpacer())
        {
            return false;
        }
        if (second.HasLowerSpacer() && first.UpperRule.Position == second.UpperRule.Position)
        {
            return first.LowerRule.Position == second.LowerRule.Position;
        }
        return false;
    }

    public static bool IsCrossingPath(RouteGroup group, RouteGroup other)
    {
        GridLayout3 layout = other.RouteSettings;
        // Searches for a blocker across the layout's full width, within a vertical band from
        // other's top to group's bottom widened by the margin on each side.
        if (layout.Style.HasBlockerIn(layout.XMax, layout.XMin, other.YMin - SpacingPolicy.Margin, group.YMax + SpacingPolicy.Margin))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true whenever any separator lies between the groups. The loop tracks the separator
    /// with the largest value under one decoded key for upper, and the one nearest lower's YMin for
    /// lower. Both fields are cleared before returning, so afterwards they are null and only the
    /// result reports the find.
    /// </summary>
    public static bool AssignClosest(GridLayout3 layout, RouteGroup lower, RouteGroup upper)
    {
        DynamicArray<object> separators = layout.Style.FindSeparators(lower, upper);
        if (separators.Count > 0)
        {
            for (int index = 0; index < separators.Count; index++)
            {
                object separator = separators[index];
                // The first separator seeds both fields; later ones replace them only by
                // comparison.
                if (upper.SecondaryValue == null)
                {
                    upper.SecondaryValue = separator;
                    lower.PrimaryValue = separator;
                }
                else
                {
                    if (StringOps.ReadValue(upper.SecondaryValue, StringDecoder2.GetString(1581218582), 4202101, true) < StringOps.ReadValue(separator, StringDecoder2.GetString(1581218582), 4202101, true))
                    {
                        upper.SecondaryValue = separator;
                    }
                    if (lower.PrimaryValue != null && Math.Abs(lower.Spread(lower.YMin, StringOps.ReadValue(separator, StringDecoder2.GetString(1581168514), 437082891, true))) < Math.Abs(lower.Spread(lower.YMin, StringOps.ReadValue(lower.PrimaryValue, StringDecoder2.GetString(1581168514), 437082891, true))))
                    {
                        lower.PrimaryValue = separator;
                    }
                }
            }
            upper.SecondaryValue = null;
            lower.PrimaryValue = null;
            return true;
        }
        return false;
    }

    public static bool TrySplit(RouteGroup group, bool second, DynamicArray<object> items)
    {
        // Only anchored groups can be split. The group's stops receive a weight taken from the
        // item count instead of being divided.
        if (!group.IsAnchored)
        {
            return false;
        }
        // Example: a first split with 3 items, on a first stop that is neither a group head nor a
        // single open node, sets that stop's weight to 3.
        bool splitFirst = !second && !((ChartNode)group.GetStops()[0]).IsGroupHead && !((ChartNode)group.GetStops()[0]).HasSingleOpenNode() && items.Count > 2;
        // A second split needs a second stop and more than three items. With 4 items the second
        // stop gets weight 3.
        bool splitSecond = second && !((ChartNode)group.GetStops()[1]).IsGroupHead && items.Count > 3;
        if (!splitFirst && !splitSecond)
        {
            return false;
        }
        if (second)
        {
            ((ChartNode)group.GetStops()[1]).SetWeight(items.Count - 1);
        }
        else
        {
            group.GetFirstStop().SetWeight(items.Count);
        }
        return true;
    }
}
