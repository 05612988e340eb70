/*
 * Declares a pipeline to page-description formats whose third stage comes from
 * ConversionsProvider. Its sources are the word-processing types picked from ExcludedSourceTypes
 * plus the Log and Sql database types.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class PageDescriptionConverter3 : ConversionPipeline2
{
    public PageDescriptionConverter3(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Svg, Svgz, Ps and Pcl are appended to the array passed to GetFromArray, so they are handled
    /// exactly like the ExcludedTargetTypes entries when targets are chosen.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedSourceTypes)
            .Concat<FileType>(new FileType[] { DatabaseFileType.Log, DatabaseFileType.Sql }),
        FileType.GetFromArray<PageDescriptionLanguageFileType>(
            PageDescriptionLanguageFileType.ExcludedTargetTypes.Concat<FileType>(new FileType[]
            {
                PageDescriptionLanguageFileType.Svg,
                PageDescriptionLanguageFileType.Svgz,
                PageDescriptionLanguageFileType.Ps,
                PageDescriptionLanguageFileType.Pcl
            }).ToArray())
    );

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionsProvider.GetConversions();
    }
}
