/*
 * Builds one document from several sources: each source is loaded with its own format and file
 * name, then appended whole or page by page onto an emptied document. The combined result is
 * page-limited and exported to the destination format as a stream.
 */
using ZenbeMex;
using ZenbeMex.Layout;
using GalnoRas.Merger.Domain;
using GalnoRas.Merger.Exceptions;
using System.Collections.Generic;
using System.IO;

internal sealed class DocumentMerger2 : DocumentExporter, IDiagramMerger
{
    /// <summary>
    /// Creates one document using source parts.
    /// </summary>
    /// <param name="parts">Document parts.</param>
    /// <param name="destinationFormat">Result document format.</param>
    /// <returns>Created document.</returns>
    public Stream MergeDocuments(List<DocumentSource> parts, FileFormat2 destinationFormat)
    {
        Document resultDoc = new WordsDocumentLoader().Instance;
        // The loader's new document is stripped of all children, so only appended content reaches
        // the result.
        resultDoc.RemoveAllChildren();

        for (int i = 0; i < parts.Count; i++)
        {
            var loadOptions = new WordsLoadOptions(parts[i].GetFileFormat(), parts[i].GetFileName(), false);
            Document src = new WordsDocumentLoader(parts[i].GetStream(), loadOptions).Instance;

            // A null or empty page list appends the whole source; otherwise pages are appended in
            // list order, and a repeated index is appended again.
            List<int> pages = parts[i].GetPageRange(src.PageCount);
            if (pages == null || pages.Count == 0)
            {
                resultDoc.AppendDocument(src, ImportFormatMode.KeepSourceFormatting);
                continue;
            }

            var collector = new LayoutCollector(src);
            src.UpdatePageLayout();
            //select pages
            PageExtractor pageSplitter = new PageExtractor(collector);
            foreach (int idx in pages)
            {
                Document part = pageSplitter.GetPage(idx);
                resultDoc.AppendDocument(part, ImportFormatMode.KeepSourceFormatting);
            }
        }
        // LimitPages runs once on the merged result, after every part is appended.
        resultDoc = DocumentExporter.LimitPages(resultDoc);
        return DocumentExporter.ExportToStream(destinationFormat, resultDoc);
    }

}
