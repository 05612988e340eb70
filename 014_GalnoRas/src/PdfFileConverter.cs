/*
 * Declares, hiding the base Conversions field, pairs from the PdfFileType types GetFromArray
 * yields for ExcludedSourceTypes to Ps and Pcl. ConversionsProvider's list serves as its third
 * steps.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed class PdfFileConverter : ConversionPipeline2
{
    public PdfFileConverter(ConverterSettings settings)
        : base(settings)
    {
    }

    public new static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedSourceTypes),
        new FileType[] { PageDescriptionLanguageFileType.Ps, PageDescriptionLanguageFileType.Pcl });

    protected override IEnumerable<ConversionHandler> GetThirdSteps() => ConversionsProvider.GetConversions();
}
