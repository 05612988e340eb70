internal sealed partial class WebHtmlSaver : ConverterBase<ProtectedPresentationLoader, GalnoRas.Conversion.Options.Convert.WebConvertOptions>
{
    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo;

    static WebHtmlSaver()
    {
        // Built from PresentationFileSet.CanLoad sources and the Htm and Html targets; computed
        // once and shared by all instances.
        CanSaveTo = ConverterBase<ProtectedPresentationLoader, GalnoRas.Conversion.Options.Convert.WebConvertOptions>.CreateSourceTargetPairs(PresentationFileSet.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[2]
        {
            GalnoRas.Conversion.FileTypes.WebFileType.Htm,
            GalnoRas.Conversion.FileTypes.WebFileType.Html
        });
    }

    public WebHtmlSaver(ConversionRequest request)
        : base(request)
    {
    }

    protected override void WriteOutput(ProtectedPresentationLoader source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
    {
        // Saves the whole presentation as HTML, with options built from the same loaded
        // presentation.
        source.GetDocument().Save(output, Aspose.Slides.Export.SaveFormat.Html, CreateHtmlOptions(source.GetDocument()));
    }

    protected override void WritePage(ProtectedPresentationLoader source, System.IO.Stream output, int pageNumber, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
    {
        // Saves only the requested slide, passed as a one-element array, with the same HTML
        // options as the whole-document path.
        source.GetDocument().Save(output, new int[1] { pageNumber }, Aspose.Slides.Export.SaveFormat.Html, CreateHtmlOptions(source.GetDocument()));
    }
}
