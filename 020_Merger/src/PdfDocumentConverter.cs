using System.IO;
using DraneZo;

internal sealed class PdfDocumentConverter : DocumentBase, IDocumentProcessor
{
    public PdfDocumentConverter() {
    }

    public Stream Convert(Stream stream, RangeOptions options) {
        PdfDocumentLoader loadOptions = new PdfDocumentLoader(options.GetFormat(), options.GetName());
        Document document = new PdfMergeSource(stream, loadOptions).document;
        Stream convertedStream = ConvertToWord(document, FileFormat2.Doc);
        PageRangeExtractor porter = new PageRangeExtractor();
        WordsLoadOptions saveOptions = new WordsLoadOptions(FileFormat2.Doc, options.GetName(), false);
        RangeOptions pdfOptions = new RangeOptions(FileFormat2.Ps, options.GetName(), options.GetIndex(), options.GetCount());
        return porter.TrimToPageRange(convertedStream, saveOptions, pdfOptions);
    }
}
