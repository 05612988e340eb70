/*
 * Writes a single worksheet as XML by exporting its used cell range into a DataTable named after
 * the sheet. WriteOutput accepts only workbooks with at most one worksheet and delegates to
 * WritePage for page 1. WritePage can target any sheet by its one-based page number.
 */
using Aspose.Cells;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

/// <summary>
/// Converts spreadsheet formats to XML.
/// </summary>
/// <seealso cref="Converter"/>
internal sealed class SpreadsheetXmlConverter : ConverterBase<WorksheetTransformerBase, WebConvertOptions>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SpreadsheetXmlConverter"/> class.
    /// </summary>
    /// <param name="owner">Converter owner.</param>
    public SpreadsheetXmlConverter(ConversionRequest owner)
        : base(owner)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo
        = CreateSourceTargetPairs(FileType.GetAll<SpreadsheetFileType>(), new FileType[] { WebFileType.Xml });

    /// <summary>
    /// WriteOutput method implementation.
    /// </summary>
    protected override void WriteOutput(WorksheetTransformerBase document, Stream outputStream, CancellationToken cancellationToken = default)
    {
        // A workbook with two or more sheets is rejected rather than having only its first sheet
        // written.
        if (document.GetDocument().Worksheets.Count > 1)
        {
            throw new NotSupportedException(ExceptionMessages.OutputFormatNotSupportMultiPage);
        }

        WritePage(document, outputStream, 1, cancellationToken);
    }

    protected override void WritePage(WorksheetTransformerBase document, Stream outputStream, int pageNumber, CancellationToken cancellationToken = default)
    {
        Workbook inputDocument = document.GetDocument();

        // Pages are one-based, so page 1 is worksheet index 0.
        var worksheet = inputDocument.Worksheets[pageNumber - 1];

        var sheetCells = worksheet.Cells;
        var lastCell = sheetCells.LastCell;

        // A sheet with no cells is written as an empty table.
        if (lastCell == null)
        {
            var emptyTable = new System.Data.DataTable(worksheet.Name);
            emptyTable.WriteXml(outputStream, true);
            return;
        }

        // LastCell gives zero-based indices, so adding 1 turns them into counts. A last cell at
        // row 4, column 2 yields a range of 5 rows by 3 columns, starting at the first cell.
        var resultData = sheetCells.CreateRange(0, 0, lastCell.Row + 1, lastCell.Column + 1);
        // With ExportColumnName set, the first row of the range supplies the column names.
        var dataTable = resultData.ExportDataTable(
            new ExportTableOptions { ExportColumnName = true });

        dataTable.TableName = worksheet.Name;

        dataTable.WriteXml(outputStream, true);
    }
}
