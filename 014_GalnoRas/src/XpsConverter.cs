internal sealed partial class XpsConverter : ConverterBase<ProtectedPresentationLoader, GalnoRas.Conversion.Options.Convert.PageDescriptionLanguageConvertOptions> {
    public XpsConverter(ConversionRequest request) : base(request) {
    }

    /// <summary>
    /// Any type that PresentationFileSet can load may be saved as XPS.
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo =
        CreateSourceTargetPairs(PresentationFileSet.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[] { GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Xps });

    protected override void WriteOutput(ProtectedPresentationLoader source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default) {
        ProtectedPresentationLoader loader = source;
        // Saves the whole presentation as XPS, using options that CreateXpsOptions builds from
        // that same presentation.
        loader.GetDocument().Save(output, Aspose.Slides.Export.SaveFormat.Xps, CreateXpsOptions(loader.GetDocument()));
    }

    protected override void WritePage(ProtectedPresentationLoader source, System.IO.Stream output, int pageNumber, System.Threading.CancellationToken cancellationToken = default) {
        // Single-slide output is handed to SlideExporter with the requested page number, passing
        // SaveAsXps as the routine that writes a presentation to the stream.
        SlideExporter.ExportSingleSlide(source, output, pageNumber, SaveAsXps);
    }

    /// <summary>
    /// Performs the same save as WriteOutput, but for whichever presentation it is given, with XPS
    /// options built from that presentation.
    /// </summary>
    private void SaveAsXps(System.IO.Stream output, Aspose.Slides.Presentation presentation) {
        presentation.Save(output, Aspose.Slides.Export.SaveFormat.Xps, CreateXpsOptions(presentation));
    }
}
