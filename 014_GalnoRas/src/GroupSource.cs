/*
 * Defines a pipeline that declares its pairs through UnsupportedFrom rather than SupportedFrom.
 * Sources are images from ImageFileType.ExcludedSourceTypes plus EPS, SVG and CGM. Targets are
 * word-processing types from WordProcessingFileType.ExcludedTargetTypes.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class GroupSource : ConversionPipeline2
{
    public GroupSource(ConverterSettings settings) : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.UnsupportedFrom(
        FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedSourceTypes).Concat(new FileType[]
        {
            PageDescriptionLanguageFileType.Eps,
            PageDescriptionLanguageFileType.Svg,
            PageDescriptionLanguageFileType.Cgm
        }),
        FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    /// <summary>
    /// The third-stage handlers are those ConversionStepFactory creates from this pipeline's
    /// settings.
    /// </summary>
    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionStepFactory.Create(GetSettings());
    }
}
