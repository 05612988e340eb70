/*
 * Collects the fonts used on a range of pages of a Document. Visit checks the 1-based range, then,
 * inside one selection batch, renders each page's content operators and annotations so that the
 * font cache is filled. It finally wraps each cached OpenTypeFont in a Font and registers it in a
 * new FontCollection. The batch is ended even when rendering throws, and Fonts stays null until a
 * Visit call completes.
 */
namespace DraneZo.Text {
    public class FontAbsorber {
        private FontCollection fonts;
        public FontCollection Fonts {
            get {
                return this.fonts;
            }
        }
        public virtual void Visit(Document pdf, int startPage, int pageCount) {
            // Pages are numbered from 1; a pageCount of 0 is allowed and renders nothing.
            if (startPage < 1) {
                throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580904091), string.Format(StringDecoder2.GetString(1580904108), pageCount));
            }
            if (pageCount < 0) {
                throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580902769), string.Format(StringDecoder2.GetString(1580902666), pageCount));
            }
            // Example: startPage 3 with pageCount 4 covers pages 3 to 6 and needs at least 6
            // pages.
            if (startPage + pageCount - 1 > pdf.Pages.Count) {
                throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580902868), string.Format(StringDecoder2.GetString(1580902889), startPage + pageCount - 1, pdf.Pages.Count));
            }
            DefaultRenderSettings initializer = new DefaultRenderSettings();
            SelectionBatch _localLock = pdf.rawDocument.GetDocument().GetContext().GetSelectionBatch();
            _localLock.BeginBatch();
            try {
                for (int j = startPage; j < startPage + pageCount; j++) {
                    Page targetPage = pdf.Pages[j];
                    PageRenderer2 textState = new PageRenderer2(pdf.rawDocument, targetPage.rawPage, new EntryCollection10());
                    // Each page gets its own renderer, whose font, image and form caches are
                    // raised to 10000 before any operators run.
                    textState.SetClipped(true);
                    textState.GetContent().GetContext().GetCaches().GetFontCache().SetThreshold(10000);
                    textState.GetContent().GetContext().GetCaches().GetImageCache().SetLimit(10000);
                    textState.GetContent().GetContext().GetCaches().GetFormCache().SetCapacity(10000);
                    System.Collections.Generic.List<IContentWriter2> instructions = initializer.ReadContentOperatorsDetailed(targetPage.rawPage.GetContents().GetStream(), targetPage.rawPage, true, false);
                    AnnotationRendererBase.ExecuteContentOperators(textState, instructions);
                    initializer.RenderAnnotations(targetPage.rawPage, textState);
                    // Runs only after both the page content and its annotations have been
                    // rendered.
                    textState.EmbedTrueTypeFonts();
                }
                // An empty document gets an empty collection. The loop above does nothing in that
                // case, because the range check then allows only a pageCount of 0.
                if (pdf.Pages.Count == 0) {
                    this.fonts = new FontCollection(pdf);
                    return;
                }
                // Fonts are read from the font cache of page 1's context whatever range was
                // visited. Each cached OpenTypeFont becomes a Font initialized with its cache key.
                ThresholdCollectionFilter resources = pdf.Pages[1].rawPage.GetContext().GetCaches().GetFontCache();
                PdfObjectFactory.CreateStreamDictionary(pdf.Pages[1].rawPage, default(System.Nullable<bool>));
                this.fonts = new FontCollection(pdf);
                foreach (IFontHost target in resources.GetEntries().GetKeys()) {
                    foreach (OpenTypeFont targetFont in resources.GetEntries()[target].GetFonts()) {
                        Font sysFont = new Font(targetFont);
                        sysFont.Initialize(target, target);
                        this.fonts.RegisterFont(sysFont);
                    }
                }
            } finally {
                _localLock.EndBatch();
            }
        }
        /// <summary>
        /// Visits every page, from 1 to the current page count.
        /// </summary>
        public virtual void Visit(Document pdf) {
            int numberOfPages = pdf.Pages.Count;
            this.Visit(pdf, 1, numberOfPages);
        }
    }
}
