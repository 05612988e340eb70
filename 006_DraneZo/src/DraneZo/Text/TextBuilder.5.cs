/*
 * Writes text fragments and paragraphs into the content of a page or form as graphics-state
 * operators. Each constructor keeps the target's operator collection and builds a
 * PageTextExtractor over it. The Append methods then wrap their work in a save and restore of that
 * extractor's graphics state, set up a font operator for each segment and let each fragment build
 * itself into the extractor. Before public AppendText calls write fragments,
 * StandardizeTextSegment splits segments at character pairs flagged by CharacterClassifier and
 * shifts the second character. Paragraphs also get begin and end text operators, an optional
 * rotation matrix and, when notification logging is on, log entries for corrected segments.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace DraneZo.Text
{
	/// <summary>
	/// TextBuilder class allows to add texts on .Pdf file using TextFragment to Page.
	/// </summary>
	public sealed class TextBuilder
	{
		#region Private Variables
		/// <summary>
		/// Stays null for a builder made from an XForm, so GetPage returns null and paragraph
		/// correction entries are not logged in that case.
		/// </summary>
		private Page pageReference;
        private XForm xformReference;
        private int debugTextCounter;
        private PageTextExtractor textState;
        internal Document pdfDocumentReference;
        /// <summary>
        /// Set once in each constructor; it must be assigned before the extractor is built, because
        /// GetOperators reads this field.
        /// </summary>
        private readonly BaseOperatorCollection operatorCollection;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// Creates a new instance of the class <see cref="DraneZo.Text.TextBuilder">TextBuilder</see> with a reference to the Page.
        /// </summary>
        /// <param name="page">Page referenceReference to the page which the content is to be generated.</param>
        public TextBuilder(Page page)
		{
            pageReference = page;
            pdfDocumentReference = page.pdfDocument;
			// The page size is adjusted only when PageInfo is present.
			if (page.PageInfo != null)
				page.AdjustPageSize();
            operatorCollection = page.Contents;
            TextSearchOptions textSearchOptions = new TextSearchOptions(false);
            // Font errors in the resources are ignored so that writing text is not stopped by
            // them.
            textSearchOptions.IgnoreResourceFontErrors = true;
            textState = new PageTextExtractor(page, textSearchOptions, page.Resources, GetOperators());
		}
        
        /// <summary>
        /// Constructor.
        /// Creates a new instance of the class <see cref="DraneZo.Text.TextBuilder">TextBuilder</see> with a reference to the Page.
        /// </summary>
        /// <param name="page">Page referenceReference to the page which the content is to be generated.</param>
        /// <param name="operatorCollection">BaseOperatorCollection referenceReference.</param>
        public TextBuilder(Page page, BaseOperatorCollection operatorCollection)
        {
            pageReference = page;
            pdfDocumentReference = page.pdfDocument;
            if (page.PageInfo != null)
                page.AdjustPageSize();
            // The supplied collection is used in place of page.Contents, so operators go into it
            // rather than into the page's own contents.
            this.operatorCollection = operatorCollection;
            TextSearchOptions textSearchOptions = new TextSearchOptions(false);
            textSearchOptions.IgnoreResourceFontErrors = true;
            textState = new PageTextExtractor(page, textSearchOptions, page.Resources, GetOperators());
        }

        /// <summary>
        /// Constructor.
        /// Creates a new instance of the class <see cref="DraneZo.Text.TextBuilder">TextBuilder</see> with a reference to the Page.
        /// </summary>
        /// <param name="xform">XForm reference to the form which the content is to be generated.</param>
        internal TextBuilder(XForm xform)
        {
            xformReference = xform;
            this.pdfDocumentReference = xform.pdfDocument;
            this.operatorCollection = xform.Contents;
            // The form extractor is built without search options, unlike the page constructors.
            this.textState = new PageTextExtractor(xform, GetOperators());
        }

        #endregion
	
	    #region Properties

        internal PageTextExtractor GetExtractor()
        {
            return this.textState;
        }

        internal Page GetPage()
        {
            return this.pageReference; 
        }

        internal BaseOperatorCollection GetOperators()
        {
            return this.operatorCollection; 
        }
	
        #endregion
    
        #region Public Methods
        /// <summary>
        /// Renders all of the text contained within a paragraph and adds it to the current content
        /// of the specified page. Any line breaks, indentation and justification states in the paragraph
        /// are accommodated by the rendering. The origin of the text is the upper left corner of the
        /// bounding box.
        /// <para>Adds content for representing text paragraphs on a pdf page.</para>
        /// </summary>
        /// <param name="textParagraph">TextParagraph object which is to be added to the specified page.</param>
        public void AppendParagraph(TextParagraph textParagraph)
        {
            // The paragraph's Rotation is converted to whole degrees, so any fractional part is
            // dropped.
            this.AppendParagraphWithRotation(textParagraph, (int)textParagraph.Rotation);
        }

        /// <summary>
        /// Adds content for representing text on a pdf page.
        /// </summary>
        /// <param name="textFragment">TextFragment object which is to be added to the TextBuilder.</param>
        public void AppendText(TextFragment textFragment)
        {
            // Flagged character pairs are split into separate segments before the fragment is
            // built.
            StandardizeTextSegment(textFragment);
            this.AppendFragment(textFragment, 0, false);
        }     
        

        /// <summary>
        /// AppendText only for search
        /// </summary>
        /// <param name="textFragment">TextFragment object which is to be added to the TextBuilder.</param>
        /// <param name="containsInvisibleText">Boolean flag</param>
        internal void AppendFragment(TextFragment textFragment, bool containsInvisibleText)
        {
            this.AppendFragment(textFragment, 0, containsInvisibleText);
        }

        /// <summary>
        /// Adds text fragment on the page at specified rotation.
        /// </summary>
        /// <param name="textFragment">text fragment</param>
        /// <param name="rotationAngle">rotation angle</param>
        internal void AppendFragment(TextFragment textFragment, int rotationAngle, bool containsInvisibleText)
        {
            
            debugTextCounter++;
           
            // The flag is set both on the current state and, below, on each segment's font
            // operator, so text built by this call carries the same value.
            this.GetExtractor().GetGraphicsState().GetState().IsTextFlag = containsInvisibleText;

            try
            {
                // Saved inside the try so that the finally block always restores it, even if
                // building the fragment throws.
                this.GetExtractor().GetGraphicsState().SaveGraphicsState();
                foreach (TextSegment textSegment in textFragment.Segments.GetAllSegments())
                {
                    // A font operator is looked up for each segment's font and state key, switched
                    // to text-drawing mode and handed back to the segment before the fragment is
                    // built.
                    TextSegmentOperator fontOperators =
                        this.GetExtractor().GetGraphicsState().GetFontMethod(textSegment.TextState.Font,
                                                                   textSegment.TextState.GetStateKey());
                    fontOperators.GetGraphicsState().IsTextFlag = containsInvisibleText;
                    fontOperators.SetDrawingTextMode(true);
                    textSegment.UpdateGraphicStateWithFont(fontOperators);
                }
                
                textFragment.BuildTextFragment(this.GetExtractor());
            }
            finally
            {
                this.GetExtractor().GetGraphicsState().RestoreGraphicsState();
            }
        }

        /// <summary>
        /// Adds collection of text fragment on the page at specified rotation.
        /// </summary>
        /// <param name="textFragments">list of text fragments</param>
        public void AppendText(List<TextFragment> textFragments)
        {
            // One save and restore covers the whole list, so all fragments are built inside the
            // same saved state, and each has IsTextFlag set to false.
            this.GetExtractor().GetGraphicsState().GetState().IsTextFlag = false;
            
            try
            {
                this.GetExtractor().GetGraphicsState().SaveGraphicsState();
                foreach(TextFragment textFragment in textFragments)
                {
                    StandardizeTextSegment(textFragment);
                    foreach (TextSegment textSegment in textFragment.Segments.GetAllSegments())
                    {
                        TextSegmentOperator fontOperators =
                                this.GetExtractor().GetGraphicsState().GetFontMethod(textSegment.TextState.Font, textSegment.TextState.GetStateKey());
                        fontOperators.GetGraphicsState().IsTextFlag = false;
                        fontOperators.SetDrawingTextMode(true);
                        textSegment.UpdateGraphicStateWithFont(fontOperators);
                    }
                    
                    textFragment.BuildTextFragment(this.GetExtractor());
                }
            }
            finally
            {
                this.GetExtractor().GetGraphicsState().RestoreGraphicsState();
            }
        }        

        #endregion

        #region Non-Public Methods

        internal void AppendParagraphWithRotation(TextParagraph paragraph, int rotationAngle)
        {
            debugTextCounter++;
            // The state is saved before the begin-text operator is added; the finally block adds
            // the end-text operator and restores in the reverse order.
            this.GetExtractor().GetGraphicsState().SaveGraphicsState();
            // The current operator count is the insert position, so the begin-text operator goes
            // after all existing operators.
            int beginIndex = this.GetExtractor().GetGraphicsState().Operators.Count;
            this.GetExtractor().GetGraphicsState().AddToGraphicstate(beginIndex, Operator.Create(new BeginTextOperator()));
            if (rotationAngle != 0)
            {
                // Sine and cosine are rounded to 5 decimals so right angles give exact values; for
                // 90 degrees cos(pi/2) is about 6e-17 and rounds to 0, giving the matrix (0, 1,
                // -1, 0, x, y).
                double sinValue = System.Math.Round(System.Math.Sin(rotationAngle * System.Math.PI / 180), 5);
                double cosValue = System.Math.Round(System.Math.Cos(rotationAngle * System.Math.PI / 180), 5);
                this.GetExtractor().GetGraphicsState().AddToGraphicstate(beginIndex + 1, Operator.Create(new TransformOperator(cosValue, sinValue, -1 * sinValue, cosValue, paragraph.Position.XIndent, paragraph.Position.YIndent)));
                // The paragraph's position is now carried by the matrix's translation, so it is
                // reset to the origin to avoid applying it twice.
                paragraph.Position = new Position(0.0, 0.0);
            }

            try
            {
                if (paragraph.FormattingOptions != null && paragraph.FormattingOptions.IsModified())
                {
                    paragraph.FormattingOptions = paragraph.FormattingOptions;
                }

                // Only the first fragment is read: it passes the alpha component of its foreground
                // color to SetBrushColor, then breaks; with no fragments nothing is set.
                foreach (TextFragment line in paragraph.GetFragmentCollection().GetTextFragments())
                {
                    TextFragmentState state = line.TextState;
                    this.GetExtractor().GetGraphicsState().SetBrushColor(state.ForegroundColor.A);
                    break;
                }

                TextFragment lineToProcess = null;
                foreach (TextFragment line in paragraph.GetFragmentCollection().GetTextFragments())
                {
                    lineToProcess = line;
                    // Lines go through the same AppendFragment path as single fragments, with the
                    // invisible-text flag off and without the pair splitting done by AppendText.
                    AppendFragment(lineToProcess, rotationAngle, false);
                }

                paragraph.FinalizeElement(this.GetExtractor());
                                
                if (pdfDocumentReference.EnableNotificationLogging)
                {
                    // Corrections are keyed by a 1-based index that counts only non-empty segments
                    // across all fragments; for example, with segments "a", "", "b" the keys would
                    // be 1 and 2.
                    int segmentIndex = 1;
                    foreach (TextFragment textFragment in paragraph.GetFragmentCollection().GetTextFragments())
                    {
                        foreach (TextSegment textSegment in textFragment.Segments.GetAllSegments())
                        {
                            if (textSegment.Text != string.Empty)
                            {
                                if (paragraph.GetSegmentCorrections().ContainsKey(segmentIndex))
                                {
                                    String reasonCorrection = paragraph.GetSegmentCorrections()[segmentIndex];
                                    // The log position is the segment rectangle's upper-right X
                                    // and lower-left Y, formatted with the invariant culture so
                                    // decimals always use a point.
                                    double x = textSegment.Rectangle.UpperRightX;
                                    double y = textSegment.Rectangle.LowerLeftY;
                                    var logEntryString = String.Format(System.Globalization.CultureInfo.InvariantCulture, StringTable2.GetString2(2121470381), 
                                            textSegment.Text, 
                                            x, 
                                            y,
									    StringTable2.GetString2(2122301679),
                                            reasonCorrection);
                                    // One particular correction reason gets an extra suffix
                                    // appended to its entry.
                                    if (reasonCorrection == StringTable2.GetString2(2121470423))
                                    {
                                        logEntryString += StringTable2.GetString2(2121470007);
                                    }
                                    if (GetPage() != null)
                                        GetPage().AppendTextParagraphCorrectionLogEntry(logEntryString);
                                }
                                segmentIndex++;
                            }
                        }
                    }
                }
            }
            finally
            {
                // The end-text operator is added in finally so that every begin-text operator
                // added above gets a matching end even when rendering throws.
                beginIndex = this.GetExtractor().GetGraphicsState().Operators.Count;
                this.GetExtractor().GetGraphicsState().AddToGraphicstate(beginIndex, Operator.Create(new EndTextOperator()));
                this.GetExtractor().GetGraphicsState().RestoreGraphicsState();
            }
        }

        private void StandardizeTextSegment(TextFragment textFragment)
        {
            // Works on a copy of the segments so the collection is not changed while it is being
            // read.
            TextSegment[] textSegments = new TextSegment[textFragment.Segments.Count];
            textFragment.Segments.CopyTo(textSegments, 0);

            List<TextSegment> newSegments = new List<TextSegment>();
            foreach(TextSegment textSegment in textSegments)
            {
                bool addedNewSegment = false;
                StringBuilder segmentPart = new StringBuilder();
                
                double currentX = textSegment.Position.XIndent;
                double currentY = textSegment.Position.YIndent;
                // Each character is compared with the next; a text of 0 or 1 characters skips the
                // loop and the segment is kept unchanged.
                for (int i = 0; i < textSegment.Text.Length-1; i++)
                {
                    char charCur = textSegment.Text[i];
                    char charNext = textSegment.Text[i+1];
                    segmentPart.Append(charCur);
                    // Example with "wxyz" where (x, y) is a flagged pair: "wx" becomes the first
                    // part at the segment start and currentX advances by its width.
                    if (CharacterClassifier.IsRegularFirstCharForFiLigature(charCur) && CharacterClassifier.IsRegularSecondCharForFiLigature(charNext))
                    {
                        //Close current segment
                        TextSegment ts_firstPart = new TextSegment(segmentPart.ToString());
                        ts_firstPart.TextState.ApplyChangesFrom(textSegment.TextState);
                        ts_firstPart.Position = new Position(currentX, currentY);
                        newSegments.Add(ts_firstPart);
                        currentX = currentX + ts_firstPart.GetWidth();

                        segmentPart = new StringBuilder();
                        segmentPart.Append(charNext);
                        TextSegment ts_secondPart = new TextSegment(segmentPart.ToString());
                        ts_secondPart.TextState.ApplyChangesFrom(textSegment.TextState);
                        double width = ts_secondPart.GetWidth();
                        double fontSize = ts_secondPart.TextState.FontSize;
                        // The second character is placed back by its own width and then shifted by
                        // 0.15 of the font size to the right and 0.22 of it downward; at font size
                        // 10 that is +1.5 and -2.2.
                        ts_secondPart.Position = new Position(currentX - width + fontSize * 0.15, currentY - fontSize * 0.22);
                        newSegments.Add(ts_secondPart);
                        
                        // Setup a new one for the rest
                        segmentPart = new StringBuilder();
                        // The second character is skipped; if only one character is left after it,
                        // that character is taken now because the loop will end before reaching
                        // it.
                        i++;
                        addedNewSegment = true;
                        if (i == textSegment.Text.Length-2) 
                        {
                            segmentPart.Append(textSegment.Text[i+1]);
                        }
                    }
                    else if (i == textSegment.Text.Length-2)
                    {
                        segmentPart.Append(charNext);
                    }
                }
                if (!addedNewSegment)
                {
                    newSegments.Add(textSegment);    
                } 
                else
                {
                    // Any remaining characters become the last part, placed at currentX, which has
                    // only advanced by the widths of the first parts; in the "wxyz" example "z"
                    // starts right after "wx".
                    if (segmentPart.Length > 0) 
                    {
                        TextSegment ts_lastPart = new TextSegment(segmentPart.ToString());
                        ts_lastPart.TextState.ApplyChangesFrom(textSegment.TextState);
                        ts_lastPart.Position = new Position(currentX, currentY);
                        newSegments.Add(ts_lastPart);
                    }
                }
            }
    
            // The count only grows when some segment was split, so the fragment's segments are
            // replaced only in that case.
            if (newSegments.Count > textFragment.Segments.Count) 
            {
                textFragment.Segments.Clear();
                foreach(TextSegment newSegment in newSegments)
                {
                    textFragment.Segments.Add(newSegment);
                }
            }

        }
        #endregion
    }
}
