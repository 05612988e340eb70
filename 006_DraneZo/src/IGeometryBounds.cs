/*
 * Geometry contract whose bounds, clip bounds and geometry bounds each come plain or under a given
 * Matrix. It also holds a transform with separate inverse and copy getters, a visibility flag and
 * a cvf clip, and tests whether a point is contained or a rectangle intersects.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IGeometryBounds
{
	RectangleF GetBounds();

	RectangleF GetBounds(Matrix matrix);

	RectangleF GetClipBounds();

	RectangleF GetClipBounds(Matrix matrix);

	void ApplyTransform(Matrix matrix);

	Matrix GetTransform();

	Matrix GetInverseTransform();

	Matrix GetTransformCopy();

	RectangleF GetGeometryBounds();

	RectangleF GetGeometryBounds(Matrix matrix);

	void SetVisible(bool visible);

	bool IsVisible();

	void SetClip(cvf clip);

	cvf GetClip();

	bool Contains(PointF point);

	bool Intersects(RectangleF rectangle);
}
