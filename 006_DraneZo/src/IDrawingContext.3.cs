/*
 * Disposable drawing surface contract exposing the current style state, rectangle, curve, ellipse
 * and path operations, string fill and stroke, image drawing, clipping, hit-testing, text
 * measurement, grouping, flushing and viewport setup. Several operations come in pairs where the
 * second form takes an explicit IPathBuilder2 path or an extra direction flag.
 */
using System;
using System.Drawing;

internal interface IDrawingContext : IDisposable
{
	IStyleProperties CurrentState();

	void DrawRectangle(double x, double y, double width, double height, double angle);

	/// <summary>
	/// Adds a clockwise flag to the five-argument form above.
	/// </summary>
	void DrawRectangle(double x, double y, double width, double height, double angle, bool clockwise);

	void FillRectangle(double centerX, double centerY, double radius, double startAngle, double sweepAngle);

	void Restore();

	void CurveTo(double cx1, double cy1, double cx2, double cy2, double x, double y);

	void CurveTo(float width, float height, float x, float y);

	void DrawString(ColorRef bounds);

	void DrawString(IPathBuilder2 path, ColorRef bounds);

	void ClosePath();

	void DrawImage(byte[] image, ImageBytes size, RectangleF region);

	void DrawEllipse(double cx, double cy, double rx, double ry, double theta, double arcAngle, double phi);

	void DrawEllipse(double cx, double cy, double rx, double ry, double theta, double arcAngle, double phi, bool counterClockwise);

	void StrokePath(ColorRef bounds);

	void StrokePath(IPathBuilder2 path, ColorRef bounds);

	void SetClip(float width, float height, float x, float y);

	RectangleF GetClipBounds();

	/// <summary>
	/// The returned triple has the same tuple type as the first argument of SetCell, so a hit-test
	/// result can be passed back there with start and end values.
	/// </summary>
	Tuple<int, int, vhg> HitTest(float width, float height, float x, float y);

	bool ContainsPoint(float x, float y, ColorRef bounds);

	bool ContainsPoint(IPathBuilder2 path, float x, float y, ColorRef bounds);

	bool IsInPath(float x, float y);

	bool IsInPath(IPathBuilder2 path, float x, float y);

	float MeasureWidth(string s);

	void SetCell(Tuple<int, int, vhg> cell, int start, int end);

	void Transform(double x, double y, double width, double height);

	void Scale(float x, float y, float width, float height);

	void BeginGroup();

	void EndGroup();

	void Flush();

	void Flush(IPathBuilder2 path);

	void SetViewport(float width, float height, float x, float y);
}
