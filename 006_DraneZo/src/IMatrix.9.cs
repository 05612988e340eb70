/*
 * 2D affine matrix contract in the System.Drawing layout of four linear elements plus X and Y
 * offsets, with clone, invert, reset, scale, copying elements, and multiply in a chosen
 * MatrixOrder. Point, vector and inverse-point transforms return their results through out
 * parameters.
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

	float[] ToArray();

	IMatrix Clone();

	void Invert();

	void Reset();

	void Multiply(IMatrix other);

	void Multiply(IMatrix other, MatrixOrder order);

	void Scale(float scaleX, float scaleY);

	void SetElements(IMatrix other);

	void SetElements(float m11, float m12, float m21, float m22, float dx, float dy);

	void TransformPoint(float x, float y, out float resultX, out float resultY);

	void TransformVector(float x, float y, out float resultX, out float resultY);

	void InverseTransformPoint(float x, float y, out float resultX, out float resultY);
}
