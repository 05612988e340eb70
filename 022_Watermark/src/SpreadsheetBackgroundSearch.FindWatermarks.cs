using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Spreadsheet;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;
using GalnoRas.Watermark.Search.Watermarks;

/// <summary>
/// Searches for possible watermarks in spreadsheet worksheet background.
/// </summary>
internal sealed partial class SpreadsheetBackgroundSearch : SearchProvider<SpreadsheetWorksheet>
{
    #region SearchProvider<T> methods
    /// <summary>
    /// Searches the given worksheet background.
    /// </summary>
    /// <param name="spreadsheetWorksheet">The spreadsheet worksheet.</param>
    /// <param name="criteria">The search criteria.</param>
    /// <param name="searchableObjects">The objects to search in.</param>
    /// <returns>
    /// Collection of possible watermarks found in the worksheet background.
    /// </returns>
    internal override IEnumerable<PossibleWatermark> FindWatermarks(SpreadsheetWorksheet spreadsheetWorksheet, SearchCriteria criteria, SearchableObjects searchableObjects)
    {
        // visit background
        if ((searchableObjects.SpreadsheetSearchableObjects & SpreadsheetSearchableObjects.WorksheetBackgrounds) != 0)
        {
            // A worksheet without a background image yields nothing, and the criteria are
            // consulted only when an image exists. At most one candidate comes from each
            // worksheet.
            if (spreadsheetWorksheet.BackgroundImage != null)
            {
                SpreadsheetBackgroundPossibleWatermark watermark = new SpreadsheetBackgroundPossibleWatermark(spreadsheetWorksheet);
                // test if watermark matches the search criteria
                if (criteria.IsMatch(watermark))
                {
                    yield return watermark;
                }
            }
        }
    }
    #endregion
}
