using GalnoRas.Watermark.Contents.Presentation;

/// <summary>
/// Presentation content search that searches slides with the chart search.
/// </summary>
internal sealed class PresentationSlideFactory2 : PresentationContentSearch
{
    /// <summary>
    /// Every slide is searched with the chart search provider.
    /// </summary>
    protected override SearchProvider<PresentationBaseSlide> GetSlideType()
    {
        return new PresentationChartSearch();
    }
}
