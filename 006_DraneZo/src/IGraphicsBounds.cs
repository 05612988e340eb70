/*
 * Tracks a graphic's transform, clip and visibility, and reports its plain, stroke and clip
 * bounds, each also under a matrix the caller supplies. It also tests a point or a rectangle
 * against the graphic.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IGraphicsBounds
{
	RectangleF GetBounds();

	RectangleF GetTransformedBounds(Matrix matrix);

	RectangleF GetStrokeBounds();

	RectangleF GetTransformedStrokeBounds(Matrix matrix);

	void SetTransform(Matrix matrix);

	Matrix GetTransform();

	Matrix GetWorldTransform();

	Matrix GetInverseTransform();

	RectangleF GetClipBounds();

	RectangleF GetTransformedClipBounds(Matrix matrix);

	void SetVisible(bool value);

	bool IsVisible();

	void SetClip(ClipRegion clip);

	ClipRegion GetClip();

	bool ContainsPoint(PointF point);

	bool IntersectsWith(RectangleF rectangle);
}
