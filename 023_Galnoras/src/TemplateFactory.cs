/*
 * Picks the template class for a document by its type, with one overload for each kind of data: a
 * DataSet, an array of DataTables or an array of streams. Word documents get
 * WordsTemplateExtractor and PDFs get PdfTemplateBuilder, while slides and cells get their own
 * builders. Any other type yields null, so callers have to check the result.
 */
using Galnoras.Common;
using Galnoras.Engine.Documents;
using System;
using System.Data;
using System.IO;

internal static class TemplateFactory
{
    public static ITemplate CreateFiller(IDocument document, DataSet dataTables)
    {
        switch (document.Type)
        {
            case DocumentType.Slides:       return new SlidesTemplateBuilder(document, dataTables);
            case DocumentType.Words:        return new WordsTemplateExtractor(document, dataTables);
            case DocumentType.Pdf:          return new PdfTemplateBuilder(document, dataTables);
            case DocumentType.Cells:        return new CellsTemplateBuilder(document, dataTables);

            default: return null;
        }
    }

    public static ITemplate CreateFiller(IDocument document, DataTable[] dataTables)
    {
        switch (document.Type)
        {
            case DocumentType.Words:        return new WordsTemplateExtractor(document, dataTables);
            case DocumentType.Pdf:          return new PdfTemplateBuilder(document, dataTables);
            case DocumentType.Slides:       return new SlidesTemplateBuilder(document, dataTables);
            case DocumentType.Cells:        return new CellsTemplateBuilder(document, dataTables);

            default: return null;
        }
    }

    public static ITemplate CreateFiller(IDocument document, Stream[] dataStreams)
    {
        switch (document.Type)
        {
            case DocumentType.Words:        return CreateWordsFiller(document, dataStreams);
            case DocumentType.Pdf:          return new PdfTemplateBuilder(document, dataStreams);
            case DocumentType.Slides:       return new SlidesTemplateBuilder(document, dataStreams);
            case DocumentType.Cells:        return new CellsTemplateBuilder(document, dataStreams);

            default: return null;
        }
    }

    /// <summary>
    /// The stream overload sends Word documents through this helper, which builds the same
    /// WordsTemplateExtractor that the other overloads create directly.
    /// </summary>
    private static ITemplate CreateWordsFiller(IDocument word, Stream[] dataStreams)
    {
        return new WordsTemplateExtractor(word, dataStreams);
    }
}
