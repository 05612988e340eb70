using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace DraneZo.Text
{
    /// <summary>
    /// The class is used for text extraction from a PDF document.
    /// Visit functions of this class are used for receiving the text from the whole document.
    /// </summary>
    /// <remarks>
    /// The class retrieves text absorbs (extracts) text from all of the text resources of a PDF file.
    /// This is very useful for creating an index for searching into documents.
    /// </remarks>
    public class TextAbsorber
    {
        internal System.Text.StringBuilder OutputBuilder;
        List<TextExtractionError> errors = new List<TextExtractionError>();
        TextExtractionOptions extractionOptions;
        TextSearchOptions searchOptions;
        bool hasErrors;
        List<int> characterCounts;
        /// <summary>
        /// Default constructor
        /// </summary>
        public TextAbsorber() : base()
        {
            Initialize();
        }
        /// <summary>
        /// Constructor with extraction options support
        /// </summary>
        /// <param name="extractionOptions">Options for text extraction</param>
        public TextAbsorber(TextExtractionOptions extractionOptions)
            : base()
        {
            Initialize();
            ExtractionOptions = extractionOptions;
        }
        /// <summary>
        /// Constructor with extraction options support
        /// </summary>
        /// <param name="extractionOptions">Options for text extraction</param>
        /// <param name="textSearchOptions">Options for text search</param>
        public TextAbsorber(TextExtractionOptions extractionOptions, TextSearchOptions textSearchOptions)
            : base()
        {
            Initialize();
            ExtractionOptions = extractionOptions;
            this.TextSearchOptions = textSearchOptions;
        }
        /// <summary>
        /// Constructor with search options support
        /// </summary>
        /// <param name="textSearchOptions">Options for text search</param>
        public TextAbsorber(TextSearchOptions textSearchOptions)
            : base()
        {
            Initialize();
            this.TextSearchOptions = textSearchOptions;
        }


        /// <summary>
        /// Sets the defaults that the constructors overwrite: Pure formatting and an empty search
        /// rectangle. Constructors call this first, so calling it after assigning options would
        /// throw the caller's options away.
        /// </summary>
        private void Initialize()
        {
            characterCounts = new List<int>();
            OutputBuilder = new StringBuilder();
            extractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure);
            searchOptions = new TextSearchOptions(Rectangle.Empty);
        }
        /// <summary>
        /// Tabs are replaced in whatever ExtractLabeledText returns, including the page or form
        /// label.
        /// </summary>
        internal string ExtractText(ContentProcessor processor, TextExtractionOptions.TextFormattingMode mode) => TextConverter.ReplaceTabs(ExtractLabeledText(processor, mode));

        private string ExtractLabeledText(ContentProcessor processor, TextExtractionOptions.TextFormattingMode mode)
        {
            string extractedText;
            // Raw and MemorySaving share the plain-text path. Any mode not listed falls back to
            // the same formatted extraction as Pure.
            switch (mode)
            {
                case TextExtractionOptions.TextFormattingMode.Pure:
                    extractedText = processor.GetFormattedText(extractionOptions);
                    break;
                case TextExtractionOptions.TextFormattingMode.Raw:
                case TextExtractionOptions.TextFormattingMode.MemorySaving:
                    extractedText = processor.GetPlainText();
                    break;
                case TextExtractionOptions.TextFormattingMode.Flatten:
                    extractedText = processor.GetFlattenedText();
                    break;
                default:
                    extractedText = processor.GetFormattedText(extractionOptions);
                    break;
            }

            // The owning document comes from the page when there is one, otherwise from the form.
            // It stays null when the processor has neither.
            Document pdfDocument = null;
            if (processor.GetPage() != null)
            {
                pdfDocument = processor.GetPage().hjxx;
            }
            else if (processor.GetForm() != null)
            {
                pdfDocument = processor.GetForm().hmsl;
            }

            //This piece of code returns the extracted text without adding the page and its name to the page.
            if ((processor.GetPage() != null && ((bool)DynamicInvoker.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(DynamicInvoker.dzdk(), "?>+(hCi+''", new object[] { processor.GetPage().hjxx }) || processor.GetPage().Number <= 4)) ||
                (processor.GetForm() != null && (bool)DynamicInvoker.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(DynamicInvoker.dzdk(), "?>+(hCi+''", new object[] { processor.GetForm().hmsl }))) { return extractedText; }

            if (errors.Count > 1)
            {
                errors.Clear();
            }

            // A page is checked before a form, so a processor with both is labelled by its page
            // number.
            if (processor.GetPage() != null)
            {
                return
                    DocumentNaming.GetDocumentLabel(pdfDocument) +
                     ResourceStrings.GetString(1580903031) + processor.GetPage().Number;
            }

            if (processor.GetForm() != null)
            {
                return (DocumentNaming.GetDocumentLabel(pdfDocument) + ResourceStrings.GetString(1580902917) +
                processor.GetForm().Name
                );
            }
            // Reached only when the processor has neither a page nor a form.
            return null;

        }

        /// <summary>
        /// Text string of the extracted text
        /// </summary>
        public virtual string Text
        {
            get
            {
                return OutputBuilder.ToString();
            }
        }

        /// <summary>
        /// Property which returns if any error has occurred during text extraction
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return hasErrors;
            }
        }

        /// <summary>
        /// List of all errors collected during text extraction
        /// </summary>
        public List<TextExtractionError> Errors
        {
            // Returns the live list, so callers that change it change the absorber's own error
            // record.
            get
            {
                return errors;
            }
        }

        /// <summary>
        /// Holds one entry per visited page, in visit order. Separators are not counted and form
        /// visits add no entry.
        /// </summary>
        internal List<int> GetCharacterCounts() => characterCounts;

        /// <summary>
        /// This method is used for the actual extraction of the text from the PDF [Page] object
        /// </summary>
        /// <param name="page">The page that has to be searched</param>
        public virtual void Visit(Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(ResourceStrings.GetString(1580902939), ResourceStrings.GetString(1580902956));
            }
            // MemorySaving is detected here because it changes the search options before the
            // content is processed.
            bool memorySaving = extractionOptions.FormattingMode == TextExtractionOptions.TextFormattingMode.MemorySaving;

            TextSearchOptions.SetRelatedGraphicsFlag(memorySaving);
            // This is assigned after SetRelatedGraphicsFlag, so it is the value in effect when the
            // processor is built.
            TextSearchOptions.SearchForTextRelatedGraphics = false;
            var textFragments = new ContentProcessor(page, TextSearchOptions);
            // OR-ing keeps HasErrors true once any page has failed, across later pages.
            hasErrors |= textFragments.HasErrors();
            errors.AddRange(textFragments.GetErrors());
            // The empty-phrase search runs before ExtractText, which reads from this same
            // processor.
            textFragments.SearchText(String.Empty, false);
            // A separator goes only between pages, never before the first one.
            if (OutputBuilder.Length > 0)
                OutputBuilder.Append(ResourceStrings.GetString(1580694430));

            string pageText = ExtractText(textFragments, extractionOptions.FormattingMode);
            if (SpecialCharacterDetector.ContainsLigature(pageText))
            {
                pageText = ReplaceLigatures(pageText);
            }

            OutputBuilder.Append(pageText);
            // Counts the text after ligature replacement, so the count matches what was appended.
            characterCounts.Add(pageText.Length);

            MetricsCollector.GetInstance().SetLong(1L);
            // Reported in units of 1,048,576 characters. For example, a 2,097,152-character page
            // reports 2.
            MetricsCollector.GetInstance().__ncd18f9f9d044be80beaa932c((decimal)pageText.Length / new decimal(1048576));
            // cuts off the page's info so that it wouldn't take tons of memory
            page.FreeMemory();
        }


        /// <summary>
        /// Each replacement runs on the result of the previous one, so the order of these checks is
        /// the order of substitution.
        /// </summary>
        private string ReplaceLigatures(string text)
        {
            if (text.Contains(LigatureCodes.LigatureFf))
            {
                text = text.Replace(LigatureCodes.LigatureFf, ResourceStrings.GetString(1580711517));
            }

            if (text.Contains(LigatureCodes.LigatureUe))
            {
                text = text.Replace(LigatureCodes.LigatureUe, ResourceStrings.GetString(1581131350));
            }

            if (text.Contains(LigatureCodes.LigatureFi))
            {
                text = text.Replace(LigatureCodes.LigatureFi, ResourceStrings.GetString(1580711544));
            }

            if (text.Contains(LigatureCodes.bbfo))
            {
                text = text.Replace(LigatureCodes.bbfo, ResourceStrings.GetString(1580711447));
            }
            if (text.Contains(LigatureCodes.LigatureFfi))
            {
                text = text.Replace(LigatureCodes.LigatureFfi, ResourceStrings.GetString(1580568224));
            }
            if (text.Contains(LigatureCodes.LigatureFfl))
            {
                text = text.Replace(LigatureCodes.LigatureFfl, ResourceStrings.GetString(1580568250));
            }
            if (text.Contains(LigatureCodes.LigatureLongSt))
            {
                text = text.Replace(LigatureCodes.LigatureLongSt, ResourceStrings.GetString(1581131369));
            }
            if (text.Contains(LigatureCodes.LigatureSt))
            {
                text = text.Replace(LigatureCodes.LigatureSt, ResourceStrings.GetString(1580630428));
            }

            return text;
        }


        /// <summary>
        /// This method is used for the actual extraction of the text from the PDF [Form] object
        /// </summary>
        /// <param name="form">The Form Object that has to be searched</param>
        public virtual void Visit(XForm form)
        {
            var fragmentAbsorber = new ContentProcessor(form, TextSearchOptions);
            // Unlike page visits, this assigns rather than accumulates, so HasErrors and Errors
            // reflect only this form.
            hasErrors = fragmentAbsorber.HasErrors();
            errors = fragmentAbsorber.GetErrors();
            fragmentAbsorber.SearchText(String.Empty, false);
            if (OutputBuilder.Length > 0)
                OutputBuilder.Append(ResourceStrings.GetString(1580694430));
            OutputBuilder.Append(ExtractText(fragmentAbsorber, extractionOptions.FormattingMode));
        }

        /// <summary>
        /// This method is used for the actual extraction of the text from the PDF [Document] object
        /// </summary>
        /// <param name="pdf">The document that has to be read through</param>
        public virtual void Visit(Document pdf)
        {
            // Pages are indexed from 1 to Count inclusive. An empty document appends nothing.
            for (int i = 1; i <= pdf.Pages.Count; i++)
            {
                Page page = pdf.Pages[i];
                Visit(page);
            }
        }

        /// <summary>
        /// Options for text extraction.
        /// </summary>
        public virtual TextExtractionOptions ExtractionOptions
        {
            get
            {
                return extractionOptions;
            }
            set
            {
                extractionOptions = value;
            }
        }

        /// <summary>
        /// Options for text search.
        /// </summary>
        public virtual TextSearchOptions TextSearchOptions
        {
            get
            {
                return searchOptions;
            }
            set
            {
                searchOptions = value;
            }
        }
    }
}
