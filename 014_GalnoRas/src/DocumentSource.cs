/*
 * Describes the page-description conversions this pipeline offers. Conversions pairs XPS, OXPS,
 * PCL, PS and TeX sources with a target set that FileType.GetFromArray computes from the type's
 * ExcludedTargetTypes plus SVG, SVGZ, PS and PCL. GetThirdSteps supplies the pipeline's handlers
 * from ConversionsProvider.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class DocumentSource : ConversionPipeline2
{
    public DocumentSource(ConverterSettings settings)
        : base(settings)
    {
    }

    /// <summary>
    /// This is static readonly, so the pair list is built once, when the type initializes, and
    /// every instance shares it.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        new FileType[]
        {
            PageDescriptionLanguageFileType.Xps,
            PageDescriptionLanguageFileType.Oxps,
            PageDescriptionLanguageFileType.Pcl,
            PageDescriptionLanguageFileType.Ps,
            PageDescriptionLanguageFileType.Tex
        },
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
