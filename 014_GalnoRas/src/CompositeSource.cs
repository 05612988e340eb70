/*
 * Declares a conversion pipeline that pairs every presentation file type with the presentation
 * types in PresentationFileType.ExcludedTargetTypes as targets, and whose third steps come from
 * the presentation-to-PDF helper applied to the pipeline's settings.
 */
#pragma warning disable 1591

using System.Collections.Generic;

using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class CompositeSource : ConversionPipeline2
{
    public CompositeSource(ConverterSettings converterSettings)
        : base(converterSettings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetAll<PresentationFileType>(),
        FileType.GetFromArray<PresentationFileType>(PresentationFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return SourceExtensions.GetPresentationToPdf(GetSettings());
    }
}
