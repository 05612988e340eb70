/*
 * Wraps an Aspose.PSD image as a loaded document. LoadDocument reads it from FileStream through
 * DocumentLoader2.LoadCadWithOptions with no load options. Document info is built from the image,
 * the stream and the file type, and the page count is fixed at 1.
 */
using System.IO;
using GalnoRas.Conversion.Contracts;

sealed class PsdDocument : LoadedDocument<Aspose.PSD.Image>
{
    internal PsdDocument(ConvertRequestBuilder builder)
        : base(builder, new ConverterRegistry())
    {
    }

    internal PsdDocument(ConvertRequestBuilder builder, LoadSettings settings)
        : base(builder, settings)
    {
    }

    public override void LoadDocument()
    {
        this.document = DocumentLoader2.LoadCadWithOptions((Stream)this.FileStream, (Aspose.PSD.LoadOptions)null);
    }

    public override IDocumentInfo GetDocumentInfo()
    {
        return new PsdDocumentInfo(this.GetDocument(), this.FileStream, this.FileType);
    }

    public override int GetPageCount2()
    {
        return 1;
    }
}
