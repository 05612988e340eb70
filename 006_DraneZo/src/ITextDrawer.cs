/// <summary>
/// Draws text given directly, by index, at an index, at a point or inside a rectangle. It returns
/// lists of RectangleF grouped under int keys.
/// </summary>
internal interface ITextDrawer
{
	void DrawText(string text);

	void DrawText(int index);

	void DrawTextAt(int index, string text);

	void DrawTextAt(System.Drawing.PointF location, int index, string text);

	void DrawTextInRect(int index, System.Drawing.RectangleF rect);

	System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetTextBoxes();
}
