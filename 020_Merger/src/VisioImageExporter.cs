using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Aspose.Diagram.Saving;

/// <summary>
/// Renders chosen diagram pages to image streams, one stream per page.
/// </summary>
internal sealed class VisioImageExporter : NotePageExporterBase
{
    public List<PageImage2> RenderPages(Stream input, RenderOptions2 imageContainer)
    {
        // Page size, resolution and format all come from the render options.
        var loadOptions = new DiagramLoadOptions(imageContainer.bth(), imageContainer.cvn());
        var diagram = new DiagramLoader2(input, loadOptions).document;
        var imageOptions = new ImageSaveOptions(ExportFormatMapper.GetDiagramSaveFormat(imageContainer.GetStyle()));
        imageOptions.CompositingQuality = CompositingQuality.HighQuality;
        imageOptions.ImageBrightness = 1;
        imageOptions.DefaultFont = ResourceStrings.bap(-1934669869);
        // Only one page is rendered per Save call; the loop below moves the index.
        imageOptions.PageCount = 1;
        imageOptions.PageIndex = 1;
        imageOptions.Resolution = imageContainer.GetSpacing();

        // A4 is used unless both given dimensions are positive; one positive value alone is
        // ignored.
        PageSize ps = new PageSize(PaperSizeFormat.A4);
        if (imageContainer.GetLeading() > 0 && imageContainer.GetTrailing() > 0)
            ps = new PageSize(imageContainer.GetLeading(), imageContainer.GetTrailing());

        imageOptions.Resolution = imageContainer.GetSpacing();
        imageOptions.PageSize = ps;
        imageOptions.SaveForegroundPagesOnly = true;
        imageOptions.InterpolationMode = InterpolationMode.Default;
        imageOptions.JpegQuality = 90;
        imageOptions.PixelOffsetMode = PixelOffsetMode.HighQuality;
        imageOptions.Scale = 1;
        imageOptions.SmoothingMode = SmoothingMode.HighQuality;
        imageOptions.TiffCompression = TiffCompression.Ccitt3;

        //Get pages collection
        var pages = imageContainer.all(diagram.Pages.Count);
        // Each entry pairs a one-based page number with its image stream.
        List <PageImage2> pagesStreamsList = new List<PageImage2>();        

        //Documents rendering
        foreach (var pageIndex in pages)
        {
            var stream = new MemoryStream();
            // Requested page numbers are one-based and Aspose.Diagram page indexes are zero-based,
            // so page 3 renders index 2.
            imageOptions.PageIndex = pageIndex - 1;
            diagram.Save(stream, imageOptions);

            // Adding one turns the index back into the page number that was asked for.
            var pageFileStreamInfo = new PageImage2(imageOptions.PageIndex + 1, stream);
            pagesStreamsList.Add(pageFileStreamInfo);
        }

        ResultPostProcessor.ajr(pagesStreamsList);
        return pagesStreamsList;
    }
}
