/*
 * Slide-level search provider for background watermarks. FindWatermarks builds a new
 * PresentationBackgroundWatermarkEnumerator on each call, stores the slide, criteria and
 * searchable objects on it, and returns it as the sequence. Arguments are not checked here, so
 * nulls reach the enumerator unchanged.
 */
using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Presentation;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;

internal sealed partial class PresentationBackgroundSearch : SearchProvider<PresentationBaseSlide>
{
    public override IEnumerable<PossibleWatermark> FindWatermarks(PresentationBaseSlide s,
        SearchCriteria x, SearchableObjects y)
    {
        PresentationBackgroundWatermarkEnumerator enumerator = new PresentationBackgroundWatermarkEnumerator(-2);
        enumerator.slide = s;
        enumerator.criteria = x;
        enumerator.searchableObjects = y;
        return enumerator;
    }
}
