/*
 * Converts any spreadsheet type into one of fourteen spreadsheet formats with Aspose.Cells.
 * Whole-workbook output is saved directly, except CSV and TSV. Those are written one worksheet at
 * a time, joined in the stream, with separator and encoding taken from the convert options.
 * Single-page output copies the chosen worksheet into a new one-sheet workbook.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Cells;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class SpreadsheetConverter5 : ConverterBase<WorksheetTransformerBase, SpreadsheetConvertOptions>
{
    public SpreadsheetConverter5(ConversionRequest transmitter)
        : base(transmitter)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        FileType.GetAll<SpreadsheetFileType>(),
        new FileType[]
        {
            SpreadsheetFileType.Xls, SpreadsheetFileType.Xlsx, SpreadsheetFileType.Xlsm, SpreadsheetFileType.Xlsb,
            SpreadsheetFileType.Csv, SpreadsheetFileType.Ods, SpreadsheetFileType.Xltx, SpreadsheetFileType.Xltm,
            SpreadsheetFileType.Tsv, SpreadsheetFileType.Xlam, SpreadsheetFileType.Fods, SpreadsheetFileType.Dif,
            SpreadsheetFileType.Sxc, SpreadsheetFileType.Xlt
        });

    protected override void WriteOutput(WorksheetTransformerBase source, Stream stream, CancellationToken _ = default)
    {
        WorksheetTransformerBase itemValue = source;
        SaveFormat saveFormat = GetSaveFormat(itemValue.GetDocument());

        // Text formats go through SaveToStreamForCsv, which makes each sheet active in turn so
        // that every worksheet appears in the output.
        if (saveFormat == SaveFormat.Csv || saveFormat == SaveFormat.Tsv)
        {
            TxtSaveOptions txtSaveOptions = new TxtSaveOptions
            {
                Separator = GetConvertOptions().Separator,
                Encoding = GetConvertOptions().Encoding
            };
            SaveToStreamForCsv(itemValue.GetDocument(), stream, txtSaveOptions);
        }
        else
        {
            itemValue.GetDocument().Save(stream, saveFormat);
        }
    }

    protected override void WritePage(WorksheetTransformerBase source, Stream stream, int pageNumber, CancellationToken _ = default)
    {
        WorksheetTransformerBase itemValue = source;
        using Workbook workbook = DocumentLoader2.CreateSpreadsheet();
        // Clearing and then adding leaves exactly one sheet, at index 0, to copy into.
        workbook.Worksheets.Clear();
        workbook.Worksheets.Add();
        // pageNumber is 1-based, so page 2 reads Worksheets[1].
        Worksheet itemAt = itemValue.GetDocument().Worksheets[pageNumber - 1];
        workbook.Worksheets[0].Copy(itemAt);
        SaveFormat saveFormat = GetSaveFormat(workbook);
        workbook.Save(stream, saveFormat);
    }

    private static void SaveToStreamForCsv(Workbook workbook, Stream stream, TxtSaveOptions opts)
    {
        // Truncates anything already in the stream so that it holds only the sheets written below;
        // the stream must therefore support SetLength.
        stream.SetLength(0);
        for (int index = 0; index < workbook.Worksheets.Count; index++)
        {
            using var temp = new MemoryStream();
            // After the loop, the workbook's active sheet is left at the last index.
            workbook.Worksheets.ActiveSheetIndex = index;
            workbook.Save(temp, opts);
            temp.Position = 0;
            byte[] bytes = new byte[temp.Length];
            temp.Read(bytes, 0, bytes.Length);
            // Sheets are appended with nothing between them: two sheets holding "a,b" and "c,d",
            // each ending in a newline, give both rows in order.
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
