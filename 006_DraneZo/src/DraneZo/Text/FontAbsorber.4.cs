/*
 * Collects the fonts used on a range of document pages. It validates the 1-based range, then,
 * while holding the document's font lock, runs a fonts-only content pass over each page to load
 * its font resources. It then builds a new Fonts collection from the font resources of page 1,
 * initializing each Font from the text context it is listed under. Each call replaces any earlier
 * collection.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Defines a visitor that extracts the fonts from a Pdf, Form or Page.
    /// </summary>
    public class FontAbsorber
    {
        /// <summary>
        /// Null until Visit has run.
        /// </summary>
        private FontCollection fontCollection;

        /// <summary>
        /// Fonts found in PDF.
        /// </summary>
        public FontCollection Fonts
        {
            get { return fontCollection; }
        }

        /// <summary>
        /// Search fonts in the specified range of pages
        /// </summary>
        /// <param name="pdf">Document to scan for fonts</param>
        /// <param name="startPage">First page number to scan</param>
        /// <param name="pageCount">Number of page to scan</param>
        public virtual void Visit(Document pdf, int startPage, int pageCount)
        {
            if (startPage < 1)
            {
                throw new ArgumentOutOfRangeException("startPage", String.Format("value should be equal or greater then 1", pageCount));
            }
            if (pageCount < 0)
            {
                throw new ArgumentOutOfRangeException("pageCount", String.Format("value should be equal or greater then 0. value {0}",
                                            pageCount));
            }
            if (startPage + pageCount - 1 > pdf.Pages.Count)
            {
                throw new ArgumentOutOfRangeException("pageCount + startPage", String.Format("Current value is {0} = startPage + pageCount - 1. Number of pages in document is {1}", startPage + pageCount - 1, pdf.Pages.Count));
            }

            ContentParser parser = new ContentParser();
            // The lock is held for the whole scan and collection build, and is released in the
            // finally block even if an exception is thrown.
            var s = pdf.EngineDocument.GetRoot().GetSettings().GetFontLock();
            s.Enter();
            try
            {
                for (int i = startPage; i < startPage + pageCount; i++)
                {
                    Page p = pdf.Pages[i];
                    // Each page gets its own fonts-only state with cache limits of 10000 for
                    // fonts, XObjects and images; the state is closed even if parsing fails.
                    var state = new ContentState(pdf.EngineDocument, p.EnginePage, new RenderOptionsFactory());
                    state.SetFontsOnly(true);
                    state.GetNode().GetSettings().GetResources().GetFonts().SetCacheLimit(10000);
                    state.GetNode().GetSettings().GetResources().GetXObjects().SetCacheLimit(10000);
                    state.GetNode().GetSettings().GetResources().GetImages().SetCacheLimit(10000);
                    try
                    {
                        List<ContentToken> fonts = parser.Parse(p.EnginePage.GetContents().GetStreams(), (IDocumentNode)p.EnginePage, true, false);
                        FontResourceWriter.Write(state, fonts);
                        parser.Process(p.EnginePage, state);
                    }
                    finally
                    {
                        state.Close();
                    }
                }
                // With no pages nothing can be read, so an empty collection is returned.
                // Visit(pdf) on an empty document reaches this point, because start 1 with count 0
                // passes validation.
                if (pdf.Pages.Count == 0)
                {
                    fontCollection = new FontCollection(pdf);
                    return;
                }
                var indoc = pdf.Pages[1].EnginePage.GetSettings().GetResources().GetFonts();
                PdfObjectFactory.CreateDictionary((IDocumentNode)pdf.Pages[1].EnginePage, null);
                fontCollection = new FontCollection(pdf);
                foreach (ITextContext resourceType in indoc.GetEntries().GetKeys())
                {
                    // Each value listed under a text context is cast to CompositeFont and wrapped
                    // in a Font; Initialize then replaces the state that the program constructor
                    // set.
                    foreach (CompositeFont al in indoc.GetEntries()[resourceType].GetValues())
                    {
                        Font f = new Font((IPageElement2)al);
                        f.Initialize(resourceType, resourceType);
                        fontCollection.AddFont(f);
                    }
                }
            }
            finally
            {
                s.Exit();
            }
        }

        /// <summary>
        /// Cclear previous searching results(if any) and search for fonts in the whole document
        /// </summary>
        /// <param name="pdf">Document to scan for fonts</param>
        public virtual void Visit(Document pdf)
        {
            int count = pdf.Pages.Count;
            Visit(pdf, 1, count);
        }
    }
}
