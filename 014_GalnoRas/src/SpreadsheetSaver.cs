using Aspose.Cells;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class SpreadsheetSaver :
    ConverterBase<DiagramDocument2, SpreadsheetConvertOptions>
{
    public SpreadsheetSaver(ConversionRequest request) : base(request) { }
    
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        CreateSourceTargetPairs(
            VisioConverterFactory.CanLoad,
            new[]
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
    /// Writes one worksheet per diagram page. The sheets are cleared first so the default sheet of
    /// a new workbook does not add an empty extra sheet. Output is always Xlsx, whatever
    /// spreadsheet target was requested.
    /// </summary>
    protected override void WriteOutput(DiagramDocument2 document, Stream outputStream, CancellationToken cancellationToken = default(CancellationToken))
    {
        using (Workbook workbook = DocumentLoader2.CreateSpreadsheet())
        {
            workbook.Worksheets.Clear();
            for (int pageIndex = 0; pageIndex < document.GetDocument().Pages.Count; pageIndex++)
            {
                int sheetIndex = workbook.Worksheets.Add();
                FillWorksheet(document, workbook.Worksheets[sheetIndex], pageIndex);
            }
            workbook.Save(outputStream, SaveFormat.Xlsx);
        }
    }

    /// <summary>
    /// Writes a single page as a one-sheet Xlsx. pageNumber is 1-based and is turned into a 0-based
    /// page index.
    /// </summary>
    protected override void WritePage(DiagramDocument2 document, Stream outputStream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        using (Workbook workbook = DocumentLoader2.CreateSpreadsheet())
        {
            workbook.Worksheets.Clear();
            workbook.Worksheets.Add();
            Worksheet worksheet = workbook.Worksheets[0];
            FillWorksheet(document, worksheet, pageNumber - 1);
            workbook.Save(outputStream, SaveFormat.Xlsx);
        }
    }
}
