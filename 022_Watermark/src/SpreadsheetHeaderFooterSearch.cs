/*
 * Worksheet search provider for headers and footers. FindWatermarks builds a new
 * SpreadsheetHeaderFooterEnumerator, sets its worksheet, criteria and searchable objects, and
 * returns it. This method performs no searching, and null inputs pass through unchanged.
 */
using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Spreadsheet;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;

internal sealed partial class SpreadsheetHeaderFooterSearch : SearchProvider<SpreadsheetWorksheet>
{
    public override IEnumerable<PossibleWatermark> FindWatermarks(SpreadsheetWorksheet s,
        SearchCriteria x, SearchableObjects y)
    {
        SpreadsheetHeaderFooterEnumerator enumerator = new SpreadsheetHeaderFooterEnumerator(-2);
        enumerator.worksheet = s;
        enumerator.criteria = x;
        enumerator.searchableObjects = y;
        return enumerator;
    }
}
