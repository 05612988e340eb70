/*
 * Declares a conversion pipeline whose pairs come from UnsupportedFrom over the diagram
 * ExcludedSourceTypes and spreadsheet ExcludedTargetTypes arrays. Its third steps are page
 * descriptions built from the settings.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

sealed class DiagramSpreadsheetConverter : ConversionPipeline2
{
    public DiagramSpreadsheetConverter(ConverterSettings settings) : base(settings) { }

    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.UnsupportedFrom(FileType.GetFromArray<DiagramFileType>(DiagramFileType.ExcludedSourceTypes),
            FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ObjectSequenceProvider.GetPageDescriptions(GetSettings());
    }
}
