/*
 * Gathers the fonts used on a range of document pages into a FontCollection. Visit checks the page
 * range, then runs each page's content through an OperatorVisitor in text-search mode, all inside
 * the catalog's resource scope. Afterwards it reads the font table of page 1, wraps each entry of
 * each font program in a Font and initializes it with that program. Fonts stays null until Visit
 * has run.
 */
using System;
using System.Linq;

namespace DraneZo.Text
{
    /// <summary>
    /// An absorber for fonts on the page.
    /// </summary>
    public class FontAbsorber
    {
        private FontCollection fonts;

        /// <summary>
        /// Gets the fonts.
        /// </summary>
        /// <value>The fonts.</value>
        public FontCollection Fonts
        {
            get
            {
                return this.fonts;
            }
        }

        /// <summary>
        /// Visit fonts in this document.
        /// </summary>
        /// <param name="pdf">The pdf.</param>
        /// <param name="startPage">Index of the first page to visit.</param>
        /// <param name="pageCount">The number of pages to visit.</param>
        public virtual void Visit(Document pdf, int startPage, int pageCount)
        {
            // Valid ranges are 1-based and inclusive: startPage 2 with pageCount 3 covers pages 2
            // to 4 and needs at least 4 pages; pageCount 0 visits nothing.
            if (startPage < 1)
                throw new ArgumentOutOfRangeException("pageCount", String.Format("The argument startPage is invalid. Value {0} must be greater or equal to 1", pageCount));
            if (pageCount < 0)
                throw new ArgumentOutOfRangeException("pageCount", String.Format("The argument pageCount is invalid. Value {0} must be greater or equal to 0", pageCount));
            if (startPage + pageCount - 1 > pdf.Pages.Count)
                throw new ArgumentOutOfRangeException("pageCount", string.Format("The range of pages up to {0} is invalid. Range must be between 1 and {1}", startPage + pageCount - 1, pdf.Pages.Count));

            var textOutputDevice = new TextRunCollector();
            var otherResources = pdf.coreDocument.GetCatalog().GetResources().GetResourceScope();
            // The scope is entered once for the whole run and exited in the outer finally, even
            // when a page throws.
            otherResources.Enter();
            try
            {
                for (int i = startPage; i < startPage + pageCount; ++i)
                {
                    var page = pdf.Pages[i];
                    var td = new OperatorVisitor(pdf.coreDocument, page.PageObject, (IColorMapper)new DefaultOperatorCallback());
                    td.SetTextSearchMode(true);
                    // The font, auxiliary and style table caches are each limited to 10000 entries
                    // for this page's visitor.
                    td.GetContext().GetResources().GetFontTables().GetFontTable().SetCacheLimit(10000);
                    td.GetContext().GetResources().GetFontTables().GetAuxiliaryTable().SetCacheLimit(10000);
                    td.GetContext().GetResources().GetFontTables().GetStyleTable().SetCacheLimit(10000);
                    try
                    {
                        // Runs are collected from a copy of the page's default text attributes,
                        // applied to the visitor's text state, then printed through it.
                        var segments = textOutputDevice.CollectRuns(page.PageObject.GetTextAttributes().CloneDefaults(), (INodeInfo)page.PageObject, true, false);
                        TextStateUpdater.Update(td, segments);
                        textOutputDevice.Print(page.PageObject, td);
                    }
                    finally
                    {
                        // Each page's visitor is released even when collecting or printing throws.
                        td.Release();
                    }
                }
                // An empty document (which the whole-document Visit passes as pageCount 0) ends
                // here with an empty collection.
                if (pdf.Pages.Count == 0)
                {
                    this.fonts = new FontCollection(pdf);
                    return;
                }
                // Fonts are read from page 1's font table after all pages have run; a document
                // without pages gets an empty collection above.
                var fontTable = pdf.Pages[1].PageObject.GetResources().GetFontTables().GetFontTable();

                PdfObjectFactory.Prepare((INodeInfo)pdf.Pages[1].PageObject, null);

                this.fonts = new FontCollection(pdf);
                // A font program with several entries yields one Font per entry, each initialized
                // with the same program.
                foreach (IFontProgram fontProgram in fontTable.GetEntries().GetKeys())
                {
                    Font f;
                    foreach (FontEntry item in fontTable.GetEntries()[fontProgram].GetValues())
                    {
                        f = new Font((IPdfElement)item);
                        f.Initialize(fontProgram, fontProgram);
                        this.fonts.AppendFont(f);
                    }
                }
            }
            finally
            {
                otherResources.Exit();
            }
        }



        /// <summary>
        /// Visit fonts in this document.
        /// </summary>
        /// <param name="pdf">The pdf.</param>
        public virtual void Visit(Document pdf)
        {
            // Covers the whole document; with zero pages the checks still pass, because startPage
            // + pageCount - 1 is 0.
            int pageCount = pdf.Pages.Count;
            Visit(pdf, 1, pageCount);
        }
    }
}
