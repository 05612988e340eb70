/*
 * Lays out appended lines of text inside a bounding rectangle and keeps the laid-out lines ready
 * for drawing. Appended lines collect in sourceFragments. Each full Format clears
 * formattedFragments and overflowFragments and rebuilds them, either one line per fragment
 * (NoWrap) or by breaking segments into lines that fit the inner width. AlignTextRectangle then
 * finds the box the text covers and the vertical shift that Format applies to every segment. When
 * overflow is allowed, lines that pass the inner height go to overflowFragments instead. Between
 * BeginEdit and EndEdit, Format only counts deferred updates; once Attach has run, segments get
 * bounds from the extractor's engine and backgrounds and decorations are repainted after each
 * format.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    public sealed partial class TextParagraph
    {
        /// <summary>
        /// Bottom is the default, and AlignTextRectangle treats None the same way, so both move the
        /// laid-out lines down to the inner rectangle's lower edge.
        /// </summary>
        private VerticalAlignment verticalAlignment = VerticalAlignment.Bottom;
        private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left;
        /// <summary>
        /// Output of the last full Format, one fragment per laid-out line, rebuilt from scratch
        /// each time and read through GetFragments.
        /// </summary>
        private TextFragmentCollection formattedFragments;
        /// <summary>
        /// Holds lines or leftover segments that did not fit the inner height. It is filled only
        /// when allowOverflow is set and is cleared with formattedFragments at each Format.
        /// </summary>
        private TextFragmentCollection overflowFragments;
        /// <summary>
        /// Lines as appended. Format reads them without changing them, and RemoveLine deletes from
        /// here.
        /// </summary>
        private TextFragmentCollection sourceFragments;
        private Color backgroundColor = Color.Empty;
        /// <summary>
        /// Put on the kept part of a line when a word is broken mid-word; AlignJustify also
        /// measures it as the width of each separator, and AlignRight lets it hang past the right
        /// edge.
        /// </summary>
        private string hyphenText = "*";
        /// <summary>
        /// True while Format runs its body; the finally block clears it even when formatting
        /// throws.
        /// </summary>
        private bool isFormatting;
        /// <summary>
        /// Set only by Attach. Until then no engine calls, bounds binding or painting take place.
        /// </summary>
        private bool isAttached;
        private bool allowOverflow;
        /// <summary>
        /// Format reads the wrap mode, line spacing mode and default indents from here, so it must
        /// not be null when Format runs.
        /// </summary>
        private TextFormattingOptions formattingOptions;
        /// <summary>
        /// The matrix that AdjustClip checks; changing it does not reformat.
        /// </summary>
        private Matrix transform;
        private Position position;
        private Rectangle rectangle;
        /// <summary>
        /// The box the text actually covers, recomputed by AlignTextRectangle. The outer, inner and
        /// inner-position fields that follow are lazy caches, cleared by ResetCachedRectangles at
        /// each Format.
        /// </summary>
        private Rectangle textRectangle;
        private Rectangle outerRectangle;
        private Rectangle innerRectangle;
        private Position innerPosition;
        /// <summary>
        /// Area filled with the background colour. AlignTextRectangle takes it before or after
        /// horizontal narrowing, depending on hasListMarker.
        /// </summary>
        private Rectangle backgroundRectangle;
        /// <summary>
        /// Area passed to the decoration painter; it always reaches the paragraph's right edge,
        /// whatever the text width.
        /// </summary>
        private Rectangle decorationRectangle;
        /// <summary>
        /// The setter keeps this in the range from 0 up to, but not including, 360.
        /// </summary>
        private double rotation;
        private MarginInfo margin;
        /// <summary>
        /// Guards the writes to lineSpacings made while lines are appended.
        /// </summary>
        private object syncRoot = new object();
        private TextExtractor extractor;
        /// <summary>
        /// Extra spacing for each appended line, keyed by the zero-based index that line had in
        /// sourceFragments when it was added.
        /// </summary>
        private Dictionary<int, float> lineSpacings;
        private bool isEditing;
        /// <summary>
        /// Number of Format calls deferred while editing; zero means the formatted output is
        /// current.
        /// </summary>
        private int pendingUpdates;
        /// <summary>
        /// A value of zero (within 0.001) is replaced from FormattingOptions at the next Format, so
        /// only non-zero indents set through the property override the options.
        /// </summary>
        private float subsequentLinesIndent;
        private float firstLineIndent;
        /// <summary>
        /// In NoWrap mode, makes a line keep its earlier vertical position and choose between
        /// justify and left alignment by looking at the next line.
        /// </summary>
        private bool justifyLastLine;
        /// <summary>
        /// When set, each laid-out line moves 2 points right and adds 2 points of height below it,
        /// and background painting is padded by 2 points.
        /// </summary>
        private bool hasListMarker;
        /// <summary>
        /// Chooses per-line (Row) or whole-paragraph (Paragraph) painting of background and
        /// decorations.
        /// </summary>
        private BackgroundKind backgroundMode;
        /// <summary>
        /// Keyed from 1. Each appended line adds a "*" entry, pieces split from one multi-line text
        /// except the last are relabelled "%", and wrapping inserts more "*" entries through
        /// InsertLineLabel.
        /// </summary>
        private Dictionary<int, string> lineLabels = new Dictionary<int, string>();
        /// <summary>
        /// Stamped as font key onto each segment built by CreateSegment, InsertSegmentFirst or
        /// AppendSegment, so the setter is called just before those methods.
        /// </summary>
        private string currentLabel;
        private int currentIndex;
        /// <summary>
        /// Drawing storage reused across repaints in Paragraph mode.
        /// </summary>
        private ElementCollections paragraphPainter = new ElementCollections();
        /// <summary>
        /// One drawing storage per formatted line in Row mode. It grows as needed and is reused
        /// across repaints so that earlier operators can be removed.
        /// </summary>
        private List<ElementCollections> linePainters = new List<ElementCollections>();

        /// <summary>
        /// Initializes a new instance of the TextParagraph class.
        /// </summary>
        public TextParagraph()
        {
            isAttached = false;
            formattedFragments = new TextFragmentCollection();
            overflowFragments = new TextFragmentCollection();
            sourceFragments = new TextFragmentCollection();
            // The line spacing map starts empty; each AppendLine adds an entry.
            SetLineSpacings(new Dictionary<int, float>());
            // With NoWrap, FormatUnwrapped does the layout until the options are replaced.
            formattingOptions = new TextFormattingOptions(TextFormattingOptions.WordWrapMode.NoWrap);
            position = new Position(0, 0);
            // The default box is 500 by 800, with its lower-left corner at the default position.
            rectangle = new Rectangle(0, 0, 500, 800);
            margin = new MarginInfo();
        }

        internal Dictionary<int, float> GetLineSpacings()
        {
            return lineSpacings;
        }

        private void SetLineSpacings(Dictionary<int, float> value)
        {
            lineSpacings = value;
        }

        internal string GetCurrentLabel()
        {
            return currentLabel;
        }

        private void SetCurrentLabel(string value)
        {
            currentLabel = value;
        }

        internal int GetCurrentIndex()
        {
            return currentIndex;
        }

        private void SetCurrentIndex(int value)
        {
            currentIndex = value;
        }

        /// <summary>
        /// Builds textRectangle, the part of the inner rectangle used by text of the given height
        /// and width, and returns offsetY, the vertical shift Format applies to segments. Layout
        /// places lines from the inner top downward, so Top alignment needs no shift, and offsetX
        /// stays 0 because each line is already placed horizontally.
        /// </summary>
        private void AlignTextRectangle(double height, double width, out double offsetX, out double offsetY)
        {
            offsetX = 0;
            offsetY = 0;

            textRectangle = new Rectangle(GetInnerRectangle().LLX, GetInnerRectangle().LLY, GetInnerRectangle().URX, GetInnerRectangle().URY);
            switch (verticalAlignment)
            {
                case VerticalAlignment.Top:
                    // Keeps the top edge and lifts the bottom edge, so the box spans only `height`
                    // below the top.
                    textRectangle = new Rectangle(textRectangle.LLX, textRectangle.LLY + (textRectangle.Height - height), textRectangle.URX, textRectangle.URY);
                    break;
                case VerticalAlignment.Center:
                    // Example: an inner height of 100 and a text height of 30 give indent 35 and
                    // offsetY 35 - 70 = -35, moving the lines halfway down.
                    double indent = (textRectangle.URY - textRectangle.LLY - height) / 2;
                    offsetY = indent - (textRectangle.Height - height);
                    textRectangle = new Rectangle(textRectangle.LLX, textRectangle.LLY + indent, textRectangle.URX, textRectangle.LLY + indent + height);
                    break;
                case VerticalAlignment.None:
                case DraneZo.VerticalAlignment.Bottom:
                    // Example: an inner height of 100 and a text height of 30 give offsetY -70, so
                    // the last line rests on the inner bottom.
                    offsetY = -(textRectangle.URY - textRectangle.LLY - height);
                    textRectangle = new Rectangle(textRectangle.LLX, textRectangle.LLY, textRectangle.URX, textRectangle.LLY + height);
                    break;
            }

            // With a list marker the background is taken here, before horizontal narrowing, so it
            // spans the full inner width.
            if (hasListMarker) backgroundRectangle = new Rectangle(textRectangle.LLX, textRectangle.LLY, textRectangle.URX, textRectangle.URY);

            switch (horizontalAlignment)
            {
                case HorizontalAlignment.Right:
                    // Example: an inner width of 500 and a text width of 200 start the box at LLX
                    // + 300.
                    double indent = textRectangle.URX - textRectangle.LLX - width;
                    textRectangle = new Rectangle(textRectangle.LLX + indent, textRectangle.LLY, textRectangle.URX, textRectangle.URY);
                    break;
                case HorizontalAlignment.Center:
                    // Example: an inner width of 500 and a text width of 200 give indent 150, for
                    // a box from LLX + 150 to LLX + 350.
                    indent = (textRectangle.URX - textRectangle.LLX - width) / 2;
                    textRectangle = new Rectangle(textRectangle.LLX + indent, textRectangle.LLY, textRectangle.LLX + indent + width, textRectangle.URY);
                    break;
                case HorizontalAlignment.None:
                case HorizontalAlignment.Left:
                    textRectangle = new Rectangle(textRectangle.LLX, textRectangle.LLY, textRectangle.LLX + width, textRectangle.URY);
                    break;
            }

            // Clamps the box to the inner rectangle, so text taller or wider than the inner area
            // yields a box no larger than it.
            textRectangle = new Rectangle(Math.Max(textRectangle.LLX, GetInnerRectangle().LLX), Math.Max(textRectangle.LLY, GetInnerRectangle().LLY), Math.Min(textRectangle.URX, GetInnerRectangle().URX), Math.Min(textRectangle.URY, GetInnerRectangle().URY));
            // Without a list marker the background equals the clamped text box.
            if (!hasListMarker) backgroundRectangle = new Rectangle(textRectangle.LLX, textRectangle.LLY, textRectangle.URX, textRectangle.URY);
        }

        private void OnTransformChanged()
        {
        }

        /// <summary>
        /// Outside an edit, Format has already run on each change. Between BeginEdit and EndEdit
        /// this applies deferred changes before results are read.
        /// </summary>
        private void EnsureFormatted()
        {
            if (isEditing) Format(true);
        }

        /// <summary>
        /// Called by setters and append methods; while editing it only records a pending update.
        /// </summary>
        private void Format()
        {
            Format(false);
        }

        /// <summary>
        /// Runs the layout: clears the old output, lays lines out in NoWrap or wrapping mode,
        /// computes the text box and shift, then repaints when attached. eventReceived true, as
        /// passed by EnsureFormatted, forces the work during an edit if anything is pending.
        /// </summary>
        private void Format(bool eventReceived)
        {
            if (formattingOptions != null) formattingOptions.SetModified(false);
            // The caches are dropped even on deferred calls, so rectangle or margin changes show
            // in GetInnerRectangle at once.
            ResetCachedRectangles();
            if (isEditing & eventReceived)
            {
                // Nothing deferred means the output is already current.
                if (pendingUpdates == 0) return;
            }

            if (isEditing && !eventReceived)
            {
                // Deferred: EndEdit, or a read through EnsureFormatted, formats later.
                pendingUpdates++;
                return;
            }

            pendingUpdates = 0;
            isFormatting = true;

            // The engine calls bxky and bxkz bracket the whole layout; the finally block makes
            // bxkz run even when layout throws.
            if (isAttached) extractor.GetEngine().bxky();
            try
            {
                ClearFormatted();

                if (FormattingOptions != null)
                {
                    // Only a zero indent takes the options' value. Once copied it is no longer
                    // zero, so later option changes do not replace it.
                    if (PdfUtility.AreEqualWithinTolerance(subsequentLinesIndent, 0, 0.001))
                    {
                        subsequentLinesIndent = FormattingOptions.SubsequentLinesIndent;
                    }

                    if (PdfUtility.AreEqualWithinTolerance(firstLineIndent, 0, 0.001))
                    {
                        firstLineIndent = FormattingOptions.FirstLineIndent;
                    }
                }

                // Both paths fill formattedFragments and return the height used by placed lines.
                double heightFormat = FormattingOptions.WrapMode == TextFormattingOptions.WordWrapMode.NoWrap ? FormatUnwrapped() : FormatWrapped();

                double frameHeight = 0, maxWidth = 0;
                if (formattedFragments.Count > 0)
                {
                    // Layout adds 2 points after every line when there is a list marker, the last
                    // line included, and this removes the trailing 2. Example: two 12-point lines
                    // give 28, framed as 26.
                    if (hasListMarker)
                    {
                        frameHeight = heightFormat - 2;
                    }
                    else
                    {
                        frameHeight = heightFormat;
                    }

                    // i counts fragments from 1, so i == Count marks the last line; maxWidth
                    // starts from the first line's width.
                    int i = 1;
                    maxWidth = formattedFragments[i].Rectangle.Width;
                    foreach (TextFragment fragment in formattedFragments.GetFragments())
                    {
                        double currWidth = fragment.Rectangle.Width;
                        if (i == formattedFragments.Count)
                        {
                            foreach (TextSegment cs in fragment.Segments)
                            {
                                // A subscript on the last line adds a quarter of its line height
                                // so it stays inside the frame, for example 3.5 for a line height
                                // of 14.
                                if (cs.TextState.Subscript)
                                    frameHeight += cs.TextState.GetLineHeight() * 0.25;
                            }
                        }

                        if (currWidth > maxWidth)
                            maxWidth = currWidth;

                        i++;
                    }
                }

                AlignTextRectangle(frameHeight, maxWidth, out double offsetX, out double offsetY);

                // The decoration area rises 16 percent of the frame height above the text, for
                // example 8 points for a 50-point frame.
                double bboxMargin = 0.16 * frameHeight;
                decorationRectangle = new Rectangle(textRectangle.LLX, textRectangle.LLY, this.Rectangle.URX, textRectangle.URY + bboxMargin);
                // Skips the shift when it is negligible, as with Top alignment, where offsetY
                // stays 0.
                if (Math.Abs(offsetX) > 0.000001 || Math.Abs(offsetY) > 0.000001)
                {
                    ShiftSegments(offsetX, offsetY);
                }


                // Painting needs the engine, so it runs only when attached.
                if (isAttached) RepaintDecorations();
                OnTransformChanged();
            }
            finally
            {
                isFormatting = false;
                if (isAttached) extractor.GetEngine().bxkz();
            }
        }

        /// <summary>
        /// Moves every segment of every laid-out line by the same offset. Format calls it after
        /// AlignTextRectangle to bring lines laid out from the top into their vertical alignment.
        /// </summary>
        private void ShiftSegments(double offsetX, double offsetY)
        {
            foreach (TextFragment fr in formattedFragments.GetFragments())
            {
                foreach (TextSegment segment in fr.Segments.GetSegmentList())
                {
                    segment.Position = new Position(segment.Position.XIndent + offsetX, segment.Position.YIndent + offsetY);
                }
            }
        }

        /// <summary>
        /// Breaks each source fragment's segments into lines that fit the available width,
        /// measuring character by character, and returns the height of all placed lines. Each
        /// finished line goes through PlaceLine, which either aligns it and adds it to this
        /// fragment's output, or sends it to overflow once the running height passes the inner
        /// rectangle.
        /// </summary>
        private double FormatWrapped() //used for wrapping modes
        {
            double height = 0;

            string s;
            int i;

            TextSegment prevSeg, svS;
            // Once a line overflows, each later source fragment goes to overflow unchanged.
            bool placeFullyOutsideOfParagraphBorder = false;

            TextSegmentCollection ts;
            string t;

            int fragmentsCount;

            // True until the first line is placed, so only the paragraph's first line uses
            // firstLineIndent.
            bool placeBeyondBorderX = true;

            TextSegmentCollection remainingSCollection;
            string microLineInProcess;
            double remaingWidthInProcess;
            int tLength;

            double curWidth;
            // Total height of fragments' final lines that went to overflow; it is subtracted at
            // the end so the result counts only placed lines.
            double totalBottomOverlap = 0;

            for (fragmentsCount = 1; fragmentsCount <= sourceFragments.Count; fragmentsCount++)
            {
                TextFragment refFr = sourceFragments[fragmentsCount];
                if (placeFullyOutsideOfParagraphBorder)
                {
                    MoveToOverflow(refFr);
                    continue;
                }

                // The clone receives the laid-out segments that PlaceLine adds.
                TextFragment fr = (TextFragment)refFr.Clone();
                if (fr.Segments.Count > 0)
                    fr.Segments.RemoveAtIndex(1);

                if (isAttached)
                    fr.LoadFromPageContext(extractor);

                // Added before layout so that lines land in it; it is removed again when no line
                // was placed.
                formattedFragments.Add(fr);

                bool needNewFrag = false;
                remainingSCollection = new TextSegmentCollection();

                if (remainingSCollection.Count > 0)
                    remainingSCollection.RemoveAtIndex(1);

                // Despite its name, this holds the horizontal space already used on the current
                // line. It starts at the indent and grows by the width of each segment tail.
                double placeableHeight = GetLineIndent(placeFullyOutsideOfParagraphBorder || placeBeyondBorderX);
                TextState ts2 = new TextState();
                ts = new TextSegmentCollection();
                double swidth;
                for (int j = 1; j <= refFr.Segments.Count; j++)
                {
                    microLineInProcess = "";
                    remaingWidthInProcess = 0;

                    prevSeg = refFr.Segments[j];

                    TextState prevTS = prevSeg.TextState;
                    // ts2 is a working copy of each source segment's state. MeasureChar may
                    // replace its font with a substitute, which then carries into later
                    // measurements.
                    ts2.ApplyChangesFrom(prevTS);

                    t = refFr.Segments[j].Text;
                    tLength = t.Length;

                    // Width available for one line. Example: for rotation 90, twice the angle is
                    // 180, where |cos| 1 exceeds |sin| 0, so the inner height is used; for 45,
                    // twice the angle is 90 and the width stays.
                    swidth = GetInnerRectangle().Width;
                    if (Math.Abs(refFr.TextState.Rotation) > 0.001
                        && (Math.Abs(Math.Cos(refFr.TextState.Rotation * 2 * Math.PI / 180)) > Math.Abs(Math.Sin(refFr.TextState.Rotation * 2 * Math.PI / 180))))
                        swidth = GetInnerRectangle().Height;

                    // Reached when a break earlier in this fragment overflowed; each remaining
                    // source segment is copied whole, without engine bounds.
                    if (placeFullyOutsideOfParagraphBorder)
                    {
                        SetCurrentLabel(prevSeg.GetFontKey());
                        SetCurrentIndex(prevSeg.GetSegmentIndex());
                        svS = CreateSegment(t, prevTS, !placeFullyOutsideOfParagraphBorder, prevSeg.TextEditOptions);
                        svS.Hyperlink = prevSeg.Hyperlink;
                        ts.Add(svS);
                    }
                    else
                    {
                        for (i = 0; i < tLength; i++)
                        {
                            // An empty piece restarts the width count.
                            if (microLineInProcess.Length == 0)
                            {
                                remaingWidthInProcess = 0;
                            }

                            bool isSurrogatePair = Char.IsSurrogatePair(t, i);
                            // A surrogate pair is measured as one character, and i steps over its
                            // low half.
                            if (isSurrogatePair)
                            {
                                s = t[i].ToString() + t[i + 1].ToString();
                                microLineInProcess += s;
                                remaingWidthInProcess += MeasureChar(s, ts2, i);
                                i++;
                            }
                            else
                            {
                                microLineInProcess += t[i];
                                remaingWidthInProcess += MeasureChar(t[i].ToString(), ts2, i);
                            }

                            // Breaks once indent plus piece width reaches the available width, but
                            // a one-character piece never breaks, so a too-wide character stays on
                            // its line. Example: indent 10 and a piece width of 92 against 100
                            // give 102, which breaks.
                            if (placeableHeight + remaingWidthInProcess >= swidth && microLineInProcess.Length > 1)
                            {
                                // A piece that ends in one lone '-' is not broken at that
                                // character; measuring goes on with the next one.
                                if (!(microLineInProcess[microLineInProcess.Length - 1] == '-' &&
                                    (microLineInProcess.Length < 2 || microLineInProcess[microLineInProcess.Length - 2] != '-')))
                                {

                                    s = microLineInProcess;
                                    bool addConcatChar = true;
                                    // ByWords looks back for the last separator character in the
                                    // piece.
                                    if (FormattingOptions.WrapMode == TextFormattingOptions.WordWrapMode.ByWords)
                                    {
                                        int endOfString;
                                        for (endOfString = s.Length - 1; endOfString >= 0; endOfString--)
                                        {
                                            if (Char.IsSeparator(s[endOfString]))
                                                break;
                                        }
                                        // Cuts just after the separator and rewinds i to it, so
                                        // the loop resumes at the next word. Example: in "hello
                                        // wor" with i on 'r' (8), the separator is at 5, so i
                                        // becomes 5, s becomes "hello ", and the loop continues at
                                        // 'w'.
                                        if (endOfString >= 0 && endOfString < s.Length - 1)
                                        {
                                            if (endOfString < s.Length - 1)
                                            {
                                                i -= s.Length - endOfString - 1;
                                                s = s.Substring(0, endOfString + 1);
                                            }
                                            else
                                            {
                                                s = s.Substring(0, endOfString);
                                            }

                                            // Further spaces after the cut are skipped so the next
                                            // line does not start with them.
                                            SkipSpaces(ref i, tLength, t);
                                            addConcatChar = false;
                                        }

                                        // The piece has no separator, but the line so far ends
                                        // with one from an earlier segment, so the whole piece
                                        // moves to the next line and i rewinds by its length.
                                        if (endOfString < 0 && EndsWithSeparator(ts))
                                        {
                                            i -= s.Length;
                                            s = string.Empty;
                                            addConcatChar = false;
                                        }
                                    }

                                    // Saved so that an overflowing line can get back its untrimmed
                                    // text and position.
                                    string oldS = s;
                                    int tOld = i;

                                    // Character break, repeated until the line fits or one
                                    // character is left. Each pass removes the hyphen text added
                                    // on the pass before. If the last two characters are letters,
                                    // the last one is replaced by the hyphen text; otherwise one
                                    // character, or two for a surrogate pair, is dropped.
                                    if (addConcatChar)
                                    {
                                        bool isFirstIter = true;
                                        do
                                        {
                                            if (!isFirstIter && s.IndexOf(GetHyphenText(), s.Length - GetHyphenText().Length) > 0)
                                            {
                                                s = s.Remove(s.Length - GetHyphenText().Length, GetHyphenText().Length);
                                            }

                                            if (GetHyphenText().Length > 0 && (s.Length > 2 && char.IsLetter(s[s.Length - 2]) && char.IsLetter(s[s.Length - 1])))
                                            {
                                                s = s.Remove(s.Length - 1, 1);
                                                s = s.Insert(s.Length, GetHyphenText());
                                                i--;
                                            }
                                            else
                                            {
                                                if (isSurrogatePair)
                                                {
                                                    s = s.Remove(s.Length - 2, 2);
                                                    i -= 2;
                                                }
                                                else
                                                {
                                                    s = s.Remove(s.Length - 1, 1);
                                                    i--;
                                                }
                                            }
                                            isFirstIter = false;
                                        } while (placeableHeight + ts2.MeasureString(s) >= swidth && s.Length > 1);

                                        SkipSpaces(ref i, tLength, t);
                                    }

                                    SetCurrentLabel(prevSeg.GetFontKey());
                                    SetCurrentIndex(prevSeg.GetSegmentIndex());
                                    svS = CreateSegment(s, prevTS, !placeFullyOutsideOfParagraphBorder, prevSeg.TextEditOptions);
                                    svS.Hyperlink = prevSeg.Hyperlink;
                                    ts.Add(svS);
                                    // Adds the finished line's height: its tallest segment plus
                                    // extra spacing.
                                    height += MeasureLineHeight(fragmentsCount, ts);
                                    // Overflow applies only when allowed and when the running
                                    // height passes the inner height.
                                    placeFullyOutsideOfParagraphBorder = GetAllowOverflow() && height > GetInnerRectangle().Height;

                                    if (placeFullyOutsideOfParagraphBorder)
                                    {
                                        // The line will not be placed, so its segment gets back
                                        // the untrimmed text and scanning resumes just after the
                                        // break point.
                                        svS.Text = oldS;
                                        i = tOld + 1;
                                    }
                                    // lastRun false lets justify modes stretch this full line; the
                                    // indent passed is that of the line just finished.
                                    needNewFrag |= PlaceLine(fr, placeFullyOutsideOfParagraphBorder, remainingSCollection, ts, height, GetLineIndent(placeBeyondBorderX), false);
                                    placeBeyondBorderX = false;
                                    // A list marker adds 2 points below each line.
                                    if (hasListMarker) height = height + 2;
                                    ts = new TextSegmentCollection();
                                    placeableHeight = GetLineIndent(placeBeyondBorderX);
                                    microLineInProcess = "";
                                    // Records the new wrapped line in lineLabels.
                                    InsertLineLabel(fragmentsCount);
                                    if (placeFullyOutsideOfParagraphBorder)
                                    {
                                        // After an overflow, the rest of this segment's text
                                        // becomes one piece and i jumps to the end, so the rest is
                                        // added whole and goes to overflow with the line.
                                        microLineInProcess = t.Substring(i, tLength - i);
                                        i = tLength - 1;
                                    }
                                }
                            }
                        }
                        // Text after the last break stays on the current line as its own segment,
                        // and the next source segment continues on the same line.
                        s = microLineInProcess;

                        SetCurrentLabel(prevSeg.GetFontKey());
                        SetCurrentIndex(prevSeg.GetSegmentIndex());
                        svS = CreateSegment(s, prevTS, !placeFullyOutsideOfParagraphBorder, prevSeg.TextEditOptions);
                        svS.Hyperlink = prevSeg.Hyperlink;
                        // Tab offset and width are kept only while still on the paragraph's first
                        // line.
                        if (!placeBeyondBorderX)
                        {
                            svS.TextState.SetTabOffsetValue(0);
                            svS.TextState.SetTabWidthValue(0);
                        }

                        // Adds the tail's width so the following source segment starts after it.
                        if (!placeFullyOutsideOfParagraphBorder)
                            placeableHeight += svS.TextState.MeasureString(s);

                        ts.Add(svS);
                    }
                }

                // curWidth holds the height of the fragment's last line.
                curWidth = MeasureLineHeight(fragmentsCount, ts);
                height += curWidth;
                placeFullyOutsideOfParagraphBorder = GetAllowOverflow() && height > GetInnerRectangle().Height;
                if (placeFullyOutsideOfParagraphBorder)
                {
                    totalBottomOverlap += curWidth;
                }
                // lastRun true keeps the last line of a fragment left aligned in Justify mode.
                needNewFrag |= PlaceLine(fr, placeFullyOutsideOfParagraphBorder, remainingSCollection, ts, height, GetLineIndent(placeBeyondBorderX), true);
                placeBeyondBorderX = false;
                if (hasListMarker) height = height + 2;
                // The output line takes on the source fragment's state.
                fr.TextState.ApplyState(refFr.TextState, true);

                // Nothing was placed, so the empty output shell is dropped.
                if (!needNewFrag)
                    formattedFragments.RemoveAt(fragmentsCount);
                ts = new TextSegmentCollection();

                // Segments that overflowed are wrapped in a copy of the source fragment and queued
                // as overflow.
                if (remainingSCollection.Count > 0)
                {
                    TextFragment tmpF = (TextFragment)refFr.Clone();

                    if (tmpF.Segments.Count > 0)
                        tmpF.Segments.RemoveAtIndex(1);

                    foreach (TextSegment cs in remainingSCollection.GetSegmentList())
                        tmpF.Segments.Add(cs);

                    overflowFragments.Add(tmpF);
                }
            }

            height = height - totalBottomOverlap;
            return height;
        }

        /// <summary>
        /// Measures one character, or a surrogate pair, at index i of its segment, moving ts2 to a
        /// substitute font when needed. An IndexOutOfRangeException from substitution is ignored,
        /// and the width is still measured in the finally block. When a width adjustment is stored
        /// for index i, it is added.
        /// </summary>
        private double MeasureChar(string t, TextState ts2, int i)
        {
            // chars may not exist in the current font
            double s = 0;
            try
            {
                Font lfont;

                FontResolver8.TrySubstituteFont(t, ts2.Font, out lfont);
                ts2.Font = lfont;
            }
            catch (IndexOutOfRangeException)
            {
            }
            finally
            { s = ts2.MeasureString(t); }
            if (ts2.GetWidthAdjustments() != null)
            if (ts2.GetWidthAdjustments().ContainsKey(i)) s += ts2.GetWidthAdjustments()[i];
            return s;
        }

        /// <summary>
        /// true selects firstLineIndent and false selects subsequentLinesIndent.
        /// </summary>
        private float GetLineIndent(bool placeBeyondBorderX)
        {
            if (!placeBeyondBorderX) return subsequentLinesIndent;
            return firstLineIndent;
        }

        /// <summary>
        /// Inserts a "*" label for a new wrapped line: it adds a key, then shifts the values of the
        /// last (sourceFragments.Count - c + 1) keys up by one. Example: labels 1 to 3, three
        /// source fragments and c = 2 add key 4, copy 3 to 4 and 2 to 3, then set key 2 to "*".
        /// </summary>
        private void InsertLineLabel(int c)
        {
            int j = GetLineLabels().Count + 1;
            int i = sourceFragments.Count - c;
            GetLineLabels().Add(j, "");
            for (int z = 0; z < i + 1; z++)
            {
                GetLineLabels()[j] = GetLineLabels()[j - 1];
                j--;
            }

            GetLineLabels()[j] = "*";
        }

        /// <summary>
        /// Lays out each source fragment as exactly one line, with no breaking, stacking lines down
        /// from the inner top, and returns their total height. Each line is first placed left to
        /// right, then realigned when no list marker is set.
        /// </summary>
        private double FormatUnwrapped()
        //used for NoWrap mode
        {
            TextFragment fr = null;
            double height = 0;
            TextFragment tmpL;
            int i;
            TextSegment segment;
            double maxLineSpacing;
            TextFragment frTail;
            int j;
            double prevMaxWdt;
            int k;
            float lineSpaceIndent;
            TextFragment secondFrag;
            int pos;
            double firstPartWidth;
            double lastDotComaWidth;
            double spaceWidth;
            bool placeFullyOutsideOfParagraphBorder = false;

            TextSegment st;

            bool placeBeyondBorderX = true;

            for (i = 1; i <= sourceFragments.Count; i++)
            {
                tmpL = sourceFragments[i];
                // After an overflow, the remaining source lines go to overflow unchanged.
                if (placeFullyOutsideOfParagraphBorder)
                {
                    MoveToOverflow(tmpL);
                    continue;
                }

                fr = (TextFragment)tmpL.Clone();
                if (fr.Segments.Count > 0)
                    fr.Segments.RemoveAtIndex(1);

                if (isAttached)
                    fr.LoadFromPageContext(extractor);

                formattedFragments.Add(fr);
                maxLineSpacing = 0;
                prevMaxWdt = 0;

                for (j = 1; j <= tmpL.Segments.Count; j++)
                {
                    segment = tmpL.Segments[j];
                    SetCurrentLabel(segment.GetFontKey());
                    SetCurrentIndex(segment.GetSegmentIndex());
                    st = CreateSegment(segment.Text, segment.TextState, !placeFullyOutsideOfParagraphBorder, segment.TextEditOptions);
                    st.Hyperlink = segment.Hyperlink;
                    fr.Segments.Add(st);

                    // Empty segments do not count toward line height unless the line has only one
                    // segment, so an empty line still takes space.
                    if (!String.IsNullOrEmpty(st.Text) || tmpL.Segments.Count <= 1)
                    {
                        if (FormattingOptions.LineSpacing == TextFormattingOptions.LineSpacingMode.FontSize)
                        {
                            if (maxLineSpacing < st.TextState.FontSize) maxLineSpacing = st.TextState.FontSize;
                        }
                        else
                            if (maxLineSpacing < st.TextState.GetLineHeight())
                            maxLineSpacing = st.TextState.GetLineHeight();
                    }
                }
                fr.TextState.ApplyState(tmpL.TextState, true);
                // Extra spacing comes from the segment states plus the spacing stored with the
                // previous appended line.
                height += maxLineSpacing + GetExtraLineSpacing(fr.Segments, i - 1);
                // The height is derived again from the first source segment's existing Y, measured
                // down from the paragraph top, instead of stacking.
                if (justifyLastLine && tmpL.Segments.Count > 0) height = Rectangle.URY - tmpL.Segments[1].Position.YIndent;

                lineSpaceIndent = GetLineIndent(placeBeyondBorderX);

                for (k = 1; k <= fr.Segments.Count; k++)
                {
                    st = fr.Segments[k];
                    if (hasListMarker)
                    {
                        // Y is the inner top minus height. Example: an inner YIndent of 100, an
                        // inner height of 200 and height 14 put the line at 286.
                        st.Position = new Position(lineSpaceIndent + GetInnerPosition().XIndent + prevMaxWdt + 2, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
                    }
                    else
                    {
                        st.Position = new Position(lineSpaceIndent + GetInnerPosition().XIndent + prevMaxWdt, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
                    }

                    prevMaxWdt = prevMaxWdt + st.MeasureText(); //segmentwidth calc
                }

                if (hasListMarker)
                    height = height + 2;

                // A line that passes the inner height moves whole to overflow, and every later
                // line follows it there.
                if (GetAllowOverflow() && height > GetInnerRectangle().Height)
                {
                    frTail = (TextFragment)tmpL.Clone();
                    if (frTail.Segments.Count > 0)
                        frTail.Segments.RemoveAtIndex(1);

                    // Taking index 1 Count times moves the segments in their original order.
                    for (k = fr.Segments.Count; k >= 1; k--)
                    {
                        frTail.Segments.Add(fr.Segments[1]);
                        fr.Segments.RemoveAtIndex(1);
                    }

                    formattedFragments.RemoveAt(i);
                    if (frTail.Segments.Count > 0)
                        overflowFragments.Add(frTail);
                    placeFullyOutsideOfParagraphBorder = true;
                }

                if (!hasListMarker)
                {
                    // && binds tighter than ||, so Justify skips the last line while FullJustify
                    // realigns every line.
                    if (i < sourceFragments.Count && horizontalAlignment == DraneZo.HorizontalAlignment.Justify || horizontalAlignment == DraneZo.HorizontalAlignment.FullJustify)
                    {
                        SetCurrentLabel(tmpL.GetStructureTag());
                        SetCurrentIndex(tmpL.GetStructureLevel());

                        if (GetJustifyLastLine() && i < sourceFragments.Count)
                        {
                            secondFrag = sourceFragments[i + 1];

                            // Measures the next line's text up to and including the first hyphen
                            // text, plus the hyphen text itself. When it is absent, IndexOf gives
                            // -1 and the substring is empty. If this does not fit in the space
                            // left on the current line, the line is justified; otherwise it is
                            // left aligned.
                            pos = secondFrag.Text.IndexOf(GetHyphenText());
                            firstPartWidth = secondFrag.TextState.MeasureString(secondFrag.Text.Substring(0, pos + 1));
                            lastDotComaWidth = secondFrag.TextState.MeasureString(GetHyphenText());
                            spaceWidth = GetInnerRectangle().Width - tmpL.Rectangle.Width;
                            if (firstPartWidth + lastDotComaWidth > spaceWidth)
                            {
                                AlignJustify(fr.Segments, height, 0);
                            }
                            else
                            {
                                AlignLeft(fr.Segments, height, lineSpaceIndent);
                            }
                        }
                        else
                        {
                            AlignJustify(fr.Segments, height, 0);
                        }
                    }
                    else
                    {
                        switch (HorizontalAlignment)
                        {
                            case HorizontalAlignment.Center:
                                AlignCenter(fr.Segments, height, 0);
                                break;
                            case HorizontalAlignment.Right:
                                AlignRight(fr.Segments, height, 0);
                                break;
                            default:
                                AlignLeft(fr.Segments, height, lineSpaceIndent);
                                break;
                        }
                    }
                }

                placeBeyondBorderX = false;
            }
            return height;
        }

        /// <summary>
        /// Queues a whole source line as overflow: a clone of it receives all of its segments, and
        /// a line without segments is not queued.
        /// </summary>
        private void MoveToOverflow(TextFragment v)
        {
            TextFragment tmpF;
            tmpF = (TextFragment)v.Clone();
            if (tmpF.Segments.Count > 0)
                tmpF.Segments.RemoveAtIndex(1);

            for (int i = 1; i <= v.Segments.Count; i++)
            {
                tmpF.Segments.Add(v.Segments[i]);
            }
            if (tmpF.Segments.Count > 0)
                overflowFragments.Add(tmpF);
        }

        /// <summary>
        /// Advances t over following ' ' characters only, leaving it on the last space so the
        /// caller's loop increment lands on the next non-space.
        /// </summary>
        private static void SkipSpaces(ref int t, int tLength, string t2)
        {
            while (t + 1 < tLength && t2[t + 1] == ' ')
                t++;
        }

        /// <summary>
        /// Returns true after aligning ts and appending it to f. Returns false after releasing each
        /// segment's portion and moving it into remainingSCollection when the line overflows. The
        /// structure tag and level of f become the current label and index for segments made during
        /// alignment.
        /// </summary>
        private bool PlaceLine(TextFragment f, bool placeFullyOutsideOfParagraphBorder, TextSegmentCollection remainingSCollection, TextSegmentCollection ts, double height, float lineSpaceIndent, bool lastRun)
        {
            SetCurrentLabel(f.GetStructureTag());
            SetCurrentIndex(f.GetStructureLevel());

            if (placeFullyOutsideOfParagraphBorder)
            {
                foreach (TextSegment cs in ts)
                {
                    cs.ReleasePortion();
                    remainingSCollection.Add(cs);
                }
                return false;
            }
            else
            {
                switch (HorizontalAlignment)
                {
                    case DraneZo.HorizontalAlignment.Right:
                        AlignRight(ts, height, lineSpaceIndent);
                        break;
                    case DraneZo.HorizontalAlignment.Center:
                        AlignCenter(ts, height, lineSpaceIndent);
                        break;
                    case DraneZo.HorizontalAlignment.FullJustify:
                        // In FullJustify, lines of a Heading stay left aligned.
                        if (f is Heading) AlignLeft(ts, height, lineSpaceIndent);
                        else AlignJustify(ts, height, lineSpaceIndent);
                        break;
                    default:
                        // The default case covers Left, None and Justify; Justify stretches every
                        // wrapped line except the last one of a fragment.
                        if (Justify & !lastRun) AlignJustify(ts, height, lineSpaceIndent);
                        else AlignLeft(ts, height, lineSpaceIndent);
                        break;
                }

                foreach (TextSegment cs in ts.GetSegmentList()) //run through
                    f.Segments.Add(cs);

                return true;
            }
        }

        /// <summary>
        /// Places segments one after another from the inner left plus the indent, plus 2 with a
        /// list marker, all at the Y given by height below the inner top. Example: inner X 50,
        /// indent 10 and widths 30 and 40 put the segments at 60 and 90.
        /// </summary>
        private void AlignLeft(TextSegmentCollection ts, double height, float lineSpaceIndent)
        {
            double prevMaxWdt = 0;
            for (int i = 1; i <= ts.Count; i++)
            {
                TextSegment st = ts[i];
                if (hasListMarker)
                {
                    st.Position = new Position(lineSpaceIndent + GetInnerPosition().XIndent + prevMaxWdt + 2, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
                }
                else
                {
                    st.Position = new Position(lineSpaceIndent + GetInnerPosition().XIndent + prevMaxWdt, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
                }
               prevMaxWdt += st.MeasureText();
            }
        }

        /// <summary>
        /// Centres the line in the inner rectangle. The total width is measured first, then
        /// segments follow each other from the inner centre minus half of that total, plus the
        /// indent. Example: inner LLX 50, width 400 and a total of 100 start at 200. The
        /// list-marker offset is not applied here.
        /// </summary>
        private void AlignCenter(TextSegmentCollection ts, double height, float lineSpaceIndent)
        {
            double fullW = 0, segmentWidth;
            int i = 1;
            double seSize;
            while (i <= ts.Count)
            {
                seSize = ts[i].MeasureText();
                fullW += seSize;
                i++;
            }

            double Xl = GetInnerRectangle().LLX + GetInnerRectangle().Width / 2 - fullW / 2;
            double prevW = 0;
            int j;
            for (j = 1; j <= ts.Count; j++)
            {
                TextSegment st = ts[j];
                segmentWidth = st.MeasureText();
                st.Position = new Position(lineSpaceIndent + Xl + prevW, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
                prevW = prevW + segmentWidth;
            }
        }

        /// <summary>
        /// Walks from the last segment backwards, placing each so its right edge meets the left
        /// edge of the one after it, starting from the inner right edge.
        /// </summary>
        private void AlignRight(TextSegmentCollection ts, double height, float lineSpaceIndent)
        {
            double prevWdt = 0;
            for (int i = ts.Count; i >= 1; i--)
            {
                TextSegment st = ts[i];
                double lastDotWdt = 0;
                double actSegW = st.MeasureText();
                // A hyphen text ending the last segment may hang past the right edge in any font
                // but Courier. Example: with URX 500 and a last segment 60 wide with a 5-wide
                // ending, X is 445, and the preceding segment's right edge also sits at 445.
                if (st.Text.EndsWith(GetHyphenText()))
                {
                    if (i == ts.Count && st.TextState.Font.FontName != "Courier") lastDotWdt = st.TextState.MeasureString(GetHyphenText());
                }

                actSegW = actSegW - lastDotWdt;
                st.Position = new Position(GetInnerRectangle().URX - prevWdt - st.Rectangle.Width + lastDotWdt, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
                prevWdt = prevWdt + actSegW;
            }
        }

        /// <summary>
        /// Rebuilds the line as one segment per word and one per separator character, then spreads
        /// the spare width evenly over the separators. Each separator is measured as the hyphen
        /// text.
        /// </summary>
        private void AlignJustify(TextSegmentCollection ts, double height, float lineSpaceIndent)
        {
            List<ParagraphItem> items = new List<ParagraphItem>();
            TextItem seg;
            TextSegment st;
            int spcQty = 0;
            double tsLen2 = 0;
            for (int rc = 1; rc <= ts.Count; rc++)
            {
                st = ts[rc];
                seg = null;
                // Consecutive non-separators within one segment form a word item; a separator ends
                // the word and adds a space item.
                for (int i = 0; i < st.Text.Length; i++)
                {
                    if (!Char.IsSeparator(st.Text[i]))
                    {
                        if (seg == null)
                        {
                            seg = new TextItem();
                            seg.SetSegment(st);
                            seg.SetStartIndex(i);
                            seg.SetEndIndex(i);
                            seg.SetSpacing(st.TextState.MeasureString(GetHyphenText()));
                            items.Add(seg);
                        }

                        TextState state = st.TextState;
                        char c = st.Text[i];
                        double charWidth = state.MeasureString(c.ToString());
                        seg.SetWidth(seg.GetWidth() + charWidth);
                        tsLen2 += charWidth;

                        char c2 = st.Text[i];
                        seg.SetText(seg.GetText() + c2);
                    }
                    else
                    {
                        seg = null;
                        SegmentItem space = new SegmentItem();
                        space.SetSegment(st);
                        double spaceWidth = st.TextState.MeasureString(GetHyphenText());
                        space.SetWidth(spaceWidth);
                        tsLen2 += spaceWidth;
                        spcQty++;
                        items.Add(space);
                    }
                }
            }

            // Trailing separators are dropped along with their widths, so the last word reaches
            // the right edge; a line holding only one lone separator keeps it.
            while (items.Count > 1 && items[items.Count - 1] is SegmentItem)
            {
                SegmentItem trailingSpace = items[items.Count - 1] as SegmentItem;
                tsLen2 -= trailingSpace.GetWidth();
                items.RemoveAt(items.Count - 1);
                spcQty--;
            }

            // Example: inner width 400, indent 0, total width 340 and 3 separators give 20 extra
            // points per separator. With no separators, sW is not finite, but no item uses it.
            double sW = (GetInnerRectangle().Width - lineSpaceIndent - tsLen2) / spcQty;
            for (int j = ts.Count; j >= 1; j--)
            {
                // The old segments release their portions before removal, because the line is
                // rebuilt from new segments.
                ts[j].ReleasePortion();
                ts.RemoveAtIndex(j);
            }

            double v2 = 0;
            TextSegment tsv;
            foreach (object sv in items)
            {
                seg = sv as TextItem;
                double nWidth;
                if (seg != null)
                {
                    SetCurrentLabel(seg.GetSegment().GetFontKey());
                    SetCurrentIndex(seg.GetSegment().GetSegmentIndex());

                    tsv = CreateSegment(seg.GetText(), seg.GetSegment().TextState, true);

                    nWidth = seg.GetWidth();
                }
                else
                {
                    SegmentItem spaceItem = sv as SegmentItem;
                    SetCurrentLabel(spaceItem.GetSegment().GetFontKey());
                    SetCurrentIndex(spaceItem.GetSegment().GetSegmentIndex());

                    // Separator items become segments whose text is "*", advancing by their width
                    // plus sW.
                    tsv = CreateSegment("*", spaceItem.GetSegment().TextState, true);

                    nWidth = spaceItem.GetWidth() + sW;
                }

                if (hasListMarker)
                {
                    tsv.Position = new Position(lineSpaceIndent + GetInnerPosition().XIndent + v2 + 2, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
                }
                else
                {
                    tsv.Position = new Position(lineSpaceIndent + GetInnerPosition().XIndent + v2, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
                }

                ts.Add(tsv);
                // v2 is the running x offset from the line start.
                v2 = v2 + nWidth;
            }
        }

        /// <summary>
        /// Height of one line: the largest font size (in FontSize mode) or line height among its
        /// non-empty segments, plus extra spacing for line index c - 1. Example: 12- and 14-point
        /// segments in FontSize mode give 14 plus the spacing.
        /// </summary>
        private double MeasureLineHeight(int c, TextSegmentCollection ts)
        {
            TextSegment seg = null;
            double height = 0;
            foreach (TextSegment cs in ts.GetSegmentList())
            {
                seg = cs;

                if (String.IsNullOrEmpty(seg.Text) && ts.Count > 1) continue;

                if (FormattingOptions.LineSpacing == TextFormattingOptions.LineSpacingMode.FontSize)
                {
                    if (height < seg.TextState.FontSize)
                        height = seg.TextState.FontSize;
                }
                else
                    if (height < seg.TextState.GetLineHeight())
                    height = seg.TextState.GetLineHeight();
            }

            return height + GetExtraLineSpacing(ts, c - 1);
        }

        /// <summary>
        /// Returns the largest LineSpacing among the segments' states. For a zero-based line index
        /// i above 0, the spacing stored with line i - 1 is added, so the first line gets no stored
        /// spacing. Example: spacing 6 appended with the first line adds 6 to the second line's
        /// height.
        /// </summary>
        private float GetExtraLineSpacing(TextSegmentCollection ts, int i)
        {
            float lineSpacing = 0;
            for (int j = 1; j <= ts.Count; j = j + 1)
            {
                TextSegment s = ts[j];
                if (s.TextState.LineSpacing > lineSpacing)
                    lineSpacing = s.TextState.LineSpacing;
            }

            if (i > 0 && i <= GetLineSpacings().Count)
            {
                return (float)GetLineSpacings()[i - 1] + lineSpacing;
            }

            return lineSpacing;
        }

        /// <summary>
        /// Creates a segment carrying the current label and index and a copy of ts2. When bounds
        /// are requested and the paragraph is attached, the engine's bxmw result is bound to it
        /// through Rebind.
        /// </summary>
        private TextSegment CreateSegment(string currStr, TextState ts2, bool needCalculateBounds)
        {
            TextSegment svS = new TextSegment();

            svS.SetFontKey(GetCurrentLabel());
            svS.SetSegmentIndex(GetCurrentIndex());
            svS.TextState.ApplyChangesFrom(ts2);
            svS.Text = currStr;

            if (isAttached && needCalculateBounds)
            {
                TextSegment3 sbounds = extractor.GetEngine().bxmw(svS.TextState.Font, svS.TextState.__n5bce683ef2da52ebeff1697e());
                svS.Rebind(sbounds);
            }

            return svS;
        }

        /// <summary>
        /// Works like the overload above, and also carries the source segment's edit options.
        /// </summary>
        private TextSegment CreateSegment(string currStr, TextState ts2, bool needCalculateBounds, TextEditOptions textEditOptions)
        {
            TextSegment svS = new TextSegment();

            svS.TextEditOptions = textEditOptions;
            svS.SetFontKey(GetCurrentLabel());
            svS.SetSegmentIndex(GetCurrentIndex());
            svS.TextState.ApplyChangesFrom(ts2);
            svS.Text = currStr;

            if (isAttached && needCalculateBounds)
            {
                TextSegment3 sbounds = extractor.GetEngine().bxmw(svS.TextState.Font, svS.TextState.__n5bce683ef2da52ebeff1697e());
                svS.Rebind(sbounds);
            }

            return svS;
        }

        private void ClearFormatted()
        {
            //Clears all working segments fragments.

            for (int i = formattedFragments.Count; i >= 1; i--)
            {
                // Removal runs from the end so the remaining 1-based indexes stay valid.
                for (int j = formattedFragments[i].Segments.Count; j >= 1; j--)
                { formattedFragments[i].Segments.RemoveAtIndex(j); }

                formattedFragments.RemoveAt(i);
            }

            for (int i = overflowFragments.Count; i >= 1; i--)
            {
                for (int j = overflowFragments[i].Segments.Count; j >= 1; j--)
                { overflowFragments[i].Segments.RemoveAtIndex(j); }

                overflowFragments.RemoveAt(i);
            }
        }

        /// <summary>
        /// Decorations are painted before the background.
        /// </summary>
        private void RepaintDecorations()
        {
            PaintTextDecorations();
            PaintBackground();
        }

        /// <summary>
        /// Fills the background colour behind the text, per line in Row mode or over the whole text
        /// in Paragraph mode. Callers run it only when attached, since it uses the engine.
        /// </summary>
        private void PaintBackground()
        {
            TextFragment tmpL;
            if (backgroundRectangle == null) return;
            // Adds one point of width when the background stops short of the inner right edge.
            int widthExtra = backgroundRectangle.URX < GetInnerRectangle().URX ? 1 : 0;
            if (GetBackgroundColor() == Color.Empty) return;
            // hfbt on the colour also stops painting.
            if (GetBackgroundColor().hfbt()) return;

            double left;
            TextSegment3[] portions;
            switch (backgroundMode)
            {
                case BackgroundKind.Row:
                    int row;
                    // Strike operators from the previous paint are removed from each row's storage
                    // before painting again.
                    if (linePainters.Count > 0)
                    {
                        for (row = linePainters.Count - 1; row >= 0; row--)
                            TextSegment3.RemoveStrikeOperators(linePainters[row], extractor.GetEngine());
                    }
                    row = 0;

                    foreach (TextFragment sts in formattedFragments)
                    {
                        tmpL = sts;
                        if (linePainters.Count < row + 1)
                            linePainters.Add(new ElementCollections());

                        portions = new TextSegment3[tmpL.Segments.Count];
                        int tx = 0;
                        while (tx < tmpL.Segments.Count)
                        {
                            portions[tx] = tmpL.Segments.GetAt(tx + 1).GetPortion();
                            tx++;
                        }

                        // Here left and right hold the top and bottom Y of the line; they start at
                        // the int extremes so that the first segment sets both.
                        left = int.MinValue;
                        double right = int.MaxValue;
                        double yIndent;
                        foreach (TextSegment j in tmpL.Segments)
                        {
                            yIndent = j.Position.YIndent;
                            if (left < yIndent) left = yIndent;

                            if (right > yIndent) right = yIndent;
                        }

                        // The top edge adds the tallest line height above the highest segment Y.
                        left = left + GetMaxLineHeight(tmpL.Segments);
                        if (hasListMarker)
                        {
                            // With a list marker, each line's area is padded 2 points above and
                            // below.
                            Rectangle frame = new Rectangle(backgroundRectangle.LLX, right - 2, backgroundRectangle.LLX + backgroundRectangle.Width + widthExtra, left + 2);
                            AdjustClip(tmpL, frame);
                            TextSegment3.PaintDecorations(linePainters[row], TextState.ToRgbColorSpace(GetBackgroundColor()), extractor.GetEngine(), portions, frame.LLX, frame.LLY, frame.Width, frame.Height);
                        }
                        else
                            TextSegment3.PaintDecorations(linePainters[row], TextState.ToRgbColorSpace(GetBackgroundColor()), extractor.GetEngine(), portions, backgroundRectangle.LLX, right, backgroundRectangle.Width + widthExtra, Math.Abs(left - right));

                        row++;
                    }

                    break;
                case BackgroundKind.Paragraph:
                    portions = CollectPortions();
                    if (hasListMarker)
                    {
                        Rectangle frame;
                        // With a list marker, the whole background is padded 2 points above and
                        // below.
                        frame = new Rectangle(backgroundRectangle.LLX, backgroundRectangle.LLY - 2, backgroundRectangle.LLX + backgroundRectangle.Width + widthExtra, backgroundRectangle.LLY + Math.Abs(backgroundRectangle.Height) + 2);
                        AdjustClip(formattedFragments, ref frame);
                        TextSegment3.PaintDecorations(paragraphPainter, TextState.ToRgbColorSpace(GetBackgroundColor()), extractor.GetEngine(), portions, frame.LLX, frame.LLY, frame.Width, frame.Height);
                    }
                    else
                    {
                        TextSegment3.PaintDecorations(paragraphPainter, TextState.ToRgbColorSpace(GetBackgroundColor()), extractor.GetEngine(), portions, backgroundRectangle.LLX, backgroundRectangle.LLY, backgroundRectangle.Width + widthExtra, Math.Abs(backgroundRectangle.Height));
                    }
                    break;
            }
        }

        /// <summary>
        /// Paints text decorations through the engine, per line in Row mode or across the paragraph
        /// in Paragraph mode; in Row mode, earlier decoration operators are removed first.
        /// </summary>
        private void PaintTextDecorations()
        {
            TextFragment tmpL;
            TextSegment3[] portions;
            if (decorationRectangle == null) return;
            // Narrows the area by one point when it ends at the inner right edge and a list marker
            // is set.
            int widthExtra = ((Math.Abs(decorationRectangle.URX - GetInnerRectangle().URX) < 0.001 && hasListMarker) ? 1 : 0);

            double left, right;
            Rectangle frame;
            switch (backgroundMode)
            {
                case BackgroundKind.Row:
                    int m;
                    if (linePainters.Count > 0)
                    {
                        for (m = linePainters.Count - 1; m >= 0; m--)
                            TextSegment3.RemoveDecorationOperators(linePainters[m], extractor.GetEngine());
                    }

                    int row = 0;
                    foreach (TextFragment frr in formattedFragments)
                    {
                        tmpL = frr;
                        // Empty lines still advance row, keeping linePainters in step with
                        // formattedFragments.
                        if (tmpL.Segments.Count <= 0)
                        {
                            row++;
                            continue;
                        }

                        if (linePainters.Count < row + 1) linePainters.Add(new ElementCollections());

                        portions = new TextSegment3[tmpL.Segments.Count];
                        for (int uu = 0; uu < tmpL.Segments.Count; uu++) portions[uu] = tmpL.Segments.GetAt(uu + 1).GetPortion();

                        left = int.MinValue;
                        right = int.MaxValue;
                        double val;
                        foreach (TextSegment segment in tmpL.Segments)
                        {
                            val = segment.Position.YIndent;
                            if (left < val) left = val;
                            if (right > val) right = val;
                        }
                        left = left + GetMaxLineHeight(tmpL.Segments);
                        frame = new Rectangle(decorationRectangle.LLX, right, decorationRectangle.URX - widthExtra, left);
                        AdjustClip(tmpL, frame);
                        TextSegment3.PaintGroupDecoration(linePainters[row], extractor.GetEngine(), portions, frame.LLX, frame.LLY, frame.Width, frame.Height);

                        row++;
                    }

                    break;
                case BackgroundKind.Paragraph:
                    if (formattedFragments.Count > 0)
                    {
                        portions = CollectPortions();
                        if (portions.Length == 0)
                            break;
                        double topDelValue = 0;
                        // Italic final text widens the frame by 2 points.
                        if (portions[portions.Length - 1].ItalicSkew > 0) //topDeltaValue
                            topDelValue = 2;
                        frame = new Rectangle(decorationRectangle.LLX, decorationRectangle.LLY, decorationRectangle.URX - widthExtra + topDelValue, decorationRectangle.URY);
                        // In FullSize spacing, each change of segment Y by more than 0.5 counts
                        // one line height, and the frame is raised to at least that sum. Example:
                        // three lines of 14 give 42, so a 40-point frame grows to 42.
                        if (formattingOptions.LineSpacing == TextFormattingOptions.LineSpacingMode.FullSize)
                        {
                            double yv;
                            double frameHeight = frame.URY - frame.LLY;
                            double linesHeight = 0;
                            foreach (TextFragment fragment in formattedFragments)
                            {
                                yv = double.MinValue;
                                foreach (TextSegment segment in fragment.Segments)
                                {
                                    if (!PdfUtility.AreEqualWithinTolerance(segment.Position.YIndent, yv, 0.5))
                                        linesHeight = linesHeight + fragment.TextState.GetLineHeight();
                                    yv = segment.Position.YIndent;
                                }
                            }
                            frame.URY = frame.LLY + Math.Max(linesHeight, frameHeight);
                        }
                        AdjustClip(formattedFragments, ref frame);
                        TextSegment3.PaintGroupDecoration(paragraphPainter, extractor.GetEngine(), portions, frame.LLX, frame.LLY, frame.Width, frame.Height);
                    }

                    break;
            }
        }

        /// <summary>
        /// Largest line height among the segments, or 0 when there are none.
        /// </summary>
        private double GetMaxLineHeight(TextSegmentCollection c)
        {
            TextSegment m = null;
            double mx = 0;
            foreach (TextSegment s in c)
            {
                m = s;
                if (m.TextState.GetLineHeight() > mx)
                    mx = m.TextState.GetLineHeight();
            }

            return mx;
        }

        /// <summary>
        /// Acts only for the quarter-turn matrix A=0, B=1, C=-1, D=0. The shift comes from the
        /// first segment's graphics state, so the line needs at least one segment.
        /// </summary>
        private void AdjustClip(TextFragment appendArea, Rectangle cropRectangle)
        {
            if (transform == null) return;

            if ((transform.A == 0) && (transform.B == 1) && (transform.C == -1) && (transform.D == 0))
            {
                //Need to translate rectangle upper to fix border shifts
                double shift = appendArea.Segments[1].GetPortion().GetGraphicsState().gdtx().__n9494291d3e0ac848ddd89f14(appendArea.Segments[1].GetPortion().GetGraphicsState().gdtz() *
                    Math.Abs(appendArea.Segments[1].GetPortion().GetGraphicsState().gdul()[3] != 0 ? appendArea.Segments[1].GetPortion().GetGraphicsState().gdul()[3] : appendArea.Segments[1].GetPortion().GetGraphicsState().gdul()[2]));
                cropRectangle.LLY += shift;
            }
        }

        /// <summary>
        /// Grows clip to cover each fragment whose text matrix differs from a default Matrix. For
        /// such a fragment, a box as wide as its text and 1.1 times its font size is transformed by
        /// the matrix without translation, moved to the fragment's lower-left corner, and joined
        /// in. Example: 100-wide text at 10 points starts as a 100 by 11 box.
        /// </summary>
        private void AdjustClip(TextFragmentCollection frs, ref Rectangle clip)
        {
            // A null clip starts as an empty rectangle at the origin.
            if (clip == null) clip = new Rectangle(0, 0, 0, 0);

            TextFragment tmpL;
            Matrix matrix;
            Rectangle bounds;
            Matrix cx = new Matrix();
            foreach (TextFragment f in frs.GetFragments())
            {
                tmpL = f;
                matrix = tmpL.TextState.GetTextMatrix();
                if (matrix != null)
                {
                    if (!cx.Equals(matrix))
                    {
                        Matrix cxn = new Matrix(matrix.A, matrix.B, matrix.C, matrix.D, 0, 0);
                        bounds = new Rectangle(0, 0, tmpL.TextState.MeasureString(tmpL.Text), tmpL.TextState.FontSize * 1.1);
                        bounds = cxn.Transform(bounds);
                        bounds = new Rectangle(bounds.LLX + tmpL.Rectangle.LLX, bounds.LLY + tmpL.Rectangle.LLY, bounds.URX + tmpL.Rectangle.LLX, bounds.URY + tmpL.Rectangle.LLY);

                        clip = clip.Join(bounds);
                    }
                }
            }
        }

        /// <summary>
        /// Connects the paragraph to a page: stores the extractor, loads the page context into the
        /// current lines and repaints. It does not rerun layout.
        /// </summary>
        internal void Attach(TextExtractor d)
        {
            extractor = d;
            isAttached = true;
            foreach (TextFragment f in formattedFragments.GetFragments())
                f.LoadFromPageContext(d);
            RepaintDecorations();
        }

        /// <summary>
        /// Flattens the portions in line order, then segment order.
        /// </summary>
        private TextSegment3[] CollectPortions()
        {
            List<TextSegment3> portions = new List<TextSegment3>();
            foreach (TextFragment f in formattedFragments.GetFragments())
            {
                foreach (TextSegment ff in f.Segments.GetSegmentList())
                    portions.Add(ff.GetPortion());
            }

            return portions.ToArray();
        }

        internal Color GetBackgroundColor()
        {
            return backgroundColor;
        }

        /// <summary>
        /// Repaints the background at once when attached, without reformatting.
        /// </summary>
        internal void SetBackgroundColor(Color a)
        {
            backgroundColor = a;
            if (isAttached) PaintBackground();
        }

        /// <summary>
        /// Gets or sets vertical alignment (relatively to owner).
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get { return verticalAlignment; }
            // Any assignment reformats, even with the same value.
            set
            {
                verticalAlignment = value;
                Format();
            }
        }

        /// <summary>
        /// Indent for each line after the paragraph's first; zero means
        /// FormattingOptions.SubsequentLinesIndent is taken at the next Format.
        /// </summary>
        public float SubsequentLinesIndent
        {
            get
            { return subsequentLinesIndent; }
            set
            {
                // Changes below 0.01 are stored but do not reformat, for example 5 to 5.005.
                bool isChanged = !PdfUtility.AreEqualWithinTolerance(subsequentLinesIndent, value, 0.01);
                subsequentLinesIndent = value;
                if (isChanged)
                    Format();
            }
        }

        /// <summary>
        /// Indent of the paragraph's first line, following the same zero and 0.01 rules.
        /// </summary>
        public float FirstLineIndent
        {
            get
            { return firstLineIndent; }
            set
            {
                bool isChanged = !PdfUtility.AreEqualWithinTolerance(firstLineIndent, value, 0.01);
                firstLineIndent = value;
                if (isChanged)
                    Format();
            }
        }

        /// <summary>
        /// Reads true only for Justify, not FullJustify. Setting false gives Left, and neither
        /// setting reformats, unlike HorizontalAlignment.
        /// </summary>
        public bool Justify
        {
            get
            { return horizontalAlignment == DraneZo.HorizontalAlignment.Justify; }
            set
            { this.horizontalAlignment = value ? HorizontalAlignment.Justify : HorizontalAlignment.Left; }
        }

        /// <summary>
        /// Get or sets horizontal alignment (relatively to owner).
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get { return horizontalAlignment; }

            set
            {
                // The new alignment takes effect through a full reformat.
                horizontalAlignment = value;
                Format();
            }
        }

        internal bool GetAllowOverflow()
        {
            return allowOverflow;
        }

        /// <summary>
        /// Stored without reformatting; it is checked at the next Format.
        /// </summary>
        internal void SetAllowOverflow(bool a)
        {
            allowOverflow = a;
        }

        internal bool GetJustifyLastLine()
        {
            return justifyLastLine;
        }

        internal void SetJustifyLastLine(bool a)
        {
            justifyLastLine = a;
        }

        internal string GetHyphenText()
        {
            return hyphenText;
        }

        internal void SetHyphenText(string value)
        {
            hyphenText = value;
        }

        /// <summary>
        /// Reading forces any deferred formatting first.
        /// </summary>
        internal TextFragmentCollection GetFragments()
        {
            EnsureFormatted();
            return formattedFragments;
        }

        internal TextFragmentCollection GetOverflowFragments()
        {
            EnsureFormatted();
            return overflowFragments;
        }

        /// <summary>
        /// Gets or sets formatting options.
        /// </summary>
        public TextFormattingOptions FormattingOptions
        {
            get { return formattingOptions; }
            // Format reads its wrap mode, so a null value cannot be formatted.
            set
            {
                formattingOptions = value;
                Format();
            }
        }

        /// <summary>
        /// Gets or sets text position.
        /// </summary>
        public Position Position
        {
            get { return position; }
            // Moves the rectangle so its lower-left corner sits at the new position, keeping its
            // size. Example: a 500 by 800 box moved to (20, 30) becomes (20, 30) to (520, 830).
            set
            {
                position = value;
                double width = rectangle.Width, height = rectangle.Height;
                rectangle = new Rectangle(position.XIndent, position.YIndent, position.XIndent + width, position.YIndent + height);
                Format();
            }
        }

        /// <summary>
        /// Gets a text rectangle in paragraph coordinates.
        /// </summary>
        public Rectangle TextRectangle
        {
            get { EnsureFormatted(); return textRectangle; }
        }

        /// <summary>
        /// The text box grown by the margins, cached until the next Format.
        /// </summary>
        internal Rectangle GetOuterRectangle()
        {
            if (outerRectangle == null)
                outerRectangle = new Rectangle(TextRectangle.LLX - Margin.Left, TextRectangle.LLY - Margin.Bottom, TextRectangle.URX + Margin.Right, TextRectangle.URY + Margin.Top);

            return outerRectangle;
        }

        /// <summary>
        /// Gets or sets the paragraph bounding rectangle.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return rectangle; }
            // The position follows the new lower-left corner.
            set
            {
                rectangle = value;
                position = new Position(rectangle.LLX, rectangle.LLY);
                Format();
            }
        }

        /// <summary>
        /// Gets paragraph margin info.
        /// </summary>
        public MarginInfo Margin
        {
            get { return margin; }

            set
            {
                margin = value;
                Format();
            }
        }

        /// <summary>
        /// Gets or sets paragraph rotation.
        /// </summary>
        public double Rotation
        {
            get { return rotation; }
            // Example: -90 becomes 270 and 450 becomes 90; no reformat follows.
            set
            {
                rotation = value;
                rotation = (((rotation % 360) + 360) % 360);
            }
        }

        /// <summary>
        /// Dropped so they are rebuilt from the current rectangle and margins.
        /// </summary>
        private void ResetCachedRectangles()
        {
            outerRectangle = null;
            innerRectangle = null;
            innerPosition = null;
        }

        /// <summary>
        /// Example: the box (0,0) to (500,800) with margins of 10 on all sides gives (10,10) to
        /// (490,790).
        /// </summary>
        private Rectangle GetInnerRectangle()
        {
            if (innerRectangle == null)
                innerRectangle = new Rectangle(Rectangle.LLX + Margin.Left, Rectangle.LLY + Margin.Bottom, Rectangle.URX - Margin.Right,
                    Rectangle.URY - Margin.Top);

            return innerRectangle;
        }

        /// <summary>
        /// The position moved by the left and bottom margins.
        /// </summary>
        private Position GetInnerPosition()
        {
            if (innerPosition == null)
                innerPosition = new Position(Position.XIndent + Margin.Left, Position.YIndent + Margin.Bottom);

            return innerPosition;
        }

        /// <summary>
        /// Last segment of the last line, after any deferred formatting; at least one line with a
        /// segment is needed.
        /// </summary>
        internal TextSegment GetLastSegment()
        {
            return GetFragments()[GetFragments().Count].Segments[GetFragments()[GetFragments().Count].Segments.Count];
        }

        /// <summary>
        /// Largest segment height plus its line spacing on the last line.
        /// </summary>
        internal double GetLastLineHeight()
        {
            double height = 0;
            TextFragment f = GetFragments()[GetFragments().Count];
            for (int i = 1; i <= f.Segments.Count; i++)
            {
                double val = f.Segments[i].Rectangle.Height + f.Segments[i].TextState.LineSpacing;
                if (val > height)
                    height = val;
            }

            return height;
        }

        /// <summary>
        /// Begins text appending operation.
        /// </summary>
        public void BeginEdit()
        {
            // A flag, not a count: after repeated BeginEdit calls, the first EndEdit ends the
            // edit.
            isEditing = true;
        }

        /// <summary>
        /// Ends text appending operation.
        /// </summary>
        public void EndEdit()
        {
            // Runs a single Format for all deferred changes.
            if (isEditing)
            {
                isEditing = false;

                if (pendingUpdates > 0)
                    Format();
            }
        }

        /// <summary>
        /// Appends a line with text to paragraph.
        /// </summary>
        /// <param name="line">Text to add.</param>
        public void AppendLine(string line)
        {
            AppendLine(line, 0);
        }

        /// <summary>
        /// Appends a line with text to paragraph and specifies the missing space between lines of text in points.
        /// </summary>
        /// <param name="line">Text to add.</param>
        /// <param name="lineSpacing">Missing space between lines of text in points.</param>
        public void AppendLine(string line, float lineSpacing)
        {
            TextState ts = new TextState();

            // Uses a default font and size from TextStamp.
            ts.Font = TextStamp.hmls();
            ts.FontSize = TextStamp.hmln;
            AppendLine(line, ts, lineSpacing);
        }

        /// <summary>
        /// Appends a line with text to paragraph with explicitly defined text state.
        /// </summary>
        /// <param name="line">Text to add.</param>
        /// <param name="textState">Text state.</param>
        public void AppendLine(string line, TextState textState)
        {
            AppendLine(line, textState, 0);
        }

        /// <summary>
        /// Appends a line with text to paragraph with explicitly defined text state and specifies the missing space between lines of text in points.
        /// </summary>
        /// <param name="line">Text to add.</param>
        /// <param name="textState">Text state.</param>
        /// <param name="lineSpacing">Missing space between lines of text in points.</param>
        public void AppendLine(string line, TextState textState, float lineSpacing)
        {
            // Only "\n" sends the text to AppendLines; text containing just "\r" stays one line.
            if (line.Contains("\n"))
            {
                AppendLines(line, textState, lineSpacing);
                return;
            }

            // Text the font cannot encode, unless fygt accepts it, is split over fallback fonts.
            if (!FontResolver8.CanEncodeText(textState.Font.ResolveProgram(), line) && !ArabicShaper3.fygt(line))
            {
                AppendWithFallbackFonts(line, textState);
                return;
            }

            TextFragment tp = new TextFragment(line);
            if (textState is TextFragmentState tfs)
            {
                // A fragment state with tab stops builds the fragment from them.
                if (tfs.TabStops != null)
                {
                    tp = new TextFragment(tfs.TabStops);
                    tp.Text = line;
                }
            }
            tp.TextState.ApplyChangesFrom(textState);
            sourceFragments.Add(tp);

            // Adds the new line's label at the next key.
            GetLineLabels().Add(GetLineLabels().Count + 1, "*");

            lock (syncRoot)
            {
                // Stored under the new line's zero-based index; GetExtraLineSpacing applies it to
                // the next line.
                GetLineSpacings()[sourceFragments.Count - 1] = lineSpacing;
            }

            // Formats after each append, or defers while editing.
            Format();
        }

        /// <summary>
        /// Appends a line to paragraph.
        /// </summary>
        /// <param name="line">Text to add and text state.</param>
        public void AppendLine(TextFragment line)
        {
            AppendLine(line, line.TextState, 0);
        }

        /// <summary>
        /// Appends a text fragment line to paragraph and formats it according to the explicitly defined text state.
        /// </summary>
        /// <param name="line">Text fragment to add.</param>
        /// <param name="textState">Text state.</param>
        public void AppendLine(TextFragment line, TextState textState)
        {
            AppendLine(line, textState, 0);
        }

        /// <summary>
        /// Appends a text fragment line to paragraph and formats it according to the explicitly defined text state and specifies the missing space between lines of text in points.
        /// </summary>
        /// <param name="line">Text fragment to add.</param>
        /// <param name="textState">Text state.</param>
        /// <param name="lineSpacing">Missing space between lines of text in points.</param>
        public void AppendLine(TextFragment line, TextState textState, float lineSpacing)
        {
            // Any of the three line-break forms makes the fragment split.
            if (line.Text.Contains("\n") || line.Text.Contains("\r\n") || line.Text.Contains("\r"))
            {
                AppendFragmentLines(line, textState, lineSpacing);
                return;
            }

            AddFragment(line, textState, lineSpacing);
        }

        private void AddFragment(TextFragment line, TextState textState, float lineSpacing)
        {
            // Skipped when the state is the fragment's own object.
            if (!ReferenceEquals(line.TextState, textState))
                line.TextState.ApplyChangesFrom(textState);
            sourceFragments.Add(line);

            GetLineLabels().Add(GetLineLabels().Count + 1, "*");

            lock (syncRoot)
            {
                GetLineSpacings()[sourceFragments.Count - 1] = lineSpacing;
            }

            Format();
        }

        private void AppendLines(string line, TextState textState, float lineSpacing)
        {
            // Each piece, empty ones included, becomes its own line and triggers Format. The
            // labels written afterwards mark every piece but the last "%". Example: "a\nb" with no
            // earlier lines gives labels 1 "%" and 2 "*".
            string[] cab = line.Split(new string[] { "\n", "\r\n", "\r" }, StringSplitOptions.None);

            string pval;
            int xx = GetLineLabels().Count;
            for (int i = 0; i < cab.Length; i++)
            {
                string str = cab[i];
                AppendLine(str, textState, lineSpacing);

                pval = i == cab.Length - 1 ? "*" : "%";
                int j = xx + i + 1;
                if (!GetLineLabels().ContainsKey(j))
                {
                    GetLineLabels().Add(j, pval);
                }
                else
                {
                    GetLineLabels()[j] = pval;
                }
            }
        }

        /// <summary>
        /// Splits a fragment at line breaks inside its segments. Pieces of a split segment become
        /// new segments with that segment's state and a zero tab offset. Each break closes the
        /// current line and opens a new fragment with the same state and structure info.
        /// </summary>
        private void AppendFragmentLines(TextFragment line, TextState textState, float lineSpacing)
        {
            int mm = GetLineLabels().Count + 1;
            TextFragment textFragment = new TextFragment();
            textFragment.TextState.ApplyChangesFrom(line.TextState);
            textFragment.SetStructureInfo(line.GetStructureTag(), line.GetStructureLevel());

            foreach (TextSegment segment in line.Segments)
            {
                string[] donut = segment.Text.Split(new string[] { "\n", "\r\n", "\r" }, StringSplitOptions.None);
                if (donut.Length >= 2)

                    for (int xx = 0; xx < donut.Length; xx++)
                    {
                        string str = donut[xx];
                        TextState svS = new TextState();
                        svS.ApplyChangesFrom(segment.TextState);

                        TextSegment ts = new TextSegment(str);
                        ts.TextState.ApplyChangesFrom(svS);
                        ts.TextState.SetTabOffsetValue(0);

                        textFragment.Segments.Add(ts);
                        if (xx != donut.Length - 1)
                        {
                            AppendFragmentLine(textFragment, textState, lineSpacing);

                            textFragment = new TextFragment();
                            textFragment.TextState.ApplyChangesFrom(line.TextState);
                            textFragment.SetStructureInfo(line.GetStructureTag(), line.GetStructureLevel());
                            if (!GetLineLabels().ContainsKey(mm))
                            {
                                GetLineLabels().Add(mm, "%");
                            }
                            else
                            {
                                GetLineLabels()[mm] = "%";
                            }
                            mm++;
                        }
                    }

                else
                    textFragment.Segments.Add(segment);
            }

            // The last open line is always appended, and its label set to "*".
            AppendFragmentLine(textFragment, textState, lineSpacing);

            if (!GetLineLabels().ContainsKey(mm))
            {
                GetLineLabels().Add(mm, "*");
            }
            else
            {
                GetLineLabels()[mm] = "*";
            }
        }

        private void AppendFragmentLine(TextFragment line, TextState textState, float lineSpacing)
        {
            // An empty line is appended as a plain empty string with the default font.
            if (string.IsNullOrEmpty(line.Text))
            {
                AppendLine(string.Empty);
                return;
            }

            bool flag = false;
            foreach (TextSegment item in line.Segments)
            {
                // If any segment cannot be encoded, the whole line text is added again through
                // fallback fonts with the default font state, so per-segment states are not used.
                if (!string.IsNullOrEmpty(item.Text) && !FontResolver8.CanEncodeText(item.TextState.Font.ResolveProgram(), item.Text) && !ArabicShaper3.fygt(line.Text))
                {
                    flag = true;
                    TextState obj = new TextState
                    {
                        Font = TextStamp.hmls(),
                        FontSize = TextStamp.hmln
                    };
                    AppendWithFallbackFonts(line.Text, obj);
                    break;
                }
            }

            if (!flag)
            {
                AddFragment(line, textState, lineSpacing);
            }
        }

        /// <summary>
        /// Splits the text into runs by font coverage and makes one segment per run, using the
        /// run's font. Each run's text is its slice from start to end inclusive, for example three
        /// characters for start 3 and end 5. The line is added with no extra spacing.
        /// </summary>
        private void AppendWithFallbackFonts(string line, TextState textState)
        {
            List<FontResolver8.FontRun> list = FontResolver8.SplitByFontCoverage(textState.Font.ResolveProgram(), line);
            TextFragment textFragment = new TextFragment();
            foreach (FontResolver8.FontRun item in list)
            {
                TextState textState2 = new TextState();
                textState2.ApplyChangesFrom(textState);
                textState2.Font = new Font(item.GetFont(), true);
                TextSegment textSegment = new TextSegment();
                textSegment.Text = item.GetText().Substring(item.GetStart(), item.GetEnd() - item.GetStart() + 1);
                textSegment.TextState = textState2;
                textFragment.Segments.Add(textSegment);
            }

            AddFragment(textFragment, textFragment.TextState, 0f);
        }

        /// <summary>
        /// Removes a 1-based line; line spacings and labels keep their existing keys.
        /// </summary>
        internal void RemoveLine(int a)
        {
            if (a <= 0 || a > sourceFragments.Count)
                throw new IndexOutOfRangeException("The row index was out of range.");

            sourceFragments.RemoveAt(a);
            Format();
        }

        internal Matrix GetTransform()
        {
            return transform;
        }

        internal void SetTransform(Matrix a)
        {
            // No layout follows; only AdjustClip reads the matrix.
            transform = a;
            OnTransformChanged();
        }

        internal bool GetHasListMarker()
        {
            return hasListMarker;
        }

        internal void SetHasListMarker(bool a)
        {
            // Stored without reformatting; takes effect at the next Format.
            hasListMarker = a;
        }

        internal BackgroundKind GetBackgroundMode()
        {
            return backgroundMode;
        }

        internal void SetBackgroundMode(BackgroundKind a)
        {
            backgroundMode = a;
        }

        internal ElementCollections GetParagraphPainter()
        {
            return paragraphPainter;
        }

        internal void SetParagraphPainter(ElementCollections drawOpStorage)
        {
            paragraphPainter = drawOpStorage;
        }

        internal List<ElementCollections> GetLinePainters()
        {
            return linePainters;
        }

        internal void SetLinePainters(List<ElementCollections> a)
        {
            linePainters = a;
        }

        internal Dictionary<int, string> GetLineLabels()
        {
            return lineLabels;
        }

        /// <summary>
        /// True when the line's last segment ends in a separator; false when there are no segments
        /// or the last text is empty.
        /// </summary>
        private bool EndsWithSeparator(TextSegmentCollection ts)
        {
            if (ts.Count == 0) return false;
            TextSegment seg = ts[ts.Count];
            if (string.IsNullOrEmpty(seg.Text)) return false;
            if (!Char.IsSeparator(seg.Text[seg.Text.Length - 1])) return false;
            return true;
        }

        /// <summary>
        /// Inserts s at the front of a laid-out line. It stamps the label and index, binds engine
        /// bounds when attached, shifts the existing segments right by s's width and gives s the
        /// old first position. The line needs at least one segment.
        /// </summary>
        internal void InsertSegmentFirst(TextFragment f, TextSegment s)
        {
            s.SetFontKey(GetCurrentLabel());
            s.SetSegmentIndex(GetCurrentIndex());

            if (isAttached)
            {
                TextSegment3 sbounds = extractor.GetEngine().bxmw(s.TextState.Font, s.TextState.__n5bce683ef2da52ebeff1697e());
                s.Rebind(sbounds);
            }

            double shift = s.Rectangle.Width;
            Position firstPosition = f.Segments[1].Position;
            foreach (TextSegment sts in f.Segments.GetSegmentList())
                sts.Position = new Position(sts.Position.XIndent + shift, sts.Position.YIndent);

            s.Position = firstPosition;
            f.Segments.InsertAt(1, s);
        }

        /// <summary>
        /// Adds s after the line's last segment, at that segment's right edge and Y. A font key or
        /// non-negative index already on s is kept.
        /// </summary>
        internal void AppendSegment(TextFragment f, TextSegment s)
        {
            if (string.IsNullOrEmpty(s.GetFontKey())) s.SetFontKey(GetCurrentLabel());
            if (s.GetSegmentIndex() < 0) s.SetSegmentIndex(GetCurrentIndex());

            if (isAttached)
            {
                TextSegment3 sbounds = extractor.GetEngine().bxmw(s.TextState.Font, s.TextState.__n5bce683ef2da52ebeff1697e());
                s.Rebind(sbounds);
            }

            s.Position = new Position(f.Segments[f.Segments.Count].Rectangle.URX, f.Segments[f.Segments.Count].Position.YIndent);
            f.Segments.Add(s);
        }

        /// <summary>
        /// A separator in AlignJustify: its source segment and measured width.
        /// </summary>
        private sealed class SegmentItem : ParagraphItem
        {
            private TextSegment segment;

            private double width;

            public TextSegment GetSegment()
            {
                return segment;
            }

            public void SetSegment(TextSegment segment)
            {
                this.segment = segment;
            }

            public double GetWidth()
            {
                return width;
            }

            public void SetWidth(double width)
            {
                this.width = width;
            }
        }

        /// <summary>
        /// A word in AlignJustify: its characters and their summed width, all taken from one source
        /// segment.
        /// </summary>
        private sealed class TextItem : ParagraphItem
        {
            private string text;

            private int startIndex;

            private int endIndex;

            private TextSegment segment;

            private double width;

            private double spacing;

            public TextItem()
            {
                SetText(string.Empty);
                SetWidth(0);
            }

            public string GetText()
            {
                return text;
            }

            public void SetText(string value)
            {
                text = value;
            }

            public int GetStartIndex()
            {
                return startIndex;
            }

            public void SetStartIndex(int value)
            {
                startIndex = value;
            }

            public int GetEndIndex()
            {
                return endIndex;
            }

            public void SetEndIndex(int value)
            {
                endIndex = value;
            }

            public TextSegment GetSegment()
            {
                return segment;
            }

            public void SetSegment(TextSegment value)
            {
                segment = value;
            }

            public double GetWidth()
            {
                return width;
            }

            public void SetWidth(double value)
            {
                width = value;
            }

            public double GetSpacing()
            {
                return spacing;
            }

            public void SetSpacing(double value)
            {
                spacing = value;
            }
        }
    }
}
