/*
 * Wraps a raw Stream as a loaded document that always reports exactly one page. One constructor
 * passes a new ConverterRegistry to the base where the other passes load settings.
 */
using System.IO;

internal sealed class StreamDocumentLoader : LoadedDocument<Stream>
{
    public StreamDocumentLoader(ConvertRequestBuilder request) : base(request, new ConverterRegistry()) { }

    public StreamDocumentLoader(ConvertRequestBuilder request, LoadSettings loadSettings) : base(request, loadSettings) { }

    public override int GetPageCount2()
    {
        return 1;
    }
}
