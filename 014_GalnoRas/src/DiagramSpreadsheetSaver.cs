/*
 * Converts loaded diagrams into spreadsheets, giving each diagram page its own worksheet filled by
 * CreateRowsWithShapes. WriteOutput builds master pages for the whole diagram and adds one sheet
 * per page. WritePage converts only the requested page into a single sheet. Both save the workbook
 * as Xlsx, whichever spreadsheet type CanSaveTo pairs as the target.
 */
using Aspose.Diagram;
using Aspose.Cells;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.IO;
using System.Threading;
using System.Collections.Generic;

/// <summary>
/// A diagram to spreadsheet converter.
/// </summary>
internal sealed partial class DiagramSpreadsheetSaver : ConverterBase<DiagramDocument, SpreadsheetConvertOptions>
{
    public DiagramSpreadsheetSaver(ConversionRequest request) : base(request) { }

    /// <summary>
    /// Can save to spreadsheet format
    /// </summary>
    public static readonly new IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<DiagramDocument, SpreadsheetConvertOptions>.CreateSourceTargetPairs(VisioConverterSettings.CanLoad, new FileType[]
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
    /// Saves a document to a stream.
    /// </summary>
    protected override void WriteOutput(DiagramDocument document, Stream stream, CancellationToken cancel = default)
    {
        var diagram = DiagramMasterPages.CreateMasterPages(document.GetDocument());
        using (var book = DocumentLoader2.CreateSpreadsheet())
        {
            // Removes any sheets the new workbook starts with, so the sheet count matches the page
            // count.
            book.Worksheets.Clear();
            for (int idx = 0; idx < diagram.Pages.Count; idx++)
            {
                int sheetIndex = book.Worksheets.Add();
                // The loop index serves as both the page index and the order in which sheets are
                // added.
                CreateRowsWithShapes(diagram, book.Worksheets[sheetIndex], idx);
            }
            book.Save(stream, Aspose.Cells.SaveFormat.Xlsx);
        }
    }

    /// <summary>
    /// Saves particular page of a document to a stream.
    /// </summary>
    protected override void WritePage(DiagramDocument document, Stream stream, int pageNumber, CancellationToken cancel = default)
    {
        // pageNumber is 1-based, so page 3 is requested as index 2.
        Diagram diagram = DiagramMasterPages.CreateMasterPage(document.GetDocument(), pageNumber - 1);
        using (var book = DocumentLoader2.CreateSpreadsheet())
        {
            book.Worksheets.Clear();
            int sheetIndex = book.Worksheets.Add();
            Worksheet sheet = book.Worksheets[sheetIndex];

            // Page index 0 is used against the diagram CreateMasterPage returned for the requested
            // page.
            CreateRowsWithShapes(diagram, sheet, 0);
            book.Save(stream, Aspose.Cells.SaveFormat.Xlsx);
        }
    }
}
