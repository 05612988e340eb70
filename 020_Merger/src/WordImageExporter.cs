using System.Collections.Generic;
using System.IO;
using ZenbeMex.Layout;
using ZenbeMex;
using ZenbeMex.Saving;

/// <summary>
/// Renders chosen word-processing pages to image streams, one per page.
/// </summary>
internal sealed class WordImageExporter : NotePageExporterBase
{
    public List<PageImage2> RenderPages(Stream input, RenderOptions2 imageContainer)
    {
        //Loading a document  
        var loadOptions = new WordsLoadOptions(imageContainer.bth(), imageContainer.cvn(), false);
        Document document = new WordsDocumentLoader(input, loadOptions).document;
        // The collector is made before the layout is updated so that it captures node positions
        // from the new layout; PageExtractor depends on it.
        ZenbeMex.Layout.LayoutCollector layoutCollector = new ZenbeMex.Layout.LayoutCollector(document);
        document.UpdatePageLayout();
        PageExtractor pageExtractor = new PageExtractor(layoutCollector);

        ImageSaveOptions op = new ImageSaveOptions(ExportFormatMapper.GetWordsSaveFormat(imageContainer.GetStyle()));
        op.Resolution = imageContainer.GetSpacing();
        // Each extracted page is a document of its own, so index 0 is always the page wanted.
        op.PageIndex = 0;         

        //Get pages collection
        var pages = imageContainer.all(document.PageCount);

        //Documents rendering
        List<PageImage2> pagesStreamsList = new List<PageImage2>();
        // Page numbers are passed to the extractor unchanged and kept as the result page number.
        foreach (var pageIndex in pages)
        {
            Document pageDocument = pageExtractor.GetPage(pageIndex);
            var stream = new MemoryStream();
            pageDocument.Save(stream, op);

            var pageFileStreamInfo = new PageImage2(pageIndex, stream);
            pagesStreamsList.Add(pageFileStreamInfo);
        }

        ResultPostProcessor.ajr(pagesStreamsList);
        return pagesStreamsList;
    }      
}
