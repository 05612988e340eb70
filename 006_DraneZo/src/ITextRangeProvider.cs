/// <summary>
/// Counter-based provider that gives start and end page metrics by index, a selection, and text
/// between int offsets or between metrics.
/// </summary>
internal interface ITextRangeProvider : ICounter4
{
    IPageMetrics GetStart(int index);

    IPageMetrics GetEnd(int index);

    INamedElement GetSelection();

    string GetText(int start, int end);

    string GetTextBetween(IPageMetrics start, IPageMetrics end);
}
