/*
 * Declares a three-stage conversion pipeline that converts diagram types to presentation types. It
 * hands each stage of the pipeline base its own sequence of steps.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class DiagramPresentationConverter : ConversionPipeline2
{
    public DiagramPresentationConverter(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Sources and targets both come from FileType.GetFromArray over the ExcludedSourceTypes and
    /// ExcludedTargetTypes arrays.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(
            FileType.GetFromArray<DiagramFileType>(DiagramFileType.ExcludedSourceTypes),
            FileType.GetFromArray<PresentationFileType>(PresentationFileType.ExcludedTargetTypes)
        );

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        // The enumerator starts with state -2 and gets this instance as owner, so it can reach the
        // converter's members.
        return new FilterFieldEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new FilterEntryEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // Third-stage handlers are built from this converter's settings.
        return SourceExtensions.CreateHandlers(GetSettings());
    }
}
