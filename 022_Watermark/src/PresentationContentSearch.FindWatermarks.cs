using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Presentation;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;

/// <summary>
/// Searches for possible watermarks in all slides of Presentation content.
/// </summary>
internal abstract partial class PresentationContentSearch : SearchProvider<PresentationContent>
{
    #region SearchProvider<T> methods
    /// <summary>
    /// Searches the given content.
    /// </summary>
    /// <param name="presentationContent">The presentation content.</param>
    /// <param name="criteria">The search criteria.</param>
    /// <param name="searchableObjects">The objects to search in.</param>
    /// <returns>
    /// Collection of possible watermarks found in the content.
    /// </returns>
    internal override IEnumerable<PossibleWatermark> FindWatermarks(PresentationContent presentationContent, SearchCriteria criteria, SearchableObjects searchableObjects)
    {
        // search every slide that is present with the slide search provider
        if (presentationContent.MasterNotesSlide != null)
        {
            // Runs lazily, so no slide is visited until the caller enumerates. Candidates come out
            // in a fixed order: notes master, handout master, master slides, layout slides, then
            // ordinary slides, each followed by its notes slide.
            foreach (PossibleWatermark possibleWatermark in GetSlideType().FindWatermarks(presentationContent.MasterNotesSlide, criteria, searchableObjects))
            {
                yield return possibleWatermark;
            }
        }

        // A missing handout master is skipped rather than searched.
        if (presentationContent.MasterHandoutSlide != null)
        {
            foreach (PossibleWatermark possibleWatermark in GetSlideType().FindWatermarks(presentationContent.MasterHandoutSlide, criteria, searchableObjects))
            {
                yield return possibleWatermark;
            }
        }

        foreach (PresentationMasterSlide slide in presentationContent.MasterSlides)
        {
            foreach (PossibleWatermark possibleWatermark in GetSlideType().FindWatermarks(slide, criteria, searchableObjects))
            {
                yield return possibleWatermark;
            }
        }

        // A null LayoutSlides collection means no layout slide is searched.
        if (presentationContent.LayoutSlides != null)
        {
            foreach (PresentationLayoutSlide slide in presentationContent.LayoutSlides)
            {
                foreach (PossibleWatermark possibleWatermark in GetSlideType().FindWatermarks(slide, criteria, searchableObjects))
                {
                    yield return possibleWatermark;
                }
            }
        }

        foreach (PresentationSlide slide in presentationContent.Slides)
        {
            // Each ordinary slide is searched itself, then through its notes slide when it has one.
            foreach (PossibleWatermark possibleWatermark in GetSlideType().FindWatermarks(slide, criteria, searchableObjects))
            {
                yield return possibleWatermark;
            }

            if (slide.NotesSlide != null)
            {
                foreach (PossibleWatermark possibleWatermark in GetSlideType().FindWatermarks(slide.NotesSlide, criteria, searchableObjects))
                {
                    yield return possibleWatermark;
                }
            }
        }
    }
    #endregion
}
