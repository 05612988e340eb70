/*
 * Canvas-like 2D context contract. It builds paths from rectangles, ellipses, arcs, curves and
 * lines, then draws or fills them under a FillRule3. It also clips, hit-tests points, measures
 * text, places pixel data, sets a viewport, and saves or restores state. The WithStyle and Styled
 * variants take an IGraphicsState3 first and otherwise match their plain forms. It is IDisposable,
 * so a context should be disposed after use.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

internal interface IGraphicsContext2 : IDisposable

{

	public abstract IShapeStyle2 GetTransform();

	public abstract void AddRectangle(double x, double y, double width, double height, double rotation);

	/// <summary>
	/// Same as AddRectangle plus a counterClockwise flag.
	/// </summary>
	public abstract void AddRectangleClipped(double x, double y, double width, double height, double rotation, bool counterClockwise);

	public abstract void AddEllipse(double x, double y, double radiusX, double radiusY, double rotation);

	public abstract void ClosePath();

	public abstract void AddCurve(double control1X, double control1Y, double control2X, double control2Y, double x, double y);

	/// <summary>
	/// Unlike the other path methods, AddLine takes float coordinates, so double values must be
	/// cast.
	/// </summary>
	public abstract void AddLine(float x1, float y1, float x2, float y2);

	public abstract void DrawImage(FillRule3 fillRule);

	public abstract void DrawImageWithStyle(IGraphicsState3 state, FillRule3 fillRule);

	public abstract void ClearPath();

	public abstract void DrawEncodedImage(byte[] data, ImageFormat3 format, RectangleF bounds);

	/// <summary>
	/// Angles and radii are doubles; AddArcClipped adds only the counterClockwise flag.
	/// </summary>
	public abstract void AddArc(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);

	public abstract void AddArcClipped(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool counterClockwise);

	public abstract void FillImage(FillRule3 fillRule);

	public abstract void FillImageWithStyle(IGraphicsState3 state, FillRule3 fillRule);

	public abstract void ClipRect(float x, float y, float width, float height);

	public abstract RectangleF GetClipBounds();

	/// <summary>
	/// Returns the same Tuple&lt;int, int, Uint8ClampedArray&gt; type that SetGlyph accepts, so one
	/// call's result can be passed to the other.
	/// </summary>
	public abstract Tuple<int, int, Uint8ClampedArray> MeasureText(float x, float y, float width, float height);

	public abstract bool HitTestImage(float x, float y, FillRule3 fillRule);

	public abstract bool HitTestImageWithStyle(IGraphicsState3 state, float x, float y, FillRule3 fillRule);

	public abstract bool HitTestPoint(float x, float y);

	public abstract bool HitTestPointWithStyle(IGraphicsState3 state, float x, float y);

	public abstract float MeasureTextWidth(string text);

	public abstract void SetGlyph(Tuple<int, int, Uint8ClampedArray> imageData, int x, int y);

	public abstract void SetViewport(double x, double y, double width, double height);

	public abstract void FillRect(float x, float y, float width, float height);

	/// <summary>
	/// Save and Restore take no arguments, so each Restore pairs with an earlier Save only by call
	/// order.
	/// </summary>
	public abstract void Save();

	public abstract void Restore();

	public abstract void BeginPath();

	public abstract void BeginStyledPath(IGraphicsState3 state);

	public abstract void StrokeRect(float x, float y, float width, float height);
}
