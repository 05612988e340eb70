/*
 * Declares the word-processing conversion pipeline. Its sources are the word-processing source
 * types plus the Log and Sql database types, and SupportedFrom pairs them with the word-processing
 * targets. Its first stage is owned by the pipeline. Its handlers come from ConversionStepFactory,
 * using the pipeline's settings.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using System.Linq;

#region Conversion groups

internal sealed partial class SettingsProvider : ConversionPipeline2
{
    public SettingsProvider(ConverterSettings settings) : base(settings) { }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        Enumerable.Concat<FileType>(FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedSourceTypes), new FileType[] { DatabaseFileType.Log, DatabaseFileType.Sql }),
        FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps() =>
        new SettingsEntryEnumerator(-2) { Owner = this };

    protected override IEnumerable<ContentSegment> GetSecondSteps() =>
        new SettingsItemEnumerator(-2);

    protected override IEnumerable<ConversionHandler> GetThirdSteps() =>
        ConversionStepFactory.Create(GetSettings());
}

#endregion Conversion groups
