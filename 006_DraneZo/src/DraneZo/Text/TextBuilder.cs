/*
 * Adds new text to an existing page or form by binding text fragments to a content processor built
 * over that target's operator collection. Each constructor records the target and its document,
 * picks the operator collection, and only then creates the ContentProcessor, since that processor
 * is built from GetOperatorCollection(). Appending first splits Thai tone marks that follow a Thai
 * mark into their own offset segments. It then rebinds every segment to an operator state from the
 * processor's engine between a bxky call and a bxkz call, and finally loads the fragment through
 * the processor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using DraneZo.Operators;

namespace DraneZo.Text
{
    /// <summary>
    /// This class is responsible for modification of existing Text.
    /// </summary>
    /// <remarks>It allows to append new text into existing Page.
    /// </remarks>
    public sealed partial class TextBuilder
    {
        /// <summary>
        /// Only one of page or form is set, depending on which constructor ran; the other stays
        /// null.
        /// </summary>
        private Page page;
        private XForm form;
        /// <summary>
        /// Counts AppendFragment calls; it is incremented before any engine work, so calls that
        /// later throw are counted too.
        /// </summary>
        private int appendCount;
        private ContentProcessor contentProcessor;
        internal Document document;

        private readonly BaseOperatorCollection operators;

        /// <summary>
        /// Constructor. Sets the page to build text on to.
        /// </summary>
        /// <param name="page">The page where the text is to be added.</param>
        public TextBuilder(Page page)
        {
            this.page = page; document = page.hjxx;
            if (page.PageInfo != null) { page.hjzi(); }
            operators = page.Contents;
            var textSearchOptions = new TextSearchOptions(false) { IgnoreResourceFontErrors = true };
            // Must come after the operators assignment, because the processor is built from
            // GetOperatorCollection(), which reads that field.
            contentProcessor = new ContentProcessor(page, textSearchOptions, page.Resources, GetOperatorCollection());
        }

        /// <summary>
        /// Constructor. Sets the page to build text on to.
        /// </summary>
        /// <param name="page">The page where the text is to be added.</param>
        /// <param name="operatorCollection">List of operators in existing page</param>
        public TextBuilder(Page page, BaseOperatorCollection operatorCollection)
        {
            this.page = page;
            document = page.hjxx;
            if (page.PageInfo != null) { page.hjzi(); }
            // Uses the caller's collection instead of page.Contents, so the processor and appended
            // text work against that collection.
            operators = operatorCollection;

            var textSearchOptions = new TextSearchOptions(false) { IgnoreResourceFontErrors = true };
            contentProcessor = new ContentProcessor(page, textSearchOptions, page.Resources, GetOperatorCollection());
        }
        internal TextBuilder(XForm form)
        {
            this.form = form; document = form.hmsl;
            operators = form.Contents;
            // Unlike the page constructors, the form processor is created without
            // TextSearchOptions.
            contentProcessor = new ContentProcessor(form, GetOperatorCollection());
        }

        internal ContentProcessor GetContentProcessor() => contentProcessor;

        internal Page GetPage() => page;

        internal BaseOperatorCollection GetOperatorCollection() => operators;

        /// <summary>
        /// Appends new paragraph into the current page of the PDF file.
        /// </summary>
        /// <param name="textParagraph">The paragraph to be added into the current page.</param>
        public void AppendParagraph(TextParagraph textParagraph)
        {
            hloq(textParagraph, (int)textParagraph.Rotation);
        }

        /// <summary>
        /// Appends description of a new text at its position at the page.
        /// </summary>
        /// <param name="textFragment">The text to be modified.</param>
        public void AppendText(TextFragment textFragment)
        {
            // Thai tone marks are split out first, so the separated segments are the ones rebound
            // below.
            SplitPrediacritics(textFragment);

            AppendFragment(textFragment, 0, false);
        }
        internal void AppendFragment(TextFragment fragment, bool flag) => AppendFragment(fragment, 0, flag);
        internal void AppendFragment(TextFragment fragment, int index, bool flag)
        {
            appendCount++;
            GetContentProcessor().GetEngine().bxkh().dolf = flag;

            try
            {
                // bxky here and bxkz in the finally block enclose all engine work for this
                // fragment; bxkz runs even when rebinding or loading throws.
                GetContentProcessor().GetEngine().bxky();
                foreach (TextSegment segment in fragment.Segments.hmfd())
                {
                    // Each segment gets an operator state for its font from the engine; the flag
                    // is copied to its font info and the page matrix is enabled before the segment
                    // is rebound to it.
                    TextOperatorState operatorState = GetContentProcessor().GetEngine().bxmw(segment.TextState.Font, segment.TextState.__n5bce683ef2da52ebeff1697e());
                    operatorState.GetFontInfo().dolf = flag;
                    operatorState.SetUsesPageMatrix(true);
                    segment.Rebind(operatorState);
                }

                // Loading comes after every segment is rebound, so it sees the new operator
                // states.
                fragment.LoadFromPageContext(GetContentProcessor());
            }
            finally
            {
                GetContentProcessor().GetEngine().bxkz();
            }
        }

        /// <summary>
        /// Possibility to make diacritics without prediacritics
        /// Appends description of a new text at its position at the page with options.
        /// </summary>
        /// <param name="textFragments">The texts to be modified.</param>
        public void AppendText(List<TextFragment> textFragments)
        {
            TextFragment textFragment = null;
            // Same steps as AppendFragment with the flag fixed to false, but one bxky/bxkz pair
            // covers the whole list; an exception in one fragment stops the later ones from being
            // processed.
            GetContentProcessor().GetEngine().bxkh().dolf = false;
            try
            {
            GetContentProcessor().GetEngine().bxky();
            foreach (TextFragment currentTextFragment in textFragments)
            {
                textFragment = currentTextFragment;
                SplitPrediacritics(textFragment);
                foreach (TextSegment segment in textFragment.Segments.hmfd())
                {
                    TextOperatorState operatorState = GetContentProcessor().GetEngine().bxmw(segment.TextState.Font, segment.TextState.__n5bce683ef2da52ebeff1697e());
                    operatorState.GetFontInfo().dolf = false;
                    operatorState.SetUsesPageMatrix(true);
                    segment.Rebind(operatorState);
                }

                textFragment.LoadFromPageContext(GetContentProcessor());
            }
            }
            finally
            {
                GetContentProcessor().GetEngine().bxkz();
            }
        }

        private void SplitPrediacritics(TextFragment textFragment)
        {
            TextSegment newTextSegment;
            // Segments are copied to an array first because the collection may be cleared and
            // refilled at the end.
            TextSegment[] textSegmentArray = new TextSegment[textFragment.Segments.Count];
            textFragment.Segments.hmfi(textSegmentArray, 0);
            var newTextSegmentCollection = new List<TextSegment>();

            foreach (TextSegment segment in textSegmentArray)
            {
                bool wasPreDiacritic = false;
                StringBuilder regularStringBuilder = new StringBuilder();

                double oldXIndent = segment.Position.XIndent;
                double yIndent = segment.Position.YIndent;

                // Walks adjacent pairs with cur up to the second-to-last character, so text of
                // length 0 or 1 skips the loop and its segment is kept as is.
                for (int i = 0; i < (segment.Text.Length - 1); i++)
                {
                    char cur = (char)segment.Text[i];
                    char next = (char)segment.Text[i + 1];
                    regularStringBuilder.Append(cur);
                    // A Thai mark followed by a Thai tone ends the current run: the run, mark
                    // included, becomes one segment and the tone becomes another.
                    if (CharacterClassifier.IsThaiMark(cur) && CharacterClassifier.IsThaiTone(next))
                    {
                        newTextSegment = new TextSegment(regularStringBuilder.ToString());
                        newTextSegment.TextState.ApplyChangesFrom(segment.TextState);
                        newTextSegment.Position = new Position(oldXIndent, yIndent);
                        newTextSegmentCollection.Add(newTextSegment);
                        // x advances by the run's measured width only; the tone's width is not
                        // added, so following text starts where the run ended.
                        oldXIndent += newTextSegment.MeasureText();

                        newTextSegment = new TextSegment(next.ToString());
                        newTextSegment.TextState.ApplyChangesFrom(segment.TextState);
                        double prediacriticWidth = newTextSegment.MeasureText();
                        double prediacriticFontSize = newTextSegment.TextState.FontSize;
                        // The tone is pulled back by its own width and nudged by font-size
                        // fractions. Example: oldXIndent 100, width 4, font size 10 gives x = 100
                        // − 4 + 1.5 = 97.5 and y = yIndent − 2.2.
                        newTextSegment.Position = new Position(oldXIndent - prediacriticWidth + (prediacriticFontSize * 0.15), yIndent - (prediacriticFontSize * 0.22));
                        newTextSegmentCollection.Add(newTextSegment);

                        regularStringBuilder = new StringBuilder();

                        // Skips next, which has just been emitted as the tone segment.
                        i++;
                        wasPreDiacritic = true;
                        // If the skip lands on the last pair, the loop ends before reaching the
                        // final character, so it is added to the new run here.
                        if (i == (segment.Text.Length - 2))
                        {
                            regularStringBuilder.Append(((char)segment.Text[i + 1]));
                        }
                    }
                    else if (i == (segment.Text.Length - 2))
                    {
                        regularStringBuilder.Append(next);
                    }
                }

                // Segments without a split are kept as the original object.
                if (wasPreDiacritic == false)
                {
                    newTextSegmentCollection.Add(segment);
                }
                else
                {
                    // Characters left after the last tone become a trailing segment at the
                    // advanced x; if the tone was the final character, nothing remains.
                    if (regularStringBuilder.Length > 0)
                    {
                        newTextSegment = new TextSegment(regularStringBuilder.ToString());
                        newTextSegment.TextState.ApplyChangesFrom(segment.TextState);
                        newTextSegment.Position = new Position(oldXIndent, yIndent);
                        newTextSegmentCollection.Add(newTextSegment);
                    }
                }
            }

            // Each split adds at least one segment, so a larger count means a split happened;
            // otherwise the fragment's collection is left untouched.
            if (newTextSegmentCollection.Count > textFragment.Segments.Count)
            {
                textFragment.Segments.Clear();

                foreach (TextSegment collectedSegment in newTextSegmentCollection)
                {
                    textFragment.Segments.Add(collectedSegment);
                }
            }
        }
    }
}
