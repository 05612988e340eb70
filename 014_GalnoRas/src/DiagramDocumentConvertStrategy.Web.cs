/*
 * Renders diagrams to HTML. Each page is saved through Aspose.Diagram with save options from the
 * base, decoded as UTF-8, stripped with a cleanup regex and wrapped in a page template. The
 * wrapped pages are then joined inside one document template and written as UTF-8. WriteOutput
 * does this for all pages and WritePage for a single page.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Internal;
using GalnoRas.Conversion.Options.Convert;
using Diagram = Aspose.Diagram.Diagram;

sealed class DiagramHtmlConverter : ConverterBase<DiagramDocument, WebConvertOptions>
{
    public DiagramHtmlConverter(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        CreateSourceTargetPairs(VisioConverterSettings.CanLoad, new FileType[] { WebFileType.Htm,
            WebFileType.Html });

    protected override void WriteOutput(DiagramDocument document, Stream stream,
        CancellationToken cancellationToken = new CancellationToken())
    {
        // The loop bound comes from the loaded document's own page count, while the rendering uses
        // the diagram returned here.
        var diagram = DiagramMasterPages.CreateMasterPages(document.GetDocument());
        var pages = new List<string>();
        for (var pageIndex = 0; pageIndex < ((LoadedDocument<Diagram>)document).GetPageCount2(); pageIndex++)
        {
            pages.Add(this.RenderPage(diagram, pageIndex));
        }

        WriteHtml(pages, stream);
    }

    protected override void WritePage(DiagramDocument document, Stream stream, int pageNumber,
        CancellationToken cancellationToken = new CancellationToken())
    {
        // pageNumber is 1-based: page 3 extracts index 2 into its own diagram, which is then
        // rendered as that diagram's only page, index 0.
        var diagram = DiagramMasterPages.CreateMasterPage(document.GetDocument(), pageNumber - 1);
        WriteHtml(new List<string> { this.RenderPage(diagram, 0) }, stream);
    }

    private string RenderPage(Diagram diagram, int pageIndex)
    {
        using (Stream pageStream = new MemoryStream())
        {
            diagram.Save(pageStream, (Aspose.Diagram.Saving.SaveOptions)CreateSaveOptions(diagram, pageIndex));
            return Encoding.UTF8.GetString(StreamUtilities.ToByteArray(pageStream));
        }
    }

    private static void WriteHtml(List<string> pages, Stream stream)
    {
        var documentTemplate = Constants.HtmlDocumentTemplate;
        var pageTemplate = Constants.HtmlPageTemplate;
        var htmlPages = new List<string>();

        foreach (var page in pages)
        {
            // Whatever matches the cleanup pattern is removed before the page is placed into the
            // page template's {0} slot.
            var content = Regex.Replace(page, Constants.HtmlPageCleanupPattern, string.Empty);
            htmlPages.Add(string.Format(pageTemplate, content));
        }

        // Pages are concatenated with no separator. Any literal braces in either template must be
        // doubled for string.Format to accept them.
        var html = string.Format(documentTemplate, string.Join(string.Empty, htmlPages.ToArray()));
        var bytes = Encoding.UTF8.GetBytes(html);
        stream.Write(bytes, 0, bytes.Length);
    }
}
