/*
 * Copies a worksheet's name and position into a new SpreadsheetSheet.
 */
using GalnoRas.Metadata.Formats.Document;
using Aspose.Cells;

internal sealed class SpreadsheetSheetMapper
{
    public SpreadsheetSheet MapWorksheet(Worksheet worksheet)
    {
        SpreadsheetSheet sheet = new SpreadsheetSheet();
        sheet.SetName(worksheet.Name);
        // The zero-based Index becomes a one-based number, so index 0 gives sheet 1.
        sheet.SetNumber(worksheet.Index + 1);
        return sheet;
    }
}
