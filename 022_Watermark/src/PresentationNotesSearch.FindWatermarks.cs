using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Presentation;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;
using GalnoRas.Watermark.Search.Watermarks;

/// <summary>
/// Searches for possible watermarks in Presentation slide shapes and hyperlinks.
/// </summary>
internal sealed partial class PresentationNotesSearch : SearchProvider<PresentationBaseSlide>
{
    #region SearchProvider<T> methods
    /// <summary>
    /// Searches the given slide.
    /// </summary>
    /// <param name="presentationSlide">The presentation slide.</param>
    /// <param name="criteria">The search criteria.</param>
    /// <param name="searchableObjects">The objects to search in.</param>
    /// <returns>
    /// Collection of possible watermarks found in the slide.
    /// </returns>
    internal override IEnumerable<PossibleWatermark> FindWatermarks(PresentationBaseSlide presentationSlide, SearchCriteria criteria, SearchableObjects searchableObjects)
    {
        // This value is read once, and every flag test below checks bits of it.
        PresentationSearchableObjects presentationSearchableObjects = searchableObjects.PresentationSearchableObjects;

        // visit shapes and hyperlinks
        if ((presentationSearchableObjects & (PresentationSearchableObjects.Shapes | PresentationSearchableObjects.Hyperlinks)) != 0)
        {
            foreach (PresentationShape shape in presentationSlide.Shapes)
            {
                // This is built even when only Hyperlinks is requested, because every hyperlink
                // candidate below takes it as its parent.
                PresentationShapePossibleWatermark watermark = new PresentationShapePossibleWatermark(shape, presentationSlide.Shapes);

                // visit shapes (if flag is on and watermark matches the criteria)
                if ((presentationSearchableObjects & PresentationSearchableObjects.Shapes) != 0 && criteria.IsMatch(watermark))
                {
                    yield return watermark;
                }

                // visit hyperlinks
                if ((presentationSearchableObjects & PresentationSearchableObjects.Hyperlinks) != 0)
                {
                    // The variable is reassigned with a new object each time, so each yielded
                    // candidate is a distinct instance.
                    PresentationHyperlinkPossibleWatermark hyperlinkWatermark;

                    // loop through all hyperlink action types
                    for (PresentationHyperlinkActionType hyperlinkType = PresentationHyperlinkActionType.MouseClick; hyperlinkType <= PresentationHyperlinkActionType.MouseOver; hyperlinkType++)
                    {
                        // Every action type from MouseClick through MouseOver inclusive is tried,
                        // which relies on those enum values being contiguous.
                        hyperlinkWatermark = new PresentationHyperlinkPossibleWatermark(watermark, shape, hyperlinkType);
                        if (criteria.IsMatch(hyperlinkWatermark))
                        {
                            yield return hyperlinkWatermark;
                        }

                        // Each formatted text fragment is also checked once per action type. A
                        // shape with 3 fragments gives up to 4 hyperlink candidates for each
                        // action type.
                        foreach (PresentationFormattedTextFragment textFragment in watermark.FormattedTextFragments)
                        {
                            hyperlinkWatermark = new PresentationHyperlinkPossibleWatermark(watermark, textFragment, hyperlinkType);
                            if (criteria.IsMatch(hyperlinkWatermark))
                            {
                                yield return hyperlinkWatermark;
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
}
