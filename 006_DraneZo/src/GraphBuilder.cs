/*
 * Static passes over a layout's word boxes and over chart nodes held in route groups. RunPipeline
 * links each word to later words as Next/Previous neighbours. Its RunMerging step either marks
 * overlapping words for removal or links them as Below/Above, and each box keeps the nearest
 * candidate on each side together with its distance. UpdateStats, which ProcessAll runs for each
 * word, counts runs of aligned children. For chart nodes, RecomputeNode refills the counters,
 * FindMinDistance pairs partners, and ApplyRemovals merges or collapses stops group by group.
 */
using System;

internal sealed class GraphBuilder : DynamicMemberBase
{
    public GraphBuilder()
    {
        Initialize(this);
    }

    protected static void Initialize(GraphBuilder builder)
    {
    }

    /// <summary>
    /// Treats the pair as overlapping when the signed distance is below minus a third of the
    /// smaller height and the overlap height exceeds a third of the smaller width. Example: heights
    /// 12 and 9 give a bound of -3, so a distance of -4 qualifies; with widths 30 and 60 the
    /// overlap height must exceed 10.
    /// </summary>
    public static bool TryMerge(double distance, WordBox first, WordBox second, GridLayout3 layout)
    {
        if (distance < 0d
            && distance < -(Math.Min(first.Height(), second.Height()) / 3d)
            && first.OverlapHeight(second) > Math.Min(first.Width(), second.Width()) / 3d)
        {
            // The first box wins when both have transparency. The first box is only marked here,
            // while a marked second box is also removed from Templates at once.
            if (first.HasTransparency())
            {
                first.IsMarked = true;
                return true;
            }

            if (second.HasTransparency())
            {
                second.IsMarked = true;
                layout.Templates.Remove(second);
                return true;
            }
        }

        // Returning false lets the caller go on to TryLink, including for overlapping pairs where
        // neither box has transparency.
        return false;
    }

    /// <summary>
    /// Returns true to tell the caller to stop scanning, which happens when the boxes are not
    /// separated. Otherwise it records the pair as vertical neighbours and returns false so that
    /// scanning goes on.
    /// </summary>
    public static bool TryLink(WordBox first, WordBox second, GridLayout3 layout)
    {
        if (!first.IsSeparatedFrom(second))
        {
            return true;
        }

        // Negative spans are clamped to zero, so overlapping boxes compete as distance 0.
        double distance = Math.Max(0d, first.CombinedSpanEnd(second));
        if (first.IsAfterStart(second))
        {
            // Tolerance2 and Threshold hold the distance of the current Below and Above links, so
            // each box keeps its nearest candidate. Ties keep the earlier candidate because the
            // test is strict. Example: a Below at distance 5 is replaced by a candidate at 3 but
            // not by one at 5 or 7.
            if (first.Below == null || distance < first.Tolerance2)
            {
                first.Below = second;
                first.Tolerance2 = distance;
            }

            if (second.Above == null || distance < second.Threshold)
            {
                second.Above = first;
                second.Threshold = distance;
            }
        }
        else
        {
            // When first is not after the start of second, the roles swap: second takes first as
            // Below, and first takes second as Above.
            if (second.Below == null || distance < second.Tolerance2)
            {
                second.Below = first;
                second.Tolerance2 = distance;
            }

            if (first.Above == null || distance < first.Threshold)
            {
                first.Above = second;
                first.Threshold = distance;
            }
        }

        // Every separated pair is linked horizontally, whether or not either nearest link changed.
        first.LinkHorizontally(second);
        return false;
    }

