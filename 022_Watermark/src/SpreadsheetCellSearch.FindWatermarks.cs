using System.Collections.Generic;
using Aspose.Cells;
using GalnoRas.Watermark.Contents.Spreadsheet;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;
using GalnoRas.Watermark.Search.Watermarks;

/// <summary>
/// Searches for possible watermarks in spreadsheet cell content.
/// </summary>
internal sealed partial class SpreadsheetCellSearch : SearchProvider<SpreadsheetWorksheet>
{
    #region SearchProvider<T> methods
    /// <summary>
    /// Searches the cells of the given worksheet.
    /// </summary>
    /// <param name="spreadsheetWorksheet">The spreadsheet worksheet.</param>
    /// <param name="criteria">The search criteria.</param>
    /// <param name="searchableObjects">The objects to search in.</param>
    /// <returns>
    /// Collection of possible watermarks found in the cells.
    /// </returns>
    internal override IEnumerable<PossibleWatermark> FindWatermarks(SpreadsheetWorksheet spreadsheetWorksheet, SearchCriteria criteria, SearchableObjects searchableObjects)
    {
        // visit cells
        if ((searchableObjects.SpreadsheetSearchableObjects & SpreadsheetSearchableObjects.Cells) != 0)
        {
            // skip if the criteria give no regex options for cells
            RegexOptionsMapper optionsMapper = new RegexOptionsMapper();
            // The mapper visits the criteria before any cell is read.
            criteria.Accept(optionsMapper);
            // A null result ends the search at once, so criteria like these never produce a cell
            // candidate from this provider.
            if (optionsMapper.GetResult() == null)
            {
                yield break;
            }

            // This walks the cell collection of the underlying Aspose.Cells worksheet, and each
            // cell becomes its own candidate.
            foreach (Cell spreadsheetCell in spreadsheetWorksheet.GetWorksheet().Cells)
            {
                SpreadsheetCellPossibleWatermark watermark = new SpreadsheetCellPossibleWatermark(spreadsheetCell, spreadsheetWorksheet);
                if (criteria.IsMatch(watermark))
                {
                    yield return watermark;
                }
            }
        }
    }
    #endregion
}
