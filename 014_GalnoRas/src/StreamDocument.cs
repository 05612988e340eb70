/*
 * Represents a loaded document over a Stream that always reports one page. Load stores the result
 * of LoadDocument, and GetDocumentInfo builds an XmlDocumentInfo from the file type and file size.
 * The single-argument constructor supplies a new ConverterRegistry as its settings.
 */
using System.IO;
using GalnoRas.Conversion.Contracts;

internal sealed class StreamDocument : LoadedDocument<Stream>
{
    public StreamDocument(ConvertRequestBuilder request) : base(request, new ConverterRegistry())
    {
    }

    public StreamDocument(ConvertRequestBuilder request, LoadSettings settings) : base(request, settings)
    {
    }

    public override void Load()
    {
        document = LoadDocument();
    }

    public override IDocumentInfo GetDocumentInfo()
    {
        return new XmlDocumentInfo(GetFileType(), GetFileSize());
    }

    public override int GetPageCount2()
    {
        return 1;
    }
}
