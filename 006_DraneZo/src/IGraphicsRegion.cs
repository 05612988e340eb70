/*
 * Graphics region exposing its bounds, clip bounds and visible bounds, each also available mapped
 * through a caller-supplied Matrix, together with its own, inverse and origin matrices, visibility
 * and clip settings, and hit tests against a point or rectangle.
 */
using System.Drawing.Drawing2D;
using System.Drawing;

internal interface IGraphicsRegion
{
	RectangleF GetBounds();

    RectangleF GetBoundsTransformed(Matrix matrix);

	RectangleF GetClipBounds();

    RectangleF GetClipBoundsTransformed(Matrix matrix);

    void Transform(Matrix matrix);

    Matrix GetMatrix();

    Matrix GetInverseMatrix();

    Matrix GetOriginMatrix();

	RectangleF GetVisibleBounds();

    RectangleF GetVisibleBoundsTransformed(Matrix matrix);

    void SetVisible(bool visible);

	bool IsVisible();

	void SetClip(RegionBuilder clip);

	RegionBuilder GetClip();

	bool ContainsPoint(PointF point);

	bool IntersectsRect(RectangleF rect);
}
