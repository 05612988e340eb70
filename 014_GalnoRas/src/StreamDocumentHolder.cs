/*
 * A loaded document whose document is the raw source stream itself, reported as a single page.
 */
using System.IO;

internal sealed class StreamDocumentHolder : LoadedDocument<Stream>
{
    public StreamDocumentHolder(ConvertRequestBuilder a)
        : base(a, new ConverterRegistry())
    {
    }

    public StreamDocumentHolder(ConvertRequestBuilder a, LoadSettings b)
        : base(a, b)
    {
    }

    public override void Initialize()
    {
        // There is no parsing: the same stream object serves as the document.
        document = GetSourceStream();
    }

    public override int GetPageCount2()
    {
        return 1;
    }
}
