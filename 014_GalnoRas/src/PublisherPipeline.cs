/*
 * Pipeline for Publisher sources whose Conversions registers the types from
 * FileType.GetAll<PublisherFileType>() against the PDF types in PdfFileType.ExcludedTargetTypes.
 * The base class runs its three step enumerables in order. The second and third are given this
 * pipeline as owner, while the first is created without one.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

using GalnoRas.Conversion;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class PublisherPipeline : ConversionPipeline2
{
    public PublisherPipeline(ConverterSettings converterSettings) : base(converterSettings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(FileType.GetAll<PublisherFileType>(),
            FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new PublisherFirstStepIterator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new PublisherSecondStepIterator(-2) {summarySingleOwner = this};
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new PublisherThirdStepIterator(-2) {summaryStepsOwner = this};
    }
}
