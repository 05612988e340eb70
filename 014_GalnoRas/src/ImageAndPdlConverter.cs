/*
 * Defines a three-stage pipeline from images (minus excluded source types) plus EPS, SVG and CGM
 * to the PDF targets outside the excluded list. The pairs are built with UnsupportedFrom. Each
 * stage yields its parts in a fixed order, running from source or options through page and layout
 * to output.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class ImageAndPdlConverter : ConversionPipeline2
{
    public static readonly IEnumerable<ConversionPair>
        Conversions = ConversionPair.UnsupportedFrom(FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedSourceTypes)
            .Concat(new FileType[] { PageDescriptionLanguageFileType.Eps, PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Cgm }), FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedTargetTypes));

    public ImageAndPdlConverter(ConverterSettings settings)
        : base(settings) { }
    /// <summary>
    /// Every step receives GetSettings, so all of them share this converter's settings.
    /// </summary>
    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        yield return new ImageSourceStep(GetSettings());
        yield return new ImagePageStep(GetSettings());
        yield return new PdfLayoutStep(GetSettings());
        yield return new PdfOutputStep(GetSettings());
    }
    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        yield return new ImageOptionsSegment<ConvertOptions>();
        yield return new ImagePageSegment();
        yield return new ImageLayoutSegment();
        yield return new PdfOutputSegment();
    }
    /// <summary>
    /// The handlers run in the same source-to-output order as the steps and segments, starting with
    /// the settings handler.
    /// </summary>
    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        yield return new SettingsHandler(GetSettings());
        yield return new PageHandler();
        yield return new LayoutHandler();
        yield return new OutputHandler();
    }
}
