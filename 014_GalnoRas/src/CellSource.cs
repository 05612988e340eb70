/*
 * Defines a three-stage conversion pipeline for presentation input. The first stage runs a
 * presentation converter followed by a page-description-language converter, the second stage
 * yields nothing, and the third stage is taken from ConversionsProvider.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class CellSource : ConversionPipeline2
{
    public CellSource(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Pairs every presentation type with the page-description-language types listed here: the
    /// excluded target types plus Svg, Svgz, Ps and Pcl.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions
        = ConversionPair.SupportedFrom(FileType.GetAll<PresentationFileType>(), FileType.GetFromArray<PageDescriptionLanguageFileType>(PageDescriptionLanguageFileType.ExcludedTargetTypes.Concat<FileType>(new FileType[] { PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz, PageDescriptionLanguageFileType.Ps, PageDescriptionLanguageFileType.Pcl}).ToArray()));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        yield return new PresentationConverter(Settings);
        yield return new PageDescriptionLanguageConverter(Settings);
    }
    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        yield break;
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionsProvider.GetConversions();
    }
}
