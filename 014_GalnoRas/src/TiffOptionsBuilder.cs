/*
 * Builds Aspose.Slides TIFF options for presentation images. DPI comes from the requested
 * resolutions and compression is fixed to LZW. Hidden-slide and notes/comments layout settings
 * come from the presentation load options, or from defaults when the load options are of another
 * type.
 */
using Aspose.Slides.Export;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class TiffOptionsBuilder : ImageConverterBase<Aspose.Slides.Presentation, TiffOptions>
{
    public TiffOptionsBuilder(LoadOptions loadOptions)
        : base(loadOptions)
    {
    }

    public override TiffOptions CreateOptions(Aspose.Slides.Presentation _, ConvertOptions o)
    {
        // Compression is always LZW, whatever the convert options ask for.
        TiffOptions tiffOptions = new TiffOptions
        {
            DpiX = (uint)((ImageConvertOptions)o).HorizontalResolution,
            DpiY = (uint)((ImageConvertOptions)o).VerticalResolution,
            CompressionType = TiffCompressionTypes.LZW
        };
        PresentationLoadOptions presentationLoadOptions = (LoadOptions is PresentationLoadOptions) ? ((PresentationLoadOptions)LoadOptions) : new PresentationLoadOptions();
        tiffOptions.ShowHiddenSlides = presentationLoadOptions.ShowHiddenSlides;
        tiffOptions.SlidesLayoutOptions = (ISlidesLayoutOptions)SlideExporter.BuildNotesCommentsOptions(presentationLoadOptions);

        return tiffOptions;
    }
}
