/*
 * Pipeline whose three step stages come from enumerables built in this class, and the base class
 * runs those stages in order. The first two are iterator objects given this pipeline as their
 * owner. The last comes from ConversionStepFactory, built from the settings held by the base
 * class.
 */
using System.Collections.Generic;
using System.IO;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class ArchiveEntrySource : ConversionPipeline2
{
    public ArchiveEntrySource(ConverterSettings converterSettings) : base(converterSettings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.UnsupportedFrom(
            FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedSourceTypes),
            FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ArchiveEntrySourceItems(-2) {ItemsOwner = this};
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ArchiveEntrySourceBlobs(-2) {BlobsOwner = this};
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionStepFactory.Create(GetSettings());
    }
}
