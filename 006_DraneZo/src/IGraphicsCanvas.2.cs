/*
 * Drawing surface contract that draws images under one or many matrices, manages the current
 * transform, and draws text, grids, rectangles, borders, lines, strings and XML documents.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

internal interface IGraphicsCanvas
{
	void DrawImage(Matrix transform, SizeF size, RectangleF bounds);

	void DrawImages(Matrix[] transforms, SizeF size, RectangleF bounds);

	void Flush();

	/// <summary>
	/// Takes an array of matrices, as the batch form of MultiplyTransform.
	/// </summary>
	void MultiplyTransforms(Matrix[] transforms);

	void MultiplyTransform(Matrix transform);

	void ResetTransform();

	void DrawText(string text, string fontName, int fontSize, string style, int flags, Color color);

	void DrawGrid(int x, int y, int width, int height, int[][] cells, string text);

	void FillRectangle(Rectangle rectangle);

	void FillRectangleWith(Rectangle rectangle, Brush brush);

	/// <summary>
	/// Each side of the border is passed separately, in left, top, right, bottom order.
	/// </summary>
	void DrawBorder(Rectangle rectangle, BorderSide left, BorderSide top, BorderSide right, BorderSide bottom);

	void DrawLine(Point start, Point end, int width, Color color, LineStyle style);

	void DrawString(string text, Rectangle bounds);

	void DrawDocument(XmlDocument document, Rectangle bounds);
}
