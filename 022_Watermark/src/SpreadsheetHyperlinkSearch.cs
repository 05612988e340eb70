/*
 * Worksheet search provider for hyperlinks. Each FindWatermarks call creates a
 * SpreadsheetHyperlinkWatermarkEnumerator, copies the worksheet, criteria and searchable objects
 * onto it, and returns it. The method itself neither searches nor validates its arguments.
 */
using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Spreadsheet;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;

internal sealed partial class SpreadsheetHyperlinkSearch : SearchProvider<SpreadsheetWorksheet>
{
    public override IEnumerable<PossibleWatermark> FindWatermarks(SpreadsheetWorksheet s,
        SearchCriteria x, SearchableObjects y)
    {
        SpreadsheetHyperlinkWatermarkEnumerator enumerator = new SpreadsheetHyperlinkWatermarkEnumerator(-2);
        enumerator.worksheet = s;
        enumerator.criteria = x;
        enumerator.searchableObjects = y;
        return enumerator;
    }
}
