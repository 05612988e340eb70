/*
 * Splits an ordered list of RouteGroup entries into numbered groups. AssignGroups walks the list
 * and asks ShouldSplitAt about every entry after the first. Each split marks the entry collapsed
 * and starts a new rank. ShouldSplitAt first asks ResolveJoinKind to classify the pair of
 * neighbours and then applies gap, height, stop-count and node-pair tests. HasConflictingPairs
 * runs the ChartNode pair predicates lower in the file. The two public static thresholds are
 * shared by every caller and can be changed at runtime.
 */
using System;

internal sealed class PathAnalyzer : DynamicMemberBase
{
    /// <summary>
    /// Both neighbouring groups need at least this many stops before ShouldSplitAt applies its
    /// extra no-split checks for long chains.
    /// </summary>
    public static int MinChainLength = 5;

    /// <summary>
    /// In ResolveJoinKind, a row item is kept only when the difference between its two queried
    /// values is greater than this threshold.
    /// </summary>
    public static int SpacingThreshold = 10;

    public PathAnalyzer()
    {
        Setup(this);
    }

    protected static void Setup(PathAnalyzer analyzer)
    {
    }

    /// <summary>
    /// Ranks start at 0 and rise by one at each split. For example, if entries 2 and 4 split, five
    /// entries get ranks 0,0,1,1,2.
    /// </summary>
    public static void AssignGroups(GridLayout3 txtFragment)
    {
        Profiler2.StartProfile(StringDecoder2.GetString(1579382331));
        int index = 0;
        int group = 0;
        RouteGroup lastSplit = null;
        DynamicArray<object> lines = txtFragment.aorl;
        for (int i = 0; i < lines.Count; i++)
        {
            RouteGroup line = (RouteGroup)lines[i];
            // The first entry is never tested because ShouldSplitAt reads the entry before the
            // given index.
            if (index != 0)
            {
                if (ShouldSplitAt(txtFragment, index, lastSplit))
                {
                    // The collapsed flag makes any later ShouldSplitAt call on this entry return
                    // true at once.
                    line.IsCollapsed = true;
                    lastSplit = line;
                    group++;
                }
            }
            line.SetRank(group);
            index++;
        }
        // Runs only after every entry has its rank.
        txtFragment.GroupSegments();
        Profiler2.StopProfile();
    }

