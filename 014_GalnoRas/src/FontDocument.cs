/// <summary>
/// Loads a font from the whole source stream and always reports a single page. LoadDocument copies
/// the stream to an array and passes it, with the file type cast to FontFileType, to
/// DocumentLoader2.LoadFont. GetDocumentInfo builds font info from that same type and stream.
/// </summary>
internal sealed class FontDocument : LoadedDocument<Aspose.Font.Font> {
    public FontDocument(ConvertRequestBuilder request) : base(request, new ConverterRegistry()) {
    }

    public FontDocument(ConvertRequestBuilder request, LoadSettings settings) : base(request, settings) {
    }

    public override int GetPageCount2() => 1;

    public override void LoadDocument() {
        document = DocumentLoader2.LoadFont(((LoadedDocument<Aspose.Font.Font>)this).GetSourceStream().ToArray(),
            (GalnoRas.Conversion.FileTypes.FontFileType)((LoadedDocument<Aspose.Font.Font>)this).GetFileType());
    }

    public override GalnoRas.Conversion.Contracts.IDocumentInfo GetDocumentInfo() =>
        new GalnoRas.Conversion.Contracts.FontDocumentInfo(((LoadedDocument<Aspose.Font.Font>)this).GetFileType(),
            ((LoadedDocument<Aspose.Font.Font>)this).GetSourceStream());
}
