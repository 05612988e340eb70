/*
 * Affine 2D matrix whose getters run scale X, shear Y, shear X, scale Y, translate X, translate Y,
 * matching the m11, m12, m21, m22, dx, dy order of SetElements, with clone, reset, invert,
 * multiply by GDI+ MatrixOrder, translate, and point, vector and offset transforms.
 */
using System.Drawing.Drawing2D;

internal interface IMatrix2D
{
	float GetScaleX();

	float GetShearY();

	float GetShearX();

	float GetScaleY();

	float GetTranslateX();

	float GetTranslateY();

	float[] GetElements();

	IMatrix2D Clone();

	void Reset();

	void Invert();

	void Multiply(IMatrix2D matrix);

	void Multiply(IMatrix2D matrix, MatrixOrder order);

	void Translate(float offsetX, float offsetY);

	void SetElements(IMatrix2D matrix);

	void SetElements(float m11, float m12, float m21, float m22, float dx, float dy);

	void TransformPoint(float x, float y, out float resultX, out float resultY);

	void TransformVector(float x, float y, out float resultX, out float resultY);

	void TransformOffset(float x, float y, out float resultX, out float resultY);
}
