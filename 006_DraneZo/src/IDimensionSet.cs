/// <summary>
/// Width, height, four edge values, and column, row and span counts.
/// </summary>
internal interface IDimensionSet
{
	xij GetWidth();

	xij GetHeight();

	qeo GetTop();

	qeo GetRight();

	qeo GetBottom();

	qeo GetLeft();

	int GetColumnCount();

	int GetRowCount();

	int GetColumnSpan();

	int GetRowSpan();
}
