/*
 * Registers conversions from diagram types to page description language targets, and supplies the
 * three step sequences of the pipeline. The first two sequences are enumerators owned by this
 * instance, and the third comes from ConversionsProvider.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class DiagramConverter2 : ConversionPipeline2
{
    public DiagramConverter2(ConverterSettings settings) : base(settings) { }

    /// <summary>
    /// The target list comes from GetFromArray applied to ExcludedTargetTypes joined with Svg,
    /// Svgz, Ps and Pcl. ToArray materializes that combined sequence before the call.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<DiagramFileType>(DiagramFileType.ExcludedSourceTypes),
        FileType.GetFromArray<PageDescriptionLanguageFileType>(
            PageDescriptionLanguageFileType.ExcludedTargetTypes.Concat<FileType>(new FileType[]
            {
                PageDescriptionLanguageFileType.Svg,
                PageDescriptionLanguageFileType.Svgz,
                PageDescriptionLanguageFileType.Ps,
                PageDescriptionLanguageFileType.Pcl
            }).ToArray()));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        // Setting owner gives the enumerator access to this converter instance.
        return new SortFieldEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new SortEntryEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionsProvider.GetConversions();
    }
}
