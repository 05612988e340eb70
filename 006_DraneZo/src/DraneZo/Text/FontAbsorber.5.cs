/*
 * Collects the fonts used on a range of pages of a document. Visit checks the one-based range and
 * takes the document lock. It then parses and executes each page's content through a processor
 * whose font, image and form caches allow up to 10000 entries, ending processing even if execution
 * throws. The fonts are then read from page 1's font cache: each cache key is used both as
 * document node and as font program to initialize a Font for every composite font under it. The
 * lock is released in all cases, and a document with no pages yields an empty collection.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    public class FontAbsorber
    {
        private FontCollection fonts;

        public FontCollection Fonts
        {
            get
            {
                return fonts;
            }
        }

        public virtual void Visit(Document pdf, int startPage, int pageCount)
        {
            if (startPage < 1)
            {
                // pageCount 0 is allowed and processes no pages.
                throw new ArgumentOutOfRangeException(StringTable.Get(516778530), string.Format(StringTable.Get(516778551), pageCount));
            }
            if (pageCount < 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.Get(516778572), string.Format(StringTable.Get(516778577), pageCount));
            }
            // The last page, startPage + pageCount - 1, must exist. For example, startPage 2 with
            // pageCount 3 needs at least 4 pages.
            if (startPage + pageCount - 1 > pdf.Pages.Count)
            {
                throw new ArgumentOutOfRangeException(StringTable.Get(516778735), string.Format(StringTable.Get(516778740), startPage + pageCount - 1, pdf.Pages.Count));
            }
            OperatorParser parser = new OperatorParser();
            Matrix22 documentLock = pdf.EngineDocument.GetCatalog().GetChildren().GetLock();
            documentLock.Enter();
            try
            {
                for (int i = startPage; i < startPage + pageCount; i++)
                {
                    Page page = pdf.Pages[i];
                    MatrixFactory processor = new MatrixFactory(pdf.EngineDocument, page.EnginePage, new DefaultStatementRunner());
                    processor.BeginProcessing(true);
                    processor.GetState().GetChildren().GetResources().GetFontCache().SetLimit(10000);
                    processor.GetState().GetChildren().GetResources().GetImageCache().SetLimit(10000);
                    processor.GetState().GetChildren().GetResources().GetFormCache().SetLimit(10000);
                    try
                    {
                        List<IContentNode> operators = parser.Parse(page.EnginePage.GetContents().GetData(), page.EnginePage, true, false);
                        OperatorExecutor.Execute(processor, operators);
                        parser.ProcessPage(page.EnginePage, processor);
                    }
                    finally
                    {
                        processor.EndProcessing();
                    }
                }
                if (pdf.Pages.Count == 0)
                {
                    fonts = new FontCollection(pdf);
                    return;
                }
                PageFontCache fontCache = pdf.Pages[1].EnginePage.GetChildren().GetResources().GetFontCache();
                FontLoader.ResolveFonts(pdf.Pages[1].EnginePage, null);
                fonts = new FontCollection(pdf);
                foreach (IElementStyle2 key in fontCache.GetEntries().Keys())
                {
                    foreach (CompositeFont compositeFont in fontCache.GetEntries()[key].GetFonts())
                    {
                        // The face-based constructor's flags are overwritten by Initialize, which
                        // takes name, embedding and subset state from the cache key.
                        Font font = new Font(compositeFont);
                        font.Initialize(key, key);
                        fonts.AppendFont(font);
                    }
                }
            }
            finally
            {
                documentLock.Exit();
            }
        }

        /// <summary>
        /// Covers every page. For an empty document, Visit(pdf, 1, 0) passes all range checks and
        /// produces an empty collection.
        /// </summary>
        public virtual void Visit(Document pdf)
        {
            int count = pdf.Pages.Count;
            Visit(pdf, 1, count);
        }
    }
}
