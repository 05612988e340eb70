/*
 * Matrix contract over six elements, M11, M12, M21, M22 and two offsets, with clone, invert,
 * reset, multiply, translate and element setters that return void. MultiplyWithOrder takes a
 * System.Drawing MatrixOrder, which chooses prepend or append. The point, vector and inverse point
 * transforms return their results through out parameters.
 */
using System.Drawing.Drawing2D;

internal interface IMatrix
{
	float GetM11();

	float GetM12();

	float GetM21();

	float GetM22();

	float GetOffsetX();

	float GetOffsetY();

	float[] GetElements();

	IMatrix Clone();

	void Invert();

	void Reset();

	void Multiply(IMatrix matrix);

	void MultiplyWithOrder(IMatrix matrix, MatrixOrder order);

	void Translate(float offsetX, float offsetY);

	void SetMatrix(IMatrix matrix);

	void SetElements(float m11, float m12, float m21, float m22, float offsetX, float offsetY);

	void TransformPoint(float x, float y, out float resultX, out float resultY);

	void TransformVector(float x, float y, out float resultX, out float resultY);

	void InverseTransformPoint(float x, float y, out float resultX, out float resultY);
}
