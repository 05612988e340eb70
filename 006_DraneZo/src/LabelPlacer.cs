/// <summary>
/// Marks runs of words as emphasis by matching each word's box against candidates returned by a
/// TrajectoryMerger query. PlaceAllLabels walks each LabelGroup in a chart's Bars and feeds its
/// words, in order, to PlaceLabel. One integer of state is threaded between the calls: -1 means no
/// run is open, and any other value is the index where an open run began. A word can open a run,
/// complete one, or be marked alone. When a run completes, every word from its start to the current
/// index is flagged, and ahhg is applied to the ahgi result of the matched candidate.
/// </summary>
internal sealed class LabelPlacer : DynamicMemberBase
{
    // Fields
    public static double OffsetScale;
    public static double SizeScale;
    public static int StepSize;

    // Constructor
    static LabelPlacer()
    {
        // OffsetScale multiplies word height for the fourth query argument and SizeScale for the
        // third. With a Height() of 10, the query uses dmos minus 5 and dmot minus 4.
        LabelPlacer.OffsetScale = 0.4;
        LabelPlacer.SizeScale = 0.5;
        // In the open-run branch, StepSize widens the query by one unit on each side: dmor is
        // raised by it and the left edge is lowered by it.
        LabelPlacer.StepSize = 1;
    }

    // Methods
    public LabelPlacer()
    {
        // InitializeDefaults has an empty body, so construction sets no instance state here.
        LabelPlacer.InitializeDefaults(this);
    }

    protected static void InitializeDefaults(LabelPlacer instance)
    {
    }

    /// <summary>
    /// Returns the run state for the next word: -1 when no run is open, otherwise the index where
    /// the open run starts. fromIndex is the state returned by the previous call. toIndex is this
    /// word's index in group.esux. group is read only when a run is completed.
    /// </summary>
    public static int PlaceLabel(LabelGroup group, WordBox word, TrajectoryMerger merger, int fromIndex, int toIndex)
    {
        DynamicArray<object> candidates = null;
        // No run is open, so the query uses the word's own dmor and XMin. The loop looks for a
        // candidate aligned with this word or with the word before it.
        if (fromIndex == -1)
        {
            candidates = merger.__nf31cb1320998376accc4ea03(
                word.dmor,
                word.XMin,
                word.dmos
                    - word.Height()
                        * LabelPlacer.SizeScale,
                word.dmot
                    -
                    LabelPlacer.OffsetScale
                    * word.Height(),
                false
            );
            int i = 0;
            while (i < candidates.Count)
            {
                object candidate = candidates[i];
                i++;
                // A candidate qualifies when its ahgh value for the first key lies within 1 of
                // word.dmor, or, if the word has a Previous, within 1 of Previous.XMin. Because of
                // the ||, the Previous test is skipped when the first comparison succeeds.
                if (
                    PixelMath.AreApproximatelyEqual(
                        StringOps.ahgh(
                            candidate,
                            StringDecoder2.GetString(1581166661),
                            847852583,
                            true
                        ),
                        word.dmor,
                        new OptionalValue<double>(1d, true)
                    )
                    ||
                    (word.Previous != null)
                    &&
                    PixelMath.AreApproximatelyEqual(
                        StringOps.ahgh(
                            candidate,
                            StringDecoder2.GetString(1581166661),
                            847852583,
                            true
                        ),
                        word.Previous.XMin,
                        new OptionalValue<double>(1d, true)
                    )
                )
                {
                    // If a second value lies within 1 of XMin, the candidate covers this word
                    // alone. Only this word is flagged and no run is opened.
                    if (
                        PixelMath.AreApproximatelyEqual(
                            StringOps.ahgh(
                                candidate,
                                StringDecoder2.GetString(1581166686),
                                2089909180,
                                true
                            ),
                            word.XMin,
                            new OptionalValue<double>(1d, true)
                        )
                    )
                    {
                        word.IsEmphasis = true;
                        StringOps.ahhg(
                            StringOps.ahgi(
                                candidate,
                                StringDecoder2.GetString(1579435041),
                                1716636610,
                                true
                            )
                        );
                        fromIndex = -1;
                        // The first qualifying candidate decides the outcome, and later candidates
                        // are not examined.
                        break;
                    }

                    // Otherwise a run opens at this word's index, and the next call takes the
                    // open-run branch. For example, a word at index 3 that qualifies here returns
                    // 3.
                    fromIndex = toIndex;
                    break;
                }
            }
        }
        else
        {
            double left = word.XMin;
            int tolerance = 1;
            // A word that is first in its line has its left edge pulled back by the average width,
            // and the tolerance is doubled from 1 to 2.
            if (word.GetIsFirstInLine())
            {
                left -= word.GetAverageWidth();
                tolerance = 2;
            }

            candidates = merger.__nf31cb1320998376accc4ea03(
                word.dmor + LabelPlacer.StepSize,
                left - LabelPlacer.StepSize,
                word.dmos -
                    word.Height()
                    * LabelPlacer.SizeScale,
                word.dmot
                -
                LabelPlacer.OffsetScale * word.Height(),
                false
            );

            // With no candidates the run closes and nothing is flagged; the loop below then does
            // no work.
            if (candidates.Count == 0)
            {
                fromIndex = -1;
            }

            // If candidates exist but none lies within tolerance of left, fromIndex is returned
            // unchanged and the run stays open for the next word.
            int i = 0;
            while (i < candidates.Count)
            {
                object candidate = candidates[i];
                i++;

                if (
                    PixelMath.AreApproximatelyEqual(
                        StringOps.ahgh(
                            candidate,
                            StringDecoder2.GetString(1581166686),
                            2089909180,
                            true
                        ),
                        left,
                        new OptionalValue<double>(tolerance, true)
                    )
                )
                {
                    int lastIndex = toIndex + 1;

                    // Flags every word from the run start through the current word, both ends
                    // included. For example, fromIndex 3 and toIndex 5 flag indices 3, 4 and 5.
                    for (int wordIndex = fromIndex; wordIndex < lastIndex; wordIndex++)
                    {
                        ((WordBox)group.esux[wordIndex]).IsEmphasis = true;
                    }

                    StringOps.ahhg(StringOps.ahgi(candidate, StringDecoder2.GetString(1579435041), 1716636610, true));
                    fromIndex = -1;
                    break;
                }
            }
        }

        // After a match in the open-run branch -1 is returned, so the run closes before the
        // next word.
        return fromIndex;
    }

    /// <summary>
    /// Each group starts with no open run. A run still open after a group's last word is discarded
    /// when the next group resets previousIndex to -1, so its words are not flagged.
    /// </summary>
    public static void PlaceAllLabels(ChartNode chart, TrajectoryMerger merger)
    {
        int index = 0;
        int barIndex, wordIndex;
        int previousIndex = 0;
        barIndex = 0;

        DynamicArray<object> bars = chart.Bars;

        while (barIndex < bars.Count)
        {
            LabelGroup group = (LabelGroup)bars[barIndex];
            barIndex++;
            index = 0;
            previousIndex = -1;
            wordIndex = 0;

            DynamicArray<object> words = group.esux;

            while (wordIndex < words.Count)
            {
                WordBox word = (WordBox)words[wordIndex];
                wordIndex++;
                // index advances in step with wordIndex, so toIndex is the current word's position
                // in group.esux, which PlaceLabel uses for flagging.
                previousIndex = PlaceLabel(group, word, merger, previousIndex, index);
                index++;
            }
        }
    }
}
