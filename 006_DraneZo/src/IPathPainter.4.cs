/*
 * Path drawing surface: arcs, radius lines, Bezier curves, rectangles and ellipses build a path,
 * which Stroke, Fill or Paint then draw. It also offers clipping by path, rectangle or box, save
 * and restore, viewport and translation, glyph drawing, text measurement, bounds, hit testing and
 * point visibility checks.
 */
using System;
using System.Drawing;

internal interface IPathPainter : IDisposable
{
	PathData GetPath();

	/// <summary>
	/// Arc and Ellipse each come as a pair, the longer overload adding a counterClockwise flag.
	/// </summary>
	void Arc(double x, double y, double radius, double startAngle, double endAngle);

	void Arc(double x, double y, double radius, double startAngle, double endAngle, bool counterClockwise);

	void LineTo(double x1, double y1, double x2, double y2, double radius);

	void ClosePath();

	void AddBezier(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y);

	void AddRectangle(float x, float y, float width, float height);

	/// <summary>
	/// Stroke, Paint, Clip, IsOutlineVisible and IsVisible each have a second overload that adds an
	/// IPathRenderer argument.
	/// </summary>
	void Stroke(PenSettings pen);

	void Stroke(IPathRenderer path, PenSettings pen);

	void Fill();

	void DrawGlyphs(byte[] glyphs, GlyphFont font, RectangleF bounds);

	void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);

	void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool counterClockwise);

	void Paint(PenSettings pen);

	void Paint(IPathRenderer path, PenSettings pen);

	void SetClipRect(float x, float y, float width, float height);

	RectangleF GetBounds();

	/// <summary>
	/// HitTest takes a rectangle and returns two ints and a HitInfo; SetHitResult takes that same
	/// tuple shape with integer coordinates.
	/// </summary>
	Tuple<int, int, HitInfo> HitTest(float x, float y, float width, float height);

	bool IsOutlineVisible(float x, float y, PenSettings pen);

	bool IsOutlineVisible(IPathRenderer path, float x, float y, PenSettings pen);

	bool IsVisible(float x, float y);

	bool IsVisible(IPathRenderer path, float x, float y);

	float MeasureText(string text);

	void SetHitResult(Tuple<int, int, HitInfo> hit, int x, int y);

	void Translate(double x1, double y1, double x2, double y2);

	void SetViewport(float x, float y, float width, float height);

	void Save();

	void Restore();

	void Clip();

	void Clip(IPathRenderer path);

	void SetClipBox(float x, float y, float width, float height);
}
