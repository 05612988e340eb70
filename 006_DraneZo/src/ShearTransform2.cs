/*
 * Holds shear angles in degrees and builds a GDI+ matrix whose shear factors are the tangents of
 * those angles.
 */
using System;
using System.Drawing.Drawing2D;

internal sealed class ShearTransform2 : TransformBase3
{
	private float shearX;

	private float shearY;

	public ShearTransform2(float shearX, float shearY)
	{
		SetShearX(shearX);
		SetShearY(shearY);
	}

	internal override Matrix BuildMatrix()
	{
		Matrix matrix = new Matrix();
		// Degrees become radians, then the tangent is taken: 45 gives a factor of 1, and 0 gives
		// no shear.
		matrix.Shear((float)Math.Tan(GetShearX() / 180f * Math.PI), (float)Math.Tan(GetShearY() / 180f * Math.PI));
		return matrix;
	}

	public float GetShearX()
	{
		return shearX;
	}

	public void SetShearX(float value)
	{
		shearX = value;
	}

	public float GetShearY()
	{
		return shearY;
	}

	public void SetShearY(float value)
	{
		shearY = value;
	}
}
