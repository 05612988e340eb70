using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Presentation;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;
using GalnoRas.Watermark.Search.Watermarks;

/// <summary>
/// Searches for possible watermarks in presentation slide charts.
/// </summary>
internal sealed partial class PresentationChartSearch : SearchProvider<PresentationBaseSlide>
{
    #region SearchProvider<T> methods
    /// <summary>
    /// Searches the charts of the given slide.
    /// </summary>
    /// <param name="presentationSlide">The presentation slide.</param>
    /// <param name="criteria">The search criteria.</param>
    /// <param name="searchableObjects">The objects to search in.</param>
    /// <returns>
    /// Collection of possible watermarks found in the slide charts.
    /// </returns>
    internal override IEnumerable<PossibleWatermark> FindWatermarks(PresentationBaseSlide presentationSlide, SearchCriteria criteria, SearchableObjects searchableObjects)
    {
        // visit charts and hyperlinks
        if ((searchableObjects.PresentationSearchableObjects & (PresentationSearchableObjects.ChartsBackgrounds | PresentationSearchableObjects.Hyperlinks)) != 0)
        {
            foreach (PresentationChart chart in presentationSlide.Charts)
            {
                // This is created for every chart, even when only Hyperlinks is requested, because
                // the hyperlink candidates wrap it.
                PresentationChartBackgroundPossibleWatermark watermark = new PresentationChartBackgroundPossibleWatermark(chart);

                // visit chart background (if flag is on and watermark matches the criteria)
                if ((searchableObjects.PresentationSearchableObjects & PresentationSearchableObjects.ChartsBackgrounds) != 0 && criteria.IsMatch(watermark))
                {
                    yield return watermark;
                }

                // visit hyperlinks of all action types
                if ((searchableObjects.PresentationSearchableObjects & PresentationSearchableObjects.Hyperlinks) != 0)
                {
                    // This uses the same action-type range as shapes, MouseClick through MouseOver
                    // inclusive, so each chart is checked once per action type. Unlike shapes,
                    // chart text fragments are not examined.
                    for (PresentationHyperlinkActionType hyperlinkType = PresentationHyperlinkActionType.MouseClick; hyperlinkType <= PresentationHyperlinkActionType.MouseOver; hyperlinkType++)
                    {
                        PresentationHyperlinkPossibleWatermark hyperlinkWatermark = new PresentationHyperlinkPossibleWatermark(watermark, chart, hyperlinkType);
                        if (criteria.IsMatch(hyperlinkWatermark))
                        {
                            yield return hyperlinkWatermark;
                        }
                    }
                }
            }
        }
    }
    #endregion
}
