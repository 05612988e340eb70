/*
 * Mutable 2D point that can also record the list that owns it. It can be moved by an offset or by
 * a transform context. Copy and Clone both return a new point with the same coordinates and no
 * owner.
 */
using System;

internal sealed class Point2D : IAffineTransform, ICloneable
{
	private double x;

	private double y;

	private TypedItemList owner;

	internal Point2D(double a, double b)
	{
		this.x = a;
		this.y = b;
	}

	public double GetX()
	{
		return this.x;
	}

	internal void SetX(double a)
	{
		this.x = a;
	}

	public double GetY()
	{
		return this.y;
	}

	internal void SetY(double a)
	{
		this.y = a;
	}

	internal TypedItemList GetOwner()
	{
		return this.owner;
	}

	internal void SetOwner(TypedItemList a)
	{
		this.owner = a;
	}

	public IAffineTransform Copy()
	{
		// The owner is not carried over, so the copy belongs to no list until SetOwner is called.
		return new Point2D(this.x, this.y);
	}

	public void Translate(double a, double b)
	{
		this.x += a;
		this.y += b;
	}

	public void ApplyTransform(EmitContext2 a)
	{
		// The transformed coordinates are written straight back into x and y through the out
		// parameters.
		a.TransformPoint(this.x, this.y, out this.x, out this.y);
	}

	public object Clone()
	{
		return new Point2D(this.x, this.y);
	}
}
