/*
 * Appends text fragments and paragraphs to the content of a page or an XForm. Each constructor
 * fixes an operator collection and wraps it in a ContentProcessor3, and every append works through
 * that processor. For each segment it resolves a font from the processor, reattaches the segment
 * to that font, and then binds the fragment to the processor. Every append path calls hbwk before
 * its work and hbwl in a finally block, so the pair stays matched even when an exception is
 * thrown. A paragraph is written as an opening operator, an optional rotation matrix, its lines
 * and a closing operator, and the closing operator is added in the finally block.
 */
using System;
using DraneZo.Operators;

namespace DraneZo.Text
{
    /// <summary>
    /// TextBuilder allows you to add text to a page content based on existing fonts in the page resources.
    /// </summary>
    /// <remarks>
    /// The position where you can add a text fragment specified while creation of text fragment with indentation from the bottom-left of the page.
    /// You can create TextBuilder and you will be able
    /// to add <see cref="TextParagraph"/> or any <see cref="TextFragment"/>.
    /// <para> Example 1. </para>
    /// <para> Add multi string text:</para>
    /// <code>
    /// // Load document
    /// Document document = new Document(DataDir + "input.pdf");
    /// TextFragment textFragment = new TextFragment("Sample Text");
    /// // Add string to text fragment
    /// textFragment.Text += "\nNew Text";
    /// TextBuilder textBuilder = new TextBuilder(document.Pages[1]);
    /// textBuilder.AppendText(textFragment);
    /// // Save PDF document
    /// document.Save(DataDir + "output.pdf");
    /// </code>
    /// </remarks>
    public sealed class TextBuilder
    {
        #region fields

