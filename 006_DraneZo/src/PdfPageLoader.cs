/*
 * Converts one page of a PDF stream into a list of SizedItem entries. The stream is opened as a
 * Document, the 1-based page number is checked, and ProcessDocument runs with save options that
 * list only that page. The finally blocks are nested so font substitution and font cache cleanup
 * happen before the document is disposed.
 */
using System.Collections.Generic;
using System.IO;
using DraneZo;

internal sealed class PdfPageLoader : PdfConversionHelper, IStreamReader4
{
    /// <summary>
    /// Save options that carry an explicit list of pages and fix the format to SaveFormat.Garmenix.
    /// </summary>
    private sealed class PageSelectionSaveOptions : UnifiedSaveOptions, IPageSetOptions
    {
        private int[] savedPages;

        internal PageSelectionSaveOptions()
        {
            hkqr = SaveFormat.Garmenix;
        }

        public int[] ExplicitListOfSavedPages
        {
            get
            {
                return savedPages;
            }
            set
            {
                savedPages = value;
            }
        }
    }

    public List<SizedItem> ReadEntries(Stream stream, int pageNumber)
    {
        PageRenderer2 renderer = null;
        int processed = 0;
        Document document = new Document(stream);
        try
        {
            // A number below 1 or above the page count throws NamedCounter with that count.
            if (pageNumber < 1 || pageNumber > document.Pages.Count)
            {
                throw new NamedCounter(StringDecoder2.GetString(1580271632), document.Pages.Count);
            }
            try
            {
                PageSelectionSaveOptions options = new PageSelectionSaveOptions();
                options.ExplicitListOfSavedPages = new int[1] { pageNumber };
                // ProcessDocument may set renderer through the ref argument, and the finally block
                // below checks it.
                List<SizedItem> list = PdfConversionHelper.ProcessDocument(document, ref renderer, options, ref processed, true);
                if (list == null)
                {
                    list = new List<SizedItem>();
                }
                // On a normal return the caller always gets at least one entry; an empty result
                // becomes a single 595 by 842 item.
                if (list.Count == 0)
                {
                    list.Add(new SizedItem(595f, 842f));
                }
                return list;
            }
            finally
            {
                if (renderer != null && renderer.IsMarked())
                {
                    renderer.SubstituteFonts();
                }
                FontCacheCleaner.gtjn();
            }
        }
        finally
        {
            document.Dispose();
        }
    }
}
