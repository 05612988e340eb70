using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Supporting Generic Spreadsheet file Type.
/// </summary>
internal sealed class SpreadsheetConverter2 : ConverterBase<StreamDocumentLoader, SpreadsheetConvertOptions>
{
    /// <summary>
    /// The only sources are those loadable by WebJsonConverter, and any of the listed spreadsheet
    /// formats is a valid target.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        WebJsonConverter.CanLoad,
        new []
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
            SpreadsheetFileType.Xlam,
            SpreadsheetFileType.Fods,
            SpreadsheetFileType.Dif,
            SpreadsheetFileType.Sxc,
            SpreadsheetFileType.Xlt

        }
    );

    /// <summary>
    /// Initializes a new instance of the <see cref="SpreadsheetConverter2" /> class.
    /// </summary>
    /// <param name="request">The conversion request.</param>
    public SpreadsheetConverter2(ConversionRequest request) : base(request)
    {
    }


    # region protected
    /// <summary>
    /// Converts low level.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="stream">The stream.</param>
   /// <param name="form">The form.</param>
    /// <param name="cancel">Flag for cancelation action.</param>
    /// <exception cref="System.NotSupportedException">Per sheet output not supported for spreadsheet document</exception>
    protected override void WritePage(StreamDocumentLoader document, Stream stream, int form, CancellationToken cancel = default(CancellationToken))
    {
        // Spreadsheets can only be converted as a whole document. Any per-page request always
        // throws.
        throw new System.NotSupportedException("Per sheet output not supported for spreadsheet document");
    }
    # endregion
}
