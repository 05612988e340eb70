/*
 * A conversion pipeline from XPS, OXPS, PCL, PostScript and TeX to SVG and SVGZ. The first-step
 * iterator is owned by this pipeline, while the second and third are created without an owner.
 */
using System.Collections.Generic;

using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Page description language to svg converter.
/// </summary>
internal sealed partial class ImageSequences : ConversionPipeline2
{
    public ImageSequences(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Both lists are fixed arrays, so no file-type groups or exclusion lists are involved.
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
        new FileType[] { PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz });

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ImageBlockIterator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ImageTextIterator(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new ImageElementIterator(-2);
    }
}