        /// <summary>
        /// Set only by the page constructors; it stays null for a builder made from an XForm, which
        /// is why GetPage is called with the null-conditional operator.
        /// </summary>
        private Page m_Page;
        private XForm m_XForm;
        private int _textCounter;
        internal Document OwnerDocument;
        /// <summary>
        /// Either page.Contents or a collection supplied by the caller; the same instance is handed
        /// to the content processor, so appended text lands in this collection.
        /// </summary>
        private readonly BaseOperatorCollection _operatorCollection;
        private ContentProcessor3 m_TextSegment;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TextBuilder"/> class.
        /// <param name="page">Instance of the page object.</param>
        /// </summary>
        public TextBuilder(Page page)
        {
            m_Page = page;
            OwnerDocument = page.hide;
            if (page.PageInfo != null)
                page.hiep();

            _operatorCollection = page.Contents;

            // Search options passed to the processor have IgnoreResourceFontErrors set.
            var searchOptions = new TextSearchOptions(false)
            {
                IgnoreResourceFontErrors = true
            };
            m_TextSegment = new ContentProcessor3(page, searchOptions, page.Resources, _operatorCollection);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextBuilder"/> class.
        /// <param name="page">Instance of the page object.</param>
        /// <param name="operatorCollection">Custom operator collection.</param>
        /// </summary>
        public TextBuilder(Page page, BaseOperatorCollection operatorCollection)
        {
            m_Page = page;
            OwnerDocument = page.hide;
            if (page.PageInfo != null)
                page.hiep();

            // Unlike the other page constructor, the caller's collection is used instead of
            // page.Contents, while the page's resources are still used.
            _operatorCollection = operatorCollection;

            var searchOptions = new TextSearchOptions(false)
            {
                IgnoreResourceFontErrors = true
            };
            m_TextSegment = new ContentProcessor3(page, searchOptions, page.Resources, _operatorCollection);
        }

        /// <summary>
        /// XForm builders get no search options, and m_Page stays null.
        /// </summary>
        internal TextBuilder(XForm xform)
        {
            m_XForm = xform;
            OwnerDocument = xform.hkxk;
            _operatorCollection = xform.Contents;
            m_TextSegment = new ContentProcessor3(xform, _operatorCollection);
        }

        internal ContentProcessor3 GetTextContext()
        {
            return m_TextSegment;
        }

        internal Page GetPage()
        {
            return m_Page;
        }

        internal BaseOperatorCollection GetOperators()
        {
            return _operatorCollection;
        }

        /// <summary>
        /// Appends the paragraph of text.
        /// </summary>
        /// <param name="textParagraph">The text paragraph which will be added.</param>
        public void AppendParagraph(TextParagraph textParagraph)
        {
            // Rotation is cast to int and read later as degrees.
            AppendParagraphRotated(textParagraph, (int) textParagraph.Rotation);
        }

        /// <summary>
        /// Appends the text to current page with same <see cref="TextFragmentState"/> as current state of page that was created previously or use text state from input <see cref="TextFragment"/>.
        /// </summary>
        /// <param name="textFragment">Text fragment which will be added at page</param>
        public void AppendText(TextFragment textFragment)
        {
            // Splitting runs first so that every new segment gets its own font in AppendFragment.
            SplitCombinedCharacters(textFragment);
            AppendFragment(textFragment, 0, false);
        }


        internal void AppendFragment(TextFragment textFragment, bool useWordsAmountInFragment)
        {
            AppendFragment(textFragment, 0, useWordsAmountInFragment);
        }

        internal void AppendFragment(TextFragment textFragment, int rotation, bool useWordsAmountInFragment)
        {
            _textCounter++;
            // The same flag is also set on each resolved font, so the builder and the segment
            // fonts agree.
            GetTextContext().dzjw().hbvt().cknu =
                useWordsAmountInFragment;

            try
            {
                GetTextContext().dzjw().hbwk();
                foreach (var segment in textFragment.Segments.hkkc())
                {
                        // The font is looked up from the segment's font and whether it has width
                        // adjustments, and the segment is then reattached to it.
                        var curFont = GetTextContext().dzjw().hbyi(segment.TextState.Font,
                                segment.TextState.HasWidthAdjustments());
                        curFont.dlip().cknu = useWordsAmountInFragment;
                        curFont.dloq(true);
                        segment.Reattach(curFont);
                } 
                // Binding happens only after every segment has been reattached.
                textFragment.BindContentSource(GetTextContext());
            }
            finally
            {
                GetTextContext().dzjw().hbwl();
            }
        }

        /// <summary>
        /// Appends the text collection to current page with same <see cref="TextFragmentState"/> as current state of page that was created previously.
        /// </summary>
        /// <param name="textFragments">Text fragment collection which will be added at page</param>
        public void AppendText(System.Collections.Generic.List<TextFragment> textFragments)
        {
            // The list overload always forces the flag to false and wraps the whole list in a
            // single hbwk and hbwl pair instead of one pair per fragment.
            GetTextContext().dzjw().hbvt().cknu = false;          
            try
            {
                GetTextContext().dzjw().hbwk();

                foreach (TextFragment textFragment in textFragments)
                {
                        TextFragment curFragment = textFragment;
                        SplitCombinedCharacters(curFragment);
                        foreach (var segmentSegment in curFragment.Segments.hkkc())
                        {
                            var curFont = GetTextContext().dzjw().hbyi(segmentSegment.TextState.Font,
                                segmentSegment.TextState.HasWidthAdjustments());
                            curFont.dlip().cknu = false;
                            curFont.dloq(true);
                            segmentSegment.Reattach(curFont);
                        }
                        curFragment.BindContentSource(GetTextContext());
                }
            }
            finally
            {
                GetTextContext().dzjw().hbwl();
            }
        }

        internal void AppendParagraphRotated(TextParagraph textParagraph, int rotation)
        {
            _textCounter++;
            GetTextContext().dzjw().hbwk();
            // pos is the operator count before insertion, so the opening operator goes at the end
            // and the matrix, if any, directly after it.
            int pos = GetTextContext().dzjw().hbuh.Count;
            GetTextContext().dzjw().hbwp(pos, Operator.hhqg(new pkc()));
            if (rotation != 0)
            {
                // Values are rounded to five places. For 90 degrees, cos becomes 0 and sin becomes
                // 1, giving the matrix (0, 1, -1, 0, x, y).
                var angleSin = Math.Round(Math.Sin(rotation * Math.PI / 180), 5); // sin
                var angleCos = Math.Round(Math.Cos(rotation * Math.PI / 180), 5); // cos
                GetTextContext().dzjw().hbwp(pos + 1,
                    Operator.hhqg(new
                        prd(angleCos, angleSin, -1 * angleSin, angleCos, textParagraph.Position.XIndent,
                            textParagraph.Position.YIndent)));
                // The paragraph's offset now sits in the matrix's translation, so the position is
                // reset to the origin.
                textParagraph.Position = new Position(0, 0);
            }
            try
            {               
                if (textParagraph.FormattingOptions != null && textParagraph.FormattingOptions.hjvk())
                    textParagraph.FormattingOptions = textParagraph.FormattingOptions;
                // Only the first line's foreground alpha is passed; the loop breaks at once, and a
                // paragraph with no lines passes nothing.
                foreach (TextFragment textFragment in textParagraph.GetLines().hjzu())
                {
                    TextFragmentState cstate = textFragment.TextState;
                    GetTextContext().dzjw().hbyj(cstate.ForegroundColor.A);
                    break;
                }

                // Lines are appended one by one, each with its own nested hbwk and hbwl pair,
                // inside the paragraph's pair.
                foreach (TextFragment textFragment in textParagraph.GetLines().hjzu())
                {
                    TextFragment curFragment = textFragment;
                    AppendFragment(curFragment, rotation, false);
                }
                textParagraph.Attach(GetTextContext());

                // Returning here still runs the finally block, so the closing operator is added
                // either way.
                if (!OwnerDocument.EnableNotificationLogging)
                {
                    return;
                }
                // The counter numbers the non-empty segments across all lines, not the lines. Two
                // segments on line one get 1 and 2, and the first segment of line two gets 3.
                var fragmentCounter = 1;
                foreach (TextFragment fragment in textParagraph.GetLines().hjzu())
                {
                    foreach (TextSegment segment in fragment.Segments.hkkc())
                    {
                        if (segment.Text == string.Empty) continue;

                        if (textParagraph.GetLineLabels().ContainsKey(fragmentCounter))
                        {
                            var elemDescription = textParagraph.GetLineLabels()[fragmentCounter];
                            double x = segment.Rectangle.UpperRightX;
                            double y = segment.Rectangle.LowerLeftY;
                            // The invariant culture keeps the coordinates' decimal separators the
                            // same whatever the current culture is.
                            var appendChr = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                StringTable5.Lookup(-844438764), segment.Text, x, y,
                                    "Result rectangle on the page ; ", elemDescription);
                            // Only entries for elements described as not valid get the extra "/n"
                            // suffix.
                            if (elemDescription == "Current element is NOT valid")
                                appendChr += "/n";

                            // For an XForm builder there is no page, so nothing is recorded.
                            GetPage()?.higj(appendChr);
                        }
                        fragmentCounter++;
                    }
                }                
            }
            finally
            {
                // endPos is read after all insertions, so the closing operator always comes after
                // everything added above.
                int endPos = GetTextContext().dzjw().hbuh.Count;
                GetTextContext().dzjw().hbwp(endPos, Operator.hhqg(new aagz()));
                GetTextContext().dzjw().hbwl();
            }
        }

