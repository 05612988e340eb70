/*
 * Drawing target contract built on System.Drawing types. It sets transforms against a size and
 * bounds, keeps a push and pop transform stack, and draws text, tables, filled rectangles,
 * borders, lines, image files and XML documents.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

internal interface IDrawingSurface

{

	public abstract void Transform(Matrix matrix, SizeF size, RectangleF bounds);

	public abstract void TransformAll(Matrix[] matrices, SizeF size, RectangleF bounds);

	public abstract void BeginFrame();

	public abstract void PushTransforms(Matrix[] matrices);

	public abstract void PushTransform(Matrix matrix);

	/// <summary>
	/// PopTransform takes no argument, so pops match earlier pushes only by call order.
	/// </summary>
	public abstract void PopTransform();

	public abstract void DrawText(string text, string fontName, int fontSize, string fontStyle, int alignment, Color color);

	/// <summary>
	/// cells is a jagged array, so each inner array can have its own length.
	/// </summary>
	public abstract void DrawTable(int x, int y, int width, int height, int[][] cells, string text);

	public abstract void FillRectangle(Rectangle rectangle);

	/// <summary>
	/// Unlike FillRectangle, this overload takes the Brush explicitly.
	/// </summary>
	public abstract void FillRectangleWithBrush(Rectangle rectangle, Brush brush);

	public abstract void DrawBorders(Rectangle rectangle, TextStyleKey left, TextStyleKey top, TextStyleKey right, TextStyleKey bottom);

	public abstract void DrawLine(Point start, Point end, int width, Color color, EnumLike style);

	public abstract void DrawImageFile(string path, Rectangle rectangle);

	public abstract void DrawXmlDocument(XmlDocument document, Rectangle rectangle);
}
