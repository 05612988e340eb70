/// <summary>
/// Reports minimum and maximum sizes, four insets, and row and column counts and spans for layout.
/// </summary>
internal interface IMetricsProvider
{
Dimension GetMinimumSize();
Dimension GetMaximumSize();
InsetValue GetTopInset();
InsetValue GetRightInset();
InsetValue GetBottomInset();
InsetValue GetLeftInset();
int GetRows();
int GetColumns();
int GetRowSpan();
int GetColumnSpan();
} // END interface
