/*
 * Splits the segment nodes of each binding into ordered PriceBand groups, and converts and wraps a
 * few related objects. BuildAll prepares each binding and hands it to BuildGroups. BuildGroups
 * walks the binding's items in order and decides for each one whether it opens a new band or joins
 * the current one. That decision chains AreLinked and its helper predicates, which mostly compare
 * a vertical gap from CombinedSpanY against multiples of a node's ComputeWidth and test the node's
 * first and last characters. ProcessAll, UpdateAndCount, ResetAll and ResolveAll then walk every
 * band of every binding in a segment to regroup, merge, relock or reorder them. SizeValueConverter
 * writes and reads a ResizableBox as attributes, and EntryWrapper carries a Source3 inside a
 * ChangeArgs.
 */
using System;

internal sealed class ChainRules : MemberAccessor
{
    /// <summary>
    /// The static constructor sets this to 1. IsIsolated multiplies a binding's character height by
    /// it, so a larger value means neighbouring bindings must be farther away before a binding
    /// counts as isolated.
    /// </summary>
    public static int LengthFactor;
    static ChainRules()
    {
        LengthFactor = 1;
    }
    public ChainRules()
    {
        Setup(this);
    }
    protected static void Setup(ChainRules a)
    {
    }
    /// <summary>
    /// Returns true only when the band exists, holds exactly one item, and that item's text passes
    /// Checks.IsLabelText. A null or empty band yields false without indexing Items.
    /// </summary>
    public static bool IsSingleNamedGroup(PriceBand a)
    {
        if (a == null || a.Items.Count != 1 || !Checks.IsLabelText(((SegmentNode)a.Items[0]).GetText()))
            return false;
        return true;
    }
    /// <summary>
    /// Header entries are skipped, and every other entry must pass AreLinked against the candidate.
    /// A band with no entries, or with only headers, therefore yields true. BuildGroups uses a true
    /// result to start a new band.
    /// </summary>
    public static bool CanAppendToGroup(SegmentNode a, PriceBand b)
    {
        ElementList3<object> entries = b.Items;
        for (int index = 0; index < entries.Count; index++)
        {
            SegmentNode entry = (SegmentNode)entries[index];
            if (entry.IsHeader)
                continue;
            if (!AreLinked(a, entry))
                return false;
        }
        return true;
    }
    /// <summary>
    /// Both nodes must be short (height at most twice their character height) or blank, and d must
    /// be set. With a width of 20, a gap c of 4 passes the quarter-width test because 4 &lt; 5.
    /// </summary>
    public static bool IsMergeCandidate(SegmentNode a, SegmentNode b, double c, bool d)
    {
        if (b.GetHeight() <= b.GetCharHeight() * 2 || b.ComputeIsBlank())
        {
            if (a.GetHeight() <= a.GetCharHeight() * 2 || a.ComputeIsBlank())
            {
                if (d)
                {
                    if (!a.HasNoLeft())
                    {
                        if (HasSameSpacing(b, a) || c < a.ComputeWidth() / 4.0 && !b.OverlapsWith(a))
                            return true;
                    }
                    // This second route needs no left-edge or spacing test: line heights within 3%
                    // are enough, unless b is flagged and a's index contains digits.
                    if (DoubleComparer.IsWithinPercent(b.LineHeight, a.LineHeight, 3.0))
                    {
                        if (!Flags2.IsFlagged(b) || a.GetIndex().GetDigitCount() <= 0)
                            return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Decides whether b stays separate from a, as a cascade of vetoes: any helper that finds a
    /// reason to join returns false, and only a pair that survives every test returns true. The
    /// helpers receive the same gap, so their order decides which rule wins.
    /// </summary>
    public static bool AreLinked(SegmentNode a, SegmentNode b)
    {
        double gap = a.CombinedSpanY(b);
        double maxWidth;
        bool withinNear;
        // All three thresholds scale with a's width. For a width of 10, withinHalf means a gap
        // under 5, withinWide under 15 and withinNear under 23.
        bool withinHalf = gap < a.ComputeWidth() * 0.5;
        bool withinWide = gap < a.ComputeWidth() * 1.5;
        withinNear = gap < a.ComputeWidth() * 2.3;
        // Certain first characters of a veto any separation before any geometry is considered.
        if (a.GetFirstChar() == StringTable5.Lookup(-844758521) || a.GetFirstChar() == StringTable5.Lookup(-844753667) || TextScriptClassifier.IsEmptyValue(a.GetFirstChar()) || a.GetFirstChar() == StringTable5.Lookup(-844756051))
            return false;
        // This is the only early true. A gap between half and 2.3 widths separates the pair when
        // b's own group holds just that one item and b is flagged.
        if (withinNear && !withinHalf && b.Info.Items.Count == 1 && Flags2.IsFlagged(b))
        {
            return true;
        }
        if (withinWide && (TextScriptClassifier.IsDefaultValue(a.GetFirstChar()) || TextScriptClassifier.IsEmptyValue(b.GetLastChar())))
            return false;
        if (withinHalf && TextScriptClassifier.IsZeroLiteral(b.GetLastChar()))
            return false;
        if (IsSingleNamedGroup(b.Info) && Checks.HasLeaderText(a.GetText()))
            return false;
        if (IsCloseMatch(a, b, gap))
            return false;
        if (IsSeparated(a, b, gap))
            return false;
        if (IsMergeCandidate(a, b, gap, withinNear))
            return false;
        if (a.GetActive())
            return false;
        // maxWidth is the wider of the two nodes. It is used by IsLinkedAcross and by the numeric
        // branch below.
        maxWidth = Math.Max((double)a.ComputeWidth(), (double)b.ComputeWidth());
        if (DoubleComparer.IsWithinPercent(b.Info.GetMaxExtent(), gap, 3.0))
            return false;
        if (IsLinkedAcross(a, b, gap, maxWidth))
            return false;
        // This branch applies only when a's index is numeric with fewer than two words, and it
        // keeps such a node together with suitable text in b.
        if (a.GetIndex().IsNumeric() && a.GetIndex().GetWordCount() < 2)
        {
            if (b.GetIndex().IsWord() && b.EndsWithSpace())
            {
                if (withinNear)
                {
                    return false;
                }
            }
            // The ratio is evaluated only when b is not a word. If b has no letters the division
            // gives infinity or NaN, both of which fail the 0.3 test.
            if (b.GetIndex().IsWord() || b.GetIndex().GetUpperCount() / (double)b.GetIndex().GetLetterCount() <= 0.3 && (b.LowerLink == null || b.LowerLink.Left >= b.Left))
            {
                // -1 marks a missing Next. With a non-negative maxWidth it satisfies nextGap <=
                // maxWidth / 3 below, so a node without a successor counts as irregular.
                double nextGap = -1;
                if (a.Next != null)
                    nextGap = a.CombinedSpanY(a.Next);
                double markWidth = 0;
                if (b.GetEndsWithMark())
                    markWidth = b.ComputeWidth() / 4.0;
                if (gap < maxWidth - markWidth && a.OverlapWidth(b) > 1.0)
                {
                    // The spacing counts as irregular when the next gap is very large or very
                    // small, when this gap is small, or when the two gaps are within 25% of each
                    // other. Example: maxWidth 9, gap 8, nextGap 30 gives 30 >= 19.8.
                    bool irregular = nextGap >= maxWidth * 2.2 || nextGap <= maxWidth / 3.0 || gap <= maxWidth / 3.0 || DoubleComparer.IsWithinPercent(gap, nextGap, 25.0);
                    if (irregular && DoubleComparer.IsWithinPercent(b.GetCharHeight(), a.GetCharHeight(), 50.0))
                    {
                        return false;
                    }
                }
            }
        }
        if (withinWide && SegmentMergeRules.CanMergeLeft(b, a))
        {
            return false;
        }
        if (IsNearPair(b, a, gap))
            return false;
        return true;
    }
    /// <summary>
    /// a must end in a numeric character, and b must start with a run that passes HasRunPrefix. The
    /// gap c must then be close to the wider node's width, within 40% when either text contains the
    /// looked-up marker and within 20% otherwise.
    /// </summary>
    public static bool IsNearPair(SegmentNode a, SegmentNode b, double c)
    {
        if (!TextScriptClassifier.IsNumericString(a.GetLastChar()))
        {
            return false;
        }
        if (!HasRunPrefix(b, 0))
        {
            return false;
        }
        if (TextHelper.IndexOf(b.GetText(), StringTable5.Lookup(-844736497), default(Tolerance<int>)) > -1 || TextHelper.IndexOf(a.GetText(), StringTable5.Lookup(-844736497), default(Tolerance<int>)) > -1)
        {
            return DoubleComparer.IsWithinPercent(Math.Max((double)b.ComputeWidth(), (double)a.ComputeWidth()), c, 40.0);
        }
        return DoubleComparer.IsWithinPercent(Math.Max((double)b.ComputeWidth(), (double)a.ComputeWidth()), c, 20.0);
    }
    /// <summary>
    /// Checks that exactly three leading digits come first, counting across following nodes that
    /// sit closer than a third of the width; b is the number of digits already consumed. For "123x"
    /// the fourth character is tested at position 3 and, being no digit, gives true. "1234" gives
    /// false, "12a" gives false, and "123" alone gives true because 3 is not below 3.
    /// </summary>
    public static bool HasRunPrefix(SegmentNode a, int b)
    {
        int length;
        int limit = 4 - b;
        length = a.GetText().Length;
        if (length < limit)
            limit = length;
        int index = 0;
        while (index < limit)
        {
            int position;
            bool isDigit;
            isDigit = TextScriptClassifier.IsDigit(TextHelper.CharIndexAt(a.GetText(), position = index++).Code);
            // b + position is the overall character index across chained nodes, so index 3 is the
            // character after the three digits and must not be a digit.
            if (b + position == 3)
            {
                return !isDigit;
            }
            if (!isDigit)
            {
                return false;
            }
        }
        // This is reached only when this node ran out of characters before index 3. A close Next
        // continues the count, and otherwise fewer than three digits in total fail.
        if (length + b < 4)
        {
            if (a.Next != null && a.CombinedSpanY(a.Next) < a.ComputeWidth() / 3.0)
                return HasRunPrefix(a.Next, b + length);
            if (b + length < 3)
                return false;
        }
        return true;
    }
    public static bool HasSameSpacing(SegmentNode a, SegmentNode b)
    {
        return DoubleComparer.IsWithinPercent(a.Spacing, b.Spacing, 3.0);
    }
    /// <summary>
    /// Judges whether the binding's items are evenly spaced with no dominant gap. A single item
    /// never forms a pair, so maxGap and maxWidth stay 0 and the result is false. Items[0] is read
    /// before the count is checked, so at least one item is expected.
    /// </summary>
    public static bool IsUniformRun(BindingInfo a)
    {
        SegmentNode current;
        double maxGap = 0;
        int maxGapCount = 0;
        int gapCount;
        SegmentNode previous;
        double gap;
        double gapSum = 0;
        gapCount = 0;
        int index;
        double maxWidth = 0;
        previous = null;
        // A flagged first item disqualifies any multi-item run.
        if (Flags2.IsFlagged((SegmentNode)a.Items[0]) && a.Items.Count > 1)
        {
            return false;
        }
        gap = 0;
        index = 0;
        ElementList3<object> entries = a.Items;
        while (index < entries.Count)
        {
            current = (SegmentNode)entries[index++];
            if (previous != null)
            {
                gap = current.CombinedSpanY(previous);
                // maxGapCount counts the gaps approximately equal to the largest one seen so far
                // and resets to 1 when a larger gap appears. Gaps near 0 at the start are counted
                // against the initial maxGap of 0.
                if (DoubleComparer.AreApproximatelyEqual(gap, maxGap, default(Tolerance<double>)))
                {
                    maxGapCount++;
                }
                else if (gap > maxGap)
                {
                    maxGap = gap;
                    maxGapCount = 1;
                }
                maxWidth = Math.Max((double)maxWidth, (double)current.ComputeWidth());
                // Only gaps wider than a quarter of the current width count as real gaps. Each
                // internal space in current is also added as one gap of one width.
                if (gap > current.ComputeWidth() / 4.0)
                {
                    gapSum += gap;
                    gapCount++;
                }
                gapCount += current.SpaceCount;
                gapSum += current.SpaceCount * current.ComputeWidth();
                // A pair three widths or more apart ends the run. Closer pairs also end it when
                // current holds digits or previous holds uppercase letters.
                double limit = Math.Max((double)current.ComputeWidth(), (double)previous.ComputeWidth()) * 3.0;
                if (current.CombinedSpanY(previous) < limit)
                {
                    if (current.GetIndex().GetDigitCount() > 0 || previous.GetIndex().GetUpperCount() > 0)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            previous = current;
        }
        if (gapCount > maxGapCount)
        {
            // This is the mean of the gaps other than the maximal ones. Example: gaps 2, 2 and 8
            // with width 5 and no spaces give (12 - 8) / 2 = 2, and 2 * 2 < 8 rejects the run when
            // Skew is positive.
            double averageGap = (gapSum - maxGap * maxGapCount) / (gapCount - maxGapCount);
            if (averageGap * 2 < maxGap && a.Skew > 0)
            {
                return false;
            }
        }
        // Otherwise the largest gap must stay below twice the widest item. In the example, 8 < 10
        // passes.
        return maxGap < maxWidth * 2;
    }
    /// <summary>
    /// The first and last positions never qualify. The item's gaps to both neighbours must agree
    /// within 5% and be under three widths, and its text must equal the looked-up marker.
    /// </summary>
    public static bool IsIsolatedMiddle(int a, BindingInfo b)
    {
        if (a == 0 || a == b.Items.Count - 1)
            return false;
        SegmentNode current = (SegmentNode)b.Items[a];
        SegmentNode before = (SegmentNode)b.Items[a - 1];
        SegmentNode after = (SegmentNode)b.Items[a + 1];
        if (!DoubleComparer.IsWithinPercent(current.CombinedSpanY(before), current.CombinedSpanY(after), 5))
            return false;
        return current.CombinedSpanY(before) < current.ComputeWidth() * 3 && current.GetText() == StringTable5.Lookup(-844748075);
    }
    /// <summary>
    /// Counts how many items directly after index b repeat text a, each closer than four of its own
    /// widths to its predecessor. The item at b itself is not counted, and the first mismatch or
    /// wide gap stops the count.
    /// </summary>
    public static int CountRepeats(string a, int b, BindingInfo c)
    {
        int count = 0;
        int index;
        index = b + 1;
        while (index < c.Items.Count)
        {
            if (((SegmentNode)c.Items[index]).GetText() != a)
                break;
            if (((SegmentNode)c.Items[index - 1]).CombinedSpanY((SegmentNode)c.Items[index]) >= ((SegmentNode)c.Items[index]).ComputeWidth() * 4)
                break;
            count++;
            index++;
        }
        return count;
    }
    /// <summary>
    /// Needs an item on each side and a gap to the previous item under ten widths. When the
    /// previous text passes IsDefaultValue, both gaps must be exactly equal and all three texts
    /// must pass it. Otherwise the item and the next two must all carry the looked-up marker.
    /// </summary>
    public static bool IsAlternatingRun(int a, BindingInfo b)
    {
        if (a == 0 || a == b.Items.Count - 1)
            return false;
        SegmentNode current = (SegmentNode)b.Items[a];
        SegmentNode before = (SegmentNode)b.Items[a - 1];
        SegmentNode after = (SegmentNode)b.Items[a + 1];
        if (current.CombinedSpanY(before) < current.ComputeWidth() * 10)
        {
            if (TextScriptClassifier.IsDefaultValue(before.GetText()))
            {
                if (current.CombinedSpanY(before) == current.CombinedSpanY(after) && TextScriptClassifier.IsDefaultValue(current.GetText()) && TextScriptClassifier.IsDefaultValue(after.GetText()))
                    return true;
            }
            else if (a < b.Items.Count - 2 && current.GetText() == StringTable5.Lookup(-844757322) && after.GetText() == StringTable5.Lookup(-844757322) && ((SegmentNode)b.Items[a + 2]).GetText() == StringTable5.Lookup(-844757322))
                return true;
        }
        return false;
    }
    /// <summary>
    /// Requires a right anchor, more than one band in the binding and an unflagged band. The item
    /// must then lie within three widths of the band with the same bottom. BuildGroups treats true
    /// as a reason to keep the item in the current band.
    /// </summary>
    public static bool ShouldStartNewGroup(SegmentNode a, PriceBand b)
    {
        if (b.HasRightAnchor() && b.GetBinding().GetBands().Count > 1 && !Flags2.IsFlaggedBand(b))
        {
            if (b.CombinedSpanY(a) < a.ComputeWidth() * 3 && DoubleComparer.AreApproximatelyEqual(b.Bottom, a.Bottom, default(Tolerance<double>)))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// startNew is reset to true for every kept item and then narrowed by the rules below, so later
    /// tests can only cancel a split. between holds the layout elements found between the previous
    /// item and this one, and decides anchors and ranges.
    /// </summary>
    public static void BuildGroups(BlockNode a, BindingInfo b)
    {
        PriceBand band;
        SegmentNode item;
        bool startNew;
        SegmentNode previous;
        int position;
        ElementList3<object> between;
        RangeNode3 lastBounds;
        var firstBounds = new RangeNode3();
        firstBounds.Right = 0;
        firstBounds.Left = 0;
        lastBounds = new RangeNode3();
        lastBounds.Right = a.PageWidth;
        lastBounds.Left = a.PageWidth;
        startNew = false;
        band = new PriceBand();
        bool uniform = IsUniformRun(b);
        previous = null;
        position = 0;
        between = new ElementList3<object>();
        var entries = b.Items;
        bool inRun = false;
        for (var index = 0; index < entries.Count; index++)
        {
            item = (SegmentNode)entries[index];
            // position counts only items that were not skipped. It, not index, is what the
            // neighbour lookups, the isLast test and the run checks use.
            if (!ShouldSkipItem(b, item, position))
            {
                startNew = true;
                previous = null;
                bool isLast = position == b.Items.Count - 1;
                // The first kept item adds the initial band and never splits. firstBounds spans x
                // 0 to 0 at the item's height, so ResolveRange looks from the left page edge.
                if (position == 0)
                {
                    b.AddBand(band);
                    startNew = false;
                    firstBounds.Top = item.Top;
                    firstBounds.Bottom = item.Bottom;
                    between = band.ResolveRange(item, firstBounds, b.Segment.layout);
                }
                else
                {
                    previous = (SegmentNode)b.Items[position - 1];
                    between = b.Segment.layout.SelectWithinSpan(previous, item, true);
                }
                if (startNew)
                {
                    // A header, suppressed or capped item on either side forces a split, unless
                    // the two items overlap vertically by more than 20%.
                    if (item.IsHeader || previous.IsHeader || previous.IsSuppressed || previous.IsCapped)
                    {
                        if (item.OverlapPercentY(previous) > 20.0)
                        {
                            startNew = false;
                        }
                    }
                    else if (between.Count > 0)
                    {
                        // When elements lie between the items, the split stands, and the outgoing
                        // band's alternate range is set from the leftmost of them.
                        band.SetAltRange(IntervalLayout.FindMinByX(between));
                    }
                    else
                    {
                        // An alternating run already in progress absorbs the item, and the run
                        // ends at the first position where IsAlternatingRun fails.
                        if (inRun)
                        {
                            startNew = false;
                            if (!IsAlternatingRun(position, b))
                                inRun = false;
                        }
                        if (startNew)
                        {
                            // A uniformly spaced binding never splits here. Otherwise the split
                            // depends on every non-header entry of the band passing AreLinked.
                            if (uniform)
                            {
                                startNew = false;
                            }
                            else
                            {
                                startNew = CanAppendToGroup(item, band);
                            }
                            // Isolated middles and alternating runs override the previous decision
                            // and start run mode for the following items.
                            if (IsIsolatedMiddle(position, b) || IsAlternatingRun(position, b))
                            {
                                startNew = false;
                                inRun = true;
                            }
                        }
                    }
                }
                // For the first item startNew is already false, so the && stops before the null
                // previous is used.
                if (between.Count == 0)
                {
                    if (startNew && ShouldStartNewGroup(item, band))
                    {
                        startNew = false;
                    }
                    if (startNew && item.IsOverlappingY(previous) && !item.IsHeader && !item.IsSuppressed && !previous.IsCapped)
                    {
                        startNew = false;
                    }
                }
                if (startNew)
                {
                    // The new band's right anchor comes from the rightmost element between the
                    // items, read through ValueConverter2.
                    band = new PriceBand();
                    band.AddEntry(item);
                    if (between.Count > 0)
                    {
                        band.RightAnchor = new SaveState();
                        object rightmost = IntervalLayout.FindMaxByX(between);
                        band.RightAnchor.lowerBound = ValueConverter2.ReadDouble(rightmost, StringTable5.Lookup(-844174610), 847852583, true);
                        band.RightAnchor.upperBound = ValueConverter2.ToBound(ValueConverter2.ReadObject(rightmost, StringTable5.Lookup(-844749415), 1247572323, true));
                    }
                    int bandCount = b.AddBand(band);
                    // AddBand returns the new band count, so count - 2 is the band just closed.
                    // The initial band added at position 0 guarantees that it exists.
                    band.PreviousNode = (PriceBand)b.GetBands()[bandCount - 2];
                    band.PreviousNode.SetSpanLength(band.Right - band.PreviousNode.Left);
                    band.PreviousNode.NextNode = band;
                    band.SetMarginAbove(band.PreviousNode.GetSpanLength());
                }
                else
                {
                    band.AddEntry(item);
                }
                // For the last kept item, the search runs from the item to the right page edge,
                // and the leftmost element found sets the top anchor and the extra width beyond
                // the band's left edge.
                if (isLast)
                {
                    lastBounds.Top = item.Top;
                    lastBounds.Bottom = item.Bottom;
                    between = Merger.FindTrailing(band, lastBounds, b.Segment.layout, a.PageWidth);
                    var trailing = b.Segment.layout.SelectWithinSpan(item, lastBounds, false);
                    if (trailing.Count > 0)
                    {
                        band.TopAnchor = new SaveState();
                        object leftmost = IntervalLayout.FindMinByX(trailing);
                        band.TopAnchor.lowerBound = ValueConverter2.ReadDouble(leftmost, StringTable5.Lookup(-844174610), 847852583, true);
                        band.TopAnchor.upperBound = ValueConverter2.ToBound(ValueConverter2.ReadObject(leftmost, StringTable5.Lookup(-844749415), 1247572323, true));
                        band.SetExtraWidth(band.TopAnchor.lowerBound - band.Left);
                    }
                }
                // A capped item's own anchors replace all four band anchors, including any right
                // or top anchor assigned just above.
                if (item.IsCapped)
                {
                    CopyMetadata(band, item);
                }
                position++;
            }
        }
    }
    /// <summary>
    /// Assigns each of the four anchors from the node to the band.
    /// </summary>
    public static void CopyMetadata(PriceBand a, SegmentNode b)
    {
        a.RightAnchor = b.RightAnchor;
        a.TopAnchor = b.TopAnchor;
        a.LeftAnchor = b.LeftAnchor;
        a.BottomAnchor = b.BottomAnchor;
    }
    /// <summary>
    /// A missing neighbour counts as far away. Example: a character height of 12 with LengthFactor
    /// 1 makes a binding isolated when each existing neighbour lies more than 12 away horizontally.
    /// </summary>
    public static bool IsIsolated(BindingInfo a)
    {
        if (a.NextBinding == null || a.CombinedSpanX(a.NextBinding) > LengthFactor * a.GetCharHeight())
        {
            if (a.PreviousBinding != null)
                return a.CombinedSpanX(a.PreviousBinding) > LengthFactor * a.GetCharHeight();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Items in isolated bindings are never skipped. Skipped items do not advance the caller's
    /// position counter.
    /// </summary>
    public static bool ShouldSkipItem(BindingInfo a, SegmentNode b, int c)
    {
        if (IsIsolated(a))
        {
            return false;
        }
        // More than seven close repeats of either looked-up marker after this item cause
        // Items.SetRange to be called with the current position and the repeat count, and the item
        // is skipped.
        if (b.GetText() == StringTable5.Lookup(-844748075) || b.GetText() == StringTable5.Lookup(-844757322))
        {
            int repeats = CountRepeats(b.GetText(), c, a);
            if (repeats > 7)
            {
                a.Items.SetRange(c, repeats);
                return true;
            }
        }
        // Text matching a repeated pattern is cleared on the node before it is skipped.
        if (TextScriptClassifier.IsRepeatedPattern(b.GetText()))
        {
            b.SetText(string.Empty);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Applies only when a has a Next and a short index. Any true result makes AreLinked keep the
    /// pair together. c is the gap between the nodes, and d is the wider node's width.
    /// </summary>
    public static bool IsLinkedAcross(SegmentNode a, SegmentNode b, double c, double d)
    {
        double nextGap;
        if (a.Next != null && a.GetIndex().IsShort())
        {
            nextGap = a.CombinedSpanY(a.Next);
            if (b.GetIndex().IsWord())
            {
                // A numeric a and a word b, without marks and with a's next gap under 2, join when
                // the spaced node's width times 1.3 reaches the gap.
                if (a.GetIndex().IsNumeric() && !b.GetEndsWithMark() && !a.GetStartsWithMark() && nextGap < 2)
                {
                    if (a.SpaceCount > 0 && a.ComputeWidth() * 1.3 >= c)
                        return true;
                    if (b.SpaceCount > 0 && b.ComputeWidth() * 1.3 >= c)
                        return true;
                }
            }
            if (b.Info.GetMaxExtent() > c)
                return true;
            // Joins when the following gap matches this one within 2% and the gap is at most a's
            // height and less than three widths.
            if (DoubleComparer.IsWithinPercent(nextGap, c, 2.0) && c <= a.GetHeight() && c < d * 3)
                return true;
            if (DoubleComparer.IsWithinPercent(c, a.ComputeWidth(), 2) && DoubleComparer.IsWithinPercent(c, a.LineHeight, 40.0) && DoubleComparer.IsWithinPercent(c, a.Spacing, 40.0))
                return true;
        }
        return false;
    }
    /// <summary>
    /// The gap must be under 0.73 of a's width or under 3.6 absolutely, and the nodes must overlap
    /// horizontally. Example: width 10 accepts a gap of 7, because 7 &lt; 7.3.
    /// </summary>
    public static bool IsCloseMatch(SegmentNode a, SegmentNode b, double c)
    {
        if (c < a.ComputeWidth() * 0.73 || c < 3.6)
        {
            if (a.OverlapWidth(b) > 1)
            {
                if (a.ComputeIsBlank())
                {
                    return true;
                }
                if (a.GetHeight() <= a.GetCharHeight() * 2)
                {
                    return true;
                }
                if (b.ComputeIsBlank())
                {
                    if (b.GetIndex().IsWord() || a.GetText() == b.GetText())
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Regroups, links and merges every band of every binding through UpdateItems, inside a
    /// profiler scope.
    /// </summary>
    public static void ProcessAll(LayoutSegment a)
    {
        ProfilerScope.Begin(StringTable5.Lookup(-843930939));
        ElementList3<object> bindings = a.Voices;
        int index = 0;
        while (index < bindings.Count)
            UpdateItems((BindingInfo)bindings[index++]);
        ProfilerScope.End();
    }
    /// <summary>
    /// MaxWaveCount only ever rises here, to the largest wave count found in any band or kept from
    /// before.
    /// </summary>
    public static void UpdateItems(BindingInfo a)
    {
        var bands = a.GetBands();
        for (int index = 0; index < bands.Count; index++)
        {
            PriceBand band = (PriceBand)bands[index];
            ReprocessNode(band, a.Segment);
            if (band.Waves.Count > a.MaxWaveCount)
            {
                a.MaxWaveCount = band.Waves.Count;
            }
        }
    }
    /// <summary>
    /// Recomputes only the lock flag. Flat bands and bands with a single flagged entry are left out
    /// of the MaxWaveCount maximum.
    /// </summary>
    public static void UpdateAndCount(BindingInfo a)
    {
        var bands = a.GetBands();
        for (int index = 0; index < bands.Count; index++)
        {
            PriceBand band = (PriceBand)bands[index];
            RefreshNodeState(band);
            if (!band.IsFlat)
            {
                if (!band.HasSingleFlaggedEntry())
                {
                    if (band.Waves.Count > a.MaxWaveCount)
                    {
                        a.MaxWaveCount = band.Waves.Count;
                    }
                }
            }
        }
    }
    /// <summary>
    /// A null segment falls back to the one owning the band's binding.
    /// </summary>
    public static void ReprocessNode(PriceBand a, LayoutSegment b)
    {
        if (b == null)
        {
            b = a.GetBinding().Segment;
        }
        // The lock flag is set last, so it reflects the waves after grouping, linking and merging.
        ClusterBuilder.GroupNearbyItems(a);
        Linker.Link(a, b.layout);
        Merger.MergeBand(a);
        a.SetIsLocked(a.HasGapBetweenWaves());
    }
    public static void RefreshNodeState(PriceBand a)
    {
        a.SetIsLocked(a.HasGapBetweenWaves());
    }
    /// <summary>
    /// Runs only MergeBand on every band, without the grouping and linking steps of ReprocessNode.
    /// </summary>
    public static void ResetAll(LayoutSegment a)
    {
        ProfilerScope.Begin(StringTable5.Lookup(-843930918));
        ElementList3<object> bindings = a.Voices;
        int index = 0;
        while (index < bindings.Count)
        {
            int bandIndex;
            BindingInfo binding = (BindingInfo)bindings[index++];
            bandIndex = 0;
            ElementList3<object> bands = binding.GetBands();
            while (bandIndex < bands.Count)
            {
                PriceBand band = (PriceBand)bands[bandIndex++];
                Merger.MergeBand(band);
            }
        }
        ProfilerScope.End();
    }
    /// <summary>
    /// Only marker groups with a boundary are processed. Each child block's items are replaced by
    /// their ordered list, and segments that contain letters have their text passed through
    /// JoinChars.
    /// </summary>
    public static void ResolveAll(LayoutSegment a)
    {
        ElementList3<object> bindings = a.Voices;
        int index = 0;
        while (index < bindings.Count)
        {
            int bandIndex;
            BindingInfo binding = (BindingInfo)bindings[index++];
            bandIndex = 0;
            ElementList3<object> bands = binding.GetBands();
            while (bandIndex < bands.Count)
            {
                PriceBand band = (PriceBand)bands[bandIndex++];
                int markerIndex;
                ElementList3<object> markers = band.Markers;
                markerIndex = 0;
                while (markerIndex < markers.Count)
                {
                    ExtentGroup group = (ExtentGroup)markers[markerIndex++];
                    if (group.HasBoundary)
                    {
                        int childIndex;
                        ElementList3<object> children = group.Children;
                        childIndex = 0;
                        while (childIndex < children.Count)
                        {
                            Block block = (Block)children[childIndex++];
                            block.Items = block.GetOrderedItems();
                            int itemIndex;
                            ElementList3<object> blockItems = block.Items;
                            itemIndex = 0;
                            while (itemIndex < blockItems.Count)
                            {
                                SegmentNode segment = (SegmentNode)blockItems[itemIndex++];
                                if (segment.HasLetters)
                                {
                                    segment.SetText(TextScriptClassifier.JoinChars(segment.GetText()));
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// A gap of 1 or more, or the looked-up character at a's start or b's end, rules this out.
    /// Otherwise equivalent, horizontally overlapping nodes join.
    /// </summary>
    public static bool IsSeparated(SegmentNode a, SegmentNode b, double c)
    {
        if (a.GetFirstChar() == StringTable5.Lookup(-844756260) || b.GetLastChar() == StringTable5.Lookup(-844756260) || !(c < 1))
        {
            return false;
        }
        if (a.IsEquivalentTo(b) && a.OverlapWidth(b) > 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Bindings that end up with no band, because they had no items or every item was skipped, are
    /// removed from Voices.
    /// </summary>
    public static void BuildAll(BlockNode a, LayoutSegment b)
    {
        ProfilerScope.Begin(StringTable5.Lookup(-843930887));
        int index = 0;
        while (index < b.Voices.Count)
        {
            BindingInfo binding = (BindingInfo)b.Voices[index];
            binding.Prepare();
            BuildGroups(a, binding);
            if (binding.GetBands().Count == 0)
            {
                b.Voices.Remove(binding);
            }
            else
            {
                // The index advances only when nothing was removed, because Remove shifts the next
                // binding into the current slot.
                index++;
            }
        }
        ProfilerScope.End();
    }
}

internal sealed class SizeValueConverter : ElementConverter
{
    [System.Runtime.CompilerServices.SpecialName]
    protected override string GetKeyName() => StringTable5.Lookup(-844767457);

    /// <summary>
    /// Only ResizableBox instances are handled.
    /// </summary>
    public override bool CanConvert(Element4 a)
    {
        return (object)(a as ResizableBox) != null;
    }

    /// <summary>
    /// Writes width, height and index under three attribute keys, which ReadValue reads back under
    /// the same keys.
    /// </summary>
    protected override void WriteValue(Element4 a, ElementWriter2 b)
    {
        var box = a as ResizableBox;
        b.GetAttributes().Write(StringTable5.Lookup(-844737428), box.GetSize().Width);
        b.GetAttributes().Write(StringTable5.Lookup(-844739764), box.GetSize().Height);
        b.GetAttributes().Write(StringTable5.Lookup(-844388827), box.GetIndex());
    }

    /// <summary>
    /// Width and height are both required, or null is returned. The index is optional, and without
    /// it the two-argument ResizableBox constructor is used.
    /// </summary>
    protected override Element4 ReadValue(IAttributeSource a)
    {
        if (a.TryGetFloat(StringTable5.Lookup(-844737428), out float width) && a.TryGetFloat(StringTable5.Lookup(-844739764), out float height))
        {
            if (a.TryGetInt(StringTable5.Lookup(-844388827), out int index))
            {
                return new ResizableBox(new System.Drawing.SizeF(width, height), index);
            }
            return new ResizableBox(width, height);
        }
        return null;
    }
}

/// <summary>
/// Carries a Source3 inside a ChangeArgs, and GetInner returns it typed as ActionBase3.
/// </summary>
internal sealed class EntryWrapper : ChangeArgs
{
    private Source3 source;

    public EntryWrapper(Source3 a)
    {
        source = a;
    }

    public ActionBase3 GetInner()
    {
        return source;
    }
}