    /// <summary>
    /// Compares each unmarked, non-synthetic, non-ignored, unclamped word with every later word and
    /// stops at the first later word for which TryLink asks to stop. Marked words reached by the
    /// outer loop are removed from Templates.
    /// </summary>
    public static void RunMerging(GridLayout3 layout)
    {
        Profiler2.StartProfile(StringDecoder2.GetString(1579382687));
        int index = 0;
        DynamicArray<object> words = layout.Templates;
        while (index < words.Count)
        {
            WordBox word = (WordBox)words[index];
            // The index is advanced before a marked word is removed. Removal shifts the next word
            // into the current slot, so the index is moved back to that slot.
            int current = index++;
            if (word.IsMarked)
            {
                layout.Templates.Remove(word);
                index = current;
            }
            else if (!word.IsSynthetic && !word.IsIgnored && !word.ClampSize)
            {
                int count = layout.Templates.Count;
                for (int next = current + 1; next < count; next++)
                {
                    WordBox other = (WordBox)layout.Templates[next];
                    // Because of short-circuiting, TryLink runs only when TryMerge returned false,
                    // and the loop breaks only when TryLink returns true; a successful merge just
                    // moves on to the next word.
                    if (other != null
                        && !other.IsSynthetic
                        && !other.IsIgnored
                        && !other.IsMarked
                        && !TryMerge(word.CombinedSpanEnd(other), word, other, layout)
                        && TryLink(word, other, layout))
                    {
                        break;
                    }
                }
            }
        }

        Profiler2.StopProfile();
    }

    /// <summary>
    /// Mirror of TryLink for the Next and Previous links. It asks the caller to stop unless the
    /// overlap percentage exceeds 10 and the overlap height percentage is below 100. For example,
    /// 25 and 60 pass, while 8 or 100 stop the scan.
    /// </summary>
    public static bool TryLinkNear(WordBox first, WordBox second)
    {
        if (!(first.OverlapPercentage(second) > 10d && first.OverlapHeightPercent(second) < 100d))
        {
            return true;
        }

        // The gap is clamped at zero as in TryLink. RightGap and LeftGap hold the gap to the
        // current Next and Previous, so the nearest candidate wins and ties are kept.
        double gap = Math.Max(0d, first.CombinedHeight(second));
        if (first.IsBelowOther(second))
        {
            if (first.Next == null || gap < first.RightGap)
            {
                first.Next = second;
                first.RightGap = gap;
            }

            if (second.Previous == null || gap < second.LeftGap)
            {
                second.Previous = first;
                second.LeftGap = gap;
            }
        }
        else
        {
            // When first is not below second, the roles swap: second takes first as Next, and
            // first takes second as Previous.
            if (second.Next == null || gap < second.RightGap)
            {
                second.Next = first;
                second.RightGap = gap;
            }

            if (first.Previous == null || gap < first.LeftGap)
            {
                first.Previous = second;
                first.LeftGap = gap;
            }
        }

        // Every pair that passed the overlap test is linked vertically.
        first.LinkVertically(second);
        return false;
    }

    /// <summary>
    /// Same scan shape as RunMerging but without marking or removal: each eligible word is tried
    /// against later non-synthetic, non-ignored words until TryLinkNear asks to stop. Marked words
    /// are not skipped here.
    /// </summary>
    public static void LinkNeighbors(GridLayout3 layout)
    {
        Profiler2.StartProfile(StringDecoder2.GetString(1579382706));
        int index = 0;
        DynamicArray<object> words = layout.Templates;
        while (index < words.Count)
        {
            WordBox word = (WordBox)words[index];
            int current = index++;
            if (!word.IsSynthetic && !word.IsIgnored && !word.ClampSize)
            {
                int count = layout.Templates.Count;
                for (int next = current + 1; next < count; next++)
                {
                    WordBox other = (WordBox)layout.Templates[next];
                    if (!other.IsSynthetic && !other.IsIgnored && TryLinkNear(word, other))
                    {
                        break;
                    }
                }
            }
        }

        Profiler2.StopProfile();
    }

