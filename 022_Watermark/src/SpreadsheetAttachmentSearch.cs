/*
 * Worksheet search provider for attachment watermarks. Each FindWatermarks call builds a
 * SpreadsheetAttachmentWatermarkEnumerator, sets its worksheet, criteria and searchable objects
 * fields, and returns it. The arguments are passed on unchecked, so a null stays null inside the
 * enumerator.
 */
using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Spreadsheet;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;

internal sealed partial class SpreadsheetAttachmentSearch : SearchProvider<SpreadsheetWorksheet>
{
    public override IEnumerable<PossibleWatermark> FindWatermarks(SpreadsheetWorksheet s,
        SearchCriteria x, SearchableObjects y)
    {
        SpreadsheetAttachmentWatermarkEnumerator enumerator = new SpreadsheetAttachmentWatermarkEnumerator(-2);
        enumerator.worksheet = s;
        enumerator.criteria = x;
        enumerator.searchableObjects = y;
        return enumerator;
    }
}
