/*
 * A pipeline that converts image types, plus EPS, SVG, SVGZ and CGM, into SVG or SVGZ. Of the
 * three step sequences it gives its base, only the first is bound to this instance through owner.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class ContentSequence : ConversionPipeline2
{
    public ContentSequence(ConverterSettings settings)
        : base(settings)
    {
    }

    /// <summary>
    /// Sources join the ImageFileType set, filtered by its ExcludedSourceTypes, with four page
    /// description types; the targets are only Svg and Svgz.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedSourceTypes).Concat(new FileType[]
        {
            PageDescriptionLanguageFileType.Eps, PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz, PageDescriptionLanguageFileType.Cgm
        }),
        new FileType[] { PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz });

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ContentSequenceItems(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ContentSequenceParts(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new ContentSequenceEntries(-2);
    }
}
