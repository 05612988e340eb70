/*
 * Builds its conversion pairs with ConversionPair.UnsupportedFrom, over the finance types in
 * FinanceFileType.ExcludedSourceTypes and the spreadsheet types in
 * SpreadsheetFileType.ExcludedTargetTypes. It also supplies the pipeline's three step sequences.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class FinanceSpreadsheetConverter : ConversionPipeline2
{
    public FinanceSpreadsheetConverter(ConverterSettings settings)
        : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.UnsupportedFrom(FileType.GetFromArray<FinanceFileType>(FinanceFileType.ExcludedSourceTypes),
            FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        // Only the input sequence is created without an owner; the output and operation sequences
        // get this converter as owner.
        return new FinanceInputSequence(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new FinanceOutputSequence(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new FinanceOperationSequence(-2) { owner = this };
    }
}
