/*
 * Declares a three-stage conversion pipeline from presentation types to word-processing targets.
 * It supplies one step sequence for each stage of the base pipeline.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class QuerySource : ConversionPipeline2
{
    public QuerySource(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Sources are all PresentationFileType values, and targets come from GetFromArray over
    /// WordProcessingFileType.ExcludedTargetTypes.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(
            FileType.GetAll<PresentationFileType>(),
            FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        // The enumerator starts at state -2 and is linked to this converter through owner.
        return new QueryStepEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new QueryEntryEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // Third-stage steps are created from this converter's settings.
        return ConversionStepFactory.Create(GetSettings());
    }
}
