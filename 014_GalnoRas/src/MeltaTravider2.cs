/*
 * Declares a spreadsheet-to-spreadsheet pipeline whose pairs come from FileType.GetFromArray over
 * the spreadsheet source and target exclusion arrays. Only the third steps are overridden, and
 * ObjectSequenceProvider.GetPageDescriptions builds them from the current settings.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class MeltaTravider2 : ConversionPipeline2
{
    public MeltaTravider2(ConverterSettings settings) : base(settings) { }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedSourceTypes),
        FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionHandler> GetThirdSteps() =>
        ObjectSequenceProvider.GetPageDescriptions(GetSettings());
}
