/*
 * Search contract that reports its search Type and yields possible watermarks for one content
 * part, set of criteria and set of searchable objects.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;

internal interface IWatermarkSearch
{
    Type GetSearchType();
    IEnumerable<GalnoRas.Watermark.Search.PossibleWatermark> Search(GalnoRas.Watermark.Contents.ContentPart p0,
        SearchCriteria p1, SearchableObjects p2);
}
