/*
 * Writes text fragments into the content operators of a page or XForm through a PageTextScanner
 * bound to that operator collection. Each append opens a text block on the scanner's graphics
 * state, registers each segment's font, shows the segment and lets the fragment appear, and then
 * closes the block. Before appending, public calls split segments at character pairs matched by
 * CharClass and place the second character of each pair at an offset.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Allows to add texts to a PDF page.
    /// </summary>
    public sealed partial class TextBuilder
    {
        private Page _page;
        private XForm _xForm;

        private int appAuthorInitialCorrecetByte;

        private PageTextScanner _pageContentsExecutor;
        internal Document OwnerDocument;
        private readonly BaseOperatorCollection _operatorCollection;

        /// <summary>
        /// Allows to add texts to a page.
        /// </summary>
        /// <param name="page">Target page.</param>
        public TextBuilder(Page page)
        {
            //Initialize private members.
            _page = page;
            // The owning document is kept from the page so that callers can reach it without the
            // page.
            OwnerDocument = page.Document;

            // Linking is set up only for pages that have PageInfo.
            if (page.PageInfo != null)
            {
                page.InitBaseObjOfLinking();
            }

            // The operator collection is assigned before the scanner is built, because the scanner
            // receives it through GetOperatorCollection.
            _operatorCollection = page.Contents;
            TextSearchOptions details = new TextSearchOptions(false);
            // The scanner is told to ignore resource font errors while it writes into this page.
            details.IgnoreResourceFontErrors = true;

            _pageContentsExecutor = new PageTextScanner(page, details, page.Resources, GetOperatorCollection());
        }

        /// <summary>
        /// Allows to add texts to a page.
        /// </summary>
        /// <param name="page">Target page.</param>
        /// <param name="operatorCollection">The operator collection where other paragraphs objects are added.</param>
        public TextBuilder(Page page, BaseOperatorCollection operatorCollection)
        {
            //Initialize private members.
            _page = page;
            OwnerDocument = page.Document;

            if (page.PageInfo != null)
            {
                page.InitBaseObjOfLinking();
            }

            // The caller's operator collection is used in place of page.Contents, while the page's
            // resources are still used.
            _operatorCollection = operatorCollection;
            TextSearchOptions details = new TextSearchOptions(false);
            details.IgnoreResourceFontErrors = true;

            _pageContentsExecutor = new PageTextScanner(page, details, page.Resources, GetOperatorCollection());
        }


        internal TextBuilder(XForm xForm)
        {
            _xForm = xForm;
            OwnerDocument = xForm.Document;
            _operatorCollection = xForm.Contents;
            // XForm scanners are built without search options.
            _pageContentsExecutor = new PageTextScanner(xForm, GetOperatorCollection());
        }

        internal PageTextScanner GetTextScanner()
        {
            return this._pageContentsExecutor;
        }

        internal Page GetPage()
        {
            return this._page;
        }

        internal BaseOperatorCollection GetOperatorCollection()
        {
            return this._operatorCollection;
        }

        /// <summary>
        /// Appends the paragraph.
        /// </summary>
        /// <param name="textParagraph">The text paragraph.</param>
        public void AppendParagraph(TextParagraph textParagraph)
        {
            // The paragraph's rotation is passed on as an int.
            AppendParagraphText(textParagraph, (int)textParagraph.Rotation);
        }

        /// <summary>
        /// Appends the text.
        /// </summary>
        /// <param name="textFragment">The text fragment.</param>
        public void AppendText(TextFragment textFragment)
        {
            // The segments are split first, then appended without control-matrix updates.
            PreprocessFragment(textFragment);
            AppendFragment(textFragment, 0, false);
        }

        internal void AppendFragment(TextFragment textFragment, bool bUpdateControlMatrix)
        {
            AppendFragment(textFragment, 0, bUpdateControlMatrix);
        }

        internal void AppendFragment(TextFragment textFragment, int segment, bool bUpdateControlMatrix)
        {
            appAuthorInitialCorrecetByte++;
            // The same flag is set on the graphics-state matrix here and on each font's matrix
            // below.
            GetTextScanner().GetGraphicsState().GetMatrix().isAddEnable = bUpdateControlMatrix;
            try
            {
                // BeginText is matched by EndText in finally, so the text block is closed even if
                // ShowText or Appear throws.
                GetTextScanner().GetGraphicsState().BeginText();
                foreach (TextSegment textSegment in textFragment.Segments.ToIEnumerable())
                {
                    // Each segment registers its own font and encoding, with caching turned on,
                    // before its text is shown.
                    var font = GetTextScanner().GetGraphicsState().AddFont(textSegment.TextState.Font, textSegment.TextState.GetEncoding());
                    font.GetMatrix().isAddEnable = bUpdateControlMatrix;
                    font.SetCacheEnabled(true);
                    textSegment.ShowText(font);
                }
                // Appear runs once all segments of the fragment are shown.
                textFragment.Appear(GetTextScanner());
            }
            finally
            {
                GetTextScanner().GetGraphicsState().EndText();
            }
        }

        /// <summary>
        /// It is like AppendText(TextFragment textFragment), but work faster for huge amount of TextFragment's
        /// Appends the text.
        /// </summary>
        /// <param name="textFragments">The text fragment.</param>
        public void AppendText(List<TextFragment> textFragments)
        {
            TextFragment textFragment = null;
            // Wraps all fragments in a single text block instead of one per fragment, with matrix
            // updates off. Each fragment is still split before it is shown.
            GetTextScanner().GetGraphicsState().GetMatrix().isAddEnable = false;
            try
            {
                GetTextScanner().GetGraphicsState().BeginText();
                foreach (TextFragment tFr in textFragments)
                {
                    {
                        textFragment = tFr;
                        PreprocessFragment(textFragment);
                        foreach (TextSegment textSegment in textFragment.Segments.ToIEnumerable())
                        {
                            var font = GetTextScanner().GetGraphicsState().AddFont(textSegment.TextState.Font, textSegment.TextState.GetEncoding());
                            font.GetMatrix().isAddEnable = false;
                            font.SetCacheEnabled(true);
                            textSegment.ShowText(font);
                        }
                        textFragment.Appear(GetTextScanner());
                    }
                }
            }
            finally
            {
                GetTextScanner().GetGraphicsState().EndText();
            }
        }

        /// <summary>
        /// The feture dealing with ligatures: in fragment segment is divided into two segments
        /// in definded case.
        /// </summary>
        /// <param name="textFragment">The text fragment.</param>
        private void PreprocessFragment(TextFragment textFragment)
        {
            // The segments are copied to an array so that the collection can be cleared and
            // refilled later.
            TextSegment[] arrSegments = new TextSegment[textFragment.Segments.Count];
            textFragment.Segments.CopyTo(arrSegments, 0);
            List<TextSegment> newSegAr = new List<TextSegment>();
            foreach (TextSegment textSegment in arrSegments)
            {
                bool bHasBeenDivided = false;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Tracks where the next piece of text starts; it moves only by the width of the
                // leading pieces.
                double dX = textSegment.Position.XIndent;
                double dY = textSegment.Position.YIndent;
                int i;
                // Walks adjacent character pairs, so segments of zero or one character skip the
                // loop and are kept unchanged.
                for (i = 0; i < textSegment.Text.Length - 1; i++)
                {
                    char c1 = textSegment.Text[i];
                    char c2 = textSegment.Text[i + 1];
                    sb.Append(c1);
                    // Split rule: c1 must pass ToFigureCombination and c2 must pass IsNonCyrillic.
                    if (CharClass.ToFigureCombination(c1) && CharClass.IsNonCyrillic(c2))
                    {
                        //Modified segment from and before the founded figure combination.
                        TextSegment segment1 = new TextSegment(sb.ToString());
                        segment1.TextState.ApplyChangesFrom(textSegment.TextState);
                        segment1.Position = new Position(dX, dY);
                        newSegAr.Add(segment1);

                        // The start point moves past the text so far, and any later remaining text
                        // continues from there.
                        dX = dX + segment1.MeasureStringWidth();

                        //Figure combination to a new segment.
                        TextSegment textSegment2 = new TextSegment(c2.ToString());
                        textSegment2.TextState.ApplyChangesFrom(textSegment.TextState);
                        double width = textSegment2.MeasureStringWidth(),
                        coef = textSegment2.TextState.FontSize;
                        // The second character starts one width back from dX, then shifts right by
                        // 0.15 and down by 0.22 of the font size. At size 10 that is 1.5 right and
                        // 2.2 down, and dX is not advanced for it.
                        textSegment2.Position = new Position(dX - width + coef * 0.15, dY - coef * 0.22);
                        newSegAr.Add(textSegment2);

                        //Start a new buffer.
                        sb = new StringBuilder();
                        // Skips c2, which now has its own segment.
                        i++;

                        bHasBeenDivided = true;

                        // Keep the last character when only one remains after the combination.
                        if (i == textSegment.Text.Length - 2)
                        {
                            sb.Append(textSegment.Text[i + 1]);
                        }
                    }
                    else if (i == textSegment.Text.Length - 2)
                    {
                        sb.Append(c2);
                    }
                }

                // Segments with no split are kept as they were.
                if (!bHasBeenDivided)
                {
                    newSegAr.Add(textSegment);
                }
                else
                {
                    if (sb.Length > 0)
                    {
                        TextSegment segment1 = new TextSegment(sb.ToString());
                        segment1.TextState.ApplyChangesFrom(textSegment.TextState);
                        segment1.Position = new Position(dX, dY);
                        newSegAr.Add(segment1);
                    }
                }
            }
            // Each split replaces one segment with at least two, so the count grows exactly when a
            // split happened. Only then is the collection rebuilt.
            if (newSegAr.Count > textFragment.Segments.Count)
            {
                textFragment.Segments.Clear();
                foreach (TextSegment arng_tSeg in newSegAr)
                {
                    textFragment.Segments.Add(arng_tSeg);
                }
            }
        }
    }
}
