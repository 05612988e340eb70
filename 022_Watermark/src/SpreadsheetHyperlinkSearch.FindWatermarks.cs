using System.Collections.Generic;
using Aspose.Cells;
using GalnoRas.Watermark.Contents.Spreadsheet;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;
using GalnoRas.Watermark.Search.Watermarks;

/// <summary>
/// Searches for possible watermarks in spreadsheet worksheet hyperlinks.
/// </summary>
internal sealed partial class SpreadsheetHyperlinkSearch : SearchProvider<SpreadsheetWorksheet>
{
    #region SearchProvider<T> methods
    /// <summary>
    /// Searches the hyperlinks of the given worksheet.
    /// </summary>
    /// <param name="spreadsheetWorksheet">The spreadsheet worksheet.</param>
    /// <param name="criteria">The search criteria.</param>
    /// <param name="searchableObjects">The objects to search in.</param>
    /// <returns>
    /// Collection of possible watermarks found in the hyperlinks.
    /// </returns>
    internal override IEnumerable<PossibleWatermark> FindWatermarks(SpreadsheetWorksheet spreadsheetWorksheet, SearchCriteria criteria, SearchableObjects searchableObjects)
    {
        // visit hyperlinks
        if ((searchableObjects.SpreadsheetSearchableObjects & SpreadsheetSearchableObjects.Hyperlinks) != 0)
        {
            // Hyperlinks are read directly from the underlying Aspose.Cells worksheet and each is
            // matched on its own, so a worksheet with no hyperlinks yields nothing.
            foreach (Aspose.Cells.Hyperlink hyperlink in spreadsheetWorksheet.GetWorksheet().Hyperlinks)
            {
                SpreadsheetHyperlinkPossibleWatermark watermark = new SpreadsheetHyperlinkPossibleWatermark(spreadsheetWorksheet, hyperlink);
                if (criteria.IsMatch(watermark))
                {
                    yield return watermark;
                }
            }
        }
    }
    #endregion
}
