/// <summary>
/// Rectangle origin and extent, its four corner points and its integer edge coordinates.
/// </summary>
internal interface IRectangleMetrics
{
	otd GetOrigin();

	otd GetExtent();

	zkk GetTopLeft();

	zkk GetTopRight();

	zkk GetBottomLeft();

	zkk GetBottomRight();

	int GetLeft();

	int GetTop();

	int GetRight();

	int GetBottom();
}