    /// <summary>
    /// Classifies the join between two adjacent groups. Standard means keep them together and
    /// Extended means split; ehse sends ShouldSplitAt on to its later tests.
    /// </summary>
    public static ChannelMode2 ResolveJoinKind(RouteGroup previous, RouteGroup current)
    {
        GridLayout3 previousLayout = previous.RouteSettings;
        GridLayout3 currentLayout = current.RouteSettings;
        int matches = 0;
        double width = previousLayout.GetOwner().cdeu;
        // Both cell queries use a band 2 units above and below each group's CenterY, across the
        // previous layout owner's full width.
        DynamicArray<object> currentCells = currentLayout.Style.__n6e86fbe9b61f80184685bba9(0, width, current.CenterY() + 2.0, current.CenterY() - 2.0);
        DynamicArray<object> previousCells = previousLayout.Style.__n6e86fbe9b61f80184685bba9(0, width, previous.CenterY() + 2.0, previous.CenterY() - 2.0);
        bool sameLayout = (object)current.RouteSettings == (object)previousLayout;
        for (int i = 0; i < currentCells.Count; i++)
        {
            object item = currentCells[i];
            for (int j = 0; j < previousCells.Count; j++)
            {
                object item2 = previousCells[j];
                // Two cells match when their layouts differ and the queried values agree within
                // 1.0, or when StringOps.ahgn reports them equal.
                if (((object)previousLayout != (object)currentLayout && PixelMath.AreApproximatelyEqual(StringOps.ahgh(item, StringDecoder2.GetString(1581166661), 847852583, true), StringOps.ahgh(item2, StringDecoder2.GetString(1581166661), 847852583, true), new OptionalValue<double>(1.0, true))) || StringOps.ahgn(item, item2))
                {
                    matches++;
                    if ((matches > 1 && sameLayout) || matches > 2)
                    {
                        return ChannelMode2.Standard;
                    }
                    // With exactly two matches, the check may move one group back or forward, so a
                    // two-cell group is judged by its neighbour. It returns Standard when the
                    // parent track holds only one group.
                    if (matches == 2)
                    {
                        if (HasLinkedNeighbor(previousCells.Count, previous))
                        {
                            if (previous.ParentTrack.aorl.Count == 1)
                            {
                                return ChannelMode2.Standard;
                            }
                            return ResolveJoinKind(previous.PreviousGroup, current);
                        }
                        if (currentCells.Count == 2 && current.NextGroup != null)
                        {
                            if (current.ParentTrack.aorl.Count == 1)
                            {
                                return ChannelMode2.Standard;
                            }
                            return ResolveJoinKind(previous, current.NextGroup);
                        }
                    }
                }
            }
        }
        // If the layouts differ and no early Standard was returned, the groups are always split.
        if ((object)previousLayout != (object)currentLayout)
        {
            return ChannelMode2.Extended;
        }
        // The crossing line lies midway between the two groups' vertical centres. For example,
        // previous 10–20 and current 30–40 give centres 15 and 35, so y = 25.
        double y = (((previous.dmos + previous.dmot) / 2.0) + ((current.dmos + current.dmot) / 2.0)) / 2.0;
        DynamicArray<object> crossing = currentLayout.Style.__nba9db65c8e040d95afe675de(0d, currentLayout.GetOwner().cdeu, y);
        // When nothing crosses y, the first two comparisons reduce to both bands being non-empty,
        // and Extended is returned.
        if (previousCells.Count > crossing.Count && currentCells.Count > crossing.Count && crossing.Count <= 0 && currentCells.Count > 0 && previousCells.Count > 0)
        {
            return ChannelMode2.Extended;
        }
        // The row query sits on the group's centre line, with its x range set 2 units in from dmor
        // and XMin. The filtered result replaces currentCells.
        DynamicArray<object> currentRow = currentLayout.Style.__n6e86fbe9b61f80184685bba9(currentLayout.dmor + 2.0, currentLayout.XMin - 2.0, current.CenterY(), current.CenterY());
        DynamicArray<object> currentWide = new DynamicArray<object>(new object[0]);
        int currentRowCount = currentRow.Count;
        for (int k = 0; k < currentRowCount; k++)
        {
            object item = currentRow.items[k];
            if ((double)StringOps.ahgh(item, StringDecoder2.GetString(1581218582), 4202101, true) - (double)StringOps.ahgh(item, StringDecoder2.GetString(1581168514), 437082891, true) > SpacingThreshold)
            {
                currentWide.Add(item);
            }
        }
        currentCells = currentWide;
        DynamicArray<object> previousRow = previousLayout.Style.__n6e86fbe9b61f80184685bba9(previousLayout.dmor + 2.0, previousLayout.XMin - 2.0, previous.CenterY(), previous.CenterY());
        DynamicArray<object> previousWide = new DynamicArray<object>(new object[0]);
        int previousRowCount = previousRow.Count;
        for (int k = 0; k < previousRowCount; k++)
        {
            object item = previousRow.items[k];
            if ((double)StringOps.ahgh(item, StringDecoder2.GetString(1581218582), 4202101, true) - (double)StringOps.ahgh(item, StringDecoder2.GetString(1581168514), 437082891, true) > SpacingThreshold)
            {
                previousWide.Add(item);
            }
        }
        previousCells = previousWide;
        // The alignment test runs only when either filtered list has more than two cells.
        // Otherwise the result is ehse.
        if ((currentCells.Count > 2) || (previousCells.Count > 2))
        {
            int aligned = 0;
            for (int i = 0; i < currentCells.Count; i++)
            {
                object item = currentCells[i];
                for (int j = 0; j < previousCells.Count; j++)
                {
                    object item2 = previousCells[j];
                    if (PixelMath.AreApproximatelyEqual(StringOps.ahgh(item, StringDecoder2.GetString(1581166661), 847852583, true), StringOps.ahgh(item2, StringDecoder2.GetString(1581166661), 847852583, true), default(OptionalValue<double>)))
                    {
                        aligned++;
                    }
                }
            }
            // For example, 12 cells with 2 aligned give 6 > 5, and stop counts of 9 and 4 give
            // 2.25 > 1.5. Both conditions hold, so the pair counts as poorly aligned.
            if (aligned == 0 || (Math.Max((double)currentCells.Count, (double)previousCells.Count) / aligned > 5.0 && Math.Max((double)current.GetStops().Count, (double)previous.GetStops().Count) / Math.Min((double)current.GetStops().Count, (double)previous.GetStops().Count) > 1.5))
            {
                if (IsNarrowSegment(previousCells.Count, currentCells.Count, previous, current))
                {
                    return ChannelMode2.ehse;
                }
                return ChannelMode2.Extended;
            }
        }
        return ChannelMode2.ehse;
    }

