/*
 * Drawing target driven by System.Drawing matrices. The current transform can be reset, multiplied
 * by one or several matrices, or inverted, and areas can be mapped from a size and a bounding
 * rectangle. Drawing primitives cover labels, tables, rectangles, filled regions, borders, lines,
 * plain text blocks and XmlDocument blocks.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

interface IDrawingDevice
{
	void TransformArea(Matrix p0, SizeF p1, RectangleF p2);

	void TransformAreas(Matrix[] p0, SizeF p1, RectangleF p2);

	void ResetTransform();

	void MultiplyTransforms(Matrix[] p0);

	void MultiplyTransform(Matrix p0);

	void InvertTransform();

	void DrawLabel(string p0, string p1, int p2, string p3, int p4, Color p5);

	/// <summary>
	/// The int data is a jagged array, so rows may differ in length.
	/// </summary>
	void DrawTable(int p0, int p1, int p2, int p3, int[][] p4, string p5);

	void DrawRectangle(Rectangle p0);

	void FillRegion(Rectangle p0, Brush p1);

	void DrawBorder(Rectangle p0, wpv p1, wpv p2, wpv p3, wpv p4);

	void DrawLine(Point p0, Point p1, int p2, Color p3, tqb p4);

	void DrawTextBlock(string p0, Rectangle p1);

	void DrawXmlBlock(XmlDocument p0, Rectangle p1);
}