    /// <summary>
    /// Computes the region shared by all words: the largest XMin and YMin and the smallest XMax and
    /// YMax. The two minimums start at the owner's width and height, and the two maximums start at
    /// 0. Example: boxes spanning x 10–50 and 20–40 give maxXMin 20 and minXMax 40. With no words,
    /// the owner's width and height and two zeros are passed.
    /// </summary>
    public static void UpdateBounds(GridLayout3 layout)
    {
        double minXMax = layout.GetOwner().Width;
        double minYMax = layout.GetOwner().Height;
        double maxYMin = 0d;
        double maxXMin = 0d;
        DynamicArray<object> words = layout.Templates;
        for (int index = 0; index < words.Count; index++)
        {
            WordBox word = (WordBox)words[index];
            maxYMin = Math.Max(maxYMin, word.YMin);
            maxXMin = Math.Max(maxXMin, word.XMin);
            minYMax = Math.Min(minYMax, word.YMax);
            minXMax = Math.Min(minXMax, word.XMax);
        }

        layout.UpdateBounds(minXMax, maxXMin, maxYMin, minYMax, true);
    }

    /// <summary>
    /// Runs UpdateStats on every word in Templates inside a profiling section.
    /// </summary>
    public static void ProcessAll(GridLayout3 layout)
    {
        Profiler2.StartProfile(StringDecoder2.GetString(1579382374));
        DynamicArray<object> words = layout.Templates;
        for (int index = 0; index < words.Count; index++)
        {
            UpdateStats((WordBox)words[index]);
        }

        Profiler2.StopProfile();
    }

