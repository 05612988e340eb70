/*
 * A conversion pipeline that pairs PDF sources with e-book targets. It gives its base the three
 * step sequences the base asks for, and binds the first two to this instance through owner.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class ArchiveSequence : ConversionPipeline2
{
    public ArchiveSequence(ConverterSettings settings)
        : base(settings)
    {
    }

    /// <summary>
    /// Sources are the PdfFileType set filtered by its ExcludedSourceTypes; targets are the
    /// EBookFileType set filtered by its ExcludedTargetTypes.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedSourceTypes),
        FileType.GetFromArray<EBookFileType>(EBookFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ArchiveSequenceItems(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ArchiveSequenceParts(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionStepFactory2.CreateSteps(GetSettings());
    }
}
