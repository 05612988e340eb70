/*
 * Computes barycentric coordinates of a point against a fixed triangle. Each coordinate is the
 * absolute determinant of a sub-triangle divided by that of the whole triangle.
 */
using System;
using System.Drawing;

internal sealed class BarycentricTriangle
{
	private Point pointA;
	private Point pointB;
	private Point pointC;
	/// <summary>
	/// Twice the triangle's area. It is zero for collinear corners, and then every coordinate is a
	/// double division by zero, giving infinity or NaN rather than an exception.
	/// </summary>
	private double determinant;

	public BarycentricTriangle(Point a, Point b, Point c)
	{
		pointA = a;
		pointB = b;
		pointC = c;
		determinant = GetDeterminant(pointA, pointB, pointC);
	}

	public double GetDeterminant()
	{
		return determinant;
	}

	/// <summary>
	/// Example: corners (0,0), (2,0), (0,2) give 4, and f=(0,0) yields (1,0,0). Because the areas
	/// are absolute, f=(4,0) yields (1,2,0), which sums above 1.
	/// </summary>
	public SpacePoint GetBarycentricCoordinates(Point f)
	{
		double aval = GetDeterminant(f, pointB, pointC);
		double bval = GetDeterminant(f, pointC, pointA);
		double cval = GetDeterminant(f, pointA, pointB);
		return new SpacePoint(aval / GetDeterminant(), bval / GetDeterminant(), cval / GetDeterminant());
	}

	private double GetDeterminant(Point pointOne, Point pointTwo, Point pointThree)
	{
		Matrix3 m = new Matrix3(1.0,pointOne.X,pointOne.Y,1.0,pointTwo.X,pointTwo.Y,1.0,pointThree.X,pointThree.Y);

		return Math.Abs(m.Determinant());
	}
}
