/*
 * Collects the fonts used on a range of pages of a Document into Fonts. Visit checks the 1-based
 * range, then, under the engine document's read lock, runs a font-tracking TextDevice over each
 * page's content streams. It then builds a FontCollection from the font map of the font cache
 * reached through the first page's context. Each TrueTypeFont found under a key there becomes a
 * Font built from the model and then initialized with the key as both page and program. The
 * one-argument Visit scans every page.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    public class FontAbsorber
    {
        /// <summary>
        /// Null until a Visit call finishes; each finished Visit replaces it with a new collection.
        /// </summary>
        private FontCollection _fonts;

        public FontCollection Fonts
        {
            get { return _fonts; }
        }

        public virtual void Visit(Document pdf, int startPage, int pageCount)
        {
            // startPage is 1-based and pageCount may be 0, but the last page, startPage +
            // pageCount - 1, must not pass Pages.Count; with 10 pages, startPage 4 and pageCount 7
            // give 10 and pass, while pageCount 8 gives 11 and throws.
            if (startPage < 1)
                throw new ArgumentOutOfRangeException(StringTable.GetString(1814245522),
                    string.Format(StringTable.GetString(1814245529), pageCount));
            if (pageCount < 0)
                throw new ArgumentOutOfRangeException(StringTable.GetString(1814245180),
                    string.Format(StringTable.GetString(1814245123), pageCount));
            if (startPage + pageCount - 1 > pdf.Pages.Count)
                throw new ArgumentOutOfRangeException(StringTable.GetString(1814245329),
                    string.Format(StringTable.GetString(1814245284),
                        startPage + pageCount - 1, pdf.Pages.Count));
            var textAbsorber = new TextExtractor();

            // The read lock covers every page and the collection build, and the outer finally
            // releases it even when a page throws.
            var documentLock = pdf.EngineDocument.GetRoot().GetContext().GetLock();
            documentLock.EnterReadLock();
            try
            {
                for (int i = startPage; i < startPage + pageCount; i++)
                {
                    TextDevice txtDevice;
                    Page page = pdf.Pages[i];

                    // initialize text device
                    txtDevice = new TextDevice(pdf.EngineDocument, page.EnginePage, new TextExtractionOptions());

                    // extract text
                    txtDevice.EnableFontTracking(true);
                    // Before the page is processed, the font, encoding and glyph cache capacities
                    // of each page's device context are set to 10000.
                    txtDevice.GetTarget().GetContext().GetCaches().GetFontCache().SetCapacity(10000);
                    txtDevice.GetTarget().GetContext().GetCaches().GetEncodingCache().SetCapacity(10000);
                    txtDevice.GetTarget().GetContext().GetCaches().GetGlyphCache().SetCapacity(10000);
                    try
                    {
                        List<IContentStream> chunks = textAbsorber.GetContentStreams(page.EnginePage.GetContents().GetOperators(), (IDocumentNode)page.EnginePage, true, false);

                        ChunkProcessor.Process(txtDevice, chunks);
                        textAbsorber.Read(page.EnginePage, txtDevice);
                    }
                    finally
                    {
                        // In finally, so Finish is called for each device even when extracting its
                        // page throws.
                        txtDevice.Finish();
                    }
                }

                // With no pages there is no first page to read the cache from, so a FontCollection
                // for the document is stored without adding fonts; range checking lets only
                // startPage 1 with pageCount 0 get here.
                if (pdf.Pages.Count == 0)
                {
                    this._fonts = new FontCollection(pdf);
                    return;
                }
                // return the fonts
                FontCache fr = pdf.Pages[1].EnginePage.GetContext().GetCaches().GetFontCache();

                PdfObjectFactory.Prepare((IDocumentNode)pdf.Pages[1].EnginePage, default(bool?));
                this._fonts = new FontCollection(pdf);
                // Every TrueTypeFont under each key becomes its own Font, and Initialize then
                // overwrites the flags the constructor set, using the key as both page and
                // program.
                foreach (IPageElement key in fr.GetFontMap().GetKeys())
                {
                    foreach (TrueTypeFont f in fr.GetFontMap()[key].GetFonts())
                    {
                        var font = new Font(f, true);
                        font.Initialize(key, key);
                        _fonts.Add(font);
                    }
                }
            }
            finally
            {
                documentLock.ExitReadLock();
            }
        }

        public virtual void Visit(Document pdf)
        {
            // scan all pages in the document
            int count = pdf.Pages.Count;
            // Passes Pages.Count as pageCount, so an empty document reaches the zero-page branch
            // above.
            this.Visit(pdf, 1, count);
        }
    }
}
