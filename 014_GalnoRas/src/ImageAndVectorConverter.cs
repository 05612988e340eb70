/*
 * A pipeline whose conversion list is built with UnsupportedFrom. It covers image sources plus
 * EPS, SVG, SVGZ and CGM, against PostScript and PCL targets. All three step methods return new
 * iterators created with -2 and owned by this pipeline.
 */
using System.Collections.Generic;
using System.Linq;

using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Image and vector converter.
/// </summary>
internal sealed partial class ImageAndVectorConverter : ConversionPipeline2
{
    public ImageAndVectorConverter(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// This list uses UnsupportedFrom where the other pipelines use SupportedFrom. The image
    /// sources come from GetFromArray with the excluded source list.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.UnsupportedFrom(
        FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedSourceTypes)
            .Concat<FileType>(new FileType[]
            {
                PageDescriptionLanguageFileType.Eps,
                PageDescriptionLanguageFileType.Svg,
                PageDescriptionLanguageFileType.Svgz,
                PageDescriptionLanguageFileType.Cgm
            }),
        new FileType[] { PageDescriptionLanguageFileType.Ps, PageDescriptionLanguageFileType.Pcl });

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ImageSourceEnumerable(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ImageTargetEnumerable(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new ImageOptionEnumerable(-2) { owner = this };
    }
}
