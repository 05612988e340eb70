/*
 * Disposable drawing context contract that builds a path from circles, arcs, ellipses, Bezier
 * curves, lines and rectangles, then strokes, fills, clips or hit-tests it. Several operations
 * come in two forms: one works on the context's own path, and a WithStyle form takes an
 * IPathBuilder5 explicitly. It also draws image bytes into bounds, measures text, saves state, and
 * applies a four-value transform with no offset arguments.
 */
using System;
using System.Drawing;

[InterfaceVersion(VersionKind.V2)]
internal interface IGraphicsContext7 : IDisposable
{
	IDrawingStyle GetState();

	void AddCircle(double x, double y, double radius, double startAngle, double endAngle);

	/// <summary>
	/// The Filled variant adds a counterClockwise flag that the plain AddCircle lacks.
	/// </summary>
	void AddCircleFilled(double x, double y, double radius, double startAngle, double endAngle, bool counterClockwise);

	void AddArc(double x1, double y1, double x2, double y2, double radius);

	void ClosePath();

	void AddBezier(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y);

	/// <summary>
	/// Rectangles take floats, while the arc, curve, ellipse and line builders take doubles.
	/// </summary>
	void AddRectangle(float x, float y, float width, float height);

	void StrokePath(PaintHandle paint);

	void StrokePathWithStyle(IPathBuilder5 path, PaintHandle paint);

	void Fill();

	void DrawImage(byte[] data, ResponseInfo info, RectangleF bounds);

	void AddEllipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);

	void AddEllipseFilled(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool counterClockwise);

	void FillPath(PaintHandle paint);

	void FillPathWithStyle(IPathBuilder5 path, PaintHandle paint);

	void SetClipRect(float x, float y, float width, float height);

	RectangleF GetClipBounds();

	Tuple<int, int, HitRegion> HitTestArea(float x, float y, float width, float height);

	bool IsPointInPath(float x, float y, PaintHandle paint);

	bool IsPointInPathWithStyle(IPathBuilder5 path, float x, float y, PaintHandle paint);

	bool IsPointInClip(float x, float y);

	bool IsPointInClipWithStyle(IPathBuilder5 path, float x, float y);

	float MeasureText(string text);

	/// <summary>
	/// Takes back the tuple returned by HitTestArea, together with an int position.
	/// </summary>
	void RestoreArea(Tuple<int, int, HitRegion> area, int x, int y);

	void AddLine(double x1, double y1, double x2, double y2);

	void SetViewport(float x, float y, float width, float height);

	void BeginText();

	void EndText();

	void Save();

	void SaveState(IPathBuilder5 path);

	void Transform(float a, float b, float c, float d);
}
