/*
 * Script-visible 2D transform matrix with six coefficients, A through F, each with its own getter
 * and setter. It transforms single points, point arrays and rectangles, and it applies translate,
 * scale, skew, rotate and multiply operations to itself. It also offers identity, invertibility,
 * reset and clone support.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.Both)]
internal interface IMatrix2D
{
	bool IsIdentity();

	void Invert();

	float GetA();

	void SetA(float value);

	float GetB();

	void SetB(float value);

	float GetC();

	void SetC(float value);

	float GetD();

	void SetD(float value);

	float GetE();

	void SetE(float value);

	float GetF();

	void SetF(float value);

	float[] GetValues();

	PointF TransformPoint(PointF point);

	void TransformPoints(PointF[] points);

	RectangleF TransformRect(RectangleF rect);

	/// <summary>
	/// Translate, Scale, Multiply, Rotate and RotateAt each come in two overloads: one takes an
	/// extra ugr order argument and the shorter one leaves it out. SkewBy has no order overload.
	/// </summary>
	void Translate(float offsetX, float offsetY, ugr order);

	void Translate(float offsetX, float offsetY);

	void Scale(float scaleX, float scaleY, ugr order);

	void Scale(float scaleX, float scaleY);

	void Multiply(IMatrix2D matrix, ugr order);

	void Multiply(IMatrix2D matrix);

	void SkewBy(float skewX, float skewY);

	void Rotate(float angle, ugr order);

	void Rotate(float angle);

	void RotateAt(float angle, PointF center, ugr order);

	void RotateAt(float angle, PointF center);

	void Reset();

	IMatrix2D Clone();

	bool IsInvertible();
}
