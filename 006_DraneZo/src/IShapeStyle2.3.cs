/*
 * COM-visible contract holding tension, gamma, offset, scale, skew and angle values and a dash
 * pattern, which otherwise works like a 2D matrix. It transforms single points, point arrays and
 * rectangles, composes translations, scales, rotations, skews and products with other instances,
 * and can be inverted, tested for invertibility and cloned.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersion(ComVersion.Version3)]
internal interface IShapeStyle2
{
	bool IsSet();

	void Reset();

	float GetTension();

	void SetTension(float tension);

	float GetGamma();

	void SetGamma(float gamma);

	float GetOffset();

	void SetOffset(float offset);

	float GetScale();

	void SetScale(float scale);

	float GetSkew();

	void SetSkew(float skew);

	float GetAngle();

	void SetAngle(float angle);

	float[] GetDashPattern();

	PointF Transform(PointF point);

	void TransformPoints(PointF[] points);

	RectangleF TransformRect(RectangleF rect);

	/// <summary>
	/// The overloads without a MatrixOrder2 argument leave the composition order to the
	/// implementation.
	/// </summary>
	void Translate(float dx, float dy, MatrixOrder2 order);

	void Translate(float dx, float dy);

	void Scale(float sx, float sy, MatrixOrder2 order);

	void Scale(float sx, float sy);

	void Multiply(IShapeStyle2 matrix, MatrixOrder2 order);

	void Multiply(IShapeStyle2 matrix);

	void Skew(float x, float y);

	void Rotate(float angle, MatrixOrder2 order);

	void Rotate(float angle);

	void RotateAt(float angle, PointF center, MatrixOrder2 order);

	void RotateAt(float angle, PointF center);

	void Invert();

	IShapeStyle2 Clone();

	bool IsInvertible();
}
