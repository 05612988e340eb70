using System.IO;
using System.Linq;

/// <summary>
/// Loads a word-processing document from a stream, computes its page layout, and builds a new
/// document from every page whose number is absent from the source's page list, then exports that
/// document in the source's format. When the license check fails, the exported stream goes through
/// one more conversion before it is returned.
/// </summary>
internal sealed class DocumentPageExporter : DocumentExporter, FormatHandler {
    public DocumentPageExporter() {
    }

    public Stream RenderPagesToStream(Stream stream, ClonedSource source) {
        int page;
        WordsLoadOptions options = new WordsLoadOptions(source.GetFormat(), source.GetName(), false);
        ZenbeMex.Document document = new WordsDocumentLoader(stream, options).document;
        ZenbeMex.Layout.LayoutCollector collector = new ZenbeMex.Layout.LayoutCollector(document);
        // The collector is created before layout is updated so that the extractor can map content
        // to the pages that result.
        document.UpdatePageLayout();
        PageExtractor extractor = new PageExtractor(collector);
        ZenbeMex.Document result = null;
        for (page = 1; page <= document.PageCount; page++) {
            if (!source.all().Contains(page)) {
                ZenbeMex.Document pageDocument = extractor.GetPage(page);
                // Result starts as null, so AppendDocument receives null on the first page that is
                // kept.
                result = DocumentExporter.AppendDocument(result, pageDocument);
            }
        }

        // Detaches the collector from the document once all pages have been extracted.
        collector.Document = null;
        result = DocumentExporter.LimitPages(result);
        MemoryStream output = DocumentExporter.ExportToStream(source.GetFormat(), result);
        if (!GalnoRas.Merger.License.CheckLicense()) {
            return DocumentExporter.ConvertStream(output, source.GetFormat(), source.GetName());
        }

        return output;
    }
}
