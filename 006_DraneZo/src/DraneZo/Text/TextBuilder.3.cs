/*
 * Writes new text into a page's or form's operator collection through a RenderContext built over
 * that collection. Fragments have kerning pairs split into separate segments, each segment gets a
 * fresh layout run in append mode, and then the fragment renders itself through the processor.
 * Paragraphs are bracketed by save and restore state operators, optionally with a rotation matrix,
 * and are arranged after all their fragments are appended. Each append first makes room in the
 * context and releases it in a finally block, so the release also happens when rendering throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DraneZo.Text
{
    using System.Text;

    /// <summary>
    /// Provides functionality for the text to be appended on selected page instance or xForm.
    /// </summary>
    public sealed class TextBuilder
    {
        /// <summary>
        /// Set only by the page constructors and left null for a form builder, while form is set
        /// only by the form constructor.
        /// </summary>
        private Page page;
        private XForm form;
        private int appendCount = 0;
        private RenderContext processor;
        internal Document ownerDocument;
        /// <summary>
        /// The collection the processor renders into, taken from the target's contents or supplied
        /// by the caller.
        /// </summary>
        private readonly BaseOperatorCollection operators;

        /// <summary>
        /// Constructor for TextBuilder provides ability to add text on page.
        /// </summary>
        /// <param name="page">Page for which the text needs to added.</param>
        public TextBuilder(Page page)
        {
            this.page = page;
            ownerDocument = page.document;

            // Pending PageInfo is applied before the contents are read and the context is created.
            if (page.PageInfo != null)
            {
                page.ApplyPageInfo();
            }
            operators = page.Contents;
            // IgnoreResourceFontErrors is set so that resource font errors are ignored while
            // building the context.
            var textSearchOptions = new TextSearchOptions(false) { IgnoreResourceFontErrors = true };
            this.processor = new RenderContext(page, textSearchOptions, page.Resources, this.operators);
        }

        /// <summary>
        /// Creates object to build text
        /// </summary>
        /// <param name="page">Page object</param>
        /// <param name="operatorCollection">Collection of operators</param>
        public TextBuilder(Page page, BaseOperatorCollection operatorCollection)
        {
            this.page = page;
            ownerDocument = page.document;

            if (page.PageInfo != null)
            {
                page.ApplyPageInfo();
            }

            // The processor works on this caller-supplied collection, not on page.Contents.
            operators = operatorCollection;

            var textSearchOptions = new TextSearchOptions(false) { IgnoreResourceFontErrors = true };
            this.processor = new RenderContext(page, textSearchOptions, page.Resources, this.operators);
        }


        /// <summary>
        /// Constructor for TextBuilder provides ability to add text on page.
        /// </summary>
        /// <param name="form">XForm for which the text needs to added.</param>
        internal TextBuilder(XForm form)
        {
            this.form = form;
            this.ownerDocument = form.document;
            operators = form.Contents;
            // The form path builds its context without search options and applies no PageInfo.
            processor = new RenderContext(form, operators);
        }

        internal RenderContext GetProcessor()
        {
            return this.processor;
        }

        internal Page GetPage()
        {
            return this.page;
        }

        internal BaseOperatorCollection GetOperators()
        {
            return operators;
        }

        /// <summary>
        /// Appends the paragraph.
        /// </summary>
        /// <param name="textParagraph">Instance of TextParagraph class.</param>
        public void AppendParagraph(TextParagraph textParagraph)
        {
            AppendRotatedParagraph(textParagraph, (int)textParagraph.Rotation);
        }

        /// <summary>
        /// Appends the text.
        /// </summary>
        /// <param name="textFragment">Instance of TextFragment class.</param>
        public void AppendText(TextFragment textFragment)
        {
            // Kerning pairs are split before appending, with angle 0 and no override.
            SplitKernedSegments(textFragment);
            AppendFragment(textFragment, 0, false);
        }

        internal void AppendFragment(TextFragment textFragment, bool overrideOnExisting)
        {
            AppendFragment(textFragment, 0, overrideOnExisting);
        }

        /// <summary>
        /// The override flag goes both on the context settings and on every run created below, and
        /// appendCount rises even if rendering later throws.
        /// </summary>
        internal void AppendFragment(TextFragment textFragment, int angle, bool overrideOnExisting)
        {
            this.appendCount++;

            // Specify whether the text should override existing text.
            this.GetProcessor().GetContext().GetSettings().OverrideExistingText = overrideOnExisting;

            try
            {
                // Room is made before runs are created, and each segment gets a run for its font
                // and extra-widths flag, switched to append mode.
                this.GetProcessor().GetContext().MakeRoomForDrawingOperators();
                foreach (TextSegment textSegment in textFragment.Segments.GetSegments())
                {
                    TextLayoutRun graphicsState = GetProcessor().GetContext().CreateRun(textSegment.TextState.Font, textSegment.TextState.HasExtraWidths());
                    graphicsState.GetSettings().OverrideExistingText = overrideOnExisting;
                    graphicsState.SetAppendMode(true);
                    textSegment.AttachRun(graphicsState);
                }

                textFragment.Render(this.GetProcessor());
            }
            finally
            {
                // Release the context, letting the app save memory by not flushing the context
                // if there is not more work.
                GetProcessor().GetContext().Release();
            }
        }

        /// <summary>
        /// Appends the text.
        /// </summary>
        public void AppendText(List<TextFragment> textFragments)
        {
            // Override is forced off, and room is made and released once for the whole list, with
            // fragments rendered in list order.
            this.GetProcessor().GetContext().GetSettings().OverrideExistingText = false;
            try
            {
                this.GetProcessor().GetContext().MakeRoomForDrawingOperators();
                foreach (TextFragment textFragment in textFragments)
                {
                    SplitKernedSegments(textFragment);
                    foreach (TextSegment textSegment in textFragment.Segments.GetSegments())
                    {
                        TextLayoutRun graphicsState = GetProcessor().GetContext().CreateRun(textSegment.TextState.Font, textSegment.TextState.HasExtraWidths());
                        graphicsState.GetSettings().OverrideExistingText = false;
                        graphicsState.SetAppendMode(true);
                        textSegment.AttachRun(graphicsState);
                    }
                    textFragment.Render(this.GetProcessor());
                }
            }
            finally
            {
                // Release the context, letting the app save memory by not flushing the context
                // if there is not more work.
                this.GetProcessor().GetContext().Release();
            }
        }


        internal void AppendRotatedParagraph(TextParagraph textParagraph, int rotationAngle)
        {
            this.appendCount++; // TextBuilder appends text for a new text segment.

            GetProcessor().GetContext().MakeRoomForDrawingOperators();

            // The index is the current end of the list, so SaveState comes after every existing
            // operator.
            int ctxMoveIndex = GetProcessor().GetContext().Operators.Count;

            // Stash the current ctm.
            GetProcessor().GetContext().Insert(ctxMoveIndex, Operator.Wrap(new SaveState()));

            // If the fragment is to be rotated, use a transform.
            if (rotationAngle != 0)
            {
                // Sine and cosine are rounded to 5 places so right angles come out exact: 90
                // degrees gives cos 6.1e-17 rounded to 0 and sin 1, producing the matrix (0, 1,
                // -1, 0, x, y).
                double theRotationSin = System.Math.Round(System.Math.Sin(rotationAngle * System.Math.PI / 180.0), 5);
                double theRotationCos = System.Math.Round(System.Math.Cos(rotationAngle * System.Math.PI / 180.0), 5);
                GetProcessor().GetContext().Insert(ctxMoveIndex + 1, Operator.Wrap(new ConcatenateMatrix2(theRotationCos, theRotationSin, -theRotationSin, theRotationCos, textParagraph.Position.XIndent, textParagraph.Position.YIndent)));

                // The matrix already carries the translation, so the caller's paragraph is moved
                // to the origin of the rotated space.
                textParagraph.Position = new Position(0, 0);
            }

            try
            {
                if (textParagraph.FormattingOptions != null && textParagraph.FormattingOptions.IsModified())
                {
                    // Assigning the property to itself runs its setter again with the current
                    // value.
                    textParagraph.FormattingOptions = textParagraph.FormattingOptions;
                }

                // Only the first fragment's foreground alpha is applied, because of the break, and
                // an empty paragraph applies none.
                foreach (var fragment in textParagraph.GetFragmentCollection().GetFragments())
                {
                    var state = fragment.TextState;
                    GetProcessor().GetContext().ApplyAlpha(state.ForegroundColor.A);
                    break;
                }

                foreach (var fragment in textParagraph.GetFragmentCollection().GetFragments())
                {
                    // Fragments go in through AppendFragment without kerning splits, each making
                    // room and releasing the context on its own.
                    this.AppendFragment(fragment, rotationAngle, false);
                }

                // Process (position) all added segments based on the parapgraph settings.
                textParagraph.Arrange(this.GetProcessor());

                // Non-empty segments are numbered from 1 across all fragments to match the keys of
                // the translation changes, and empty segments don't advance the counter, so for
                // "A", "" and "B" the text "B" is number 2.
                if (this.ownerDocument.EnableNotificationLogging)
                {
                    int counter = 1;
                    foreach (TextSegment textSegment in textParagraph.GetFragmentCollection().GetFragments().SelectMany(f => f.Segments.GetSegments()))
                    {
                        if (textSegment.Text == string.Empty)
                        {
                            continue;
                        }

                        if (textParagraph.GetTranslationChanges().ContainsKey(counter))
                        {
                            string textModification = textParagraph.GetTranslationChanges()[counter];
                            // The reported point is the segment rectangle's upper-right x and
                            // lower-left y.
                            double pointX = textSegment.Rectangle.URX;
                            double pointY = textSegment.Rectangle.LLY;
                            string errorDescription = string.Format(
                                CultureInfo.InvariantCulture,
                                "Text - \"{0}\" at ({1};{2}) was {3} with \"{4}\" during translation.",
                                textSegment.Text,
                                pointX,
                                pointY,
                                ResourceStrings.GetString(936667412),
                                textParagraph.GetTranslationChanges()[counter]);

                            if (textModification == "Inserted")
                            {
                                // Appended directly to the message, with no separating space.
                                errorDescription += "Please make sure additional text doesn't overlap with original text on your PDF page.";
                            }

                            // Only page builders log, so for a form the message is built and then
                            // dropped.
                            if (GetPage() != null)
                            {
                                GetPage().LogNotification(errorDescription);
                            }
                        }
                        ++counter;
                    }
                }
            }
            finally
            {
                // Restore the original CTM from the beginning of the method.
                ctxMoveIndex = GetProcessor().GetContext().Operators.Count;
                // Placed at the list's end at this moment, after everything appended, even on an
                // exception, which pairs it with the SaveState above.
                GetProcessor().GetContext().Insert(ctxMoveIndex, Operator.Wrap(new RestoreState()));

                // Release the context, letting the app save memory by not flushing the context
                // if there is not more work.
                GetProcessor().GetContext().Release();
            }
        }

        private void SplitKernedSegments(TextFragment fragment)
        {
            // Copying into an array keeps the original segments readable while the collection is
            // rebuilt at the end.
            TextSegment[] oldSegments = new TextSegment[fragment.Segments.Count];
            fragment.Segments.CopyItemsTo(oldSegments, 0);

            List<TextSegment> newSegmentsList = new System.Collections.Generic.List<TextSegment>();

            foreach (TextSegment textSegment in oldSegments)
            {
                bool currentOldSegmentShouldBeKerned = false;

                StringBuilder newText = new System.Text.StringBuilder();

                double xPosition = textSegment.Position.XIndent;
                double yPosition = textSegment.Position.YIndent;

                // Pairs are scanned up to the second-to-last character, so a one-character segment
                // never enters the loop and stays unchanged.
                for (int i = 0; i < textSegment.Text.Length - 1; i++)
                {
                    char currentChar = textSegment.Text[i];
                    char nextChar = textSegment.Text[i + 1];
                    newText.Append(currentChar);

                    if (!CharacterClassifier.IsKerningLead(currentChar) || !CharacterClassifier.IsKerningTrail(nextChar))
                    {
                        // At the last pair that isn't kerned, the final character is added so the
                        // trailing piece is complete.
                        if (i == textSegment.Text.Length - 2)
                        {
                            newText.Append(nextChar);
                        }

                        continue;
                    }



                    // Text up to and including the lead character becomes its own segment at the
                    // running x, which then advances by its measured width.
                    TextSegment newTextSegmentBeforeKerned = new TextSegment(newText.ToString());

                    newTextSegmentBeforeKerned.TextState.ApplyChangesFrom(textSegment.TextState);
                    newTextSegmentBeforeKerned.Position = new Position(xPosition, yPosition);

                    //add segment without kerning
                    newSegmentsList.Add(newTextSegmentBeforeKerned);

                    xPosition += newTextSegmentBeforeKerned.MeasureWidth();

                    TextSegment kerningTextSegment = new TextSegment(nextChar.ToString());
                    kerningTextSegment.TextState.ApplyChangesFrom(textSegment.TextState);
                    double textSegStringLength = kerningTextSegment.MeasureWidth();
                    double textSegFontSize = kerningTextSegment.TextState.FontSize;

                    // Recalculate position taking into account the width of the segment without kerning.
                    kerningTextSegment.Position = new Position((xPosition - textSegStringLength + (textSegFontSize * 0.15)), yPosition - (textSegFontSize * 0.22));

                    //add segment with kerning
                    newSegmentsList.Add(kerningTextSegment);

                    // Create a new text segment for the next portion of the old text.
                    newText = new StringBuilder();

                    // Skip the next character and go further.
                    i++;
                    currentOldSegmentShouldBeKerned = true;

                    // After skipping the trail character, a single remaining final character is
                    // added now because the loop ends before visiting it.
                    if (i == textSegment.Text.Length - 2)
                    {
                        newText.Append(textSegment.Text[i + 1]);
                    }
                }

                // Segments with no kerning pair keep their original object.
                if (!currentOldSegmentShouldBeKerned)
                {
                    // Add the old segment with no changes.
                    newSegmentsList.Add(textSegment);
                }
                else if (newText.Length > 0)
                {
                    // Leftover text after the last pair starts at the x reached by the last lead
                    // piece.
                    TextSegment newSegment = new TextSegment(newText.ToString());
                    newSegment.TextState.ApplyChangesFrom(textSegment.TextState);
                    newSegment.Position = new Position(xPosition, yPosition);
                    newSegmentsList.Add(newSegment);
                }
            }

            // Any split turns one segment into at least two, so a larger count means the
            // collection is rebuilt.
            if (newSegmentsList.Count > fragment.Segments.Count)
            {
                // We have created new segment(s) due to kerning.
                fragment.Segments.Clear();

                foreach (TextSegment newSegment in newSegmentsList)
                {
                    fragment.Segments.Add(newSegment);
                }
            }
        }
    }
}
