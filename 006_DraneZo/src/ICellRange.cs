/// <summary>
/// Describes a block of cells by its start and end cells, its four borders, its spans and its first
/// and last rows.
/// </summary>
internal interface ICellRange
{
	ICell GetStartCell();
	ICell GetEndCell();
	IBorder GetTopBorder();
	IBorder GetRightBorder();
	IBorder GetBottomBorder();
	IBorder GetLeftBorder();
	int GetRowSpan();
	int GetColumnSpan();
	int GetFirstRow();
	int GetLastRow();
}
