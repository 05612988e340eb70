/*
 * A drawing contract built on System.Drawing types. Transform takes either one Matrix or an array
 * of them, together with a size and bounds. Apply takes matrices without size or bounds. Clear and
 * Reset take no arguments. The drawing calls cover labels, grids, rectangles, borders, lines, and
 * images loaded from a file path or an XmlDocument.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection.Emit;
using System.Xml;

internal interface IGraphicsDrawer
{
	void Transform(Matrix matrix, SizeF size, RectangleF bounds);
	void Transform(Matrix[] matrices, SizeF size, RectangleF bounds);
	void Clear();
	void Apply(Matrix[] matrices);
	void Apply(Matrix matrix);
	void Reset();
	void DrawLabel(string text, string fontName, int fontSize, string style, int alignment, Color color);
	/// <summary>
	/// cells is a jagged int array, so each row can have a different length.
	/// </summary>
	void FillGrid(int x, int y, int width, int height, int[][] cells, string format);
	void DrawRect(Rectangle rect);
	void FillRect(Rectangle rect, Brush brush);
	/// <summary>
	/// Each of the four sides gets its own BorderSide, in the order left, top, right, bottom.
	/// </summary>
	void DrawBorder(Rectangle rect, BorderSide left, BorderSide top, BorderSide right, BorderSide bottom);
	void DrawLine(Point start, Point end, int width, Color color, LineStyle style);
	void DrawImage(string path, Rectangle rect);
	void DrawImage(XmlDocument document, Rectangle rect);
}