    /// <summary>
    /// start is 0 minus the length difference, which is zero or negative. The loop walks the longer
    /// string from offset to its end and compares each character with the shorter string at
    /// position minus offset.
    /// </summary>
    public static bool SuffixMatches(string first, string second)
    {
        int longest = PixelMath.Max(first.Length, second.Length);
        int start = PixelMath.Min(first.Length, second.Length) - longest;
        string longer = first;
        string shorter = second;
        int offset = first.Length - second.Length;
        if (offset < 0)
        {
            longer = second;
            shorter = first;
            offset = -offset;
        }

        int end = longest;
        // Example: "hello" and "lo" give offset 3, so positions 3 and 4 of "hello" are compared
        // with positions 0 and 1 of "lo", and the result is true. An empty shorter string makes
        // the offset equal to the longer length, so the loop is skipped and the result is true.
        for (int position = offset; position < end; position++)
        {
            if (StringFunctions.CharAtOptional(longer, position).Value != StringFunctions.CharAtOptional(shorter, position - offset).Value)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Walks the Previous chains of both boxes leftwards in step, prepending each box's text and
    /// adding its width. It returns true only if the gathered texts are equal and the total widths
    /// agree within a tenth of the left width; for example, 40 gives a tolerance of 4. It fails at
    /// once when first has no Previous but second has one.
    /// </summary>
    public static bool IsCompatible(WordBox first, WordBox second)
    {
        WordBox left = first.Previous;
        WordBox right = second.Previous;
        string leftText = string.Empty;
        string rightText = string.Empty;
        double leftWidth = 0d;
        double rightWidth = 0d;
        if (left == null && right != null)
        {
            return false;
        }

        while (left != null)
        {
            // Applies only while the gathered left text is still empty, which covers the first
            // step. The gap from first to its nearest left box must not exceed three average
            // widths of that box.
            if (leftText == string.Empty && left != null && left.CombinedHeight(first) > left.GetAverageWidth() * 3d)
            {
                return false;
            }

            leftText = StringOps.Concat(left.GetText(), leftText);
            leftWidth += left.Width();
            if (right != null)
            {
                rightText = StringOps.Concat(right.GetText(), rightText);
                rightWidth += right.Width();
            }

            // Whenever the gathered texts reach the same length, the right edges of the current
            // left and right boxes must match within 1.
            if (left != null && right != null && leftText.Length == rightText.Length
                && !PixelMath.AreApproximatelyEqual(left.XMax, right.XMax, new OptionalValue<double>(1d, true)))
            {
                return false;
            }

            // A gap to the next box further left that is wider than three average widths of this
            // box rejects the pair.
            if (left.Previous != null && left.Previous.CombinedHeight(left) > left.GetAverageWidth() * 3d)
            {
                return false;
            }

            left = left.Previous;
            // Once the right chain has run out, the walk stops after this step, and no further
            // left boxes are read.
            if (right == null)
            {
                break;
            }

            right = right.Previous;
        }

        return leftText == rightText && PixelMath.AreApproximatelyEqual(leftWidth, rightWidth, new OptionalValue<double>(leftWidth / 10d, true));
    }

    /// <summary>
    /// For a non-synthetic, non-ignored word, counts runs of aligned children: top-aligned in
    /// Delta, bottom-aligned in Gamma and midpoint-aligned in Epsilon. A run grows on an aligned
    /// child that meets its extra conditions; an aligned child that fails them leaves the count
    /// unchanged. A run restarts at 0 on a non-aligned child that is after the word's start, and
    /// ends at any other child. The scan stops once all three runs have ended. Synthetic, ignored
    /// and IsCompatible children are skipped.
    /// </summary>
    public static void UpdateStats(WordBox word)
    {
        if (word.IsSynthetic || word.IsIgnored)
        {
            return;
        }

        word.AcceptLeftVisitor();
        bool topDone = false;
        bool bottomDone = false;
        bool middleDone = false;
        DynamicArray<object> children = word.GetChildren();
        int index = 0;
        while (index < children.Count)
        {
            WordBox other = (WordBox)children[index];
            index++;
            if (other.IsSynthetic)
            {
                continue;
            }

            if (other.IsIgnored || IsCompatible(other, word))
            {
                continue;
            }

            if (!topDone)
            {
                if (word.HasSameTop(other))
                {
                    if (word.StartStyle == other.StartStyle)
                    {
                        // Because && binds tighter than ||, a top match counts when either
                        // Previous is missing, or when all four of these hold: the Previous widths
                        // differ, their texts differ, LeftGap is at least 1, and LeftGap is not
                        // about the box width.
                        if (other.Previous == null
                            || word.Previous == null
                            || !PixelMath.AreApproximatelyEqual(other.Previous.Width(), word.Previous.Width(), default(OptionalValue<double>))
                                && !(other.Previous.GetText() == word.Previous.GetText())
                                && !(other.LeftGap < 1d)
                                && !PixelMath.AreApproximatelyEqual(other.LeftGap, other.Width(), default(OptionalValue<double>)))
                        {
                            word.GetCountIndex().SetDelta(word.GetCountIndex().GetDelta() + 1);
                        }
                    }
                }
                else if (other.IsAfterStart(word))
                {
                    word.GetCountIndex().SetDelta(0);
                }
                else
                {
                    topDone = true;
                }
            }

            if (!bottomDone)
            {
                if (word.HasSameBottom(other))
                {
                    // A bottom match needs the same EndStyle and either a missing Next on one side
                    // or a right gap over 1.
                    if (word.EndStyle == other.EndStyle && (other.Next == null || word.Next == null || other.RightGap > 1d))
                    {
                        word.GetCountIndex().SetGamma(word.GetCountIndex().GetGamma() + 1);
                    }
                }
                else if (other.IsAfterStart(word))
                {
                    word.GetCountIndex().SetGamma(0);
                }
                else
                {
                    bottomDone = true;
                }
            }

            if (!middleDone)
            {
                if (word.HasSameMidpoint(other))
                {
                    // A midpoint match needs both boxes to have equal start and end styles. On
                    // each side where the other box has a neighbour, its gap must exceed 2.
                    if (word.EndStyle == word.StartStyle
                        && other.EndStyle == other.StartStyle
                        && (other.Previous == null || other.LeftGap > 2d)
                        && (other.Next == null || other.RightGap > 2d))
                    {
                        word.GetCountIndex().SetEpsilon(word.GetCountIndex().GetEpsilon() + 1);
                    }
                }
                else if (other.IsAfterStart(word))
                {
                    word.GetCountIndex().SetEpsilon(0);
                }
                else
                {
                    middleDone = true;
                }
            }

            if (topDone & bottomDone & middleDone)
            {
                break;
            }
        }

        word.AcceptLeftVisitor();
        LayoutBox2 previous = null;
        DynamicArray<object> neighbors = word.GetNeighbors();
        // Flags the word when two neighbours that are adjacent in list order overlap in height by
        // more than 10 percent; the flag is only ever set here, never cleared.
        for (int position = 0; position < neighbors.Count; position++)
        {
            IntervalNode neighbor = (IntervalNode)neighbors[position];
            if (previous != null && neighbor.OverlapHeightPercent(previous) > 10d)
            {
                word.HasOverlappingNeighbors = true;
            }

            previous = neighbor;
        }
    }

    /// <summary>
    /// Calls TakeSnapshot on every stop of every group in the command.
    /// </summary>
    public static void ResetSegments(Command command)
    {
        DynamicArray<object> groups = command.Groups;
        for (int index = 0; index < groups.Count; index++)
        {
            RouteGroup group = (RouteGroup)groups[index];
            DynamicArray<object> stops = group.GetStops();
            for (int position = 0; position < stops.Count; position++)
            {
                ChartNode node = (ChartNode)stops[position];
                node.TakeSnapshot();
            }
        }
    }

    /// <summary>
    /// Calls Finish on every stop of every group in the command.
    /// </summary>
    public static void FinishSegments(Command command)
    {
        DynamicArray<object> groups = command.Groups;
        for (int index = 0; index < groups.Count; index++)
        {
            RouteGroup group = (RouteGroup)groups[index];
            DynamicArray<object> stops = group.GetStops();
            for (int position = 0; position < stops.Count; position++)
            {
                ChartNode node = (ChartNode)stops[position];
                node.Finish();
            }
        }
    }

    /// <summary>
    /// Calls Finish on every word in Templates.
    /// </summary>
    public static void FinishNodes(GridLayout3 layout)
    {
        DynamicArray<object> words = layout.Templates;
        for (int index = 0; index < words.Count; index++)
        {
            WordBox word = (WordBox)words[index];
            word.Finish();
        }
    }

    /// <summary>
    /// Makes second the Partner of first when the two are separated, first is after second's start,
    /// and either first has no Partner yet or the span beats the running distance; that span
    /// becomes the returned distance. Example, starting from -1: A takes B at span 5 (distance 5),
    /// then C at span 3 (distance 3). D, which has no partner, then takes E at span 8, so the
    /// distance rises to 8.
    /// </summary>
    public static double UpdateNearest(ChartNode first, ChartNode second, double distance)
    {
        if (ReferenceEquals(first, second))
        {
            return distance;
        }

        if (first.IsSeparatedFrom(second) && first.IsAfterStart(second))
        {
            if (first.Partner == null || first.CombinedSpanEnd(second) < distance)
            {
                distance = first.CombinedSpanEnd(second);
                first.Partner = second;
                second.Previous = first;
            }

            // Every separated pair with first after the start is linked horizontally, even when
            // the partner does not change.
            first.LinkHorizontally(second);
        }

        // Independently of the partner test, overlapping pairs with first below second are linked
        // vertically.
        if (first.OverlapsNode(second) && first.IsBelowOther(second))
        {
            first.LinkVertically(second);
        }

        return distance;
    }

    /// <summary>
    /// Feeds every ordered pair of stops through UpdateNearest. The first pass covers all groups of
    /// the command, including pairs within one group; a stop paired with itself is ignored. The
    /// second pass covers the layout's groups. The running distance starts at -1 and carries over
    /// from the command pass to the layout pass. A null argument skips its pass.
    /// </summary>
    public static void FindMinDistance(Command command, GridLayout3 layout)
    {
        double distance = -1d;
        if (command != null)
        {
            DynamicArray<object> groups = command.Groups;
            for (int index = 0; index < groups.Count; index++)
            {
                RouteGroup group = (RouteGroup)groups[index];
                DynamicArray<object> stops = group.GetStops();
                for (int position = 0; position < stops.Count; position++)
                {
                    ChartNode node = (ChartNode)stops[position];
                    DynamicArray<object> otherGroups = command.Groups;
                    for (int otherIndex = 0; otherIndex < otherGroups.Count; otherIndex++)
                    {
                        RouteGroup otherGroup = (RouteGroup)otherGroups[otherIndex];
                        DynamicArray<object> otherStops = otherGroup.GetStops();
                        for (int otherPosition = 0; otherPosition < otherStops.Count; otherPosition++)
                        {
                            ChartNode other = (ChartNode)otherStops[otherPosition];
                            distance = UpdateNearest(node, other, distance);
                        }
                    }
                }
            }
        }

        if (layout != null)
        {
            DynamicArray<object> groups = layout.Groups;
            for (int index = 0; index < groups.Count; index++)
            {
                RouteGroup group = (RouteGroup)groups[index];
                DynamicArray<object> stops = group.GetStops();
                for (int position = 0; position < stops.Count; position++)
                {
                    ChartNode node = (ChartNode)stops[position];
                    DynamicArray<object> otherGroups = layout.Groups;
                    for (int otherIndex = 0; otherIndex < otherGroups.Count; otherIndex++)
                    {
                        RouteGroup otherGroup = (RouteGroup)otherGroups[otherIndex];
                        DynamicArray<object> otherStops = otherGroup.GetStops();
                        for (int otherPosition = 0; otherPosition < otherStops.Count; otherPosition++)
                        {
                            ChartNode other = (ChartNode)otherStops[otherPosition];
                            distance = UpdateNearest(node, other, distance);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Recomputes the counters of every stop in the layout's groups and passes force as an explicit
    /// true.
    /// </summary>
    public static void ForceAll(GridLayout3 layout)
    {
        DynamicArray<object> groups = layout.Groups;
        for (int index = 0; index < groups.Count; index++)
        {
            RouteGroup group = (RouteGroup)groups[index];
            DynamicArray<object> stops = group.GetStops();
            for (int position = 0; position < stops.Count; position++)
            {
                ChartNode node = (ChartNode)stops[position];
                RecomputeNode(node, new OptionalValue<bool>(true, true));
            }
        }
    }

    /// <summary>
    /// Walks the stops of each command group and skips stops that have an open node. Every other
    /// stop is recomputed and its state for the group's rank is cleared. The stop is then either
    /// merged into its parent or used to start a run collapse. A missing apply value counts as
    /// true; with false, nothing is merged or collapsed.
    /// </summary>
    public static void ApplyRemovals(Command command, GridLayout3 layout, OptionalValue<bool> apply)
    {
        OptionalValue<bool> applyChanges = !apply.HasValue ? new OptionalValue<bool>(true, true) : apply;
        DynamicArray<object> groups = command.Groups;
        for (int index = 0; index < groups.Count; index++)
        {
            RouteGroup group = (RouteGroup)groups[index];
            int position = 0;
            // GetStops is read on every step, so each check sees the list as it is after any merge
            // or collapse in this loop.
            while (position < group.GetStops().Count)
            {
                ChartNode node = (ChartNode)group.GetStops()[position];
                if (node.HasOpenNode())
                {
                    position++;
                    continue;
                }

                RecomputeNode(node, default(OptionalValue<bool>));
                node.SetStateForGroup(group.GetRank(), false);
                if (!node.HasSingleNodeFlag() && !node.HasSingleOpenNode() && SegmentMerger3.ShouldMergeSegment(node))
                {
                    if (applyChanges.Value)
                    {
                        // The position is not advanced after a merge, so the same slot is examined
                        // again on the next step.
                        MergeChain(layout, group, node);
                    }
                    else
                    {
                        position++;
                    }
                }
                else
                {
                    if (applyChanges.Value)
                    {
                        CollapseRun(layout, group, position);
                    }

                    position++;
                }
            }
        }
    }

    /// <summary>
    /// Merges node into its Parent, then recomputes the parent's counters and resets the parent's
    /// cluster in the layout.
    /// </summary>
    public static void MergeChain(GridLayout3 layout, RouteGroup group, ChartNode node)
    {
        ChartNode parent = node.Parent;
        parent.MergeInto(node, default(OptionalValue<bool>));
        RecomputeNode(parent, default(OptionalValue<bool>));
        HitGrouper.ResetCluster(parent, layout);
    }

    public static void CollapseRun(GridLayout3 layout, RouteGroup group, int position)
    {
        ChartNode node = (ChartNode)group.GetStops()[position];
        int run = group.CountMergeableRun(position);
        // Reads as run > 2 || (run == 2 && ...): a run of two collapses only if this stop has an
        // upper spacer and the stop two slots later has a lower spacer.
        if (run > 2 || run == 2 && node.HasUpperSpacer() && ((ChartNode)group.GetStops()[position + 2]).HasLowerSpacer())
        {
            for (int step = 0; step < run; step++)
            {
                // Each step merges whichever stop is at position + 1 at that moment into node,
                // then recomputes node and resets its cluster. For example, a run of 3 makes three
                // such merges.
                node.MergeInto((ChartNode)group.GetStops()[position + 1], default(OptionalValue<bool>));
                RecomputeNode(node, default(OptionalValue<bool>));
                HitGrouper.ResetCluster(node, layout);
            }
        }
    }

    /// <summary>
    /// The counters are reset first because both tallies build on the existing values. The right
    /// visitor runs before the direction tally over neighbours (Alpha, Beta, Zeta), and the left
    /// visitor runs before the tally over children (Delta, Gamma, Epsilon).
    /// </summary>
    public static void RecomputeNode(ChartNode node, OptionalValue<bool> force)
    {
        node.GetCountIndex().ResetAll();
        node.AcceptRightVisitor();
        TallyDirections(node, force);
        node.AcceptLeftVisitor();
        TallyNeighbors(node, force);
    }

    public static void TallyDirections(ChartNode node, OptionalValue<bool> force)
    {
        DynamicArray<object> neighbors = node.GetNeighbors();
        for (int index = 0; index < neighbors.Count; index++)
        {
            IntervalNode neighbor = (IntervalNode)neighbors[index];
            // The three tests are independent, so one neighbour can raise Alpha, Beta and Zeta
            // together. Example: YMin 100 against a neighbour's 101.5 is within 2, so Alpha grows
            // by one.
            bool sameYMin = PixelMath.AreApproximatelyEqual(node.YMin, neighbor.YMin, new OptionalValue<double>(2d, true));
            bool sameYMax = PixelMath.AreApproximatelyEqual(node.YMax, neighbor.YMax, new OptionalValue<double>(2d, true));
            bool sameCenter = PixelMath.AreApproximatelyEqual(node.CenterY(), neighbor.CenterY(), new OptionalValue<double>(3d, true));
            if (sameYMin)
            {
                CounterSet counters = node.GetCountIndex();
                counters.SetAlpha(counters.GetAlpha() + 1);
            }

            if (sameYMax)
            {
                CounterSet counters = node.GetCountIndex();
                counters.SetBeta(counters.GetBeta() + 1);
            }

            if (sameCenter)
            {
                CounterSet counters = node.GetCountIndex();
                counters.SetZeta(counters.GetZeta() + 1);
            }
        }
    }

    /// <summary>
    /// Considers only children in the same group as node. In stack it counts consecutive children
    /// that overlap the previous child in width while being separated from it in height, and raises
    /// the node's weight to that count. It also counts runs of right-edge (Delta), left-edge
    /// (Gamma) and centre (Epsilon) alignment.
    /// </summary>
    public static void TallyNeighbors(ChartNode node, OptionalValue<bool> force)
    {
        bool xMaxDone = false;
        bool xMinDone = false;
        bool centerDone = false;
        int stack = 1;
        IntervalNode previous = null;
        DynamicArray<object> children = node.GetChildren();
        for (int index = 0; index < children.Count; index++)
        {
            IntervalNode child = (IntervalNode)children[index];
            if (!ReferenceEquals(((ChartNode)child).GetGroup(), node.GetGroup()))
            {
                continue;
            }

            // Any width overlap with the previous child marks the node visited. The stack grows
            // only when the height overlap is negative, and it resets to 1 when there is no width
            // overlap. Example: three children, each below the last and overlapping it in width,
            // give a stack of 2 then 3, so a weight below 3 becomes 3.
            if (previous != null && previous.OverlapWidth(child) > 0d)
            {
                node.IsVisited = true;
                if (previous.OverlapHeight(child) < 0d)
                {
                    if (!ReferenceEquals(((ChartNode)child).GetGroup(), ((ChartNode)previous).GetGroup()))
                    {
                        continue;
                    }

                    stack++;
                    if (node.GetWeight() < stack)
                    {
                        node.SetWeight(stack);
                    }
                }
            }
            else
            {
                stack = 1;
            }

            // Right edges match within 2.1, left edges within 3 and centres within 2.2. The centre
            // tolerance tightens to 1.5 when either edge already matches.
            bool sameXMax = PixelMath.AreApproximatelyEqual(node.XMax, child.XMax, new OptionalValue<double>(2.1, true));
            bool sameXMin = PixelMath.AreApproximatelyEqual(node.XMin, child.XMin, new OptionalValue<double>(3d, true));
            bool sameCenter = PixelMath.AreApproximatelyEqual(node.CenterX(), child.CenterX(), new OptionalValue<double>(2.2, true));
            if (sameXMax | sameXMin)
            {
                sameCenter = PixelMath.AreApproximatelyEqual(node.CenterX(), child.CenterX(), new OptionalValue<double>(1.5, true));
            }

            // Each run grows on a match, restarts at 0 when the child is after the node's start,
            // and ends at the first other child. Unlike UpdateStats, the loop does not stop once
            // all three runs have ended.
            if (!xMaxDone)
            {
                if (sameXMax)
                {
                    node.GetCountIndex().SetDelta(node.GetCountIndex().GetDelta() + 1);
                }
                else if (child.IsAfterStart(node))
                {
                    node.GetCountIndex().SetDelta(0);
                }
                else
                {
                    xMaxDone = true;
                }
            }

            if (!xMinDone)
            {
                if (sameXMin)
                {
                    node.GetCountIndex().SetGamma(node.GetCountIndex().GetGamma() + 1);
                }
                else if (child.IsAfterStart(node))
                {
                    node.GetCountIndex().SetGamma(0);
                }
                else
                {
                    xMinDone = true;
                }
            }

            if (!centerDone)
            {
                if (sameCenter)
                {
                    node.GetCountIndex().SetEpsilon(node.GetCountIndex().GetEpsilon() + 1);
                }
                else if (child.IsAfterStart(node))
                {
                    node.GetCountIndex().SetEpsilon(0);
                }
                else
                {
                    centerDone = true;
                }
            }

            previous = child;
        }
    }

    /// <summary>
    /// Neighbour linking runs before merging. RunMerging removes marked words from Templates, and
    /// ApplyHighlight runs after that removal.
    /// </summary>
    public static void RunPipeline(GridLayout3 layout)
    {
        LinkNeighbors(layout);
        layout.ApplyBorderToRows();
        RunMerging(layout);
        layout.ApplyHighlight();
    }
}
