/*
 * Declares a three-stage pipeline with SVG as the target, taking its source types from
 * GetFromArray over PdfFileType.ExcludedSourceTypes. Only the third-stage enumerator receives this
 * pipeline as its owner; the first two are created without it.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class PdfSvgConverter : ConversionPipeline2
{
    public PdfSvgConverter(ConverterSettings settings) : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedSourceTypes), new FileType[] { PageDescriptionLanguageFileType.Svg });

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new RouteTailEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new RouteItemEnumerator(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new RouteStepEnumerator(-2) { owner = this };
    }
}
