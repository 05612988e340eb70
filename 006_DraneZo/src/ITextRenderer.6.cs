/// <summary>
/// Declares fourteen Render overloads in two sets of seven with matching inputs: the first set also
/// takes an output path string and returns an OperationResult, and the second returns a
/// cvl&lt;MarkupDocument&gt;. In each set the source is a MarkupDocument, an Alignment or a content
/// string; the content string alone may come with a base URI, and the Alignment and string sources
/// may add ReaderOptions. Every overload takes eif options and an ner device.
/// </summary>
internal interface ITextRenderer
{
    OperationResult Render(MarkupDocument document, eif options, ner device, string outputPath);
    OperationResult Render(Alignment source, eif options, ner device, string outputPath);
    OperationResult Render(Alignment source, ReaderOptions readerOptions, eif options, ner device, string outputPath);
    OperationResult Render(string content, eif options, ner device, string outputPath);
    OperationResult Render(string content, ReaderOptions readerOptions, eif options, ner device, string outputPath);
    OperationResult Render(string content, string baseUri, eif options, ner device, string outputPath);
    OperationResult Render(string content, string baseUri, ReaderOptions readerOptions, eif options, ner device, string outputPath);
    cvl<MarkupDocument> Render(MarkupDocument document, eif options, ner device);
    cvl<MarkupDocument> Render(Alignment source, eif options, ner device);
    cvl<MarkupDocument> Render(Alignment source, ReaderOptions readerOptions, eif options, ner device);
    cvl<MarkupDocument> Render(string content, eif options, ner device);
    cvl<MarkupDocument> Render(string content, ReaderOptions readerOptions, eif options, ner device);
    cvl<MarkupDocument> Render(string content, string baseUri, eif options, ner device);
    cvl<MarkupDocument> Render(string content, string baseUri, ReaderOptions readerOptions, eif options, ner device);
}
