/// <summary>
/// Contract that exposes a layout box, its four edges, its width and height, minimum and maximum
/// width, and a z-index.
/// </summary>
internal interface ILayoutMetrics
{
	LayoutBox GetBox();

	FormEnumMapping.ContentAlignment GetSize();

	float GetTop();

	float GetRight();

	float GetBottom();

	float GetLeft();

	float GetWidth();

	float GetHeight();

	float GetMinWidth();

	float GetMaxWidth();

	int GetZIndex();
}
