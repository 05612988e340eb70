/*
 * Replaces text on PDF pages from a table of replacements keyed by token. ProcessPages gathers the
 * page numbers listed by every replacement and visits each page once, in ascending order, through
 * gsuz with one shared absorber, freeing page memory after each visit. ProcessOperators extracts a
 * page's glyph chunks and writes new text over the old for each chunk whose token has a
 * replacement.
 */
using System.Collections.Generic;
using DraneZo;

internal sealed class PdfPageRewriter : gom
{
    /// <summary>
    /// Replaces text on the pages of a document.
    /// </summary>
    private sealed partial class PdfPageProcessor : vpy
    {
        private DraneZo.Document document;
        /// <summary>
        /// Keyed by the token value read from each glyph chunk; each value supplies both the pages
        /// it touches and the replacement text.
        /// </summary>
        private Dictionary<int, ytz> replacements;

        public void ProcessPages()
        {
            // Distinct page numbers: arrays {3, 1} and {1, 2} give [3, 1, 2], which sorts to [1,
            // 2, 3].
            var pages = new List<int>();
            foreach (var item in this.replacements.Keys)
            {
                var glyphs = this.replacements[item].__n892acdb69af782340f2908f9();
                for (var i = 0; i < glyphs.Length; i++)
                {
                    var pageNumber = glyphs[i];
                    if (!pages.Contains(pageNumber))
                    {
                        pages.Add(pageNumber);
                    }
                }
            }
            pages.Sort();
            var absorber = kwf.cxdl();
            foreach (var pn in pages)
            {
                var pg = this.document.Pages.gyou(pn);
                this.gsuz(pg, absorber);
                // Memory is released right after each page is processed rather than after the
                // loop.
                pg.FreeMemory();
                if (pg.gyky != null) pg.gyky.FreeMemory();
            }
        }

        public void ProcessOperators(Page page, 
            OperatorCollection operatorCollection, Resources resources)
        {
            // A null or empty operator list ends the call before any extractor is created.
            if (operatorCollection == null || operatorCollection.Count == 0)
            {
                return;
            }
            var extractor = new kwi(page, resources, operatorCollection);
            zlp[] l = extractor.cxer(
                string.Empty, false);
            var currentChunk = extractor.cxem();
            currentChunk.fwhr();

            try
            {
                // loop all chunks
                foreach (zlp vvector in l)
                {
                    // loop each vector
                    for (var i = 0; i < vvector.gmea.Length; i++)
                    {
                        var glyphChunk = vvector.gmea[i];
                        var token = glyphChunk.cjpm().ghzk();
                        if (this.replacements.ContainsKey(token.__na426081b655293352d867d6a()))
                        {
                            var newTextToReplace = this.replacements[
                                token.__na426081b655293352d867d6a()].__n270fe7b6dedd521ec9da4a35();
                            var oldValue = glyphChunk.cjnk.__n8722110b138ad82985b87242(
                                newTextToReplace).__n97d2732352ffeddea79d4d53();
                            // fwhr and fwhs come in pairs: leaving a chunk calls fwhs on it before
                            // fwhr on the next one, and the finally block calls fwhs on the last
                            // chunk even when an exception escapes.
                            if (glyphChunk.cjnj != currentChunk)
                            {
                                currentChunk.fwhs();
                                currentChunk = glyphChunk.cjnj;
                                currentChunk.fwhr();
                            }
                            glyphChunk.cjpy(newTextToReplace, oldValue, true);
                            // A ptp replacement gets one further call on the chunk after its text
                            // is set.
                            if (newTextToReplace is ptp)
                            {
                                glyphChunk.__n15c5ec47adefc72d65a6e3b3();
                            }
                        }
                    }
                }
            }
            finally
            {
                currentChunk.fwhs();
            }
        }
    }
}
