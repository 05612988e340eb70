/// <summary>
/// Sets up a PPT-to-PDF conversion job from either a file path or a stream. An optional callback
/// can adjust the presentation load options. The load options it creates fix the format to PPT, and
/// the convert options are default PDF settings.
/// </summary>
internal sealed class PresentationToPdfConverter : TypedConversionJob<GalnoRas.Conversion.Options.Load.PresentationLoadOptions, GalnoRas.Conversion.Options.Convert.PdfConvertOptions>
{
    public PresentationToPdfConverter(string file, global::System.Action<GalnoRas.Conversion.Options.Load.PresentationLoadOptions> configure = null) : base(GalnoRas.Conversion.FileTypes.PresentationFileType.Ppt, GalnoRas.Conversion.FileTypes.PdfFileType.Pdf, file, configure)
    {
    }

    /// <summary>
    /// The stream constructor passes an extra false argument to the base that the path constructor
    /// does not.
    /// </summary>
    public PresentationToPdfConverter(global::System.IO.Stream stream, global::System.Action<GalnoRas.Conversion.Options.Load.PresentationLoadOptions> configure = null) : base(GalnoRas.Conversion.FileTypes.PresentationFileType.Ppt, GalnoRas.Conversion.FileTypes.PdfFileType.Pdf, stream, configure, false)
    {
    }

    protected internal override GalnoRas.Conversion.Options.Load.PresentationLoadOptions CreateLoadOptions()
    {
        // Format is set to PPT to match the source type given to the base constructors.
        return new GalnoRas.Conversion.Options.Load.PresentationLoadOptions
        {
            Format = GalnoRas.Conversion.FileTypes.PresentationFileType.Ppt
        };
    }

    protected internal override GalnoRas.Conversion.Options.Convert.PdfConvertOptions CreateConvertOptions()
    {
        return new GalnoRas.Conversion.Options.Convert.PdfConvertOptions();
    }
}