        private void SplitCombinedCharacters(TextFragment textFragment)
        {
            // Segments are copied to an array first, so the collection is not changed while it is
            // scanned.
            TextSegment[] seg = new TextSegment[textFragment.Segments.Count];

            textFragment.Segments.hkkh(seg, 0);
            var newFrSegments = new System.Collections.Generic.List<TextSegment>();

            foreach (TextSegment t in seg)
            {
                bool bSplit = false;
                System.Text.StringBuilder ss = new System.Text.StringBuilder();
                double cx = t.Position.XIndent;
                double cy = t.Position.YIndent;
                int i;
                // Adjacent pairs are scanned up to index Length-2. A segment of zero or one
                // character never enters the loop and is kept unchanged.
                for (i = 0; i < t.Text.Length - 1; i++)
                {
                    char ch = t.Text[i];
                    char ch2 = t.Text[i + 1];
                    ss.Append(ch);
                    // When the pair matches, the text gathered so far becomes one segment at (cx,
                    // cy), and the second character becomes its own segment.
                    if (FontNameUtility.bqxc(ch) && FontNameUtility.bqxd(ch2))
                    {
                        var ss1 = new TextSegment(ss.ToString());
                        ss1.TextState.ApplyChangesFrom(t.TextState);
                        ss1.Position = new Position(cx, cy);

                        newFrSegments.Add(ss1);
                        cx += ss1.MeasureText();

                        ss1 = new TextSegment(ch2.ToString());
                        ss1.TextState.ApplyChangesFrom(t.TextState);

                        var ww = ss1.MeasureText();
                        var fs = ss1.TextState.FontSize;
                        // The second character is moved back by its own width plus 15% of the font
                        // size and down by 22% of it. With cx 100, width 5 and size 10 it lands at
                        // (96.5, cy - 2.2).
                        ss1.Position = new Position(cx - ww + fs * 0.15, cy - fs * 0.22);

                        newFrSegments.Add(ss1);
                        ss = new System.Text.StringBuilder();
                        // Skips the character just emitted.
                        i++;
                        bSplit = true;
                        // If the skip reaches the last pair, the loop ends before the final
                        // character is read, so it is added here.
                        if (i == t.Text.Length - 2)
                            ss.Append(t.Text[i + 1]);
                    }
                    else
                    {
                        // At the last pair without a split, ch2 would never become ch, so it is
                        // added now.
                        if (i == t.Text.Length - 2)
                            ss.Append(ch2);
                    }
                }

                // Segments with no split keep their original instance.
                if (!bSplit)
                    newFrSegments.Add(t);
                else if (ss.Length > 0)
                {
                    // The tail after the last split starts at cx, which has been advanced only by
                    // the widths of the leading pieces.
                    TextSegment ss1 = new TextSegment(ss.ToString());
                    ss1.TextState.ApplyChangesFrom(t.TextState);
                    ss1.Position = new Position(cx, cy);
                    newFrSegments.Add(ss1);
                }
            }

            // Any split turns one segment into at least two, so the count grows exactly when some
            // segment was split. Otherwise the fragment is left untouched.
            if (newFrSegments.Count > textFragment.Segments.Count)
            {
                textFragment.Segments.Clear();
                foreach (var corSeg in newFrSegments)
                    textFragment.Segments.Add(corSeg);
            }
        }
    }
}
