/// <summary>
/// Shape drawer that adds rectangle and circle drawing in int coordinates.
/// </summary>
internal interface IRectangleDrawer : IShapeDrawer
{
	void DrawRectangle(int x, int y, int width, int height);

	void DrawCircle(int x, int y, int radius);
}
