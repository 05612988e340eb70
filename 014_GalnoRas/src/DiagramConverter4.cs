/*
 * Defines a conversion pipeline that pairs diagram sources from
 * DiagramFileType.ExcludedSourceTypes with PDF targets from PdfFileType.ExcludedTargetTypes.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class DiagramConverter4 : ConversionPipeline2
{
    public DiagramConverter4(ConverterSettings settings) : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<DiagramFileType>(DiagramFileType.ExcludedSourceTypes),
        FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedTargetTypes));

    /// <summary>
    /// The third-stage handlers are whatever ConverterSettingsFactory enumerates for this
    /// pipeline's current settings.
    /// </summary>
    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConverterSettingsFactory.EnumerateItems(GetSettings());
    }
}
