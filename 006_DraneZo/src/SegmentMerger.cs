/*
 * Joins neighbouring word boxes that belong to the same word when the gap between them is small,
 * then rebuilds the layout graph if anything changed. MergeTextRuns walks each group of a layout,
 * calls AttachHandler on it and passes it to MergeAdjacentSegments, which compares each word with
 * the one before it. IsMergeCandidate decides each pair from the gap and from the open ends of
 * their count indexes. The three GraphBuilder steps run once, after all groups, and only when at
 * least one merge happened.
 */
using System;


internal sealed class SegmentMerger : DynamicMemberBase
{
    public SegmentMerger()
    {
        ResetState(this);
    }

    protected static void ResetState(SegmentMerger _this)
    {
    }
    public static bool IsMergeCandidate(WordBox segment, WordBox previousSegment, double distance)
    {
        // The threshold is a sixth of the larger average width. With averages 12 and 18 it is 3,
        // so a distance of 2.5 passes and a distance of 3 does not.
        double distanceThreshold = Math.Max((double)segment.GetAverageWidth(), (double)previousSegment.GetAverageWidth()) / 6;
                                
        if (distance < distanceThreshold)
        {
            // All three conditions must hold: the boxes are the same word, the previous box is
            // open at its end, and this box is open at its start.
            if (segment.IsSameWordAs(previousSegment)
                && previousSegment.GetCountIndex().EndsOpen()
                && segment.GetCountIndex().StartsOpen())
            {
                return true;
            }
        }
        return false;
    }
    public static void MergeTextRuns(GridLayout3 layout)
    {
        bool wordsChanged = false;
        DynamicArray<object> groups = layout.Groups;
        for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++)
        {
            RouteGroup group = (RouteGroup)groups[groupIndex];
            group.AttachHandler();
            if (MergeAdjacentSegments(layout.GetOwner(), group) && !wordsChanged)
                wordsChanged = true;
        }

        if (wordsChanged)
        {
            // These steps run in this order over the whole layout, not per group.
            GraphBuilder.FinishNodes(layout);
            GraphBuilder.RunPipeline(layout);
            GraphBuilder.ProcessAll(layout);
        }
    }
    public static bool MergeAdjacentSegments(PageLayout5 page, RouteGroup group)
    {
        int i = 0;
        WordBox firstSegment = null;
        WordBox segment = null;
        bool isChanged = false;

        while (i < group.Words.Count)
        {
            if (i == 0) // skip first segment - there is no previous segment for it
            {
                i++;
                continue;
            }
            
            segment = (WordBox)group.Words[i];
            // Whitespace, line ends, empty text and sentence-ending boxes are never merged into
            // their predecessor.
            if (segment.IsWhiteSpace || segment.IsEndOfLine || segment.GetText() == string.Empty || segment.GetEndsSentence())
            {
                i++;
                continue;
            }
            if (i > 0)
            {
                firstSegment = (WordBox)group.Words[i - 1];
                // The previous box is also rejected when it is whitespace, a line end, first in
                // its line, or the single letter I.
                if (firstSegment.IsWhiteSpace || firstSegment.IsEndOfLine || firstSegment.GetIsFirstInLine() || firstSegment.GetText() == "I")
                {
                    i++;
                    firstSegment = segment;
                    continue;
                }

                // The gap that is compared against the threshold comes from CombinedHeight between
                // this box and its predecessor.
                double distance = segment.CombinedHeight(firstSegment);

                if (IsMergeCandidate(segment, firstSegment, distance))
                {
                    // The current box is merged into its predecessor and removed from both the
                    // word list and the route templates, so the two lists stay in step.
                    segment.MergeInto(firstSegment);
                    group.Words.Remove(segment);
                    group.RouteSettings.Templates.Remove(segment);
                    if (!isChanged)
                        isChanged = true;
                }
            }
            i++;
        }
        return isChanged;
    }
}
