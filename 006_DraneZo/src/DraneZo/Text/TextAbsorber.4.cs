/*
 * Collects text from pages, XForms or whole documents into one growing buffer. Each Visit builds a
 * PageTextScanner over its target using the current search options, takes over the scanner's
 * errors and runs its operators. It then extracts text in the mode set by the extraction options
 * and normalizes it. Page visits also replace special characters, record each page's text length
 * and update performance counters. A separator is written between consecutive results, and the
 * constructors apply defaults through InitializeMemebers before any supplied options.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a class that enables you to extract text from PDF document pages.
    /// </summary>
    public class TextAbsorber
    {
        /// <summary>
        /// Holds the text of every visited page or form, and Text returns its current contents, so
        /// repeated Visit calls on one instance keep appending to the same result.
        /// </summary>
        internal StringBuilder TextBuffer;

        private TextExtractionOptions _extractionOptions;

        private TextSearchOptions _textSearchOptions;

        private bool _hasErrors;

        /// <summary>
        /// Gets one entry per visited Page: the length of that page's text without the separator,
        /// so pages "ab" and "cde" give [2, 3]. XForm visits add nothing here.
        /// </summary>
        private List<int> _textLenghtList;

        /// <summary>
        /// Page visits append to this list, while an XForm visit replaces the list with the
        /// scanner's own.
        /// </summary>
        private List<TextExtractionError> _errors = new List<TextExtractionError>();

        /// <summary>
        /// Gets the extracted text.
        /// </summary>
        public virtual string Text
        {
            get
            {
                return TextBuffer.ToString();
            }
        }

        /// <summary>
        /// Gets a value indicating whether any error(s) were discovered by the TextAbsorber 
        /// while extracting the text of the Page or XForm (i.e. child page, tiling
        /// pattern).
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return _hasErrors;
            }
        }

        /// <summary>
        /// Gets the list of errors discovered by the TextAbsorber while extracting text
        /// of the Page or XForm.
        /// </summary>
        public List<TextExtractionError> Errors
        {
            get
            {
                return _errors;
            }
        }

        /// <summary>
        /// Returns the field itself, so a caller holding it sees entries added by later visits.
        /// </summary>
        internal List<int> GetPageLengths()
        {
            return _textLenghtList;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextAbsorber"/> class.
        /// </summary>
        public TextAbsorber()
        {
            InitializeMemebers();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextAbsorber"/> class.
        /// </summary>
        /// <param name="extractionOptions">The extraction options.</param>
        public TextAbsorber(TextExtractionOptions extractionOptions)
        {
            InitializeMemebers();
            ExtractionOptions = extractionOptions;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextAbsorber"/> class.
        /// </summary>
        /// <param name="extractionOptions">The extraction options.</param>
        /// <param name="textSearchOptions">The text search options.</param>
        public TextAbsorber(TextExtractionOptions extractionOptions, TextSearchOptions textSearchOptions)
        {
            InitializeMemebers();
            ExtractionOptions = extractionOptions;
            TextSearchOptions = textSearchOptions;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextAbsorber"/> class.
        /// </summary>
        /// <param name="textSearchOptions">The text search options.</param>
        public TextAbsorber(TextSearchOptions textSearchOptions)
        {
            InitializeMemebers();
            TextSearchOptions = textSearchOptions;
        }

        /// <summary>
        /// Sets the defaults, which are Pure formatting and search options built over
        /// Rectangle.Empty. Every constructor calls this first so that its own arguments replace
        /// these defaults.
        /// </summary>
        private void InitializeMemebers()
        {
            _textLenghtList = new List<int>();
            TextBuffer = new StringBuilder();
            _extractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure);
            _textSearchOptions = new TextSearchOptions(Rectangle.Empty);
        }

        internal string ExtractPageText(PageTextScanner page, TextExtractionOptions.TextFormattingMode formattingMode)
        {
            // Normalization is applied to whatever ExtractText returns, including the substitute
            // text built there.
            return TextNormalizer.Normalize(ExtractText(page, formattingMode));
        }

        private string ExtractText(PageTextScanner page, TextExtractionOptions.TextFormattingMode formattingMode)
        {
            string extracted;
            // Raw and MemorySaving both use the option-less overload. Pure, and any value not
            // listed, pass the current extraction options.
            switch (formattingMode)
            {
                case TextExtractionOptions.TextFormattingMode.Pure:
                    extracted = page.ExtractText(_extractionOptions);
                    break;
                case TextExtractionOptions.TextFormattingMode.Raw:
                case TextExtractionOptions.TextFormattingMode.MemorySaving:
                    extracted = page.ExtractText();
                    break;
                case TextExtractionOptions.TextFormattingMode.Flatten:
                    extracted = page.ExtractTextFlatten();
                    break;
                default:
                    extracted = page.ExtractText(_extractionOptions);
                    break;
            }

            // The owning document comes from the page when there is one, otherwise from the XForm,
            // and is used only to build the substitute text below.
            Document doc = null;
            if (page.GetPage() != null)
            {
                doc = page.GetPage().Document; 
            }
            else if (page.GetXForm() != null)
            {
                doc = page.GetXForm().Document;
            }

            // The extracted text is returned as is when the invoked check on the page's document
            // returns true or the page number is at most 4. For example, page 3 always keeps its
            // text, while page 5 keeps it only if the check passes.
            if (page.GetPage() != null &&
                ((bool)ObjectInvoker.GetInstance().Invoke(ObjectInvoker.GetResourceStream(), "%Sokq8OuLS", new object[] { page.GetPage().Document }) ||
                page.GetPage().Number <= 4))
            {
                return extracted;
            }
            // XForms get the same check but no page-number allowance.
            if (page.GetXForm() != null &&
                (bool)ObjectInvoker.GetInstance().Invoke(ObjectInvoker.GetResourceStream(), "%Sokq8OuLS", new object[] { page.GetXForm().Document }))
            {
                return extracted;
            }

            // Reached only when neither check returned. A list holding more than one error is
            // emptied here, while a single error is kept.
            if (_errors.Count > 1)
            {
                _errors.Clear();
            }

            // In place of the extracted text, the result is the document name, a localized string
            // and the page number or form name. It is null when the scanner has neither a page nor
            // an XForm.
            if (page.GetPage() != null)
            {
                return DocumentNamer.GetName(doc) + LocalizedStrings.GetString2(-1500387587) + page.GetPage().Number;
            }
            else if (page.GetXForm() != null)
            {
                return DocumentNamer.GetName(doc) + LocalizedStrings.GetString2(-1500387605) + page.GetXForm().Name;
            }
            return null;
        }

        /// <summary>
        /// Visits a Page.
        /// </summary>
        /// <param name="page">The page to visit.</param>
        public virtual void Visit(Page page)
        {
            if (page == null)
                throw new ArgumentNullException(LocalizedStrings.GetString2(-1500387687), LocalizedStrings.GetString2(-1500387694));

            // Hidden text is ignored only in MemorySaving mode. This changes the shared
            // TextSearchOptions object, and so does turning off the search for text-related
            // graphics.
            bool containsLiteralStrings = _extractionOptions.FormattingMode == TextExtractionOptions.TextFormattingMode.MemorySaving;
            TextSearchOptions.SetIgnoreHiddenText(containsLiteralStrings);
            TextSearchOptions.SearchForTextRelatedGraphics = false;

            PageTextScanner pageContentsExecutor = new PageTextScanner(page, TextSearchOptions);

            // Errors add up across page visits: the flag is ORed and the list appended, so one
            // failing page keeps HasErrors true.
            _hasErrors |= pageContentsExecutor.HasErrors();
            _errors.AddRange(pageContentsExecutor.GetErrors());

            // The operators must run before extraction so that the scanner has content to extract.
            pageContentsExecutor.ExecuteOperators(String.Empty, false);

            // The separator goes only between results, so the first result has none in front of
            // it.
            if (TextBuffer.Length > 0)
                TextBuffer.Append(LocalizedStrings.GetString2(-1499712120));

            string extractedText = ExtractPageText(pageContentsExecutor, _extractionOptions.FormattingMode);
            // Ligature replacement runs only when TextValidator.HasText accepts the text.
            if (TextValidator.HasText(extractedText))
            {                
                extractedText = HandleCustomLignatures(extractedText);
            }
            TextBuffer.Append(extractedText);
            // The length is taken after replacement, so it matches the text actually appended to
            // the buffer.
            _textLenghtList.Add(extractedText.Length);
            PerformanceCounters.GetInstance().IncrementDataProcessed(1L);
            // The counter gets the size in units of 1048576 characters, so 524288 characters add
            // 0.5.
            PerformanceCounters.GetInstance().AddToTotalChars((decimal)extractedText.Length / 1048576);       
                        
            // The page's memory is released once its text has been appended and counted.
            page.FreeMemory();
        }

        /// <summary>
        /// Replaces each of eight special characters with its localized replacement, in a fixed
        /// order, skipping Replace when the character is absent. Each step works on the output of
        /// the step before it.
        /// </summary>
        private string HandleCustomLignatures(string extractedText)
        {
            if (extractedText.Contains(SpecialChars.Ligature1))
            {
                extractedText = extractedText.Replace(SpecialChars.Ligature1, LocalizedStrings.GetString2(-1499663159)); 
            }

            if (extractedText.Contains(SpecialChars.Ligature2))
            {
                extractedText = extractedText.Replace(SpecialChars.Ligature2, LocalizedStrings.GetString2(-1500146920)); 
            }

            if (extractedText.Contains(SpecialChars.Ligature3))
            {
                extractedText = extractedText.Replace(SpecialChars.Ligature3, LocalizedStrings.GetString2(-1499663124)); 
            }

            if (extractedText.Contains(SpecialChars.Ligature4))
            {
                extractedText = extractedText.Replace(SpecialChars.Ligature4, LocalizedStrings.GetString2(-1499663229)); 
            }

            if (extractedText.Contains(SpecialChars.Ligature5))
            {
                extractedText = extractedText.Replace(SpecialChars.Ligature5, LocalizedStrings.GetString2(-1499543389)); 
            }

            if (extractedText.Contains(SpecialChars.Ligature6))
            {
                extractedText = extractedText.Replace(SpecialChars.Ligature6, LocalizedStrings.GetString2(-1499543459)); 
            }

            if (extractedText.Contains(SpecialChars.Ligature7))
            {
                extractedText = extractedText.Replace(SpecialChars.Ligature7, LocalizedStrings.GetString2(-1500146925)); 
            }

            if (extractedText.Contains(SpecialChars.Ligature8))
            {
                extractedText = extractedText.Replace(SpecialChars.Ligature8, LocalizedStrings.GetString2(-1499607146)); 
            }

            return extractedText;
        }

        /// <summary>
        /// Visits a XForm.
        /// </summary>
        /// <param name="form">The form to visit.</param>
        public virtual void Visit(XForm form)
        {
            PageTextScanner pageContentsExecutor = new PageTextScanner(form, TextSearchOptions);

            // Unlike page visits, this overwrites the error flag and list with the scanner's,
            // dropping errors from earlier visits. It records no length and does no ligature
            // replacement.
            _hasErrors = pageContentsExecutor.HasErrors();
            _errors = pageContentsExecutor.GetErrors();

            pageContentsExecutor.ExecuteOperators(String.Empty, false);

            if (TextBuffer.Length > 0)
                TextBuffer.Append(LocalizedStrings.GetString2(-1499712120));

            TextBuffer.Append(ExtractPageText(pageContentsExecutor, _extractionOptions.FormattingMode));
        }

        /// <summary>
        /// Visits the document's all pages.
        /// </summary>
        /// <param name="pdf">The document to visit.</param>
        public virtual void Visit(Document pdf)
        {
            // Pages are indexed from 1 through Count inclusive, and each goes through Visit(Page),
            // so the length list gains one entry per page.
            for (int i = 1; i <= pdf.Pages.Count; i++)
            {
                Page page = pdf.Pages[i];
                Visit(page);                
            }
        }

        /// <summary>
        /// Gets or sets the text extraction options.
        /// </summary>
        public virtual TextExtractionOptions ExtractionOptions
        {
            get
            {
                return this._extractionOptions;
            }
            set
            {
                // Stored as given; FormattingMode is read again on every visit, so changes made to
                // this object later still take effect.
                _extractionOptions = value;
            }
        }

        /// <summary>
        /// Gets or sets the text search options.
        /// </summary>
        public virtual TextSearchOptions TextSearchOptions
        {
            get
            {
                return _textSearchOptions;
            }
            set
            {
                // The reference is stored, so Visit(Page) changes the hidden-text and graphics
                // settings of the caller's own object.
                _textSearchOptions = value;
            }
        }
    }
}
