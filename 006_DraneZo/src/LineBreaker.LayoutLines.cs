/*
 * Wraps a list of text characters into lines against an available width, then returns the first
 * line as a TextBlock along with the index where the following text continues, or null when
 * nothing is left. LayoutLinesCore builds a LineLayout through CreateLayoutState and pulls at most
 * two lines from its lazy LineEnumerator. When the style allows, it refits the first line together
 * with the next word. The enumerator calls FitLine once per line; FitLine measures segments from
 * SplitSegments or from per-character FitContext segments and cuts them with BuildLine. The
 * numeric value of the BreakMode alignment serves as the line width, and a layout's chars and
 * remainingWidth are mutable state that SetChars and each FitLine call overwrite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

internal sealed partial class LineBreaker
{
    /// <summary>
    /// Creates Line Wrapper with default settings
    /// </summary>
    /// <param name="text">list of symbols</param>
    /// <param name="rectangle">Crop box</param>
    /// <param name="styleContainer">Style object containing margins and other text settings</param>
    /// <param name="alignment">Paragraph text alignment</param>
    /// <param name="paraIndentSize">Indent size of first line of each paragraph. Positive sign for scale</param>
    /// <param name="editMode">True for out of box rendering</param>
    internal static LineBreaker.LineLayout CreateLayout(IList<TextChar> text, ComponentFactory styleContainer, TextProvider rectangle, BreakMode alignment, float paraIndentSize, bool editMode)
    {
        // Same as CreateLayoutState with wrapForDrawLine set to true, which lets the layout cut
        // long words outside edit mode when the font style is Mixed or the text runs
        // right-to-left.
        return CreateLayoutState(text, styleContainer, rectangle, alignment, paraIndentSize, editMode, true);
    }

    internal static LineBreaker.LineLayout CreateLayoutState(IList<TextChar> text, ComponentFactory styleContainer, TextProvider rectangle, BreakMode alignment, float paraIndentSize, bool editMode, bool wrapForDrawLine)
    {
        // The alignment width is honoured only for Default, Center and Full metadata; any other
        // style lays the text out with no width limit.
        Metadata alignmentz = styleContainer.GetMetadata();
        if (!(alignmentz is Metadata.Default or Metadata.Center or Metadata.Full))
        {
            alignment = BreakMode.None;
        }

        var result = new LineBreaker.LineLayout(rectangle, styleContainer, editMode, wrapForDrawLine);
        // ToList gives the layout its own list, so later SetChars calls on the layout never
        // replace or reorder the caller's list.
        result.SetChars(text.ToList());
        // None becomes Unbounded here, so layouts built by this method never hold None; FitLine
        // reads the numeric value of this mode as the width it wraps against.
        result.SetAlignment(alignment == BreakMode.None ? BreakMode.Unbounded : alignment);
        // The first-line indent is the style indent plus the caller's paragraph indent, for
        // example 5 plus 10 gives 15, and FitLine adds it to segment widths.
        result.SetFirstLineIndent((float)(styleContainer.GetIndent() + paraIndentSize));
        result.SetLetterSpacing((float)styleContainer.GetCharSpacing());
        return result;
    }
    /// <summary>
    /// Check if line can be wrapped >1 row
    /// </summary>
    /// <param name="text">list of symbols</param>
    /// <param name="alphabet">chars to be checked</param>
    public static bool IsSingleLine(List<TextChar> text, string alphabet)
    {
        const int maxRows = 120;
        var margin = new TextCharFactory();
        // A leading character built from maxRows and no font is placed before the text, so the
        // list handed to LineCursor is one element longer than text.
        var t = new List<TextChar> { margin.Create(0, 0, 0, maxRows, null) };
        t.AddRange(text);

        var ls = new LineCursor(t);

        // Only the first span LineCursor produces is used; its end is an index into the extended
        // list, not into text.
        var charsWrappedCount = ls.GetSpans().First().GetEnd();
        // True when that first span stops short of the extended length text.Count + 1; with 10
        // characters an end of 7 gives true and an end of 11 gives false.
        return charsWrappedCount < text.Count + 1;
    }
    /// <summary>
    /// Make paragraph , setting up the text block with text , parameters , etc
    /// </summary>
    /// <param name="line">Result of Line Wrapping</param>
    /// <param name="parameters">Line wrapper</param>
    public static TextBlock BuildResult(TextLine line, LineBreaker.LineLayout parameters, int? linkText)
    {
        // Replacing the layout's chars with the line's chars makes the TextBlock's layout describe
        // only this line, not the whole paragraph it was fitted from.
        parameters.SetChars(line.GetChars().ToList());
        // linkText is the index in the source text where the next line starts, or null when the
        // text ends on this line.
        var result = new TextBlock(parameters, line.GetChars().Count, linkText, line.GetWidth(), line.GetAscent(), line.GetDescent(), line.GetChars());
        return result;
    }
    public static TextBlock LayoutLines(List<TextChar> text, ComponentFactory styleContainer, TextProvider rectangle, BreakMode alignment, float paraIndentSize)
    {
        // Non-edit wrapping with long-word cutting allowed; all work happens in LayoutLinesCore.
        return LayoutLinesCore(text, styleContainer, rectangle, alignment, paraIndentSize, false, true);
    }
    public static TextBlock LayoutLinesWithFlag(List<TextChar> text, ComponentFactory styleContainer, TextProvider rectangle, BreakMode alignment, float paraIndentSize, bool editMode)
    {
        // Same as LayoutLines but lets the caller choose edit mode, which disables long-word
        // cutting and, for Mixed style, switches to per-character wrapping.
        return LayoutLinesCore(text, styleContainer, rectangle, alignment, paraIndentSize, editMode, true);
    }
    /// <summary>
    /// Method wrapping paragraph by lines
    /// </summary>
    /// <param name="text">list of symbols</param>
    /// <param name="styleContainer">Style object containing margins and other text settings</param>
    /// <param name="rectangle">Crop box</param>
    /// <param name="alignment">Paragraph text alignment</param>
    /// <param name="paraIndentSize">Indent size of first line of each paragraph. Positive sign for scale</param>
    /// <param name="editMode">True for out of box rendering</param>
    /// <returns>Wrapped text as paragraph</returns>
    public static TextBlock LayoutLinesCore(List<TextChar> text, ComponentFactory styleContainer, TextProvider rectangle, BreakMode alignment, float paraIndentSize, bool editMode, bool wrapForDrawLine)
    {
        // Soft alignment (a width limit) applies to Default, Center and Full styles, while the
        // hard pass that pulls the next word onto the first line applies to Default, Right and
        // Full.
        var needSoftAli = styleContainer.GetMetadata() is Metadata.Default or Metadata.Center or Metadata.Full;
        var needHardAli = styleContainer.GetMetadata() is Metadata.Default or Metadata.Right or Metadata.Full;
        if (!needSoftAli)
        {
            // Without a width limit the text is laid out unbounded and returned below as a single
            // line.
            alignment = BreakMode.None;
        }

        LineBreaker.LineLayout parameters = null;
        TextLine line = null, line2 = null;
        int end;
        List<TextChar> wrappedFirstLine, lines;

        // For a concrete width, a short prefix of the text is tried first, so only part of a long
        // paragraph has to be measured.
        if (alignment != BreakMode.None)
        {
            if (alignment != BreakMode.Unbounded)
            {
                if (styleContainer.GetFontSize() != BreakMode.Auto)
                {
                    if (alignment == BreakMode.Auto)
                    {
                        // With Auto, the prefix runs through the first space (code 32) plus one
                        // more character, e.g. a space at index 4 gives a length of 6; with no
                        // space the whole text is used.
                        int sigma = text.FindIndex(PredicateCache.CachedPredicate ?? (PredicateCache.CachedPredicate = dy => dy.GetCode() == 32));
                        sigma = sigma == -1 ? text.Count : sigma + (2);
                        end = sigma;
                    }
                    else
                    {
                        // Otherwise the prefix length is estimated as |width / font size × 2.5|,
                        // e.g. a width of 100 and a font size of 10 give 25 characters; a font
                        // size of 0 gives 1.
                        int sigma = styleContainer.GetFontSize() == 0 ? 1 : (Math.Abs((int)(alignment / styleContainer.GetFontSize() * 2.5f)));
                        end = sigma;
                    }

                    // A prefix is tried only when it is shorter than the text; otherwise the full
                    // layout below does the same work.
                    if (end < text.Count)
                    {
                        parameters = CreateLayoutState(text.GetRange(0, end).ToList(), styleContainer, rectangle, alignment, paraIndentSize,
                            editMode, wrapForDrawLine);
                        // The enumerator is lazy, so only the first two lines are ever fitted
                        // here.
                        var enumerator = parameters.EnumerateLines().GetEnumerator();
                        if (enumerator.MoveNext())
                        {
                            line = enumerator.Current;
                        }

                        if (enumerator.MoveNext())
                        {
                            line2 = enumerator.Current;
                        }

                        // A prefix that produced just one line tells nothing about where the real
                        // first break is, so the attempt is dropped and the full text is laid out
                        // instead.
                        if (line2 == null)
                        {
                            parameters = null;
                        }
                    }
                }
            }
        }

        // Reached with no width limit, an Auto font size, a prefix estimate that covered the whole
        // text, or a prefix that fitted on one line.
        if (parameters == null)
        {
            parameters = CreateLayoutState(text, styleContainer, rectangle, alignment, paraIndentSize, editMode, wrapForDrawLine);
            var enumerator = parameters.EnumerateLines().GetEnumerator();
            if (enumerator.MoveNext())
            {
                line = enumerator.Current;
            }

            if (enumerator.MoveNext())
            {
                line2 = enumerator.Current;
            }
        }

        // The second line's start is the default continuation index; it is null when everything
        // fitted on one line.
        int? linkText = line2?.GetStart();
        // Unbounded layouts return the first line as fitted, with no refitting.
        if (alignment == BreakMode.None)
        {
            return BuildResult(line, parameters, linkText);
        }

        // Only the first line's width decides the branches that follow.
        float rowsWidth = GetLineMetrics(line, styleContainer).Item1;

        if (line2 == null)
        {
            // A single line within the width, or equal to it within FloatUtil's tolerance, is
            // final.
            if (rowsWidth <= alignment || FloatUtil.AreEqual(rowsWidth, (float)alignment))
            {
                return BuildResult(line, parameters, linkText);
            }
        }

        // When the first line fits, the text is split at the second line's start: wrappedFirstLine
        // keeps the fitted prefix and lines holds what follows it.
        if (rowsWidth <= alignment || FloatUtil.AreEqual(rowsWidth, (float)alignment))
        {
            int stubInd = line2.GetStart();
            wrappedFirstLine = text.GetRange(0, stubInd).ToList();
            // Right-to-left text takes the rest straight from the source text, while left-to-right
            // text uses the characters of the second line as the layout fitted them.
            if (styleContainer.GetDirection() == TextDirection.RightToLeft)
            {
                lines = text.GetRange(stubInd, text.Count - stubInd).ToList();
            }
            else if (stubInd < text.Count)
            {
                lines = line2.GetChars().ToList();
            }
            else
            {
                // The second line started at the end of the text, so nothing follows the fitted
                // prefix.
                lines = new List<TextChar>();
            }
        }
        else
        {
            // When the first line is too wide, nothing counts as fitted, and lines covers the text
            // up to the second line's start plus that line's characters.
            wrappedFirstLine = new List<TextChar>();
            if (line2 != null)
            {
                lines = text.GetRange(0, line2.GetStart()).ToList();
                lines.AddRange(line2.GetChars());
            }
            else
            {
                // Without a second line the whole text is reconsidered; lines then refers to the
                // caller's own list.
                lines = text;
            }
        }

        List<TextChar> wrappedSecondLine = null;
        if (lines.Count > 0)
        {
            // A lone space gives an empty segment, which skips the hard pass below.
            if (lines.Count == 1 && lines[0].GetCode() == 32) wrappedSecondLine = new List<TextChar>();
            else
            {
                // Only the first segment of lines is taken, i.e. the text up to the first break
                // span LineCursor finds in it.
                var results = parameters.SplitSegments(lines).GetEnumerator();
                if (results.MoveNext())
                    wrappedSecondLine = results.Current.Item3.ToList();
                else wrappedSecondLine = null;
            }
        }

        if (wrappedSecondLine != null && wrappedSecondLine.Any())
        {
            // Hard alignment joins the fitted prefix with that segment stripped of spaces and
            // refits, to see whether the word now fits on the first line.
            if (needHardAli)
            {
                var allModifiedLine1 = new List<TextChar>();
                allModifiedLine1.AddRange(wrappedFirstLine);
                List<TextChar> hardAligned = TextChar.RemoveChar(wrappedSecondLine, ' ');
                // Records whether the segment held a space, so the continuation index can step
                // over the character that was removed.
                bool bSpaceDeleted = hardAligned.Count < wrappedSecondLine.Count;
                allModifiedLine1.AddRange(hardAligned.ToList());

                // Overwrites the layout's chars, so the following enumeration fits the joined list
                // rather than the original text.
                parameters.SetChars(allModifiedLine1);
                var iter = parameters.EnumerateLines().GetEnumerator();
                line = iter.MoveNext() ? iter.Current : null;
                line2 = iter.MoveNext() ? iter.Current : null;
                var res = GetLineMetrics(line, styleContainer);
                rowsWidth = res.Item1;
                // The joined list fits on one line, so the continuation index comes from the
                // joined count instead of a line start.
                if (line2 == null && wrappedFirstLine != null && wrappedFirstLine.Any())
                {
                    // For example, a 12-char first part plus a 4-char word gives 16 chars and a
                    // continuation index of 17, or 16 when the word had no space. It becomes null
                    // when the text is no longer than that.
                    linkText = allModifiedLine1.Count + (bSpaceDeleted ? 1 : 0);
                    return BuildResult(line, parameters, linkText.Value < text.Count ? linkText : null);
                }

                if (line2 != null)
                {
                    // The refit still produced two lines, so the refitted second line's start
                    // becomes the continuation index.
                    linkText = line2.GetStart();
                }
                else
                {
                    // A joined line that is too wide and begins with a space is replaced by a
                    // layout of only that space, so the block holds one space and the text
                    // continues at index 1.
                    if (rowsWidth > alignment && allModifiedLine1 != null && allModifiedLine1.Any()
                        && allModifiedLine1[0].GetCode() == 32)
                    {
                        var testChars = new List<TextChar>();
                        testChars.Add(allModifiedLine1[0].Clone());
                        parameters = CreateLayout(testChars, styleContainer, rectangle, alignment, paraIndentSize,
                            editMode);
                        var iter2 = parameters.EnumerateLines().GetEnumerator();
                        if (iter2.MoveNext())
                        {
                            line = iter2.Current;
                        }

                        linkText = 1;
                    }
                    else
                    {
                        // Otherwise the index counts the line's characters, one more when a space
                        // was removed from the word, plus the line's GetRemovedCount; e.g. 14
                        // characters, a removed space and 1 give 16.
                        linkText = line.GetChars().Count + (bSpaceDeleted ? 1 : 0) + line.GetRemovedCount();
                    }
                }
            }
        }
        else
        {
            // No following word: a non-empty fitted prefix is returned with the second line's
            // start, while an empty one falls through to the final range check.
            if (wrappedFirstLine != null && wrappedFirstLine.Any()) return BuildResult(line, parameters, linkText);
        }

        // A continuation index at or past the text length means the whole text was consumed.
        if (linkText >= text.Count)
            linkText = null;
        return BuildResult(line, parameters, linkText);
    }

    /// <summary>
    /// Returns the line's width and ascent; LayoutLinesCore reads only the width.
    /// </summary>
    private static Tuple<float, float> GetLineMetrics(TextLine line, ComponentFactory styleContainer)
    {
        var rowsWidth = line.GetWidth();
        var rowsHeightAdd = line.GetAscent();
        {
            return Tuple.Create(rowsWidth, rowsHeightAdd);
        }
    }

    /// <summary>
    /// Holds the lazily created space predicate (code 32), so each FindIndex call in
    /// LayoutLinesCore reuses one delegate.
    /// </summary>
    [Serializable]
    private sealed class PredicateCache
    {
        public static Predicate<TextChar> CachedPredicate;
        public static readonly LineBreaker.PredicateCache Instance = new LineBreaker.PredicateCache();
    }

    internal sealed partial class LineLayout
    {
        private readonly ComponentFactory style;
        private readonly bool splitLongWords;
        private readonly bool wrapEachChar;
        private readonly bool useKerning;
        /// <summary>
        /// Width still free on the line FitLine is building; it is reset from the alignment at each
        /// FitLine call and reduced by every appended segment.
        /// </summary>
        private float remainingWidth;
        /// <summary>
        /// Text the next enumeration works on; SetChars replaces it, and BuildResult sets it to a
        /// single line.
        /// </summary>
        private List<TextChar> chars;
        /// <summary>
        /// Its numeric value is the line width FitLine wraps against.
        /// </summary>
        private BreakMode alignment;
        private float letterSpacing;
        /// <summary>
        /// Added by FitLine to the width of segments past lowestUsedIndex.
        /// </summary>
        private float firstLineIndent;

        /// <summary>
        /// Init Line Wrapper
        /// </summary>
        /// <param name="rectangle">Crop box</param>
        /// <param name="styleContainer">Style object containing margins and other text settings</param>
        /// <param name="editMode">True for out of box rendering</param>
        public LineLayout(TextProvider rectangle, ComponentFactory styleContainer, bool editMode, bool wrapForDrawLine)
        {
            style = styleContainer;
            // Long words can be cut only when wrapping for drawing outside edit mode, and only for
            // Mixed font style or right-to-left text.
            splitLongWords = !editMode && wrapForDrawLine && (styleContainer.GetFontStyle() is FontStyleKind.Mixed || styleContainer.GetDirection() == TextDirection.RightToLeft);
            // Character style, or Mixed style while editing, makes FitLine treat each character as
            // its own segment.
            wrapEachChar = styleContainer.GetFontStyle() is FontStyleKind.Character || (editMode && styleContainer.GetFontStyle() is FontStyleKind.Mixed);
            // Kerning between neighbouring glyphs is added to gaps unless the style is Hidden.
            useKerning = !(styleContainer.GetVisibility() == VisibilityMode.Hidden);
        }

        public List<TextChar> GetChars()
        {
            return this.chars;
        }

        public void SetChars(List<TextChar> text)
        {
            chars = text;
        }
        /// <summary>
        /// Alignment parameter
        /// </summary>
        internal BreakMode GetAlignment()
        {
            return alignment;
        }
        /// <summary>
        /// Alignment parameter
        /// </summary>
        internal void SetAlignment(BreakMode alignment)
        {
            this.alignment = alignment;
        }
        /// <summary>
        /// Interchar space parameter
        /// </summary>
        internal float GetLetterSpacing()
        {
            return letterSpacing;
        }
        /// <summary>
        /// Interchar space parameter
        /// </summary>
        internal void SetLetterSpacing(float charSpace)
        {
            letterSpacing = charSpace;
        }
        /// <summary>
        /// Init Width of frame crossed by text
        /// </summary>
        internal float GetFirstLineIndent()
        {
            return firstLineIndent;
        }
        /// <summary>
        /// Init Width of frame crossed by text
        /// </summary>
        internal void SetFirstLineIndent(float crossBoxWidth)
        {
            firstLineIndent = crossBoxWidth;
        }

        private Tuple<float, ITextLayout> GetGlyph(TextChar character)
        {
            char c = (char)character.GetCode();
            Tuple<float, ITextLayout> glyph;
            // Separator characters measure zero and take the style's default font; other
            // characters use their own width and font, or zero width when they have no font.
            if (SeparatorTables.Separators.Contains(c))
                glyph = Tuple.Create((float)0, this.style.GetDefaultFont());
            else
            {
                glyph = Tuple.Create(character.GetFont() == null ? 0f : character.GetWidth(), character.GetFont());
            }

            return glyph;
        }

        public IEnumerable<Tuple<float, LineCursor.LineSpan, IList<TextChar>>> SplitSegments(List<TextChar> txt)
        {
            // SplitWithMetrics reads each span from the index where the previous one ended, which
            // the context keeps in nextIndex.
            var context = new SegmentContext();
            context.chars = txt;
            context.owner = this;
            var txtLineList = new LineCursor(context.chars);
            context.nextIndex = 0;
            context.factory = new TextCharFactory();
            // Lazy: each span's characters start at the context's nextIndex, so spans must be
            // consumed in order, and walking the sequence a second time starts from where the
            // first walk stopped.
            return txtLineList.GetSpans().Select(context.SplitWithMetrics);
        }
        /// <summary>
        /// Wrapping with assumption that gap between letters is equal
        /// </summary>
        public IEnumerable<TextLine> EnumerateLines()
        {
            // Each call makes a new enumerator over the list held at that moment; a later SetChars
            // does not change an enumerator already made.
            var result = new LineEnumerator();
            result.chars = GetChars();
            result.SetLayout(this);
            return result;
        }

        private TextLine BuildLine(bool splitOverflow, float lineW, float ascent, float descent, int ind, List<TextChar> line)
        {
            var lineSym = line;
            int delSpace = 0;
            if (line != null)
            {
                if (line.Any())
                {
                    // Soft hyphens (U+00AD) are removed, and their count is passed to TextLine as
                    // its last argument.
                    lineSym = TextChar.RemoveChar(line, '\u00AD');
                    delSpace = line.Count - lineSym.Count;
                    if (lineSym.Any())
                    {
                        // A trailing line feed (code 10) is dropped for styles other than Center,
                        // Left and Full, or whenever the style's font is registered as Symbolic.
                        if (lineSym.Last().GetCode() == 10 &&
                            (style.GetMetadata() != Metadata.Center && style.GetMetadata() != Metadata.Left && style.GetMetadata() != Metadata.Full ||
                             FontRegistry.Find(style.GetFontName()).Kind.Equals(TextFontKind.Symbolic)))
                        {
                            lineSym = lineSym.GetRange(0, lineSym.Count - 1).ToList();
                        }
                    }

                    // Lines ended by overflow or a break lose trailing spaces and their widths,
                    // e.g. a width of 40 ending in two spaces 4 wide becomes 32; the last line of
                    // the text keeps them.
                    if (splitOverflow)
                    {
                        for (int i = lineSym.Count - 1; i >= 0; i--)
                        {
                            var symbol = lineSym[i];
                            if (symbol.GetCode() != 32)
                                break;
                            lineW -= symbol
                                .GetWidth();
                            lineSym = lineSym.GetRange(0, i);
                        }
                    }
                }
            }

            return new TextLine(lineW, ind, ascent, descent, lineSym, delSpace);
        }
        /// <summary>
        /// Wrapping by strings
        /// </summary>
        /// <param name="text">list of symbols</param>
        public Tuple<TextLine, int, bool> FitLine(List<TextChar> text)
        {
            // Fits one line from the start of text and returns the line, how many characters it
            // consumed, and whether the line was closed by a break or overflow; text must be
            // non-empty because text[0] is read.
            var context = new FitContext();
            context.Owner = this;
            context.Chars = text;
            remainingWidth = (float)GetAlignment();
            var endLen = 0;
            var width = new List<TextChar>();
            var wAscent = 0f;
            var ind = 0;
            var boxAscent = 0f;
            var boxDescent = 0f;
            remainingWidth = (float)GetAlignment();
            {
                context.Factory = new TextCharFactory();
                IEnumerable<Tuple<float, LineCursor.LineSpan, IList<TextChar>>> lineList;
                if (wrapEachChar)
                    lineList = text.Select<TextChar, Tuple<float, LineCursor.LineSpan, IList<TextChar>>>(context.CreateSegment);
                else
                    lineList = SplitSegments(text);
                // lowestUsedIndex sets the 1-based segment position after which the first-line
                // indent is added: from the second segment for non-space text longer than one
                // character or for a single character, and from the first when the text starts
                // with a space.
                int num = CharClass.IsSpace(text[0].GetCode()) ? 0 : 1;
                int lowestUsedIndex = text.Count > 1 ? num : 1;
                foreach (var lineData in lineList)
                {
                    var glyphs = lineData.Item3.ToList();
                    var fl = lineData.Item1;
                    var trawData = lineData.Item2;
                    // ind is the end of the current segment in text, i.e. how many characters are
                    // consumed if this segment is taken.
                    ind = trawData.GetEnd();
                    endLen++;
                    // Example: a 30-wide segment at position 2, with an indent of 15 and
                    // lowestUsedIndex 1, counts as 45.
                    var lenCharsTot = fl + GetFirstLineIndent() * (endLen > lowestUsedIndex ? 1 : 0);
                    bool lineEnd = false;
                    // Overflow only when the counted width exceeds the free width beyond
                    // FloatUtil's tolerance.
                    if (lenCharsTot > remainingWidth && !FloatUtil.AreEqual(lenCharsTot, remainingWidth))
                    {
                        // Per-character mode cuts before this character, handing back one fewer
                        // consumed; a first character that is too wide is still taken and ends the
                        // line.
                        if (wrapEachChar)
                            if (endLen != 1)
                            {
                                ind--;
                                return Tuple.Create(BuildLine(true, wAscent, boxAscent, boxDescent, endLen, width), ind, true);
                            }
                            else
                            {
                                lineEnd = true;
                            }
                        else if (splitLongWords && glyphs.Count > 1)
                        {
                            // A first segment wider than the whole free line is cut inside:
                            // characters are added until one overflows, then the cut goes after
                            // the last space that fit, or after the last character that fit when
                            // no space did.
                            if (remainingWidth < fl && endLen == 1)
                            {
                                lenCharsTot = GetFirstLineIndent() * (endLen > lowestUsedIndex ? 1 : 0);
                                var numOfStrings = -1;
                                var prev = Tuple.Create(-1, 0f);
                                for (int k = 0; k < glyphs.Count; k++)
                                {
                                    var chr = glyphs[k];
                                    if ((lenCharsTot + chr.GetWidth()) > remainingWidth)
                                    {
                                        // If only spaces remain from the overflow point on, the
                                        // whole segment is kept with its full width.
                                        if (glyphs.Skip(k).All(MetricSelectors.SpaceCharPredicate ?? (MetricSelectors.SpaceCharPredicate = MetricSelectors.Instance.IsSpaceChar)))
                                        {
                                            lenCharsTot = fl + GetFirstLineIndent() * (endLen > lowestUsedIndex ? 1 : 0);
                                            numOfStrings = ind - 1;
                                            break;
                                        }
                                        // No space fitted, so numOfStrings keeps the index of the
                                        // last character that fit, or -1 when even the first
                                        // overflows, which leaves the segment uncut.
                                        if (prev.Item1 == -1)
                                        {
                                            break;
                                        }

                                        numOfStrings = prev.Item1;
                                        lenCharsTot = prev.Item2;
                                        break;
                                    }

                                    lenCharsTot += chr.GetWidth();
                                    numOfStrings = k;
                                    if (chr.GetCode() == 32)
                                        prev = Tuple.Create(numOfStrings, lenCharsTot);
                                }

                                // Example: free width 50 and glyphs "ab cdef" each 10 wide; the
                                // space at index 2 records (2, 30), "e" reaches 60 and overflows,
                                // so three characters are kept with width 30 and ind moves back by
                                // four.
                                if (numOfStrings != -1)
                                {
                                    ind -= glyphs.Count;
                                    glyphs = glyphs.GetRange(0, numOfStrings + 1);
                                    ind = ind + glyphs.Count;
                                    {
                                        lineEnd = true;
                                    }
                                }
                            }
                        }

                        // Without a forced end, the overflowing segment moves to the next line and
                        // the consumed count stops at its start; when nothing is collected yet it
                        // is taken anyway, so every line consumes something.
                        if (!lineEnd && width.Any())
                        {
                            return Tuple.Create(BuildLine(true, wAscent, boxAscent, boxDescent, endLen, width),
                                ind - glyphs.Count, false);
                        }
                    }

                    // The segment is appended; ascent and descent keep the maxima over all
                    // segments, and the free width shrinks by the counted width including any
                    // indent.
                    width.AddRange(glyphs);
                    wAscent += lenCharsTot;

                    var asdesData = GetAscentDescent(glyphs);
                    boxAscent = Math.Max(boxAscent, asdesData.Item1);
                    boxDescent = Math.Max(boxDescent, asdesData.Item2);
                    remainingWidth -= lenCharsTot;

                    // A hard break or a forced end closes the line with trailing spaces trimmed
                    // and the split flag set.
                    if (trawData.IsHardBreak() || lineEnd)
                        return Tuple.Create(BuildLine(true, wAscent, boxAscent, boxDescent, endLen, width), ind, true);
                }

                // The text ran out: no segments gives a null line, otherwise the last line keeps
                // its trailing spaces; either way all characters count as consumed.
                return endLen <= 0
                    ? Tuple.Create((TextLine)null, text.Count, false)
                    : Tuple.Create(BuildLine(false, wAscent, boxAscent, boxDescent, endLen, width), text.Count, false);
            }
        }

        /// <summary>
        /// Builds single-character segments for per-character wrapping and reads each character's
        /// neighbour in Chars for kerning.
        /// </summary>
        internal sealed class FitContext
        {
            public LineBreaker.LineLayout Owner;
            public List<TextChar> Chars;
            public TextCharFactory Factory;

            internal Tuple<float, LineCursor.LineSpan, IList<TextChar>> CreateSegment(TextChar ch, int i)
            {
                Tuple<float, ITextLayout> glyph;
                {
                    glyph = Owner.GetGlyph(ch);
                    float gap = 0;
                    if (glyph.Item2 != null)
                    {
                        // Kerning uses the glyph indices of this character and the next one, so
                        // the last character gets none.
                        if (Owner.useKerning && i < Chars.Count - 1)
                        {
                            gap += glyph.Item2.GetKerning((ushort)ch.GetGlyphIndex(),
                                (ushort)Chars[i + 1].GetGlyphIndex());
                        }

                        var chr = (char)ch.GetCode();
                        var font = glyph.Item2;
                        // Bold requested on a font whose own properties are not bold is simulated
                        // by widening each non-space character by 2% of the font height, e.g. 0.2
                        // for a height of 10.
                        if (!CharClass.IsSpace(chr) && (font.GetAlignment() & FontFlags.Bold) == FontFlags.Bold
                            && (font.GetProperties().GetAlignment() &
                                FontFlags.Bold) != FontFlags.Bold)
                            gap += glyph.Item2.GetHeight() * 0.02f; //0.02f is standard word spacing 
                    }

                    IList<TextChar> lineorig = new List<TextChar>();
                    // Unlike SplitWithMetrics, no letter spacing is added here.
                    lineorig.Add(Factory.Create(glyph.Item1, gap, ch.GetGlyphIndex(), ch.GetCode(), ch.GetFont(),
                        ch.GetParts(), ch.GetStyle()));

                    // The span ends right after this character and is never a hard break.
                    return Tuple.Create(glyph.Item1 + gap, new LineCursor.LineSpan(i + 1, false),
                        lineorig);
                }
            }
        }

        /// <summary>
        /// Static delegate slots filled lazily from Instance's methods, so LINQ calls reuse one
        /// delegate each.
        /// </summary>
        [Serializable]
        internal sealed class MetricSelectors
        {
            public static Func<Tuple<float, ITextLayout>, bool> HasFont;
            public static Func<Tuple<float, ITextLayout>, ITextLayout> FontOf;
            public static Func<ITextLayout, float> FontAscent;
            public static Func<ITextLayout, float> FontDescent;
            public static Func<TextChar, float> TotalWidthSelector;
            public static Func<TextChar, bool> SpaceCharPredicate;
            public static readonly LineBreaker.LineLayout.MetricSelectors Instance = new LineBreaker.LineLayout.MetricSelectors();

            internal bool HasFontEntry(Tuple<float, ITextLayout> g)
            {
                {
                    return g.Item2 != null;
                }
            }

            internal ITextLayout SelectFont(Tuple<float, ITextLayout> g)
            {
                {
                    return g.Item2;
                }
            }

            internal float GetFontAscent(ITextLayout f)
            {
                {
                    return f.GetTop();
                }
            }

            internal float GetFontDescent(ITextLayout f)
            {
                {
                    return f.GetLeft();
                }
            }

            internal float GetTotalWidth(TextChar m)
            {
                // Total advance SplitWithMetrics sums per segment: the glyph width plus the
                // spacing stored in the character.
                return m.GetWidth() + m.GetSpacing();
            }

            internal bool IsSpaceChar(TextChar v)
            {
                // Tells FitLine whether only spaces remain past the overflow point of a long word.
                return CharClass.IsSpace(v.GetCode());
            }
        }

        /// <summary>
        /// Per-call state for SplitSegments; nextIndex is the first character of the span being
        /// measured.
        /// </summary>
        internal sealed class SegmentContext
        {
            public int nextIndex;
            public List<TextChar> chars;
            public LineBreaker.LineLayout owner;
            public TextCharFactory factory;

            internal Tuple<float, LineCursor.LineSpan, IList<TextChar>> SplitWithMetrics(LineCursor.LineSpan k)
            {
                IList<TextChar> lineorig = new List<TextChar>();
                {
                    // Characters from the end of the previous span up to this span's end form one
                    // segment.
                    for (var i = nextIndex; i < k.GetEnd(); i++)
                    {
                        var curChar = chars[i];
                        Tuple<float, ITextLayout> glyph;
                        var curch = (char)curChar.GetCode();
                        {
                            glyph = owner.GetGlyph(chars[i]);
                            float gap = 0;
                            if (glyph.Item2 != null)
                            {
                                if (owner.useKerning && i < chars.Count - 1)
                                {
                                    // The next character's glyph index is read from the whole
                                    // list, so kerning applies across the span's end too.
                                    gap += glyph.Item2.GetKerning((ushort)chars[i].GetGlyphIndex(),
                                        (ushort)chars[i + 1].GetGlyphIndex());
                                }

                                // Letter spacing is added to every character of the span that has
                                // a font.
                                if (i < k.GetEnd()) gap += owner.GetLetterSpacing();

                                var font = glyph.Item2;
                                if (!CharClass.IsSpace(curch) && (font.GetAlignment() & FontFlags.Bold) == FontFlags.Bold
                                    && (font.GetProperties().GetAlignment() &
                                        FontFlags.Bold) != FontFlags.Bold)
                                    gap += glyph.Item2.GetHeight() * 0.02f; //0.02f is standard word spacing 
                            }

                            // Characters without a font get a zero gap; each is copied through the
                            // factory with its computed width and gap.
                            lineorig.Add(factory.Create(glyph.Item1, gap, chars[i].GetGlyphIndex(), chars[i].GetCode(),
                                chars[i].GetFont(), chars[i].GetParts(), chars[i].GetStyle()));
                        }
                    }

                    // The segment width is the sum of width plus spacing over its copies.
                    var tempLine = lineorig.Sum(MetricSelectors.TotalWidthSelector ?? (MetricSelectors.TotalWidthSelector = MetricSelectors.Instance.GetTotalWidth));
                    // Advances the read position so the next span starts where this one ended.
                    nextIndex = k.GetEnd();
                    return Tuple.Create(tempLine, k, lineorig);
                }
            }
        }

        internal sealed partial class LineEnumerator : IEnumerable<TextLine>, IEnumerable, IEnumerator<TextLine>, IEnumerator, IDisposable
        {
            /// <summary>
            /// Drives MoveNext through Initial, Running (fit the next line), Yielded (step past
            /// it), Empty and Finished; Ready marks an instance GetEnumerator may hand out
            /// directly.
            /// </summary>
            private LineEnumeratorState state;
            private readonly int initialThreadId;
            /// <summary>
            /// Index in the starting text where the remaining characters begin; stamped on each
            /// line through SetOffset.
            /// </summary>
            private int offset;
            /// <summary>
            /// Remaining text, replaced by its unconsumed tail after each line.
            /// </summary>
            public List<TextChar> chars;
            /// <summary>
            /// Result of the last FitLine call: the line, the characters it consumed, and whether
            /// it was closed by a break or overflow.
            /// </summary>
            private Tuple<TextLine, int, bool> fitResult;
            private LineBreaker.LineLayout layout;
            private TextLine current;

            private LineEnumerator(LineEnumeratorState state)
            {
                this.state = state;
                // Remembered so GetEnumerator reuses this instance only on the thread that created
                // it.
                initialThreadId = Thread.CurrentThread.ManagedThreadId;
            }

            public IEnumerator<TextLine> GetEnumerator()
            {
                LineBreaker.LineLayout.LineEnumerator result;
                // A Ready enumerator on its creating thread is reused as its own enumerator.
                if (state == LineEnumeratorState.Ready && initialThreadId == Thread.CurrentThread.ManagedThreadId)
                {
                    state = LineEnumeratorState.Initial;
                    result = this;
                }
                else
                {
                    // Otherwise a fresh enumerator copies the characters and layout, so its offset
                    // and remaining text are its own.
                    result = new LineBreaker.LineLayout.LineEnumerator(LineEnumeratorState.Initial);
                }

                result.chars = chars;
                result.SetLayout(GetLayout());
                return result;
            }

            public LineBreaker.LineLayout GetLayout()
            {
                return this.layout;
            }

            public void SetLayout(LineBreaker.LineLayout rhs)
            {
                layout = rhs;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public void Dispose()
            {
            }

            public bool MoveNext()
            {
                if (state == LineEnumeratorState.Initial)
                {
                    // An empty or null list goes to Empty, which yields one empty line below.
                    if (chars == null || !chars.Any())
                    {
                        state = LineEnumeratorState.Empty;
                    }
                    else
                    {
                        offset = 0;
                        state = LineEnumeratorState.Running;
                    }
                }

                while (chars != null && chars.Any())
                {
                    if (state == LineEnumeratorState.Running)
                    {
                        // Each line is fitted only when requested, so taking two lines costs two
                        // FitLine calls.
                        fitResult = GetLayout().FitLine(chars);
                        var line = fitResult.Item1;
                        if (line == null) break;
                        line.SetOffset(offset);
                        state = LineEnumeratorState.Yielded;
                        SetCurrent(line);
                        return true;
                    }

                    if (state != LineEnumeratorState.Yielded) break;

                    int length = fitResult.Item2;
                    bool splitLine = fitResult.Item3;
                    // A consumed count beyond the remaining text ends the enumeration.
                    if (length > chars.Count)
                    {
                        state = LineEnumeratorState.Finished;
                        return false;
                    }

                    offset += fitResult.Item2;
                    if (length == chars.Count)
                    {
                        // When the last line was closed by a break or overflow and consumed all
                        // text, one extra empty line is yielded at the end offset.
                        if (splitLine)
                        {
                            var tmpLine = new TextLine(0, 0, 0, 0, new List<TextChar>());
                            tmpLine.SetOffset(offset);
                            SetCurrent(tmpLine);
                            state = LineEnumeratorState.Finished;
                            return true;
                        }

                        state = LineEnumeratorState.Finished;
                        return false;
                    }

                    // Continue with the unconsumed tail as the new remaining text.
                    chars = chars.Skip(fitResult.Item2).ToList();
                    state = LineEnumeratorState.Running;
                }

                // Empty text yields exactly one empty line before finishing.
                if (state == LineEnumeratorState.Empty)
                {
                    SetCurrent(new TextLine(0, 0, 0, 0, new List<TextChar>()));
                    state = LineEnumeratorState.Finished;
                    return true;
                }

                state = LineEnumeratorState.Finished;
                return false;
            }

            public void Reset()
            {
                // Enumeration cannot restart in place; a new pass needs GetEnumerator, which
                // returns a fresh enumerator once this one has left Ready.
                throw new NotSupportedException();
            }

            public TextLine Current
            {
                get
                {
                    return this.current;
                }
            }

            private void SetCurrent(TextLine rhs)
            {
                current = rhs;
            }

            object IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }
        }
    }
}
