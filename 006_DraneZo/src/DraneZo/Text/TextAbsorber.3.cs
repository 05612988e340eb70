/*
 * Collects text from pages, forms or whole documents into one growing buffer. Each Visit builds a
 * RenderContext over the target, copies its error state, processes its contents, picks an
 * extraction by formatting mode, cleans the result and appends it, with a form feed before every
 * piece after the first. Page visits also normalize the text when needed, record the appended
 * length and update the performance counters. Every constructor calls Initialize before applying
 * the caller's options, and text, lengths and page errors build up across calls until a new
 * instance is made.
 */
namespace DraneZo.Text
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using DraneZo;

    /// <summary>
    /// Absorbs text from a PDF document page and returns it as a string.
    /// </summary>
    public class TextAbsorber
    {
        /// <summary>
        /// Shared output buffer: every Visit appends here and Text returns its current contents.
        /// </summary>
        internal StringBuilder collectedText;
        private TextExtractionOptions extractionOptions;
        private TextSearchOptions searchOptions;
        /// <summary>
        /// Page visits OR this flag in, so it stays true once set, while a form visit overwrites it
        /// with that form's value.
        /// </summary>
        private bool hasErrors = false;
        /// <summary>
        /// Page visits add to this list, a form visit swaps in the context's own list, and
        /// ExtractPageText may clear it.
        /// </summary>
        private List<TextExtractionError> errors = new List<TextExtractionError>();
        /// <summary>
        /// One entry per visited page, holding the length without the form feed, so offsets can be
        /// rebuilt: lengths 10 and 5 put the second page at index 11, after 10 characters and one
        /// separator.
        /// </summary>
        private List<int> pageLengths;

        public TextAbsorber()
        {
            // Initialize must run first because it creates the buffer, the lengths list and the
            // default options.
            Initialize();
        }

        public TextAbsorber(TextExtractionOptions extractionOptions)
        {
            Initialize();
            // Assigned after Initialize so the caller's options replace the defaults instead of
            // being overwritten by them.
            ExtractionOptions = extractionOptions;
        }

        public TextAbsorber(TextExtractionOptions extractionOptions, TextSearchOptions textSearchOptions)
        {
            Initialize();
            ExtractionOptions = extractionOptions;
            TextSearchOptions = textSearchOptions;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextAbsorber"/> class.
        /// </summary>
        public TextAbsorber(TextSearchOptions textSearchOptions)
        {
            Initialize();
            TextSearchOptions = textSearchOptions;
        }

        /// <summary>
        /// Defaults are Pure formatting and search options built with Rectangle.Empty.
        /// </summary>
        private void Initialize()
        {
            pageLengths = new System.Collections.Generic.List<int>();
            collectedText = new System.Text.StringBuilder();
            extractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure);
            searchOptions = new TextSearchOptions(Rectangle.Empty);
        }

        /// <summary>
        /// Every extracted string goes through TextCleaner.Clean before it reaches the buffer.
        /// </summary>
        internal string GetFormattedText(RenderContext @delegate, TextExtractionOptions.TextFormattingMode mode)
        {
            return TextCleaner.Clean(ExtractPageText(@delegate, mode));
        }

        /// <summary>
        /// Pure and any unlisted mode both use the option-driven ExtractText, Raw and MemorySaving
        /// share the raw path, and Flatten has its own call.
        /// </summary>
        private string ExtractPageText(RenderContext @delegate, TextExtractionOptions.TextFormattingMode mode)
        {
            string str;

            switch (mode)
            {
                case TextExtractionOptions.TextFormattingMode.Pure:
                {
                    str = @delegate.ExtractText(extractionOptions);
                    break;
                }
                case TextExtractionOptions.TextFormattingMode.Raw:
                case TextExtractionOptions.TextFormattingMode.MemorySaving:
                {
                    // With no flatening.
                    str = @delegate.ExtractRawText();
                    break;
                }
                case TextExtractionOptions.TextFormattingMode.Flatten:
                {
                    str = @delegate.ExtractFlattenedText();
                    break;
                }
                default:
                {
                    str = @delegate.ExtractText(extractionOptions);
                    break;
                }
            }

            // Get the document.
            Document documentInternal = null;
            // The page is checked before the form, and the document stays null if the context has
            // neither.
            if (@delegate.GetPage() != null)
            {
                documentInternal = @delegate.GetPage().document;
            }
            else if (@delegate.GetForm() != null)
            {
                documentInternal = @delegate.GetForm().document;
            }

            // Page text is returned as extracted when the dynamically invoked check on the
            // document is true or the page number is at most 4, so page 3 always keeps its text
            // while page 5 keeps it only when the check passes.
            if (@delegate.GetPage() != null &&
                ((bool)DynamicInvoker.GetInstance().Invoke(DynamicInvoker.GetTargetType(), "VSpBh`PfeS", new object[] { @delegate.GetPage().document }) || @delegate.GetPage().Number <= 4))
            {
                return str;
            }

            // Forms get no page-number allowance, so only the check decides.
            if (@delegate.GetForm() != null &&
                (bool)DynamicInvoker.GetInstance().Invoke(DynamicInvoker.GetTargetType(), "VSpBh`PfeS", new object[] { @delegate.GetForm().document }))
            {
                return str;
            }

            // Reached only when the text is about to be replaced; a list holding a single error is
            // left as it is.
            if (this.errors.Count > 1)
            {
                this.errors.Clear();
            }

            // The replacement is the document's notice text from DictionaryHelper followed by the
            // page number or form name.
            if (@delegate.GetPage() != null)
            {
                // For page.
                return string.Concat(DictionaryHelper.GetNoticeText(documentInternal), " on page ", @delegate.GetPage().Number.ToString());
            }
            else if (@delegate.GetForm() != null)
            {
                // For XForm.
                return string.Concat(DictionaryHelper.GetNoticeText(documentInternal), " on XForm ", @delegate.GetForm().Name);
            }

            // Null when the context carries neither a page nor a form.
            return null;
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        public virtual string Text => collectedText.ToString();

        public bool HasErrors => this.hasErrors;

        public List<TextExtractionError> Errors => this.errors;

        internal List<int> GetPageLengths() => this.pageLengths;

        /// <summary>
        /// Visits the page and extracts the text from its contents.
        /// </summary>
        /// <param name="page">The page.</param>
        public virtual void Visit(Page page)
        {
            // Both exception arguments come from resource strings.
            if (page == null)
            {
                throw new ArgumentNullException(ResourceStrings.GetString(936942131), ResourceStrings.GetString(936942536));
            }

            // SetIgnoreHiddenText receives true only in MemorySaving mode.
            bool keepContents = extractionOptions.FormattingMode == TextExtractionOptions.TextFormattingMode.MemorySaving;
            this.TextSearchOptions.SetIgnoreHiddenText(keepContents);

            // We do not search for text-related graphics.
            this.TextSearchOptions.SearchForTextRelatedGraphics = false;

            // Process the page contents.
            RenderContext @delegate = new RenderContext(page, this.TextSearchOptions);

            // Error state is copied from the context before Process runs.
            this.hasErrors |= @delegate.HasErrors();
            this.errors.AddRange(@delegate.GetErrors());
            @delegate.Process(string.Empty, false);

            // The separator depends on the buffer already holding text, so a page following only
            // empty output gets no form feed.
            if (collectedText.Length > 0)
            {
                // Add a page break.
                collectedText.Append("\f");
            }

            string str = GetFormattedText(@delegate, extractionOptions.FormattingMode);
            // NormalizeText runs only when TextValidator reports a need.
            if (TextValidator.NeedsNormalization(str))
            {
                str = NormalizeText(str);
            }

            collectedText.Append(str);
            // Recorded after normalization, so the length matches what was appended.
            pageLengths.Add(str.Length);

            PerformanceCounters.GetInstance().AddProcessedPages(1L);
            // Adds the text length in units of 1024 × 1024 characters, using decimal division:
            // 524288 characters adds 0.5.
            PerformanceCounters.GetInstance().AddProcessedMegabytes((decimal)str.Length / (1024 * 1024));

            // All objects in this delegate have been extracted so we mark them for garbage collection.
            page.FreeMemory();
        }

        /// <summary>
        /// Eight replacements run in a fixed order, each swapping a pattern for a resource string,
        /// so later patterns are matched against the output of earlier ones.
        /// </summary>
        private string NormalizeText(string text)
        {
            if (text.Contains(AngleHelper.Pattern1))
                text = text.Replace(AngleHelper.Pattern1, ResourceStrings.GetString(936668123));

            if (text.Contains(AngleHelper.Pattern2))
                text = text.Replace(AngleHelper.Pattern2, ResourceStrings.GetString(937242064));

            if (text.Contains(AngleHelper.Pattern3))
                text = text.Replace(AngleHelper.Pattern3, ResourceStrings.GetString(936668158));

            if (text.Contains(AngleHelper.Pattern4))
                text = text.Replace(AngleHelper.Pattern4, ResourceStrings.GetString(936668049));

            if (text.Contains(AngleHelper.Pattern5))
                text = text.Replace(AngleHelper.Pattern5, ResourceStrings.GetString(936794108));

            if (text.Contains(AngleHelper.Pattern6))
                text = text.Replace(AngleHelper.Pattern6, ResourceStrings.GetString(936793994));

            if (text.Contains(AngleHelper.Pattern7))
                text = text.Replace(AngleHelper.Pattern7, ResourceStrings.GetString(937242095));

            if (text.Contains(AngleHelper.Pattern8))
                text = text.Replace(AngleHelper.Pattern8, ResourceStrings.GetString(936726720));

            return text;
        }


        /// <summary>
        /// Visits the form and extracts the text from it.
        /// </summary>
        /// <param name="form">The form.</param>
        public virtual void Visit(XForm form)
        {
            // Unlike page visits, this takes no null check, skips normalization, page lengths and
            // counters, and replaces the error state.
            RenderContext wrapper = new RenderContext(form, this.TextSearchOptions);
            // Save the values of the HasErrors and Errors properties from the form.
            this.hasErrors = wrapper.HasErrors();
            this.errors = wrapper.GetErrors();

            wrapper.Process(string.Empty, false);

            if (collectedText.Length > 0)
            {
                collectedText.Append("\f");
            }
            collectedText.Append(GetFormattedText(wrapper, extractionOptions.FormattingMode));
        }

        /// <summary>
        /// Visitors the specified PDF.
        /// </summary>
        /// <param name="pdf">The PDF.</param>
        public virtual void Visit(Document pdf)
        {
            // Pages are indexed from 1 through Count inclusive, each going through Visit(Page).
            for (int i = 1; i <= pdf.Pages.Count; i++)
            {
                Page page = pdf.Pages[i];
                this.Visit(page);
            }
        }

        /// <summary>
        /// Gets or sets the extraction options for the text to be extracted from PDF
        /// </summary>
        public virtual TextExtractionOptions ExtractionOptions { get => this.extractionOptions; set => this.extractionOptions = value; }

        /// <summary>
        /// Gets or sets the text search options for search operation
        /// </summary>
        public virtual TextSearchOptions TextSearchOptions { get => this.searchOptions; set => this.searchOptions = value; }
    }
}
