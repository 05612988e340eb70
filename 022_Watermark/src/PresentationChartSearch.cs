/*
 * Slide-level search provider for chart watermarks. Each FindWatermarks call creates a
 * PresentationChartWatermarkEnumerator, fills in its slide, criteria and searchable objects
 * fields, and returns that enumerator directly. It does no searching and no argument checks of its
 * own.
 */
using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Presentation;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;

internal sealed partial class PresentationChartSearch : SearchProvider<PresentationBaseSlide>
{
    public override IEnumerable<PossibleWatermark> FindWatermarks(PresentationBaseSlide s,
        SearchCriteria x, SearchableObjects y)
    {
        PresentationChartWatermarkEnumerator enumerator = new PresentationChartWatermarkEnumerator(-2);
        enumerator.slide = s;
        enumerator.criteria = x;
        enumerator.searchableObjects = y;
        return enumerator;
    }
}
