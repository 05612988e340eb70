/*
 * Geometry item contract with bounds, clip bounds and visible bounds, each available plain or
 * through a caller-supplied matrix, plus its own transform, inverse and total transforms, a
 * visibility flag, a style and hit tests against a point or a rectangle.
 */
#pragma warning disable 1591
internal interface IGeometryHolder
{
	System.Drawing.RectangleF GetBounds();
	System.Drawing.RectangleF GetBoundsTransformed(System.Drawing.Drawing2D.Matrix matrix);
	System.Drawing.RectangleF GetClipBounds();
	System.Drawing.RectangleF GetClipBoundsTransformed(System.Drawing.Drawing2D.Matrix matrix);
	void SetTransform(System.Drawing.Drawing2D.Matrix matrix);
	System.Drawing.Drawing2D.Matrix GetTransform();
	/// <summary>
	/// Each transform getter returns a GDI+ Matrix, which implements IDisposable.
	/// </summary>
	System.Drawing.Drawing2D.Matrix GetInverseTransform();
	System.Drawing.Drawing2D.Matrix GetTotalTransform();
	System.Drawing.RectangleF GetVisibleBounds();
	System.Drawing.RectangleF GetVisibleBoundsTransformed(System.Drawing.Drawing2D.Matrix matrix);
	void SetVisible(bool visible);
	bool IsVisible();
	void SetStyle(GeometryStyle style);
	GeometryStyle GetStyle();
	bool ContainsPoint(System.Drawing.PointF point);
	bool IntersectsRect(System.Drawing.RectangleF rect);
}
