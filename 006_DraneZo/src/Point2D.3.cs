/*
 * Mutable 2D point that holds coordinates and an optional Matrix2D; it can be moved by an offset
 * or by a PointTransformer.
 */
using System;

internal sealed class Point2D : ICloneableShape, ICloneable
{
	private double x;

	private double y;

	private Matrix2D transform;

	internal Point2D(double x, double y)
	{
		this.x = x;
		this.y = y;
	}

	public double GetX()
	{
		return this.x;
	}

	internal void SetX(double value)
	{
		x = value;
	}

	public double GetY()
	{
		return this.y;
	}

	internal void SetY(double value)
	{
		y = value;
	}

	internal Matrix2D GetTransform()
	{
		return this.transform;
	}

	internal void SetTransform(Matrix2D value)
	{
		this.transform = value;
	}

	/// <summary>
	/// Copies carry only x and y, so the new point's transform is null.
	/// </summary>
	public ICloneableShape CopyPoint()
	{
		return new Point2D(this.x, this.y);
	}

	public void Offset(double dx, double dy)
	{
		x += dx;
		y += dy;
	}

	public void ApplyTransform(PointTransformer transformer)
	{
		// The current x and y are passed by value before ehdy writes the results back into the
		// same fields.
		transformer.ehdy(x, y, out x, out y);
	}

	public object Clone()
	{
		return new Point2D(this.x, this.y);
	}
}
