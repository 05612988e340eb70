using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Presentation;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;
using GalnoRas.Watermark.Search.Watermarks;

/// <summary>
/// Searches for possible watermarks in a presentation slide background.
/// </summary>
internal sealed partial class PresentationBackgroundSearch : SearchProvider<PresentationBaseSlide>
{
    #region SearchProvider<T> methods
    /// <summary>
    /// Searches the given slide background.
    /// </summary>
    /// <param name="presentationSlide">The presentation slide.</param>
    /// <param name="criteria">The search criteria.</param>
    /// <param name="searchableObjects">The objects to search in.</param>
    /// <returns>
    /// Collection of possible watermarks found in the slide background.
    /// </returns>
    internal override IEnumerable<PossibleWatermark> FindWatermarks(PresentationBaseSlide presentationSlide, SearchCriteria criteria, SearchableObjects searchableObjects)
    {
        // visit background
        if ((searchableObjects.PresentationSearchableObjects & PresentationSearchableObjects.SlidesBackgrounds) != 0 && presentationSlide.ImageFillFormat.BackgroundImage != null)
        {
                    // This is reached only when the flag is on and the slide has a background
                    // image. A slide without one yields nothing, and the criteria are never
                    // consulted. At most one candidate comes from each slide.
                    PossibleWatermark watermark = new PresentationBackgroundPossibleWatermark(presentationSlide);
            
                    // test if watermark matches the search criteria
                    if (criteria.IsMatch(watermark))
                    {
                        yield return watermark;
                    }
        }
    }
    #endregion
}
