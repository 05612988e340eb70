/*
 * Declares an object that exposes GDI+ rectangles and matrices, anti-alias and brush state, and
 * point and rectangle tests. Several bounds getters come in pairs, one plain and one that takes a
 * Matrix.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IBoundsProvider
{
	RectangleF GetBounds();

	/// <summary>
	/// Matrix is the System.Drawing.Drawing2D type, which is mutable and implements IDisposable.
	/// </summary>
	RectangleF GetTransformedBounds(Matrix matrix);

	RectangleF GetClipBounds();

	RectangleF GetClipBoundsTransformed(Matrix matrix);

	void ApplyTransform(Matrix matrix);

	Matrix GetTransform();

	Matrix GetInverseTransform();

	Matrix GetWorldTransform();

	RectangleF GetVisibleBounds();

	RectangleF GetVisibleBoundsTransformed(Matrix matrix);

	void SetAntiAlias(bool antiAlias);

	bool IsAntiAlias();

	void SetBrush(Brush2 brush);

	Brush2 GetBrush();

	bool ContainsPoint(PointF point);

	bool IntersectsRect(RectangleF rect);
}
