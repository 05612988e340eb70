using System.Collections.Generic;
using System.IO;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Converter from CAD files to spreadsheet formats.
/// </summary>
internal sealed class SpreadsheetConverter : ConverterBase<EldeTixSource, SpreadsheetConvertOptions>
{
    /// <summary>
    /// All possible conversions from source.
    /// </summary>
    /// <hidden />
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<EldeTixSource, SpreadsheetConvertOptions>.CreateSourceTargetPairs(
                    CadSourceLoader.CanLoad,
                    new FileType[]
                    {
                    SpreadsheetFileType.Xls,
                    SpreadsheetFileType.Xlsx,
                    SpreadsheetFileType.Xlsm,
                    SpreadsheetFileType.Xlsb,
                    SpreadsheetFileType.Csv,
                    SpreadsheetFileType.Ods,
                    SpreadsheetFileType.Xltx,
                    SpreadsheetFileType.Xltm,
                    SpreadsheetFileType.Tsv,
                    SpreadsheetFileType.Xlam
                    });

    /// <summary>
    /// Initializes an instance of the Spreadsheet converter class.
    /// </summary>
    /// <hidden />
    public SpreadsheetConverter(ConversionRequest loadSettings) : base(loadSettings)
    {
    }

    /// <summary>
    /// Page by page conversion is not supported.
    /// </summary>
    /// <hidden />
    protected override void WritePage(EldeTixSource source, Stream output, int index, System.Threading.CancellationToken cancellationToken = default)
    {
        // Spreadsheet output is produced as a whole document; requesting a single page always
        // throws.
        throw new System.NotSupportedException(ResourceStrings.GetString(1061102556));
    }
}
