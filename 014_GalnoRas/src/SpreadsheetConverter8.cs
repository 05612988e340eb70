/*
 * Converts a loaded contacts document into a spreadsheet output stream. CanSaveTo pairs every type
 * VcfLoader can load with ten spreadsheet targets, from Xls to Xlam, which advertises these
 * conversions to the surrounding converter lookup. WriteOutput hands the loaded contacts and the
 * output stream to ContactExporter.SaveContactsXlsx. Page-wise conversion is rejected outright, so
 * only whole-document conversion can produce output here.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Represents contacts to spreadsheet files types converter
/// </summary>
internal sealed class SpreadsheetConverter8 : ConverterBase<VcfDocument, SpreadsheetConvertOptions>
{
    /// <summary>
    /// Initializes new instance of <see cref="SpreadsheetConverter8"/> class
    /// </summary>
    public SpreadsheetConverter8(ConversionRequest request)
         : base(request)
    {
    }

    /// <summary>
    /// Which spreadsheet file types contacts can be converted to
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
                                                                                                   VcfLoader.CanLoad,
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
    /// Inherited member documentation
    /// </summary>
    protected override void WriteOutput(VcfDocument source, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        var sourceRef = source;
        // GetDocument supplies the loaded contacts and the exporter writes them into the caller's
        // stream; the stream is neither rewound nor disposed in this method, and the cancellation
        // token is not consulted.
        ContactExporter.SaveContactsXlsx(stream, sourceRef.GetDocument());
    }

    /// <summary>
    /// convert pagewise is not supported for contacts
    /// </summary>        
    protected override void WritePage(VcfDocument source, Stream stream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        // Every page-wise request for a contacts source ends in NotSupportedException whatever the
        // page number, so any caller that converts by page must avoid routing these sources here
        // or be ready to handle the exception.
        throw new System.NotSupportedException("Convert pagewise is not supported for SpreadsheetFileType.");
    }
}
