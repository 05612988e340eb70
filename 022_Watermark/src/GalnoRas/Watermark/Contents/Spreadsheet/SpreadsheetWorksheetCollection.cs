/*
 * Builds a read-only list that wraps each worksheet of the workbook as a SpreadsheetWorksheet, in
 * index order. All of the wrappers share the same content and context object.
 */
using GalnoRas.Watermark.Common;

using Aspose.Cells;
using GalnoRas.Watermark.Exceptions;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
    /// <summary>
    /// Provides access to spreadsheet worksheets collection.
    /// </summary>
    public class SpreadsheetWorksheetCollection : ReadOnlyListBase<SpreadsheetWorksheet>
    {
        internal SpreadsheetWorksheetCollection(SpreadsheetContent content, WorksheetCollection worksheets, ContentContext<WatermarkKind> triangulation)
        {
            for (int i = 0; i < worksheets.Count; i++)
            {
                GetItems().Add(new SpreadsheetWorksheet(content, triangulation, worksheets[i]));
            }
        }
    }
}
