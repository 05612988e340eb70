/*
 * Inserts separator word boxes between the words of label groups wherever the spacing between
 * neighbours looks like a break. LayoutGroups walks each route's stops, and LayoutItems walks a
 * chart node's bars. LayoutSegments measures one group's gaps, then asks ShouldSplit about each
 * pair of words and inserts a box through InsertSegment when it answers yes. The split flag passed
 * in at the top is returned as-is whenever the previous word has a style.
 */
using System;

internal sealed class SegmentLayout : DynamicMemberBase
{
    public SegmentLayout()
    {
        Init(this);
    }

    protected static void Init(SegmentLayout layout)
    {
    }

    /// <summary>
    /// Nodes that are group heads, or that have a single open node, are left unchanged.
    /// </summary>
    public static void LayoutItems(ChartNode node, bool split)
    {
        if (!node.IsGroupHead && !node.HasSingleOpenNode())
        {
            DynamicArray<object> bars = node.Bars;
            for (int index = 0; index < bars.Count; index++)
            {
                LayoutSegments((LabelGroup)bars[index], split);
            }
        }
    }

    public static void LayoutGroups(Command command, bool split)
    {
        DynamicArray<object> routes = command.aorl;
        for (int routeIndex = 0; routeIndex < routes.Count; routeIndex++)
        {
            RouteGroup route = (RouteGroup)routes[routeIndex];
            DynamicArray<object> stops = route.GetStops();
            for (int stopIndex = 0; stopIndex < stops.Count; stopIndex++)
            {
                LayoutItems((ChartNode)stops[stopIndex], split);
            }
        }
    }

    /// <summary>
    /// Works in two passes. The first records the smallest and largest gap between consecutive
    /// words and adds each word's length to group.Depth; the second inserts the boxes. With fewer
    /// than two words, both gaps stay at 0 and Scale becomes 0.
    /// </summary>
    public static void LayoutSegments(LabelGroup group, bool split)
    {
        WordBox previous = null;
        double gap = 0d;
        double maxGap = 0d;
        double minGap = 0d;
        bool first = true;
        DynamicArray<object> words = group.esux;
        for (int index = 0; index < words.Count; index++)
        {
            WordBox word = (WordBox)words[index];
            if (previous != null)
            {
                gap = previous.CombinedHeight(word);
                if (first)
                {
                    maxGap = gap;
                    minGap = gap;
                    first = false;
                }
                else
                {
                    maxGap = Math.Max(maxGap, gap);
                    minGap = Math.Min(minGap, gap);
                }
            }
            previous = word;
            group.Depth += word.GetLength();
        }
        group.Scale = maxGap;
        previous = null;
        int position = 0;
        DynamicArray<object> items = group.esux;
        for (int index = 0; index < items.Count; index++)
        {
            WordBox word = (WordBox)items[index];
            // The inserted box takes position, the current word's former index, and becomes the
            // previous word for the next test, so the next gap is measured from the box.
            if (ShouldSplit(previous, word, minGap, maxGap, group.esux, split))
            {
                InsertSegment(group, word, previous, position);
                previous = (WordBox)group.esux[position];
            }
            else
            {
                previous = word;
            }
            position++;
        }
    }

    /// <summary>
    /// Builds a box at index from both neighbours' geometry. Its left edge is previous.XMin, dmor
    /// always comes from word, and the remaining values come from whichever neighbour
    /// IsCloserToPrevious favours. Emphasis is kept only when both neighbours have it, and Slot
    /// grows by the word's marker count plus one.
    /// </summary>
    public static void InsertSegment(LabelGroup group, WordBox word, WordBox previous, int index)
    {
        if (IsCloserToPrevious(word, previous))
        {
            group.esux.Insert(index, new WordBox(new TextToken(StringDecoder2.DecodeString(1580706615), previous.XMin, word.dmot, word.dmor, word.dmos, word.axck, word.Color, null), null));
        }
        else
        {
            group.esux.Insert(index, new WordBox(new TextToken(StringDecoder2.DecodeString(1580706615), previous.XMin, previous.dmot, word.dmor, previous.dmos, previous.axck, previous.Color, null), null));
        }
        if (previous.IsEmphasis && word.IsEmphasis)
        {
            ((WordBox)group.esux[index]).IsEmphasis = true;
        }
        group.Slot += word.CountMarkers();
        group.Slot++;
    }

    /// <summary>
    /// True when word's average width is strictly nearer the gap than previous's. For a gap of 5
    /// with averages 4 and 7, the differences 1 and 2 give true; a tie gives false.
    /// </summary>
    public static bool IsCloserToPrevious(WordBox word, WordBox previous)
    {
        double gap = word.CombinedHeight(previous);
        if (Math.Abs(word.GetAverageWidth() - gap) < Math.Abs(previous.GetAverageWidth() - gap))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// For example, a threshold of 2.8 becomes 1.568.
    /// </summary>
    public static double ScaleByRatio(double value)
    {
        return value * 0.56;
    }

    /// <summary>
    /// The checks run in order, and the first one that matches decides the result.
    /// </summary>
    public static bool ShouldSplit(WordBox previous, WordBox current, double minGap, double maxGap, DynamicArray<object> words, bool split)
    {
        if (previous != null && previous.HasStyle())
        {
            return split;
        }
        if (previous == null)
        {
            return false;
        }
        if (previous.GetIsFirstInLine() || current.GetEndsSentence())
        {
            return false;
        }
        if (minGap == maxGap && maxGap <= 0d)
        {
            return false;
        }
        // Heights 10 and 12 give a threshold of 2.8 and a limit of 2.8 × 0.56 = 1.568. For two
        // right-to-left words, the limit becomes 0.9 of the smaller average width instead.
        double threshold = Math.Min(previous.Height(), current.Height()) * 0.28;
        double limit = ScaleByRatio(threshold);
        double gap = current.CombinedHeight(previous);
        if (current.IsRightToLeft && previous.IsRightToLeft)
        {
            limit = Math.Min(current.GetAverageWidth(), previous.GetAverageWidth()) * 0.9;
        }
        // Gaps under one unit never split.
        if (gap < 1d)
        {
            return false;
        }
        // A gap close to the largest gap splits when the spread between the largest and smallest
        // gaps exceeds 0.7 of the limit.
        if (PixelMath.IsWithinPercent(gap, maxGap, 15d) && maxGap - minGap > limit * 0.7)
        {
            return true;
        }
        if (!PixelMath.IsWithinPercent(minGap, maxGap, 20d) && maxGap > limit && minGap < limit)
        {
            // Clamping changes only the local copy, so it affects just the comparison below.
            if (maxGap >= threshold)
            {
                maxGap = threshold;
            }
            // A factor of 0.2 instead of 0.3 narrows the band of gaps that do not split.
            double factor = 0.3;
            if (previous.__n32a1c9f39199d58faba153d5() && current.StartsWithCaseChange())
            {
                factor = 0.2;
            }
            if (gap <= PixelMath.Average(maxGap, minGap) * (threshold * factor))
            {
                return false;
            }
            return true;
        }
        // Otherwise the limit alone decides: with the example limit of 1.568, a gap of 3 splits
        // and a gap of 1.2 does not.
        return gap > limit;
    }
}
