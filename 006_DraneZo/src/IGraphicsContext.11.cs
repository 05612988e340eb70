/*
 * A COM-visible graphics state. It holds line width, miter limit, dash offset and dash pattern,
 * flatness, alpha and scale, along with a transform. The transform can be translated, scaled,
 * rotated, skewed, merged with another context, applied to points and rectangles, reset or cloned.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.Interface)]
internal interface IGraphicsContext
{
	bool IsClipped();

	void ResetClip();

	float GetLineWidth();

	void SetLineWidth(float width);

	float GetMiterLimit();

	void SetMiterLimit(float limit);

	float GetDashOffset();

	void SetDashOffset(float offset);

	float GetFlatness();

	void SetFlatness(float flatness);

	float GetAlpha();

	void SetAlpha(float alpha);

	float GetScale();

	void SetScale(float scale);

	float[] GetDashPattern();

	PointF TransformPoint(PointF point);

	void TransformPoints(PointF[] points);

	RectangleF TransformRectangle(RectangleF rectangle);

	/// <summary>
	/// The kml argument decides how this step is ordered against the current transform. The
	/// overload without it leaves that order to the implementation.
	/// </summary>
	void Translate(float dx, float dy, kml order);

	void Translate(float dx, float dy);

	void Scale(float sx, float sy, kml order);

	void Scale(float sx, float sy);

	void AppendState(IGraphicsContext other, kml order);

	void AppendState(IGraphicsContext other);

	void Skew(float angleX, float angleY);

	void Rotate(float angle, kml order);

	void Rotate(float angle);

	/// <summary>
	/// Rotates about the given center point instead of the origin.
	/// </summary>
	void RotateAround(float angle, PointF center, kml order);

	void RotateAround(float angle, PointF center);

	void Reset();

	IGraphicsContext Clone();

	bool IsEmpty();
}
