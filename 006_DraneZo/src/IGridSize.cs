/// <summary>
/// Font metrics extended with grid row and column counts.
/// </summary>
internal interface IGridSize : IFontMetrics2
{
	int GetRows();

	int GetColumns();
}
