/*
 * Splits a 2-D affine matrix into scale, rotation and translation at construction, and can rebuild
 * a matrix from those parts. Shear is not extracted and stays 0. Compose therefore applies only
 * scale, rotation with the opposite sign, and translation, appending each in that order.
 */
using System;

internal sealed class MatrixDecomposition2
{
	private float scaleX;

	private float scaleY;

	private float shearX;

	private float shearY;

	private float rotation;

	private float translationX;

	private float translationY;

	public MatrixDecomposition2(System.Drawing.Drawing2D.Matrix theMatrix)
	{
		Decompose(theMatrix);
	}

	public float ScaleX()
	{
		return scaleX;
	}

	public float ScaleY()
	{
		return scaleY;
	}

	public float ShearX()
	{
		return shearX;
	}

	public float ShearY()
	{
		return shearY;
	}

	public float Rotation()
	{
		return rotation;
	}

	public float TranslationX()
	{
		return translationX;
	}

	public float TranslationY()
	{
		return translationY;
	}

	private void Decompose(System.Drawing.Drawing2D.Matrix matrix)
	{
		float[] elements = matrix.Elements;
		// Elements come in the order m11, m12, m21, m22, dx, dy.
		float m11 = elements[0];
		float m12 = elements[1];
		float m21 = elements[2];
		float m22 = elements[3];
		translationX = elements[4];
		translationY = elements[5];
		// Scale is the length of each axis vector, e.g. m11=3, m12=4 gives scaleX 5.
		scaleX = (float)Math.Sqrt(m11 * m11 + m12 * m12);
		scaleY = (float)Math.Sqrt(m21 * m21 + m22 * m22);
		// Rotation in degrees from atan2(-m12, m11). A matrix rotated by 90° has m11 = 0 and m12 =
		// 1, which gives -90; Compose turns that back into a 90° rotation.
		double angle = Math.Atan2(-m12, m11);
		rotation = (float)angle * 57.295776f;
		shearX = 0f;
		shearY = 0f;
	}

	public System.Drawing.Drawing2D.Matrix Compose()
	{
		System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
		matrix.Scale(scaleX, scaleY);
		System.Drawing.Drawing2D.Matrix shear = new System.Drawing.Drawing2D.Matrix(1f, shearY, shearX, 1f, 0f, 0f);
		matrix.Multiply(shear, System.Drawing.Drawing2D.MatrixOrder.Append);
		shear.Dispose();
		matrix.Rotate(0f - rotation, System.Drawing.Drawing2D.MatrixOrder.Append);
		matrix.Translate(translationX, translationY, System.Drawing.Drawing2D.MatrixOrder.Append);
		return matrix;
	}
}
