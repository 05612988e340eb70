/*
 * Shape contract that reports bounds as RectangleF in plain, clip, visible, transformed and
 * matrix-relative forms. It exposes System.Drawing Matrix transforms and their inverse, a
 * visibility flag, a get/set clip object, and hit tests against a point or a rectangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IBoundedShape
{
	RectangleF GetBounds();

	RectangleF GetBoundsWithMatrix(Matrix p0);

	RectangleF GetClipBounds();

	RectangleF GetTransformedBounds(Matrix p0);

	void ApplyTransform(Matrix p0);

	Matrix GetMatrix();

	Matrix GetInverseMatrix();

	Matrix GetTransform();

	RectangleF GetVisibleBounds();

	RectangleF GetVisibleBoundsWithMatrix(Matrix p0);

	void SetVisible(bool p0);

	bool IsVisible();

	void SetClip(vez p0);

	vez GetClip();

	bool Contains(PointF p0);

	bool Overlaps(RectangleF p0);
}
