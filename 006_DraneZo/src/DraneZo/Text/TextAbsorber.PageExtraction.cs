using System;
using System.Collections.Generic;
using System.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Absorbs text of the page.
    /// </summary>
    /// <remarks>
    /// <para> Example 1.</para>
    /// <para>Extraction of all text from the PDF documents</para>
    /// <code>
    /// // Load PDF document
    /// Document document = new Document("input.pdf");
    /// // Initializing TextAbsorber
    /// TextAbsorber textAbsorber = new TextAbsorber();
    /// // Visiting the document pages by the helper. It will extract text from each page
    /// textAbsorber.Visit(document);
    /// // Getting extracted text
    /// string text = textAbsorber.Text;
    /// </code>
    ///
    /// <para> Example 2.</para>
    /// <para>Extraction of all text from the PDF page</para>
    /// <code>
    /// // Load PDF document
    /// Document document = new Document("input.pdf");
    /// // Initializing TextAbsorber
    /// TextAbsorber textAbsorber = new TextAbsorber();
    /// // Visiting 2 page of the document by the helper. It will extract text from that page
    /// textAbsorber.Visit(document.Pages[2]);
    /// // Getting extracted text
    /// string text = textAbsorber.Text;
    /// </code>
    ///
    /// <para> Example 3.</para>
    /// <para>Extraction of all text from the PDF documents and making it flatten</para>
    /// <code>
    /// // Load PDF document
    /// Document document = new Document("input.pdf");
    /// // Initializing TextAbsorber
    /// TextAbsorber textAbsorber = new TextAbsorber();
    /// textAbsorber.ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Flatten);
    /// // Visiting the document pages by the helper. It will extract text from each page
    /// textAbsorber.Visit(document);
    /// // Getting extracted text
    /// string text = textAbsorber.Text;
    /// </code>
    /// </remarks>
    public partial class TextAbsorber
    {
        /// <summary>
        /// Collects the text of every visited page or form and is never cleared by Visit, so
        /// reusing one absorber keeps adding to earlier results.
        /// </summary>
        internal StringBuilder TextBuffer;
        private TextExtractionOptions m_ExtractionOptions;
        private TextSearchOptions m_TextSearchOptions;
        private bool hasErrors;
        /// <summary>
        /// Holds one entry per visited Page, in visit order, with the length of that page's text.
        /// The NewLine separators are not counted, and Visit(XForm) adds no entry.
        /// </summary>
        private List<int> textLengthSectionPerPage;
        /// <summary>
        /// Visit(Page) appends to this list, so errors from several pages pile up here;
        /// Visit(XForm) replaces the list instead.
        /// </summary>
        private List<TextExtractionError> m_Errors = new List<TextExtractionError>();

        public TextAbsorber()
        {
            Initialize();
        }

        public TextAbsorber(TextExtractionOptions extractionOptions)
        {
            Initialize();
            this.ExtractionOptions = extractionOptions;
        }
        
        public TextAbsorber(TextExtractionOptions extractionOptions, TextSearchOptions textSearchOptions)
        {
            Initialize();
            this.ExtractionOptions = extractionOptions;
            this.TextSearchOptions = textSearchOptions;
        }
        
        public TextAbsorber(TextSearchOptions textSearchOptions)
        {
            Initialize();
            this.TextSearchOptions = textSearchOptions;
        }
        
        /// <summary>
        /// Every constructor runs this before assigning caller options, so those options overwrite
        /// these defaults: Pure formatting and search options built from Rectangle.Empty.
        /// </summary>
        private void Initialize()
        {
            textLengthSectionPerPage = new List<int>();
            TextBuffer = new StringBuilder();
            this.m_ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure);
            this.m_TextSearchOptions = new TextSearchOptions(Rectangle.Empty);
        }

        /// <summary>
        /// Pages and forms both get their text through this method, so the dssx step applies to
        /// both.
        /// </summary>
        internal string ExtractPageText(ContentProcessor3 collection, TextExtractionOptions.TextFormattingMode mode)
        {
            return odb.dssx(ExtractText(collection, mode));
        }

        /// <summary>
        /// Raw and MemorySaving share one path, and any unlisted mode falls back to Pure. The
        /// extracted text is returned only under the licence rule below; otherwise a replacement
        /// string is built.
        /// </summary>
        private string ExtractText(ContentProcessor3 collection, TextExtractionOptions.TextFormattingMode mode)
        {
            String text;

            switch (mode)
            {
                case TextExtractionOptions.TextFormattingMode.Pure:
                    text = collection.dzkh(m_ExtractionOptions);
                    break;
                case TextExtractionOptions.TextFormattingMode.Raw:
                case TextExtractionOptions.TextFormattingMode.MemorySaving:
                    text = collection.dzkg();
                    break;
                case TextExtractionOptions.TextFormattingMode.Flatten:
                    text = collection.dzki();
                    break;
                default:
                    text = collection.dzkh(m_ExtractionOptions);
                    break;
            }

            // Set from the page source (dzjx) when there is one, otherwise from the form source
            // (dzjy); stays null when neither is set.
            Document generatorDocument = null;
            if (collection.dzjx() != null)
            {
                generatorDocument = collection.dzjx().hide;
            }
            else if (collection.dzjy() != null)
            {
                generatorDocument = collection.dzjy().hkxk;
            }

            // Page Number is 1-based, so without a licence pages 1 to 4 still return their full
            // text; forms get no such allowance.
            if ((null != collection.dzjx() && (IsLicensed(collection.dzjx().hide) || collection.dzjx().Number <= 4))
                || (null != collection.dzjy() && IsLicensed(collection.dzjy().hkxk)))
            {
                return text;
            }

            if (m_Errors.Count > 1)
            {
                m_Errors.Clear();
            }

            // From here on the extracted text is not returned; the result ends with the page
            // Number or the form Name after a marker.
            if (collection.dzjx() != null)
            {
                return PdfUtilities.ReadEmbeddedText(generatorDocument) + @"/t" + collection.dzjx().Number;
            }
            else if (collection.dzjy() != null)
            {
                return PdfUtilities.ReadEmbeddedText(generatorDocument) + @"/x" + collection.dzjy().Name;
            }
            else
            {
                // Reached only when the collection has neither a page nor a form source.
                return null;
            }
        }

        /// <summary>
        /// Asks about the licence again on every call; the answer is not cached here.
        /// </summary>
        private static bool IsLicensed(Document document)
        {
            return (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "L;:^D`PfgU", new object[] { document });
        }

        /// <summary>
        /// Holds all visits so far, joined by Environment.NewLine.
        /// </summary>
        public virtual string Text
        {
            get { return TextBuffer.ToString(); }
        }

        /// <summary>
        /// Gets a value indicating whether extraction process encoutered errors or not.
        /// </summary>
        /// <remarks>
        /// Extraction can complete without exception being thrown but not as it is expected.
        /// Expected extraction process means that all text will be extracted and no strings will be added to <see cref="TextAbsorber.Text"/> property.
        /// </remarks>
        public bool HasErrors
        {
            get { return hasErrors; }
        }

        /// <summary>
        /// Gets a collection of text extraction problems for diagnostics purposes.
        /// </summary>
        /// <remarks>
        /// Extraction can complete without exception being thrown but not as it is expected.
        /// Expected extraction process means that all text will be extracted and no strings will be added to <see cref="TextAbsorber.Text"/> property.
        /// </remarks>
        public List<TextExtractionError> Errors
        {
            get { return m_Errors; }
        }

        /// <summary>
        /// Returns the live list, so a caller that changes it also changes what this absorber has
        /// recorded.
        /// </summary>
        internal List<int> GetPageLengths()
        {
            return textLengthSectionPerPage;
        }
        
        /// <summary>
        /// Absorb text of the page.
        /// </summary>
        /// <param name="page">Instance of Page object.</param>
        /// <exception cref="ArgumentNullException">Page instance is null</exception>
        public virtual void Visit(Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(@"page", @"Page cannot be null");
            }

            // The MemorySaving flag must be written into the search options before
            // ContentProcessor3 is built from them. This changes the caller's TextSearchOptions
            // instance as well.
            bool useMemorySaving = m_ExtractionOptions.FormattingMode ==
                                   TextExtractionOptions.TextFormattingMode.MemorySaving;
            this.TextSearchOptions.SetExtraFlag(useMemorySaving);
            this.TextSearchOptions.SearchForTextRelatedGraphics = false;

            ContentProcessor3 textFragmentCollection = new ContentProcessor3(page, this.TextSearchOptions);

            // The |= keeps a true value from earlier pages, so once any page reports errors the
            // flag stays set.
            hasErrors |= textFragmentCollection.dzjz();

            m_Errors.AddRange(textFragmentCollection.dzka());

            textFragmentCollection.dzkb(string.Empty, false);

            // The separator goes only between visits, so the text never starts with a newline. For
            // example, pages "A" and "B" give "A", NewLine, "B", with recorded lengths 1 and 1.
            if (TextBuffer.Length > 0)
            {
                TextBuffer.Append(Environment.NewLine);
            }

            var temptext = ExtractPageText(textFragmentCollection, m_ExtractionOptions.FormattingMode);

            // The replacements run only when svj.ezaq accepts the text, and the recorded length is
            // taken after them.
            if(svj.ezaq(temptext))
            {
                temptext = DeletePostscriptFormat(temptext);
            }

            TextBuffer.Append(temptext);
            textLengthSectionPerPage.Add(temptext.Length);

            LicenseManager.aupe().__n28e9c26e83a665b1c7309cc9(1L);
            // The size is counted in characters, not bytes, and given in units of 1024*1024. For
            // example, 524288 characters report 0.5.
            LicenseManager.aupe().__n6b91a0ced58a49a985e62979(temptext.Length / (1024 * 1024.0m));
            // The page's memory is released only after its text and length have been recorded.
            page.FreeMemory();
        }

        /// <summary>
        /// Escapes special characters in the extracted text.
        /// </summary>
        private string DeletePostscriptFormat(string oldText)
        {
            // The replacements run in a fixed order, each one on the output of the previous. If
            // one inserts a pattern that is checked later, that pattern is replaced as well.
            string newText = oldText;
            if(newText.Contains(MathHelper.apan))
            {
                newText = newText.Replace(MathHelper.apan, StringTable5.Lookup(-844750986));
            }
            if(newText.Contains(MathHelper.apao))
            {
                newText = newText.Replace(MathHelper.apao, StringTable5.Lookup(-844146314));
            }
            if(newText.Contains(MathHelper.apap))
            {
                newText = newText.Replace(MathHelper.apap, StringTable5.Lookup(-844751087));
            }
            if(newText.Contains(MathHelper.apaq))
            {
                newText = newText.Replace(MathHelper.apaq, StringTable5.Lookup(-844751044));
            }
            if(newText.Contains(MathHelper.apar))
            {
                newText = newText.Replace(MathHelper.apar, StringTable5.Lookup(-844881121));
            }
            if(newText.Contains(MathHelper.apas))
            {
                newText = newText.Replace(MathHelper.apas, StringTable5.Lookup(-844881115));
            }
            if(newText.Contains(MathHelper.apat))
            {
                newText = newText.Replace(MathHelper.apat, StringTable5.Lookup(-844146307));
            }
            if(newText.Contains(MathHelper.apau))
            {
                newText = newText.Replace(MathHelper.apau, StringTable5.Lookup(-844684181));
            }
            return newText;
        }

        /// <summary>
        /// Absorb text of the XForm.
        /// </summary>
        /// <param name="form">XForm instance.</param>
        public virtual void Visit(XForm form)
        {
            // Unlike Visit(Page), this replaces the error flag and error list, records no length
            // and skips the replacement step.
            ContentProcessor3 textFragmentCollection = new ContentProcessor3(form, this.TextSearchOptions);
            this.hasErrors = textFragmentCollection.dzjz();
            this.m_Errors = textFragmentCollection.dzka();

            textFragmentCollection.dzkb(string.Empty, false);

            if (TextBuffer.Length > 0)
            {
                TextBuffer.Append(Environment.NewLine);
            }

            TextBuffer.Append(ExtractPageText(textFragmentCollection, m_ExtractionOptions.FormattingMode));
        }
        
        /// <summary>
        /// Absorb text of the PDF document.
        /// </summary>
        /// <param name="pdf">Input document.</param>
        public virtual void Visit(Document pdf)
        {
            int pageCounter;

            // Pages are indexed from 1 to Count inclusive. Each page is freed inside Visit(Page)
            // before the next one is read.
            for (pageCounter = 1; pageCounter <= pdf.Pages.Count; pageCounter++)
            {
                Page page = pdf.Pages[pageCounter];
                Visit(page);
            }
        }
    }
}
