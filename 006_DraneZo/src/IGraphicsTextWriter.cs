/*
 * Contract for drawing text by integer id at points or in rectangles, which reports lists of
 * rectangles keyed by integer id.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IGraphicsTextWriter
{
	void SetText(string text);

	void SetTextId(int id);

	void DrawTextAt(int id, string text);

	void DrawTextAtPoint(PointF location, int id, string text);

	void DrawTextInRect(int id, RectangleF bounds);

	IDictionary<int, List<RectangleF>> GetTextBounds();
}
