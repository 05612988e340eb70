/*
 * Converts the text inputs TextLogConverter can load into spreadsheet formats. It parses the
 * source as delimited text into a workbook and saves that workbook; page output is refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Cells;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using FileTypes = GalnoRas.Conversion.FileTypes;

internal sealed partial class SpreadsheetConverter10 : ConverterBase<TxtDocumentLoader, SpreadsheetConvertOptions>
{
    public SpreadsheetConverter10(ConversionRequest a)
        : base(a)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<TxtDocumentLoader, SpreadsheetConvertOptions>.CreateSourceTargetPairs(TextLogConverter.CanLoad, new FileType[]
    {
        FileTypes.SpreadsheetFileType.Xls,
        FileTypes.SpreadsheetFileType.Xlsx,
        FileTypes.SpreadsheetFileType.Xlsm,
        FileTypes.SpreadsheetFileType.Xlsb,
        FileTypes.SpreadsheetFileType.Csv,
        FileTypes.SpreadsheetFileType.Ods,
        FileTypes.SpreadsheetFileType.Xltx,
        FileTypes.SpreadsheetFileType.Xltm,
        FileTypes.SpreadsheetFileType.Tsv,
        FileTypes.SpreadsheetFileType.Xlam
    });

    protected override void WriteOutput(TxtDocumentLoader a, Stream b, CancellationToken c = default(CancellationToken))
    {
        // The text is parsed as CSV with a space separator, so each space starts a new cell: the
        // line "INFO 12:00 started" becomes three cells in one row, INFO, 12:00 and started.
        TxtLoadOptions d = new TxtLoadOptions(LoadFormat.Csv);
        d.Separator = ' ';
        using (Workbook e = DocumentLoader2.LoadCadWithOptions(a.GetSourceStream(), d))
        {
            // The save options come from CreateSaveOptions for this workbook, and the using block
            // disposes the workbook after saving.
            e.Save(b, CreateSaveOptions(e));
        }
    }

    protected override void WritePage(TxtDocumentLoader a, Stream b, int c, CancellationToken d = default(CancellationToken))
    {
        throw new NotSupportedException(ResourceStrings.GetString(1061109148));
    }
}
