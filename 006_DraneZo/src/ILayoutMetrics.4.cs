/// <summary>
/// Exposes box-model margin and padding edges, width, height, offset and border boxes, and left,
/// top, right and bottom indexes.
/// </summary>
internal interface ILayoutMetrics
{
	BoxEdges GetMargin();

	BoxEdges GetPadding();

	Reference2 GetWidthBox();

	Reference2 GetHeightBox();

	Reference2 GetOffsetBox();

	Reference2 GetBorderBox();

	int GetLeftIndex();

	int GetTopIndex();

	int GetRightIndex();

	int GetBottomIndex();
}
