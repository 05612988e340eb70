/*
 * Breaks a list of text segments into lines under a width limit and reports the first line, plus
 * the index where the next line starts. BreakLines configures a LineBuilder through BuildLine and
 * pulls lines lazily from GetResults. The LineEnumerator behind GetResults calls TryFitLine again
 * and again on the unconsumed remainder. TryFitLine measures segments from GetSegments (or one per
 * item via CreateSegmentAt) and closes each line through FinishLine. BreakLines may first lay out
 * only a prefix of the words, and for some alignments it re-fits the first line after appending
 * the next segment. The builder's item list is shared state: SetItems must come before GetResults,
 * and CreateResult overwrites it.
 */
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class LineBreaker2
{
    /// <summary>
    /// Convenience overload that forwards to the full BuildLine with allowWordSplit set to true.
    /// </summary>
    internal static LineBreaker2.LineBuilder BuildLine(System.Collections.Generic.IList<TextSegment8> words, NodeOptions options, TextLayoutEngine3 engine, CssValue limit, float wordSpacing, float lineHeight, bool forceCharBreaks)
    {
        System.Collections.Generic.IList<TextSegment8> wordList = words;
        NodeOptions nodeOptions = options;
        TextLayoutEngine3 layoutEngine = engine;
        CssValue available = limit;
        float spacingValue = wordSpacing;
        float heightValue = lineHeight;
        bool charBreaks = forceCharBreaks;
        LineBreaker2.LineBuilder line = BuildLine(wordList, nodeOptions, layoutEngine, available, spacingValue, heightValue, charBreaks, true);
        return line;
    }

    internal static LineBreaker2.LineBuilder BuildLine(System.Collections.Generic.IList<TextSegment8> words, NodeOptions options, TextLayoutEngine3 engine, CssValue limit, float wordSpacing, float lineHeight, bool forceCharBreaks, bool allowWordSplit)
    {
        System.Collections.Generic.IList<TextSegment8> wordList = words;
        NodeOptions nodeOptions = options;
        TextLayoutEngine3 layoutEngine = engine;
        CssValue available = limit;
        float spacingValue = wordSpacing;
        float heightValue = lineHeight;
        bool charBreaks = forceCharBreaks;
        bool wordSplit = allowWordSplit;
        // Only alignment value 0, Left and Justify keep the width limit; every other alignment
        // lays out with no width limit.
        AlignMode alignment = options.dyac();
        if (!((byte)alignment == (byte)0 || alignment == AlignMode.Left || alignment == AlignMode.Justify))
        {
            // A zero limit is turned into PositiveInfinity below, so TryFitLine then never breaks
            // a line for width.
            available = CssValue.Zero;
        }

        LineBreaker2.LineBuilder line = new LineBuilder(layoutEngine, nodeOptions, charBreaks, wordSplit);
        // The cast requires the caller to pass a List; another IList implementation throws
        // InvalidCastException here.
        line.SetItems((System.Collections.Generic.List<TextSegment8>)wordList);
        // The builder reads this value as the available width in TryFitLine, where it seeds
        // remainingWidth.
        line.SetAlignment(available == CssValue.Zero ? CssValue.PositiveInfinity : available);
        // TryFitLine adds this value to every segment after the first unspaced ones, so it acts as
        // extra spacing between segments, not as a vertical measure.
        line.SetVerticalOffset((float)(nodeOptions.dyga() + (CssValue)spacingValue));
        line.SetLetterSpacing((float)nodeOptions.dyfy());
        line.SetLineHeight(heightValue);
        return line;
    }

    /// <summary>
    /// Prepends a shape with code 120 and scans the combined list. It returns true when the
    /// scanner's first segment starts before index words.Count + 1, the length of the combined
    /// list. For example, with 3 words the combined list has 4 items, and the result is true only
    /// if the first boundary index is below 4.
    /// </summary>
    public static bool FitsOnOneLine(System.Collections.Generic.List<TextSegment8> words, string text)
    {
        ShapeFactory2 factory = new ShapeFactory2();
        List<TextSegment8> allWords = new System.Collections.Generic.List<TextSegment8>() { factory.CreateShape(0f, 0f, 0, 120, null) };
        allWords.AddRange(words);
        SegmentScanner scanner = new SegmentScanner(allWords);
        return scanner.EnumerateSegments().First<SegmentScanner.Segment>().GetStartIndex() < words.Count + 1;
    }

    /// <summary>
    /// Replaces the builder's items with the line's items before wrapping it, so a builder passed
    /// here no longer holds the original word list. nextIndex is the index in the source words
    /// where the following line begins, or null when nothing follows.
    /// </summary>
    public static TextLayoutInfo CreateResult(LayoutMetrics3 line, LineBreaker2.LineBuilder builder, System.Nullable<int> nextIndex)
    {
        LayoutMetrics3 metrics = line;
        builder.SetItems(metrics.GetItems().ToList<TextSegment8>());
        TextLayoutInfo result = new TextLayoutInfo(builder, line.GetItems().Count, nextIndex, line.GetWidth(), line.GetHeight(), line.GetSpacing(), line.GetItems());
        return result;
    }

    /// <summary>
    /// Defaults: no forced character breaks, and word splitting allowed.
    /// </summary>
    public static TextLayoutInfo BreakLines(System.Collections.Generic.List<TextSegment8> words, NodeOptions options, TextLayoutEngine3 engine, CssValue limit, float wordSpacing, float lineHeight)
    {
        System.Collections.Generic.List<TextSegment8> wordList = words;
        NodeOptions nodeOptions = options;
        TextLayoutEngine3 layoutEngine = engine;
        CssValue available = limit;
        float spacingValue = wordSpacing;
        float heightValue = lineHeight;
        bool charBreaks = false;
        bool wordSplit = true;

        TextLayoutInfo result = BreakLines(wordList, nodeOptions, layoutEngine, available, spacingValue, heightValue, charBreaks, wordSplit);
        return result;
    }

    /// <summary>
    /// Same as the full overload, with word splitting allowed.
    /// </summary>
    public static TextLayoutInfo BreakLines(System.Collections.Generic.List<TextSegment8> words, NodeOptions options, TextLayoutEngine3 engine, CssValue limit, float wordSpacing, float lineHeight, bool forceCharBreaks)
    {
        System.Collections.Generic.List<TextSegment8> wordList = words;
        NodeOptions nodeOptions = options;
        TextLayoutEngine3 layoutEngine = engine;
        CssValue available = limit;
        float spacingValue = wordSpacing;
        float heightValue = lineHeight;
        bool charBreaks = forceCharBreaks;
        bool wordSplit = true;
        TextLayoutInfo result = BreakLines(wordList, nodeOptions, layoutEngine, available, spacingValue, heightValue, charBreaks, wordSplit);
        return result;
    }

    /// <summary>
    /// Lays out the first line and returns it with the start index of the next line. The index is
    /// clamped to null at or past words.Count. For alignments 0, Right and Justify it also tries to
    /// fit the first segment of the remainder onto the first line.
    /// </summary>
    public static TextLayoutInfo BreakLines(System.Collections.Generic.List<TextSegment8> words, NodeOptions options, TextLayoutEngine3 engine, CssValue limit, float wordSpacing, float lineHeight, bool forceCharBreaks, bool allowWordSplit)
    {
        // indentApplies keeps the width limit (same rule as BuildLine); refitRemainder enables the
        // second fitting pass further down.
        bool indentApplies = (byte)options.dyac() == (byte)0 || options.dyac() == AlignMode.Left || options.dyac() == AlignMode.Justify;
        bool refitRemainder = (byte)options.dyac() == (byte)0 || options.dyac() == AlignMode.Right || options.dyac() == AlignMode.Justify;
        if (!indentApplies)
        {
            limit = CssValue.Zero;
        }

        LineBuilder builder = null;
        LayoutMetrics3 nextLine = null;
        LayoutMetrics3 line = null;
        nextLine = null;
        // Fast path: when both the limit and dxxl() are usable, only a prefix of the words is laid
        // out first, so long inputs are not measured in full just to find the first break.
        if (limit != CssValue.Zero)
        {
            if (limit != CssValue.PositiveInfinity && options.dxxl() != CssValue.Initial)
            {
                // With an Initial limit, the prefix runs through the first space plus one more
                // item. Otherwise it is |limit / dxxl() * 2.5| items; for example, limit 100 and
                // dxxl 10 give 25 items. A zero dxxl gives 1.
                int prefixLength;
                if (limit == CssValue.Initial)
                {

                    var index = words.FindIndex(word => word.GetCode() == 32);
                    if (index == -1)
                        prefixLength = words.Count;
                    else
                        prefixLength = index + 2;
                }
                else prefixLength = ((float)options.dxxl() == 0f) ? 1 : Math.Abs((int)(limit / options.dxxl() * ((CssValue)2.5f)));
                if (prefixLength < words.Count)
                {
                    // The prefix is a copy from GetRange, so the returned lines index into words
                    // only because the prefix starts at 0.
                    builder = BuildLine(words.GetRange(index: 0, count: prefixLength).ToList<TextSegment8>(), options, engine, limit, wordSpacing, lineHeight, forceCharBreaks, allowWordSplit);

                    var iterator = builder.GetResults().GetEnumerator();
                    if (iterator.MoveNext())
                        line = iterator.Current;
                    if (iterator.MoveNext())
                        nextLine = iterator.Current;
                    // If the prefix produced only one line, the break may lie beyond the prefix,
                    // so the builder is dropped and the full word list is laid out below.
                    if (nextLine == null)
                        builder = null;
                }
            }
        }
        if (builder == null)
        {
            // Full layout, used when there was no fast path or the prefix did not break.
            builder = BuildLine(words, options, engine, limit, wordSpacing, lineHeight, forceCharBreaks, allowWordSplit);

            var iterator = builder.GetResults().GetEnumerator();
            if (iterator.MoveNext())
                line = iterator.Current;
            if (iterator.MoveNext())
                nextLine = iterator.Current;
        }

        // Index in words where the second line starts, or null when everything fitted on one line.
        int? nullable = nextLine?.GetIndex();
        // A zero limit means no width constraint, so the first result is final.
        if (limit == CssValue.Zero)
            return CreateResult(line, builder, nullable);

        float item = GetLineSize(line, options).Item1;
        List<TextSegment8> first;
        List<TextSegment8> second;
        // Everything fits on one line within the limit (with float tolerance): nothing more to do.
        if (nextLine == null)
        { if ((CssValue)item <= limit || FloatComparisons.IsNearlyEqual(item, (float)limit)) return CreateResult(line, builder, nullable); }
        // When the first line fits, first is the source words before the break. second is the
        // remainder: the full rest of words under break-all modes, otherwise only the second
        // line's items. Those items come from the prefix when the fast path was taken.
        if ((CssValue)item <= limit || FloatComparisons.IsNearlyEqual(item, (float)limit))
        {
            var count = nextLine.GetIndex();
            first = words.GetRange(0, count).ToList();
            if (options.dxys() == JustifyMode2.BreakAll || options.dxyu() == JustifyMode2.BreakAll) {
                second = words.GetRange(count, words.Count - count).ToList();
            }
            else
            {
                second = count < words.Count ? nextLine.GetItems().ToList() : new System.Collections.Generic.List<TextSegment8>();
            }
        }
        else
        {
            // When the first line overflows, first stays empty and second recombines the first
            // line's words with the next line's items, or all words when no second line exists.
            first = new System.Collections.Generic.List<TextSegment8>();
            if (nextLine != null)
            {
                second = words.GetRange(0, nextLine.GetIndex()).ToList();
                second.AddRange(nextLine.GetItems());
            }
            else
                second = words;
        }

        List<TextSegment8> secondEx = null;
        // A remainder consisting of one space contributes nothing to append, so secondEx becomes
        // empty and no refit happens.
        if (second.Count > 0 && ((second.Count == 1 && second[0].GetCode() == 32)))
        {
            secondEx = new System.Collections.Generic.List<TextSegment8>();
        }
        else if (second.Count > 0)
        {
            // Only the first measured segment of the remainder is taken; its shapes carry kerning
            // and spacing adjustments from LineSegmentMapper.
            IEnumerator<Tuple<float, SegmentScanner.Segment, IList<TextSegment8>>> enumWords = builder.GetSegments(second).GetEnumerator();
            secondEx = enumWords.MoveNext() ? enumWords.Current.Item3.ToList() : null;
        }

        if (secondEx != null && secondEx.Any())
        {
            // Refit: lays out first plus the next segment (trailing spaces trimmed) to see whether
            // that segment can share the first line.
            if (refitRemainder)
            {
                var newWords = new System.Collections.Generic.List<TextSegment8>();
                newWords.AddRange(first);
                System.Collections.Generic.List<TextSegment8> trimmed = TextSegment8.TrimTrailing(secondEx, ' ');
                // Records whether spaces were trimmed, so the next index can skip past them in the
                // fallback below.
                bool spacesRemoved = trimmed.Count < secondEx.Count;
                newWords.AddRange(trimmed.ToList());

                // Overwrites the builder's items; GetResults then starts from this new list.
                builder.SetItems(newWords);
                IEnumerator<LayoutMetrics3> iterator = builder.GetResults().GetEnumerator();
                line = iterator.MoveNext() ? iterator.Current : null;
                nextLine = iterator.MoveNext() ? iterator.Current : null;

                {
                    item = GetLineSize(line, options).Item1;
                    // Whole refit fits on one line: the next line begins after newWords plus one
                    // item. For example, with 5 new words the index is 6, and it becomes null when
                    // it reaches words.Count.
                    if (nextLine == null && first != null && first.Any())
                    {
                        nullable = newWords.Count + 1;
                        var resultLine = line;
                        var resultBuilder = builder;
                        bool withinWords = nullable < words.Count;
                        nullable = withinWords ? nullable : null;
                        return CreateResult(resultLine, resultBuilder, nullable);
                    }
                    // Remaining cases set the next index in turn: the index of a second line if
                    // one exists; a line holding only the leading space when it overflows;
                    // otherwise the line's item count plus one trimmed space and line.GetFlags().
                    if (nextLine != null)
                        nullable = nextLine.GetIndex();
                    else if ((CssValue)item > limit && newWords != null && newWords.Any<TextSegment8>() && newWords[0].GetCode() == 32)
                    {
                        // The space is laid out alone so the returned line has just that item, and
                        // the next line starts at index 1.
                        builder = BuildLine(new System.Collections.Generic.List<TextSegment8>() { newWords[0] }, options, engine, limit, wordSpacing, lineHeight, forceCharBreaks);
                        iterator = builder.GetResults().GetEnumerator();
                        if (iterator.MoveNext())
                            line = iterator.Current;
                        nullable = 1;
                    }
                    else
                        nullable = line.GetItems().Count + (spacesRemoved ? 1 : 0) + line.GetFlags();
                }
            }
        }
        else if (first != null && first.Any())
            return CreateResult(line, builder, nullable);

        if (nullable.HasValue)
        {
            var num = nullable.GetValueOrDefault();
            int count = words.Count;
            // An index at or past the end of words means no further line, so it is reported as
            // null.
            if ((num >= count & nullable.HasValue))
                nullable = new int?();
        }

        return CreateResult(line, builder, nullable);
    }

    /// <summary>
    /// Returns (width, height) of a laid-out line; callers compare Item1 against the limit.
    /// </summary>
    private static Tuple<float, float> GetLineSize(LayoutMetrics3 line, NodeOptions options)
    {
        var width = line.GetWidth();
        float height = line.GetHeight();
        return System.Tuple.Create<float, float>(width, height);
    }

    internal sealed partial class LineBuilder
    {
        /// <summary>
        /// Source of alignment, soft-hyphen handling flags and fallback metrics for items listed in
        /// ResourceTables.Offsets.
        /// </summary>
        private readonly NodeOptions options;
        /// <summary>
        /// When set, TryFitLine may cut the first segment of a line at its last space, or at the
        /// last item that fits.
        /// </summary>
        private readonly bool breakInsideWords;
        /// <summary>
        /// When set, every item becomes its own segment via ItemSegmentMapper, and a line ends at
        /// the first item that overflows.
        /// </summary>
        private readonly bool splitPerCharacter;
        private readonly bool useKerning;
        /// <summary>
        /// Width still free on the line being built; reset from the alignment value at the start of
        /// each TryFitLine call.
        /// </summary>
        private float remainingWidth;
        private System.Collections.Generic.List<TextSegment8> items;
        private CssValue alignment;
        private float letterSpacing;
        private float lineHeight;
        private float verticalOffset;

        /// <summary>
        /// The engine argument is not stored; all behaviour comes from options and the two flags.
        /// </summary>
        public LineBuilder(TextLayoutEngine3 engine, NodeOptions options, bool forceCharBreaks, bool allowWordSplit)
        {
            this.options = options;
            bool breakAll = options.dxys() == JustifyMode2.BreakAll || options.dxyu() == JustifyMode2.BreakAll;
            // Word splitting needs allowWordSplit, no forced character breaks, and either
            // break-word display or a break-all mode.
            breakInsideWords = !forceCharBreaks && allowWordSplit && (options.dyae() == DisplayMode.BreakWord | breakAll);
            // Per-character splitting applies under break-all display, or under break-word display
            // when character breaks are forced.
            splitPerCharacter = (options.dyae() == DisplayMode.BreakAll) || (forceCharBreaks && options.dyae() == DisplayMode.BreakWord);
            // Kerning pairs are measured unless dygi() is Disabled.
            useKerning = !(options.dygi() == OverflowMode2.Disabled);
        }

        public List<TextSegment8> GetItems()
        {
            return this.items;
        }

        public void SetItems(System.Collections.Generic.List<TextSegment8> words)
        {
            this.items = words;
        }

        internal CssValue GetAlignment()
        {
            return this.alignment;
        }

        internal void SetAlignment(CssValue value)
        {
            this.alignment = value;
        }

        internal float GetLetterSpacing()
        {
            return this.letterSpacing;
        }

        internal void SetLetterSpacing(float value)
        {
            this.letterSpacing = value;
        }

        internal float GetLineHeight()
        {
            return this.lineHeight;
        }

        internal void SetLineHeight(float value)
        {
            this.lineHeight = value;
        }

        internal float GetVerticalOffset()
        {
            return this.verticalOffset;
        }

        internal void SetVerticalOffset(float value)
        {
            verticalOffset = value;
        }

        /// <summary>
        /// Returns (advance, metrics) for one item. Codes listed in ResourceTables.Offsets get zero
        /// advance and the options' metrics, so they still take part in kerning. Other items use
        /// GetScaleX, or 0 when they have no style.
        /// </summary>
        private System.Tuple<float, ITextMetrics> GetAdvance(TextSegment8 word)
        {
            int code = word.GetCode();
            System.Tuple<float, ITextMetrics> advance;
            if (Enumerable.Contains<int>(ResourceTables.Offsets, code))
            {
                advance = System.Tuple.Create<float, ITextMetrics>(0f, options.dykg());
            }
            else
            {
                advance = System.Tuple.Create<float, ITextMetrics>(word.GetStyle() == null ? 0f : word.GetScaleX(), word.GetStyle());
            }
            return advance;
        }

        /// <summary>
        /// Lazily maps each scanner segment to (total width, boundary, measured shapes). Each
        /// returned sequence owns one mapper, whose position advances as segments are produced, so
        /// every segment picks up where the previous one ended.
        /// </summary>
        public IEnumerable<Tuple<float, SegmentScanner.Segment, IList<TextSegment8>>> GetSegments(System.Collections.Generic.List<TextSegment8> words)
        {
            LineBuilder.LineSegmentMapper mapper = new LineBuilder.LineSegmentMapper();
            mapper.items = words;
            mapper.owner = this;
            SegmentScanner scanner = new SegmentScanner(mapper.items);
            mapper.position = 0;
            mapper.itemFactory = new ShapeFactory2();
            return scanner.EnumerateSegments().Select(new Func<SegmentScanner.Segment, System.Tuple<float, SegmentScanner.Segment, System.Collections.Generic.IList<TextSegment8>>>(mapper.CreateSegment));
        }

        /// <summary>
        /// Returns the line sequence over the items present now; a later SetItems does not change
        /// an enumerator already created.
        /// </summary>
        public System.Collections.Generic.IEnumerable<LayoutMetrics3> GetResults()
        {
            LineBuilder.LineEnumerator enumerator = new LineBuilder.LineEnumerator();
            LineBuilder.LineEnumerator target = enumerator;
            System.Collections.Generic.List<TextSegment8> words = this.GetItems();
            target.pending = words;
            enumerator.SetLayout(this);
            return enumerator;
        }

        /// <summary>
        /// Builds the metrics for a finished line. It counts and removes soft hyphens (U+00AD) that
        /// TrimTrailing strips, and may drop a final code-10 item. When trimSpaces is true, it also
        /// removes trailing spaces and subtracts their width; for example, width 50 with a trailing
        /// space of 4 becomes 46.
        /// </summary>
        private LayoutMetrics3 FinishLine(bool trimSpaces, float maxWidth, float lineHeight, float lineDesc, int numberOfWords, System.Collections.Generic.List<TextSegment8> words)
        {
            System.Collections.Generic.List<TextSegment8> kept = words;
            int softHyphens = 0;

            if (words != null && words.Any<TextSegment8>())
            {
                // softHyphens ends up as the number of items TrimTrailing removed.
                softHyphens = words.Count;
                kept = TextSegment8.TrimTrailing(words, '\x00AD');

                softHyphens -= kept.Count;
                // The final code-10 item is dropped for alignments other than Left, Center and
                // Justify, or when the configured action key matches ActionKey065.
                if (kept.Any<TextSegment8>() && kept.Last<TextSegment8>().GetCode() == 10 && (options.dyac() != AlignMode.Left && options.dyac() != AlignMode.Center && options.dyac() != AlignMode.Justify || Accessors.GetValue(options.dxxk()).axcw.Equals(Config2.ActionKeys.ActionKey065)))
                {
                    kept = kept.GetRange(0, kept.Count - 1).ToList<TextSegment8>();
                }
                if (trimSpaces)
                {
                    // Walks backwards and stops at the first non-space, so only trailing spaces
                    // are removed.
                    for (int i = kept.Count - 1; i >= 0; --i)
                    {
                        TextSegment8 word = kept[i];
                        if (word.GetCode() != 32)
                            break;
                        maxWidth -= word.GetScaleX();
                        kept = kept.GetRange(0, i);
                    }
                }
            }
            return new LayoutMetrics3(maxWidth, numberOfWords, lineHeight, lineDesc, kept, softHyphens);
        }

        /// <summary>
        /// Fits as many segments as possible into the available width. It returns (line, items
        /// consumed from words, forced break). words must be non-empty, because sourceItems[0] is
        /// read unconditionally. The consumed count can be shorter than the line, for example when
        /// an overflowing segment is pushed to the next line.
        /// </summary>
        public Tuple<LayoutMetrics3, int, bool> TryFitLine(System.Collections.Generic.List<TextSegment8> words)
        {
            LineBuilder.ItemSegmentMapper mapper = new LineBuilder.ItemSegmentMapper();
            mapper.owner = this;
            mapper.sourceItems = words;
            this.remainingWidth = (float)this.GetAlignment();
            int end;
            System.Collections.Generic.List<TextSegment8> lineWords = new System.Collections.Generic.List<TextSegment8>();
            float width = 0.0f;
            float height = 0.0f;
            float descent = 0.0f;
            int count = 0;

            float segmentWidth = 0.0f;
            this.remainingWidth = (float)this.GetAlignment();

            mapper.itemFactory = new ShapeFactory2();
            // Per-character mode measures each item as its own segment; otherwise the scanner
            // groups items into segments.
            IEnumerable<Tuple<float, SegmentScanner.Segment, IList<TextSegment8>>> segments = !this.splitPerCharacter ? this.GetSegments(mapper.sourceItems) : mapper.sourceItems.Select<TextSegment8, Tuple<float, SegmentScanner.Segment, IList<TextSegment8>>>(new Func<TextSegment8, int, Tuple<float, SegmentScanner.Segment, IList<TextSegment8>>>(mapper.CreateSegmentAt));
            int breakAt;
            bool brokenInside;
            Tuple<int, float> lastSpace;
            TextSegment8 word;
            int spacedFrom;
            // Segments numbered above spacedFrom get the extra spacing. A single item never does.
            // With several items, the first segment also gets it only when the first item
            // satisfies CharClass.hakw.
            int firstSpaced = !CharClass.hakw(mapper.sourceItems[0].GetCode()) ? 1 : 0;
            spacedFrom = mapper.sourceItems.Count > 1 ? firstSpaced : 1;
            foreach (Tuple<float, SegmentScanner.Segment, IList<TextSegment8>> entry in segments)
            {
                List<TextSegment8> segment = entry.Item3.ToList<TextSegment8>();
                float item = entry.Item1;
                SegmentScanner.Segment boundary = entry.Item2;
                end = boundary.GetStartIndex();
                count++;
                // Example: a segment of width 12 with spacing 2 counts as 14 once it is past the
                // first unspaced segment.
                segmentWidth = item + this.GetVerticalOffset() * (count > spacedFrom ? 1 : 0);
                brokenInside = false;
                // Overflow check with float tolerance, so a segment that exactly fills the
                // remaining width still fits.
                if (segmentWidth > this.remainingWidth && !FloatComparisons.IsNearlyEqual(segmentWidth, this.remainingWidth))
                {
                    if (this.splitPerCharacter)
                    {
                        // A later character that overflows ends the line before it: end - 1 is the
                        // item's own index, which is the count of items already placed. The first
                        // character is always placed, so each call makes progress.
                        if (count != 1)
                        {
                            --end;
                            return System.Tuple.Create<LayoutMetrics3, int, bool>(this.FinishLine(true, width, height, descent, count, lineWords), end, true);
                        }
                        brokenInside = true;
                    }
                    else if (this.breakInsideWords)
                    {
                        // Splitting inside a segment happens only for a multi-item segment that
                        // starts the line and is wider than the available width.
                        if (segment.Count > 1 && this.remainingWidth < item && count == 1)
                        {
                            segmentWidth = this.GetVerticalOffset() * (count > spacedFrom ? 1 : 0);
                            breakAt = -1;
                            lastSpace = new Tuple<int, float>(-1, 0.0f);
                            for (int index = 0; index < segment.Count; ++index)
                            {
                                word = segment[index];
                                // Example: remaining 30 and items of width 10 with no space and no
                                // spacing. The fourth item overflows, breakAt stays 2, and the
                                // line keeps 3 items.
                                if (segmentWidth + word.GetScaleX() > this.remainingWidth)
                                {
                                    // If everything from here on satisfies CharClass.hakw, the
                                    // whole segment is kept at its full width instead of being
                                    // cut.
                                    if (segment.Skip<TextSegment8>(index).All<TextSegment8>(rest => CharClass.hakw(rest.GetCode())))
                                    {
                                        segmentWidth = item + this.GetVerticalOffset() * (count > spacedFrom ? 1 : 0);
                                        breakAt = end - 1;
                                        break;
                                    }
                                    // Without an earlier space the cut falls after the last item
                                    // that fitted; breakAt stays -1 when even the first item
                                    // overflows.
                                    if (lastSpace.Item1 == -1)
                                        break;
                                    // Prefer cutting just after the last space, using the width
                                    // measured up to and including it.
                                    breakAt = lastSpace.Item1;
                                    segmentWidth = lastSpace.Item2;
                                    break;
                                }
                                segmentWidth += word.GetScaleX();
                                breakAt = index;
                                if (word.GetCode() == 32)
                                    lastSpace = new Tuple<int, float>(breakAt, segmentWidth);
                            }
                            if (breakAt != -1)
                            {
                                // Moves end back from the whole segment to the kept part, so the
                                // consumed count covers only the kept items.
                                end -= segment.Count;
                                segment = segment.GetRange(0, breakAt + 1);
                                end += segment.Count;
                                brokenInside = true;
                            }
                        }
                    }
                    // An overflowing segment that was not cut moves to the next line, reporting
                    // only the items before it as consumed. On an empty line it is placed anyway,
                    // so some progress is always made.
                    if (!brokenInside && lineWords.Any<TextSegment8>())
                        return System.Tuple.Create<LayoutMetrics3, int, bool>(this.FinishLine(true, width, height, descent, count, lineWords), end - segment.Count, false);
                }

                lineWords.AddRange(segment);
                width += segmentWidth;
                // GetExtents supplies (height, descent) of the segment; the line keeps the largest
                // of each.
                Tuple<float, float> extents = this.GetExtents(segment);
                height = Math.Max(height, extents.Item1);
                descent = Math.Max(descent, extents.Item2);
                this.remainingWidth -= segmentWidth;
                // A boundary that IsMatch reports, or a cut inside a segment, ends the line at
                // once as a forced break.
                if (boundary.IsMatch() || brokenInside)
                    return System.Tuple.Create<LayoutMetrics3, int, bool>(this.FinishLine(true, width, height, descent, count, lineWords), end, true);

            }
            // No segments at all: no line, and all items count as consumed.
            if (count <= 0)
                return System.Tuple.Create<LayoutMetrics3, int, bool>(null, mapper.sourceItems.Count, false);
            // Input ran out without a break: trailing spaces are kept, and all items are consumed.
            return System.Tuple.Create<LayoutMetrics3, int, bool>(this.FinishLine(false, width, height, descent, count, lineWords), mapper.sourceItems.Count, false);
        }

        private System.Tuple<float, ITextMetrics> GetAdvanceOf(TextSegment8 word)
        {
            return this.GetAdvance(word);
        }

        /// <summary>
        /// Carries the state for GetSegments: the source items, the owning builder, and the index
        /// where the next segment begins.
        /// </summary>
        internal sealed class LineSegmentMapper
        {
            public int position;
            public List<TextSegment8> items;
            public LineBreaker2.LineBuilder owner;
            public ShapeFactory2 itemFactory;

            /// <summary>
            /// Measures the items from position up to the segment's start index. Each shape gets
            /// its advance plus an extra amount: kerning with the following item (which may lie in
            /// the next segment), letter spacing, and a bold adjustment.
            /// </summary>
            internal Tuple<float, SegmentScanner.Segment, IList<TextSegment8>> CreateSegment(SegmentScanner.Segment segment)
            {
                IList<TextSegment8> shapes = new List<TextSegment8>();
                int index;
                for (index = this.position; index < segment.GetStartIndex(); ++index)
                {
                    TextSegment8 word = this.items[index];
                    ITextMetrics metrics;

                    int code = word.GetCode();
                    System.Tuple<float, ITextMetrics> advance = this.owner.GetAdvance(word);
                    float num = 0.0f;
                    if (advance.Item2 != null)
                    {

                        // The last item has no successor, so it gets no kerning.
                        if (this.owner.useKerning && (index < this.items.Count - 1))
                            num = advance.Item2.MeasureKerning((ushort)word.GetKind(), (ushort)this.items[index + 1].GetKind());

                        // The loop bound guarantees this holds, so every item with metrics
                        // receives letter spacing.
                        if (index < segment.GetStartIndex())
                            num += this.owner.GetLetterSpacing();

                        metrics = advance.Item2;
                        // Adds 2% of the descent when the metrics style is Bold but the font
                        // family's is not; for example, descent 10 adds 0.2.
                        if (!CharClass.hakw(code) && (metrics.GetLineSpacing() & FontStyle3.Bold) == FontStyle3.Bold && (metrics.GetFontFamily().GetLineSpacing() & FontStyle3.Bold) != FontStyle3.Bold)
                        {
                            num += advance.Item2.GetDescent() * 0.02f;
                        }
                    }
                    shapes.Add(this.itemFactory.CreateShape(advance.Item1, num, this.items[index].GetKind(), this.items[index].GetCode(), this.items[index].GetStyle(), this.items[index].GetChildren(), this.items[index].GetDepth()));
                }

                // The segment width is the sum of GetScaleX plus GetScaleY over the created
                // shapes. The selector delegate is cached in a static field the first time it is
                // used.
                float total = Enumerable.Sum<TextSegment8>(shapes, LineBuilder.MeasureSelectors.cachedItemWidth ?? (LineBuilder.MeasureSelectors.cachedItemWidth = new Func<TextSegment8, float>(LineBuilder.MeasureSelectors.Instance.GetItemWidth)));
                // Advancing position makes the next call continue after this segment; segments
                // must be consumed in order.
                this.position = segment.GetStartIndex();
                return new Tuple<float, SegmentScanner.Segment, IList<TextSegment8>>(total, segment, shapes);
            }
        }


        /// <summary>
        /// Per-item measuring for per-character mode, used through Select with the item's index.
        /// </summary>
        internal sealed class ItemSegmentMapper
        {
            public LineBreaker2.LineBuilder owner;
            public List<TextSegment8> sourceItems;
            public ShapeFactory2 itemFactory;

            /// <summary>
            /// Measures one item as a complete segment. The boundary is position + 1 and never a
            /// forced match, so TryFitLine ends a line here only on overflow.
            /// </summary>
            internal Tuple<float, SegmentScanner.Segment, IList<TextSegment8>> CreateSegmentAt(TextSegment8 word, int position)
            {
                Tuple<float, ITextMetrics> advance = this.owner.GetAdvance(word);

                float num = 0.0f;
                if (advance.Item2 != null)
                {
                    // Kerning is measured against the next item in the whole source list.
                    if (this.owner.useKerning && (position < this.sourceItems.Count - 1))
                        num += advance.Item2.MeasureKerning((ushort)word.GetKind(), (ushort)this.sourceItems[position + 1].GetKind());

                    ITextMetrics metrics = advance.Item2;
                    // Same bold adjustment as CreateSegment: 2% of the descent when only the
                    // metrics style is Bold.
                    if (!CharClass.hakw(word.GetCode()) && ((metrics.GetLineSpacing() & FontStyle3.Bold) == FontStyle3.Bold))
                        if ((metrics.GetFontFamily().GetLineSpacing() & FontStyle3.Bold) != FontStyle3.Bold)
                            num += advance.Item2.GetDescent() * 0.02f;
                }
                IList<TextSegment8> shapes = new List<TextSegment8>();
                shapes.Add(this.itemFactory.CreateShape(advance.Item1, num, word.GetKind(), word.GetCode(), word.GetStyle(), word.GetChildren(), word.GetDepth()));
                // The reported width is the advance plus the extra amount.
                return new Tuple<float, SegmentScanner.Segment, IList<TextSegment8>>(advance.Item1 + num, new SegmentScanner.Segment(position + 1, false), shapes);
            }
        }

        internal sealed partial class LineEnumerator : IEnumerable<LayoutMetrics3>, IEnumerable, IEnumerator<LayoutMetrics3>, IDisposable, IEnumerator
        {
            /// <summary>
            /// Current step of MoveNext; see LineEnumeratorState.
            /// </summary>
            private LineBuilder.LineEnumerator.LineEnumeratorState state;
            /// <summary>
            /// Thread that created the instance; GetEnumerator reuses this object only on that
            /// thread.
            /// </summary>
            private readonly int initialThreadId;
            /// <summary>
            /// Index in the original items where the line being yielded starts; it grows by each
            /// consumed count.
            /// </summary>
            private int offset;
            /// <summary>
            /// Items not yet placed on a line; replaced by a shortened copy after each line, so the
            /// caller's list is not changed.
            /// </summary>
            public List<TextSegment8> pending;
            /// <summary>
            /// Last TryFitLine result, kept so the next MoveNext can advance past the consumed
            /// items.
            /// </summary>
            private Tuple<LayoutMetrics3, int, bool> lastResult;
            private LineBuilder layout;
            private LayoutMetrics3 current;

            private LineEnumerator(LineBuilder.LineEnumerator.LineEnumeratorState initialState)
            {
                this.state = initialState;
                this.initialThreadId = Thread.CurrentThread.ManagedThreadId;
            }

            /// <summary>
            /// Returns this instance on its first enumeration on the creating thread, otherwise a
            /// fresh Ready copy sharing the same pending items and builder.
            /// </summary>
            public IEnumerator<LayoutMetrics3> GetEnumerator()
            {
                LineBuilder.LineEnumerator enumerator;
                if (this.state == LineEnumeratorState.Created && this.initialThreadId == Thread.CurrentThread.ManagedThreadId)
                {
                    this.state = LineEnumeratorState.Ready;
                    enumerator = this;
                }
                else
                    enumerator = new LineBuilder.LineEnumerator(LineEnumeratorState.Ready);
                enumerator.pending = this.pending;

                enumerator.SetLayout(this.GetLayout());

                return enumerator;
            }

            public LineBuilder GetLayout()
            {
                return this.layout;
            }

            public LayoutMetrics3 Current
            {
                get{
                return this.current;
                }
            }

            public void SetLayout(LineBuilder value)
            {
                this.layout = value;
            }

            IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

            /// <summary>
            /// Holds no resources, so there is nothing to release.
            /// </summary>
            public void Dispose()
            {
            }

            /// <summary>
            /// Yields one line per TryFitLine call, each tagged with its start index in the
            /// original items. Empty input yields exactly one empty line. A forced break that
            /// consumes all remaining items yields a final empty line at the end offset.
            /// </summary>
            public bool MoveNext()
            {
                if (this.state == LineEnumeratorState.Ready)
                {
                    // Decides once, on the first call, between the single-empty-line path and the
                    // fitting loop.
                    if (this.pending == null || !this.pending.Any<TextSegment8>())
                    {
                        this.state = LineEnumeratorState.Empty;
                    }
                    else
                    {
                        this.offset = 0;
                        this.state = LineEnumeratorState.Fitting;
                    }
                }

                while (this.pending != null && this.pending.Any<TextSegment8>())
                {
                    if (this.state == LineEnumeratorState.Fitting)
                    {
                        // The builder's remainingWidth is reset inside TryFitLine, so repeated
                        // calls on the same builder are independent.
                        this.lastResult = this.GetLayout().TryFitLine(this.pending);
                        LayoutMetrics3 line = this.lastResult.Item1;
                        // A null line means TryFitLine saw no segments; enumeration ends.
                        if (line == null)
                            break;
                        // offset is the position of pending's first item within the original list.
                        line.SetIndex(this.offset);
                        this.state = LineEnumeratorState.Yielded;
                        this.SetCurrent(line);
                        return true;
                    }

                    if (this.state != LineEnumeratorState.Yielded)
                        break;

                    // Reached on the next call after a line was yielded: consume that line's items
                    // before fitting again.
                    int consumed = this.lastResult.Item2;
                    bool forcedBreak = this.lastResult.Item3;
                    // A consumed count larger than the remaining items ends enumeration without
                    // another line.
                    if (consumed > this.pending.Count)
                    {
                        this.state = LineEnumeratorState.Finished;
                        return false;
                    }
                    this.offset += this.lastResult.Item2;
                    if (consumed == this.pending.Count)
                    {
                        // Example: items ending in a forced break yield the last text line and
                        // then one empty line whose index equals the total item count.
                        if (forcedBreak)
                        {
                            LayoutMetrics3 emptyLine = new LayoutMetrics3(0.0f, 0, 0.0f, 0.0f, new List<TextSegment8>());
                            emptyLine.SetIndex(this.offset);
                            this.SetCurrent(emptyLine);
                            this.state = LineEnumeratorState.Finished;
                            return true;
                        }
                        this.state = LineEnumeratorState.Finished;
                        return false;
                    }
                    // Drops the consumed items and loops back to fit the next line.
                    this.pending = Enumerable.Skip<TextSegment8>(this.pending, this.lastResult.Item2).ToList<TextSegment8>();
                    this.state = LineEnumeratorState.Fitting;
                }

                // The Empty state produces its single empty line here, then finishes.
                if (this.state == LineEnumeratorState.Empty)
                {
                    this.SetCurrent(new LayoutMetrics3(0.0f, 0, 0.0f, 0.0f, new List<TextSegment8>()));
                    this.state = LineEnumeratorState.Finished;
                    return true;
                }
                this.state = LineEnumeratorState.Finished;
                return false;
            }

            /// <summary>
            /// The enumerator cannot be rewound; call GetResults again for a new pass.
            /// </summary>
            public void Reset()
            {
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }

            private void SetCurrent(LayoutMetrics3 line)
            {
                this.current = line;
            }

            /// <summary>
            /// States of LineEnumerator.MoveNext. Ready runs on the first call, Fitting measures
            /// the next line, and Yielded means a line was returned and must be consumed. Empty
            /// yields one blank line, Finished stops, and Created allows GetEnumerator to reuse the
            /// instance.
            /// </summary>
            private enum LineEnumeratorState
            {
                Ready = 0,
                Created = 1,
                Fitting = 2,
                Finished = 3,
                Empty = 4,
                Yielded = 5,
            }
        }

        [Serializable]
        internal sealed class MeasureSelectors
        {
            /// <summary>
            /// Shared instance whose methods serve as the targets of the cached delegates below.
            /// </summary>
            public static readonly LineBuilder.MeasureSelectors Instance = new LineBuilder.MeasureSelectors();
            /// <summary>
            /// Static delegate caches, filled in on first use, so the same delegate instances are
            /// reused across calls.
            /// </summary>
            public static Func<Tuple<float, ITextMetrics>, bool> cachedHasFont;
            public static Func<Tuple<float, ITextMetrics>, ITextMetrics> cachedSelectFont;
            public static Func<ITextMetrics, float> cachedFontSize;
            public static Func<ITextMetrics, float> cachedFontDescent;
            public static Func<TextSegment8, float> cachedItemWidth;
            public static Func<TextSegment8, bool> cachedIsSpace;

            internal bool HasFont(Tuple<float, ITextMetrics> advance)
            {
                return advance.Item2 != null;
            }


            internal ITextMetrics SelectFont(Tuple<float, ITextMetrics> advance)
            {
                return advance.Item2;
            }

            /// <summary>
            /// Font size is read from the metrics' GetHeight.
            /// </summary>
            internal float GetFontSize(ITextMetrics metrics)
            {
                return metrics.GetHeight();
            }

            /// <summary>
            /// Descent is read from the metrics' GetLeading.
            /// </summary>
            internal float GetFontDescent(ITextMetrics metrics)
            {
                return metrics.GetLeading();
            }

            /// <summary>
            /// Width of a measured shape: GetScaleX plus GetScaleY, which sums the values passed to
            /// CreateShape in the segment mappers.
            /// </summary>
            internal float GetItemWidth(TextSegment8 word)
            {
                return word.GetScaleX() + word.GetScaleY();
            }
        }
    }
}
