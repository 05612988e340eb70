/*
 * Worksheet search provider for comments. FindWatermarks makes a new
 * SpreadsheetCommentSearchIterator, stores the worksheet, criteria and searchable objects on it
 * without checks, and returns that iterator as the result sequence.
 */
using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Spreadsheet;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;

internal sealed partial class SpreadsheetCommentSearch : SearchProvider<SpreadsheetWorksheet>
{
    public override IEnumerable<PossibleWatermark> FindWatermarks(SpreadsheetWorksheet s,
        SearchCriteria x, SearchableObjects y)
    {
        SpreadsheetCommentSearchIterator iterator = new SpreadsheetCommentSearchIterator(-2);
        iterator.worksheet = s;
        iterator.criteria = x;
        iterator.searchableObjects = y;
        return iterator;
    }
}
