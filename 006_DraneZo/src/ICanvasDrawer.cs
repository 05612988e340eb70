/// <summary>
/// Drawing contract, extending why, that draws rectangles from a position and size and sets single
/// pixels to an integer color.
/// </summary>
internal interface ICanvasDrawer : why
{
	void DrawRect(int x, int y, int width, int height);

	void SetPixel(int x, int y, int color);
}
