/*
 * Declares, by hiding the base Conversions field, pairs from every NoteFileType to the
 * PageDescriptionLanguageFileType types that GetFromArray yields for ExcludedTargetTypes plus Svg,
 * Svgz, Ps and Pcl. ConversionsProvider's list serves as its third steps.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using System.Linq;

internal sealed class ItemPairSource : ConversionPipeline2
{
    public ItemPairSource(ConverterSettings settings) : base(settings)
    {
    }

    public new static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetAll<NoteFileType>(),
        FileType.GetFromArray<PageDescriptionLanguageFileType>(PageDescriptionLanguageFileType.ExcludedTargetTypes
            .Concat(new FileType[] { PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz, PageDescriptionLanguageFileType.Ps, PageDescriptionLanguageFileType.Pcl }).ToArray()));

    protected override IEnumerable<ConversionHandler> GetThirdSteps() => ConversionsProvider.GetConversions();
}
