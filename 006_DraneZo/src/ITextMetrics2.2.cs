/*
 * Draws text at a PointF and fills rectangles tagged with an int index. GetRegions returns
 * rectangle lists keyed by int.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextMetrics2
{
	void DrawText(string text, System.Drawing.PointF position);
	void FillRect(int index, System.Drawing.RectangleF rect);

	System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetRegions();
}
