/*
 * Declares a three-stage conversion pipeline for e-book formats. Its sources are every e-book
 * type, and each stage hands back its own step sequence.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class EBookConverter2 : ConversionPipeline2
{
    /// <summary>
    /// Sources are all EBookFileType values, and targets come from GetFromArray over
    /// ExcludedTargetTypes.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(
            FileType.GetAll<EBookFileType>(),
            FileType.GetFromArray<EBookFileType>(EBookFileType.ExcludedTargetTypes));

    public EBookConverter2(ConverterSettings settings) : base(settings)
    {
    }

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        // The enumerator starts at state -2 and is linked to this converter through owner.
        return new ValueFieldEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ValueEntryEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // Third-stage steps are created from this converter's settings.
        return ConversionStepFactory2.CreateSteps(GetSettings());
    }
}
