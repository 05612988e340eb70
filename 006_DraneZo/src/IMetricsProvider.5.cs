/// <summary>
/// Declares getters for priority, row and column counts, text, range and anchor.
/// </summary>
internal interface IMetricsProvider
{
    short GetPriority();
    int GetRowCount();
    int GetColumnCount();
    string GetTextValue();
    int GetStartIndex();
    int GetEndIndex();
    IIdentifiable GetAnchor();
}
