using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Spreadsheet;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;
using GalnoRas.Watermark.Search.Watermarks;

/// <summary>
/// Searches for possible watermarks in spreadsheet worksheet charts.
/// </summary>
internal sealed partial class SpreadsheetChartSearch : SearchProvider<SpreadsheetWorksheet>
{
    #region SearchProvider<T> methods
    /// <summary>
    /// Searches the charts of the given worksheet.
    /// </summary>
    /// <param name="spreadsheetWorksheet">The spreadsheet worksheet.</param>
    /// <param name="criteria">The search criteria.</param>
    /// <param name="searchableObjects">The objects to search in.</param>
    /// <returns>
    /// Collection of possible watermarks found in the charts.
    /// </returns>
    internal override IEnumerable<PossibleWatermark> FindWatermarks(SpreadsheetWorksheet spreadsheetWorksheet, SearchCriteria criteria, SearchableObjects searchableObjects)
    {
        // visit charts and hyperlinks
        if ((searchableObjects.SpreadsheetSearchableObjects & (SpreadsheetSearchableObjects.ChartsBackgrounds | SpreadsheetSearchableObjects.Hyperlinks)) != 0)
        {
            // visit chart
            foreach (SpreadsheetChart chart in spreadsheetWorksheet.Charts)
            {
                // This is built even when only Hyperlinks is requested, because the hyperlink
                // candidate wraps it.
                SpreadsheetChartBackgroundPossibleWatermark watermark = new SpreadsheetChartBackgroundPossibleWatermark(chart);

                // test if watermark matches the search criteria
                if ((searchableObjects.SpreadsheetSearchableObjects & SpreadsheetSearchableObjects.ChartsBackgrounds) != 0 && criteria.IsMatch(watermark))
                {
                    yield return watermark;
                }

                // visit hyperlinks if searchable
                if ((searchableObjects.SpreadsheetSearchableObjects & SpreadsheetSearchableObjects.Hyperlinks) != 0)
                {
                    // Unlike presentation charts, only one hyperlink candidate is checked per
                    // chart, with no loop over action types.
                    HyperlinkPossibleWatermark hyperlinkWatermark = new HyperlinkPossibleWatermark(watermark, chart);
                    if (criteria.IsMatch(hyperlinkWatermark))
                    {
                        yield return hyperlinkWatermark;
                    }
                }
            }
        }
    }
    #endregion
}
