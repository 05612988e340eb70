/*
 * 2D matrix contract with six element getters, cloning, inversion, identity reset, multiplication,
 * translation and element setting. Point, vector and rect transforms return their results through
 * out parameters.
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

	void SetIdentity();

	void Multiply(IMatrix p0);

	/// <summary>
	/// MatrixOrder chooses whether p0 is prepended or appended to this matrix.
	/// </summary>
	void Multiply(IMatrix p0, MatrixOrder p1);

	void Translate(float p0, float p1);

	void SetElements(IMatrix p0);

	void SetElements(float p0, float p1, float p2, float p3, float p4, float p5);

	void TransformPoint(float p0, float p1, out float p2, out float p3);

	void TransformVector(float p0, float p1, out float p2, out float p3);

	void TransformRect(float p0, float p1, out float p2, out float p3);
}
