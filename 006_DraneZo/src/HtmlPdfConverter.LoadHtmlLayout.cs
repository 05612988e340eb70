/*
 * Loads HTML from a stream into a PDF document through RenderHtml. In single-page mode it renders
 * twice: the first pass only counts pages, then the page height is set to that many page heights,
 * all pages are removed and the HTML is rendered again from the rewound stream. The helpers
 * resolve a base path for relative references, collect the folder paths of font sources, and copy
 * point-based margins into a margin holder in converted units.
 */
using System.Collections.Generic;

internal sealed partial class HtmlPdfConverter : HtmlConverterBase
{
    internal
    static
    IList<System.Drawing.PointF>
    LoadHtmlLayout(System.IO.Stream input
          , DraneZo.Document pdfDocument
          , DraneZo.HtmlLoadOptions htmlLoadOptions)
    {
        return LoadHtmlLayout(input
                    , pdfDocument
                    , htmlLoadOptions
                    , string.Empty);
    }

    private static
    string
    GetBasePath(DraneZo.HtmlLoadOptions htmlLoadOptions)
    {
        string fileBaseUrl
                = htmlLoadOptions.BasePath;
        // An empty base path falls back to the current directory with a trailing separator. A
        // value that is not a well-formed absolute URI is treated as a file path and made
        // absolute, and an absolute URI is returned unchanged.
        if (string.IsNullOrEmpty(fileBaseUrl))
            fileBaseUrl = System.IO.Directory.GetCurrentDirectory()
                          + System.IO.Path.DirectorySeparatorChar;
        else if (!System.Uri.IsWellFormedUriString(fileBaseUrl
                                                    , System.UriKind.Absolute))
        {
            fileBaseUrl = System.IO.Path.GetFullPath(fileBaseUrl);
        }
        return fileBaseUrl;
    }

    private static
    string[]
    GetFontFolders(DraneZo.Text.FontSourceCollection fontSources)
    {
        // Holds Count entries. Non-folder sources are skipped, and any slots they leave stay
        // null at the end.
        string[] fontFolderSearchPath
                 = new string[fontSources.Count];
        // Counts only folder sources, so it is also the number of leading non-null slots in the
        // result.
        int fontFolderSearchPathIndex = 0;
        // fill search path
        foreach (DraneZo.Text.FontSource fs in fontSources)
        {
            DraneZo.Text.FolderFontSource fsf
                                              = fs as DraneZo.Text.FolderFontSource;
            if (fsf == null)
                continue;
            fontFolderSearchPath[fontFolderSearchPathIndex] = fsf.FolderPath;
            ++fontFolderSearchPathIndex;
        }
        return fontFolderSearchPath;
    }

    private
    static
    string
    ReadSource(ref System.IO.Stream input)
    {
        // The reader is never disposed, so the stream stays open for the rewind or replacement
        // below.
        string source
                = (new System.IO.StreamReader(input))
                .ReadToEnd();
        // A seekable stream is rewound so it can be read again. Otherwise it is disposed and
        // replaced, through the ref parameter, by a UTF-8 in-memory copy of the text, which can
        // seek.
        if (input.CanSeek)
            input.Seek(0, System.IO.SeekOrigin.Begin);
        else
        {
            input.Dispose();
            input = new System.IO.MemoryStream(
             System.Text.Encoding.UTF8.GetBytes(source));
        }
        return source;
    }
    internal
    static
    System.Collections.Generic.IList<System.Drawing.PointF>
    LoadHtmlLayout(System.IO.Stream input
          , DraneZo.Document pdfDocument
          , DraneZo.HtmlLoadOptions htmlLoadOptions
          , string text)
    {
        // Single-page mode reads the input a second time, so a non-seekable stream is swapped for
        // a seekable copy before the first render. The returned text is ignored here.
        if (htmlLoadOptions.IsRenderToSinglePage && !input.CanSeek)
            ReadSource(ref input);
        RenderHtml(input, pdfDocument, htmlLoadOptions, text);
        if (htmlLoadOptions.IsRenderToSinglePage)
        {
            // By now the stream can seek, so this call brings it back to the start for the second
            // render.
            ReadSource(ref input);
            // Example: with PureHeight 800 and 3 pages from the first pass, Height becomes 2400,
            // and the second render uses a page three times as tall.
            htmlLoadOptions.PageInfo.Height
                = htmlLoadOptions.PageInfo.PureHeight
                  * pdfDocument.Pages.Count;
            // Removes the first page until none remain, so the second render starts from an empty
            // document.
            while (pdfDocument.Pages.Count > 0)
                pdfDocument.Pages.Delete(1);
            RenderHtml(input, pdfDocument, htmlLoadOptions, text);
        }
        // The result is always a new, empty list.
        return new List<System.Drawing.PointF>();
    }

    private static
    void
    ApplyMargins(DraneZo.MarginInfo source
          , PageMarginHolder margin)
    {
        // Each margin is cast to float and converted from points by UnitConverter before it is
        // stored.
        margin.GetTop().SetValue(UnitConverter.FromPoints((float)source.Top));
        margin.GetLeft().SetValue(UnitConverter.FromPoints((float)source.Left));
        margin.GetRight().SetValue(UnitConverter.FromPoints((float)source.Right));
        margin.GetBottom().SetValue(UnitConverter.FromPoints((float)source.Bottom));
    }
}
