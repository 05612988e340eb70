/*
 * Represents an ICO input loaded as a frame-counting image from the request stream, with its
 * metadata exposed through IcoDocumentInfo.
 */
using GalnoRas.Conversion.Contracts;

internal sealed class IcoDocument : FrameCountingImage
{
    internal IcoDocument(ConvertRequestBuilder builder) : base(builder, new ConverterRegistry())
    {
    }

    internal IcoDocument(ConvertRequestBuilder builder, LoadSettings settings) : base(builder, settings)
    {
    }

    public override void Load()
    {
        document = DocumentLoader2.LoadImage(Stream);
    }

    public override IDocumentInfo DocumentInfo => new IcoDocumentInfo(GetDocument(), FileType, Stream);
}
