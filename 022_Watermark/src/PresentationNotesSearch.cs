/*
 * Search provider for slide notes. FindWatermarks does no searching itself: it makes a new
 * PresentationNotesSearchIterator, stores the slide, criteria and searchable objects on it without
 * checks, and returns that iterator as the result.
 */
using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Presentation;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;

internal sealed partial class PresentationNotesSearch : SearchProvider<PresentationBaseSlide>
{
    public override IEnumerable<PossibleWatermark> FindWatermarks(PresentationBaseSlide s,
        SearchCriteria x, SearchableObjects y)
    {
        PresentationNotesSearchIterator iterator = new PresentationNotesSearchIterator(-2);
        iterator.slide = s;
        iterator.criteria = x;
        iterator.searchableObjects = y;
        return iterator;
    }
}
