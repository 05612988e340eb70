/*
 * Collects plain text from pages, forms or whole documents into one growing buffer. Each Visit
 * builds a PageTextExtractor for its target, gathers that extractor's errors, gets the text
 * through GetPageText in the configured formatting mode, and appends it to textBuilder with a
 * separator between visits. Page visits also record each page's text length and update the
 * PerformanceMonitor counters. GetString picks the extractor method by mode, then returns either
 * that text or a prefixed message naming the page or form, depending on a check made through
 * ResourceHost. The options are read at every visit, so changing them between visits affects only
 * later visits.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// TextAbsorber Helper class to extract text from a page.
    /// </summary>
    public class TextAbsorber
    {
        #region Private Variables

        /// <summary>
        /// Accumulates the text of every visit in call order; Text returns its current contents, so
        /// calling Visit again keeps adding to earlier results.
        /// </summary>
        internal StringBuilder textBuilder;

        private TextExtractionOptions extractionOptions;

        /// <summary>
        /// Holds the errors gathered across visits; the Errors property hands out this same list.
        /// </summary>
        private List<TextExtractionError> errors = new List<TextExtractionError>();

        private TextSearchOptions textSearchOptions;
        /// <summary>
        /// Set by page visits with |=, so once one visited page reports errors it stays true for
        /// later page visits.
        /// </summary>
        private bool hasErrors;
        /// <summary>
        /// One entry per Visit(Page) call, in visit order, holding that page's text length without
        /// the separator; form visits add nothing here.
        /// </summary>
        private List<int> textLengthsByPage;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TextAbsorber() 
        {
            // Init must run before any options are applied, because it overwrites both option
            // fields with defaults.
            Init();
        }

        /// <summary>
        /// Constructor with parameters
        /// </summary>
        /// <param name="extractionOptions">options for text extraction</param>
        public TextAbsorber(TextExtractionOptions extractionOptions) 
        {
			// Init runs first so the caller's options replace the defaults instead of being
			// replaced by them.
			Init();
			this.ExtractionOptions = extractionOptions;
        }

        /// <summary>
        /// Constructor with parameters
        /// </summary>
        /// <param name="extractionOptions">options for text extraction</param>
        /// <param name="textSearchOptions">options for text search</param>
        public TextAbsorber(TextExtractionOptions extractionOptions, TextSearchOptions textSearchOptions) 
        {
			Init();
			this.ExtractionOptions = extractionOptions;
			this.TextSearchOptions = textSearchOptions;
        }

        /// <summary>
        /// Constructor with parameters
        /// </summary>
        /// <param name="textSearchOptions">options for text search</param>
        public TextAbsorber(TextSearchOptions textSearchOptions) 
        {
			Init();
			this.TextSearchOptions = textSearchOptions;
        }

        /// <summary>
        /// Sets the starting state: empty buffers, Pure formatting, and search options built from
        /// Rectangle.Empty.
        /// </summary>
        private void Init()
        {
            textLengthsByPage = new List<int>();
            textBuilder = new StringBuilder();
			
			// Default Extraction Options
			this.extractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure);
			
			// Default TextSearchOptions
			this.textSearchOptions = new TextSearchOptions(Rectangle.Empty);            
        }


        #endregion

        #region Private Methods
        
        /// <summary>
        /// Passes the mode-specific text from GetString through TextUtility.ChangeToPermittedChar
        /// before it reaches the buffer.
        /// </summary>
        internal string GetPageText(PageTextExtractor textFragmentState, TextExtractionOptions.TextFormattingMode extractionOptions)
        {
            return TextUtility.ChangeToPermittedChar(GetString(textFragmentState, extractionOptions));
        }
        
        private String GetString(PageTextExtractor textFragmentState, TextExtractionOptions.TextFormattingMode extractionOptions)
        {
            String text;

            // Picks the extractor call for the requested mode; MemorySaving and Raw both read raw
            // text, and an unlisted mode falls back to the Pure path, which receives the whole
            // options object.
            switch(extractionOptions)
            {
                case TextExtractionOptions.TextFormattingMode.Pure:
                    text = textFragmentState.GetText(this.extractionOptions);
                    break;
                case TextExtractionOptions.TextFormattingMode.MemorySaving:
                    text = textFragmentState.GetRawText();
                    break;
                case TextExtractionOptions.TextFormattingMode.Flatten:
                    text = textFragmentState.GetFlattenedText();
                    break;
                case TextExtractionOptions.TextFormattingMode.Raw:
                    text = textFragmentState.GetRawText();
                    break;
                default:
                    text = textFragmentState.GetText(this.extractionOptions);
                    break;
            }

            // The document comes from the page when there is one, otherwise from the form; it is
            // only used for the message prefix below.
            Document document = null;
            if (textFragmentState.GetPage() != null)
            {
                document = textFragmentState.GetPage().pdfDocument;
            }
            else if (textFragmentState.GetForm() != null)
            {
                document = textFragmentState.GetForm().pdfDocument;
            }

            // The extracted text is returned when the page number is at most 4 or when the
            // ResourceHost call made with the owning document returns true; for a form only the
            // ResourceHost call decides. Otherwise a message is returned in its place.
            if (((textFragmentState.GetPage() != null) && 
                    ((bool)ResourceHost.GetInvoker().Invoke(ResourceHost.GetTarget(), "!QN*s_ns56", new object[] { textFragmentState.GetPage().pdfDocument })
                        || textFragmentState.GetPage().Number <= 4))
                    || ((textFragmentState.GetForm() != null) &&
                        (bool)ResourceHost.GetInvoker().Invoke(ResourceHost.GetTarget(), "!QN*s_ns56", new object[] { textFragmentState.GetForm().pdfDocument })))
            {
                return text;
            } 
            else
            {
                if (errors.Count > 1)
                {
                    errors.Clear();
                }
                // The message is the document's prefix, a string from StringTable2 and the page
                // number (or the form's name); null results when neither a page nor a form is set.
                if (textFragmentState.GetPage() != null)
                {
                    return DictionaryHelper.GetMessagePrefix(document) + StringTable2.GetString2(2121470317) + textFragmentState.GetPage().Number.ToString();
                }
                else if (textFragmentState.GetForm() != null)
                {
                    return DictionaryHelper.GetMessagePrefix(document) + StringTable2.GetString2(2121470299) + textFragmentState.GetForm().Name;
                }

                return null;
            }
        }

        #endregion
        
        #region Public Methods

        /// <summary>
        /// Raw text representation of the visited content
        /// </summary>
        public virtual string Text 
        {
            get 
            {
                return textBuilder.ToString();
            }
        }

        /// <summary>
        /// Boolean flag for errors occurred duting text extraction
        /// </summary>
        public bool HasErrors 
        {
            get 
            {
                return hasErrors;
            }
        }

        /// <summary>
        /// List of errors occurred during text extraction
        /// </summary>
        public List<TextExtractionError> Errors 
        {
            get 
            {
                return errors;
            }
        }

        /// <summary>
        /// Provide access to the list of text lengths per each visited page
        /// </summary>
        internal List<int> GetPageLengths()
        {
            return textLengthsByPage;
        }

        /// <summary>
        /// Visit the Page.
        /// <para>Invoking this method populates Text Property.</para>
        /// </summary>
        /// <param name="page">The Page to visit.</param>
        public virtual void Visit(Page page) 
        {
            // The null check comes first because the page is read immediately afterwards to build
            // the extractor.
            if (page == null)
                throw new ArgumentNullException(StringTable2.GetString2(2121470281), StringTable2.GetString2(2121470388));
            bool isMemorySavingMode = extractionOptions.FormattingMode == TextExtractionOptions.TextFormattingMode.MemorySaving;
            // Changes the shared TextSearchOptions object itself, so hidden text is included only
            // in MemorySaving mode and the setting stays on that object after the call.
            this.TextSearchOptions.SetIncludeHiddenText(isMemorySavingMode);
            PageTextExtractor textFragmentState = new PageTextExtractor(page, this.TextSearchOptions);

            // Errors are added to, not replaced, so errors from every visited page pile up in one
            // list.
            hasErrors |= textFragmentState.HasErrors();
            errors.AddRange(textFragmentState.GetErrors());

            textFragmentState.DecreaseGraphicsStateNestingBy(string.Empty, false);

            // The separator goes only between visits: nothing is written before the first page's
            // text.
            if (textBuilder.Length > 0) textBuilder.Append(StringTable2.GetString2(2122252492));

            string pageText = GetPageText(textFragmentState, extractionOptions.FormattingMode);
            // When TextValidator reports a reversed byte order, TransformToSimple swaps the listed
            // indent symbols before the text is stored.
            if (TextValidator.IsReversedByteOrder(pageText))
            {
                pageText = TransformToSimple(pageText);
            }

            textBuilder.Append(pageText);
            // Records the length of the text actually appended, after any symbol replacement.
            textLengthsByPage.Add(pageText.Length);

            PerformanceMonitor.GetInstance().IncrementPagesExtracted(1L);
            // Counts characters rather than bytes, in units of 1,048,576; for example 524,288
            // characters add 0.5.
            PerformanceMonitor.GetInstance().AddExtractedTextSize(pageText.Length / new decimal(1024 * 1024));

            // The page's memory is freed only after all its text and lengths have been recorded.
            page.FreeMemory();
        }

        private string TransformToSimple(string pageText)
        {

            // Each Contains check only skips a Replace that would change nothing; the symbols are
            // handled one at a time in this fixed order, each replaced by a string from
            // StringTable2.
            if (pageText.Contains(CharTests.CrossmarkIndentSymbol))
            {
                pageText = pageText.Replace(CharTests.CrossmarkIndentSymbol, StringTable2.GetString2(2122301984));
            }            
            if (pageText.Contains(CharTests.HyphenIndentSymbol1))
            {
                pageText = pageText.Replace(CharTests.HyphenIndentSymbol1, StringTable2.GetString2(2121702950));
            }
            if (pageText.Contains(CharTests.HyphenIndentSymbol2))
            {
                pageText = pageText.Replace(CharTests.HyphenIndentSymbol2, StringTable2.GetString2(2122301957));
            }
            if (pageText.Contains(CharTests.HyphenIndentSymbol3))
            {
                pageText = pageText.Replace(CharTests.HyphenIndentSymbol3, StringTable2.GetString2(2122302058));
            }
            if (pageText.Contains(CharTests.HyphenIndentSymbol))
            {
                pageText = pageText.Replace(CharTests.HyphenIndentSymbol, StringTable2.GetString2(2122186261));
            }
            if (pageText.Contains(CharTests.HyphenIndentSymbol4))
            {
                pageText = pageText.Replace(CharTests.HyphenIndentSymbol4, StringTable2.GetString2(2122186271));
            }

            if (pageText.Contains(CharTests.HyphenIndentSymbol5))
            {
                pageText = pageText.Replace(CharTests.HyphenIndentSymbol5, StringTable2.GetString2(2121702959));
            }

            if (pageText.Contains(CharTests.HyphenIndentSymbol6))
            {
                pageText = pageText.Replace(CharTests.HyphenIndentSymbol6, StringTable2.GetString2(2122237642));
            }

            return pageText;
        }

        /// <summary>
        /// Visit the Xform.
        /// <para>Invoking this method populates Text Property.</para>
        /// </summary>
        /// <param name="form">The XForm to visit.</param>
        public virtual void Visit(XForm form) 
        {
            PageTextExtractor textFragmentState = new PageTextExtractor(form, this.TextSearchOptions);
			
			// Unlike the page visit, these assignments replace the flag and the list with those of
			// this form's extractor.
			hasErrors = textFragmentState.HasErrors();
			errors = textFragmentState.GetErrors();
		
			textFragmentState.DecreaseGraphicsStateNestingBy(string.Empty, false);

            if (textBuilder.Length > 0)
                textBuilder.Append(StringTable2.GetString2(2122252492));

            // The form text goes straight through GetPageText with no byte-order check, length
            // record or performance counting.
            textBuilder.Append(GetPageText(textFragmentState, extractionOptions.FormattingMode));
        }

        /// <summary>
        /// Visit the Document.
        /// <para>Invoking this method populates Text Property.</para>
        /// </summary>
        /// <param name="pdf">The Document to visit.</param>
        public virtual void Visit(Document pdf) 
        {
            // Pages are numbered from 1, so the loop runs from 1 to Count inclusive; for example a
            // three-page document visits pages 1, 2 and 3.
            for(int pageNumber = 1; pageNumber <= pdf.Pages.Count; pageNumber++)
            {
                Page page = pdf.Pages[pageNumber];
                this.Visit(page);
            }
        }

        /// <summary>
        /// Property to specify the preferred options when extracting text from a PDF Document.
        /// </summary>
        public virtual TextExtractionOptions ExtractionOptions
        {
            get
            {
                return this.extractionOptions;
            }
            set
            {
                this.extractionOptions = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the text search options.
        /// </summary>
        /// <value>The text search options.</value>
        public virtual TextSearchOptions TextSearchOptions
        {
            get
            {
                return this.textSearchOptions;
            }
            set
            {
                this.textSearchOptions = value;
            }
        }

        #endregion
    }
}