    /// <summary>
    /// Returns true only for exactly two cells on a group that has a predecessor.
    /// </summary>
    public static bool HasLinkedNeighbor(int colCount, RouteGroup nlinPrev)
    {
        if (colCount == 2)
        {
            return nlinPrev.PreviousGroup != null;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// True when the previous side has more than one cell, the current side has none, and
    /// LeadDistance is below 60% of the first bar's height. A bar height of 20 gives a limit of 12.
    /// </summary>
    public static bool IsNarrowSegment(int pgInstCols, int pgCnt, RouteGroup nlinPrev, RouteGroup nlin)
    {
        if ((pgInstCols > 1) && (pgCnt == 0))
        {
            return nlin.LeadDistance < nlin.GetFirstStop().GetFirstBar().Height() * 0.6;
        }
        return false;
    }

    /// <summary>
    /// For heights of 10 and 12, the gap must exceed 21.6 for a lone stop with no upper anchor, or
    /// 36 in any case. The region spanning both groups must also be empty.
    /// </summary>
    public static bool IsGapBridgeable(RouteGroup nlin, RouteGroup nlinPrev, double pgColWidth, GridLayout3 parent)
    {
        double height = Math.Max((double)nlin.Height(), (double)nlinPrev.Height());
        if ((nlin.GetStops().Count == 1 && !nlin.GetFirstStop().HasUpperAnchor() && pgColWidth > height * 1.8) || pgColWidth > height * 3.0)
        {
            if (parent.Style.__n6e86fbe9b61f80184685bba9(Math.Min((double)nlin.dmor, (double)nlinPrev.dmor), Math.Max((double)nlin.XMin, (double)nlinPrev.XMin), nlinPrev.dmot - nlinPrev.Height(), nlin.dmos + nlin.Height()).Count == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Needs li ≥ 1, because it reads the entry at li − 1. AssignGroups only calls it that way.
    /// </summary>
    public static bool ShouldSplitAt(GridLayout3 txtFragment, int li, RouteGroup lastSplit)
    {
        RouteGroup nlin = (RouteGroup)txtFragment.aorl[li];
        if (nlin.IsCollapsed)
        {
            return true;
        }
        RouteGroup nlinPrev = (RouteGroup)txtFragment.aorl[li - 1];
        double pgColWidth = nlin.CombinedSpanEnd(nlinPrev);
        ChannelMode2 joinKind = ResolveJoinKind(nlinPrev, nlin);
        // Standard means no split and Extended means split. Only ehse goes on to the gap and pair
        // tests below.
        if ((object)joinKind == (object)ChannelMode2.Standard)
        {
            return false;
        }
        else
        {
            if ((object)joinKind == (object)ChannelMode2.Extended)
            {
                return true;
            }
            if (li > 0 && IsGapBridgeable(nlin, nlinPrev, pgColWidth, txtFragment))
            {
                return true;
            }
            int lookBack = 2;
            // At li == 1, the look-back shrinks to one entry so the window does not start below
            // index 0.
            if (li < 1 || (li == 1 && ((ChartNode)nlin.GetStops()[0]).HasOpenNode()))
            {
                return false;
            }
            if (li == 1)
            {
                lookBack = 1;
            }
            // For example, 10 and 3 stops give a ratio of 3.33, which is below 5, so the counts
            // count as similar.
            bool similarCounts = Math.Max((double)nlin.GetStops().Count, (double)nlinPrev.GetStops().Count) / Math.Min((double)nlin.GetStops().Count, (double)nlinPrev.GetStops().Count) < 5.0;
            bool singleStop = nlin.GetStops().Count == 1 || nlinPrev.GetStops().Count == 1;
            // Both groups must be closer than 95% of their height divided by Padding.
            if (pgColWidth < nlin.Height() * 0.95 / nlin.Padding && pgColWidth < nlinPrev.Height() * 0.95 / nlinPrev.Padding && (similarCounts || singleStop))
            {
                return false;
            }
            int start = li - lookBack;
            for (int i = start; i < li; i++)
            {
                RouteGroup other = (RouteGroup)txtFragment.aorl[i];
                if (HasConflictingPairs(nlin, other))
                {
                    return false;
                }
            }
            // The look-ahead is capped so indexes stay in range. With 6 entries and li = 4, 6 ≤ 7,
            // so lookAhead becomes 1 and the loop visits indexes 4 and 5.
            int lookAhead = 3;
            if (txtFragment.aorl.Count <= (li + lookAhead))
            {
                lookAhead = txtFragment.aorl.Count - li - 1;
            }
            for (int i = li; i < li + lookAhead + 1; i++)
            {
                RouteGroup other = (RouteGroup)txtFragment.aorl[i];
                // The conflict check is skipped only when both groups have both flags set.
                if (!nlinPrev.__nb462dddab3ffa2085225ec8f() || !other.__nb462dddab3ffa2085225ec8f() || !nlinPrev.HasUpperSpacer() || !other.HasUpperSpacer())
                {
                    if (HasConflictingPairs(nlinPrev, other))
                    {
                        return false;
                    }
                }
            }
            if (nlinPrev.GetStops().Count >= MinChainLength && nlin.GetStops().Count >= MinChainLength)
            {
                if (nlinPrev.IsCollapsed)
                {
                    return false;
                }
                if (li > 1 && ((RouteGroup)txtFragment.aorl[li - 2]).GetStops().Count == 1)
                {
                    return false;
                }
            }
            if (!nlinPrev.IsCollapsed && nlinPrev.PreviousGroup != null)
            {
                // No split when the previous group's own gap to its predecessor is at least this
                // gap minus 1 and is smaller than the current group's height.
                double previousWidth = nlinPrev.CombinedSpanEnd(nlinPrev.PreviousGroup);
                if (previousWidth + 1.0 >= pgColWidth && previousWidth < nlin.Height())
                {
                    return false;
                }
            }
            if (lastSplit != null && HasConflictingPairs(nlin, lastSplit) && nlin.GetStops().Count > 2)
            {
                return false;
            }
            // Reached only after every no-split test has failed.
            return true;
        }
    }

    public static bool SameVerticalTrack(ChartNode ntln, ChartNode ntln2)
    {
        if (!ntln.HasUpperSpacer() || !ntln2.HasUpperSpacer())
        {
            return false;
        }
        // −1 in fdbj marks an unset track, and an unset track never matches.
        if (ntln.dmoy.fdbj == -1d)
        {
            return false;
        }
        return ntln.dmoy.fdbj == ntln2.dmoy.fdbj;
    }

    public static bool SameHorizontalTrack(ChartNode ntln, ChartNode ntln2)
    {
        if (!ntln.__nb462dddab3ffa2085225ec8f() || !ntln2.__nb462dddab3ffa2085225ec8f())
        {
            return false;
        }
        if (ntln.dmow.fdbj == -1d)
        {
            return false;
        }
        return ntln.dmow.fdbj == ntln2.dmow.fdbj;
    }

    public static bool IsAlignedPair(ChartNode ntln, ChartNode ntln2)
    {
        if (!SameVerticalTrack(ntln, ntln2))
        {
            return SameHorizontalTrack(ntln, ntln2);
        }
        return true;
    }

    /// <summary>
    /// True when neither node has a lower anchor, or both have lower anchors and neither has an
    /// upper anchor, or both have upper anchors.
    /// </summary>
    public static bool IsTerminalPair(ChartNode ntln, ChartNode ntln2)
    {
        if (!ntln.HasLowerAnchor() && !ntln2.HasLowerAnchor())
        {
            return true;
        }
        if (ntln.HasLowerAnchor() && ntln2.HasLowerAnchor() && !ntln.HasUpperAnchor() && !ntln2.HasUpperAnchor())
        {
            return true;
        }
        if (ntln.HasUpperAnchor())
        {
            return ntln2.HasUpperAnchor();
        }
        return false;
    }

    /// <summary>
    /// True only when neither node has an upper spacer or the __nb462dddab3ffa2085225ec8f flag.
    /// </summary>
    public static bool IsOutgoingOnly(ChartNode ntln, ChartNode ntln2)
    {
        if (ntln.HasUpperSpacer() || ntln2.HasUpperSpacer() || ntln.__nb462dddab3ffa2085225ec8f())
        {
            return false;
        }
        return !ntln2.__nb462dddab3ffa2085225ec8f();
    }

    /// <summary>
    /// Compares the fdbk of one node's dmov with the other node's dmox, in either direction.
    /// </summary>
    public static bool IsCrossAligned(ChartNode ntln, ChartNode ntln2)
    {
        if (ntln.HasLowerAnchor() && ntln2.HasUpperAnchor() && ntln.dmov.fdbk == ntln2.dmox.fdbk)
        {
            return true;
        }
        if (ntln2.HasLowerAnchor() && ntln.HasUpperAnchor())
        {
            return ntln2.dmov.fdbk == ntln.dmox.fdbk;
        }
        return false;
    }

    public static bool IsNearParallel(ChartNode ntln, ChartNode ntln2)
    {
        // Tolerances are 1.5 for dmor and 0.5 for XMin. XMin may also differ by up to 1.5 if
        // ntln2's count-index condition holds.
        if (PixelMath.AreApproximatelyEqual(ntln.dmor, ntln2.dmor, new OptionalValue<double>(1.5, true)) || PixelMath.AreApproximatelyEqual(ntln.XMin, ntln2.XMin, new OptionalValue<double>(0.5, true)) || (PixelMath.AreApproximatelyEqual(ntln.XMin, ntln2.XMin, new OptionalValue<double>(1.5, true)) && ntln2.GetCountIndex().__nc776caaf8b7721f325242e19() < ntln2.GetCountIndex().__n90b7b3687e1cf131a0ea4230()))
        {
            return true;
        }
        return PixelMath.AreApproximatelyEqual(ntln.__n4d4ad6fdefa16f0cca079e9b(), ntln2.__n4d4ad6fdefa16f0cca079e9b(), new OptionalValue<double>(1.0, true));
    }

    public static bool HasConflictingPairs(RouteGroup nlin, RouteGroup nlinPrev)
    {
        bool first = true;
        DynamicArray<object> stops = nlin.GetStops();
        for (int i = 0; i < stops.Count; i++)
        {
            ChartNode ntln = (ChartNode)stops[i];
            if (first)
            {
                first = false;
                // Only the first stop is skipped when it is separated from the other group's first
                // stop. All later stops are always compared.
                if (ntln.IsSeparatedFrom((ChartNode)nlinPrev.GetStops()[0]))
                {
                    continue;
                }
            }
            DynamicArray<object> otherStops = nlinPrev.GetStops();
            for (int j = 0; j < otherStops.Count; j++)
            {
                ChartNode ntln2 = (ChartNode)otherStops[j];
                if ((IsAlignedPair(ntln, ntln2) || IsOutgoingOnly(ntln, ntln2)) && (IsTerminalPair(ntln, ntln2) || IsCrossAligned(ntln, ntln2)))
                {
                    // Returning false here ends the whole search, even if later stops would
                    // conflict.
                    if (nlin.GetStops().Count == 1 && IsOutgoingOnly(ntln, ntln2) && (object)nlin.RouteSettings != (object)nlinPrev.RouteSettings)
                    {
                        return false;
                    }
                    if (IsNearParallel(ntln, ntln2))
                    {
                        return true;
                    }
                    if (nlinPrev.GetStops().Count == 1 && nlin.GetStops().Count > 2 && ntln.IsSeparatedFrom(ntln2) && IsOverlappingRange(ntln, ntln2))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when ntln2's range starts after ntln.dmor minus its extent and ends before ntln.XMin
    /// plus its next offset.
    /// </summary>
    public static bool IsOverlappingRange(ChartNode ntln, ChartNode ntln2)
    {
        if (ntln2.dmor > ntln.dmor - ntln.GetExtent() && ntln2.XMin < ntln.XMin + ntln.GetNextOffset())
        {
            return true;
        }
        return false;
    }
}
