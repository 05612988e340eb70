using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Declares these mailbox and database sources as unsupported for the spreadsheet targets not in
/// the excluded list.
/// </summary>
internal sealed class EmailSpreadsheetConverter : ConversionPipeline2
{
    public EmailSpreadsheetConverter(ConverterSettings settings) : base(settings) { }

    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.UnsupportedFrom(new FileType[]
            {
                EmailFileType.Pst,
                EmailFileType.Ost,
                DatabaseFileType.Nsf,
                EmailFileType.Olm
            },
            FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedTargetTypes));
}
