/*
 * Declares an UnsupportedFrom pipeline, which marks image sources plus EPS and CGM as not
 * convertible to page description language targets. It supplies ConversionPipeline2 with three
 * step enumerators, and each of them holds a reference back to this pipeline.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class ConverterOptionsProvider : ConversionPipeline2
{
    public ConverterOptionsProvider(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Sources are the image types GetFromArray returns for ImageFileType.ExcludedSourceTypes plus
    /// Eps and Cgm. Targets come from PageDescriptionLanguageFileType.ExcludedTargetTypes joined
    /// with Svg, Svgz, Ps and Pcl, and that list is materialized with ToArray before GetFromArray
    /// receives it.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.UnsupportedFrom(
            System.Linq.Enumerable.Concat(
                FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedSourceTypes),
                new FileType[] { PageDescriptionLanguageFileType.Eps, PageDescriptionLanguageFileType.Cgm }
            ),
            FileType.GetFromArray<PageDescriptionLanguageFileType>(
                System.Linq.Enumerable.Concat(
                    PageDescriptionLanguageFileType.ExcludedTargetTypes,
                    new FileType[] { PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz, PageDescriptionLanguageFileType.Ps, PageDescriptionLanguageFileType.Pcl} ).ToArray()
                )
        );

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        // The hrq, hrm and hri initializers give each enumerator this pipeline instance, so steps
        // built later can reach it.
        return new ConverterItemEnumerator(-2) { hrq = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ConverterRecordEnumerator(-2) { hrm = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new ConverterOptionEnumerator(-2) { hri = this };
    }
}
