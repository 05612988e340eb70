using System;

/// <summary>
/// Three points that move together under translation or a matrix.
/// </summary>
internal sealed class Transform2D : ICloneableVector, ICloneable
{
	private double x1;
	private double x2;
	private double x3;
	private double y1;
	private double y2;
	private double y3;
	private NodeList3 nodes;

	internal Transform2D(double x1, double y1, double x2, double y2, double x3, double y3)
	{
		this.x1 = x1;
		this.y1 = y1;
		this.x2 = x2;
		this.y2 = y2;
		this.x3 = x3;
		this.y3 = y3;
	}

	public double GetX1()
	{
		return x1;
	}

	internal void SetX1(double a)
	{
		x1 = a;
	}

	public double GetY1()
	{
		return y1;
	}

	internal void SetY1(double a)
	{
		y1 = a;
	}

	public double GetX2()
	{
		return x2;
	}

	internal void SetX2(double a)
	{
		x2 = a;
	}

	public double GetY2()
	{
		return y2;
	}

	internal void SetY2(double a)
	{
		y2 = a;
	}

	public double GetX3()
	{
		return x3;
	}

	internal void SetX3(double a)
	{
		x3 = a;
	}

	public double GetY3()
	{
		return y3;
	}

	internal void SetY3(double a)
	{
		y3 = a;
	}

	internal NodeList3 GetNodes()
	{
		return nodes;
	}

	internal void SetNodes(NodeList3 a)
	{
		nodes = a;
	}

	/// <summary>
	/// The node list is not carried over to the new instance.
	/// </summary>
	public ICloneableVector Copy()
	{
		return new Transform2D(x1, y1, x2, y2, x3, y3);
	}

	public void Translate(double dx, double dy)
	{
		x1 += dx;
		y1 += dy;
		x2 += dx;
		y2 += dy;
		x3 += dx;
		y3 += dy;
	}

	public void Transform(AffineMatrix6 cm)
	{
		// The old coordinates are saved first because the out arguments overwrite the fields while
		// the transform runs.
		double pos_x = x1, pos_y = y1, bc_x = x2, bc_y = y2, tl_x = x3, tl_y = y3;
		cm.Transform(pos_x, pos_y, out x1, out y1);
		cm.Transform(bc_x, bc_y, out x2, out y2);
		cm.Transform(tl_x, tl_y, out x3, out y3);
	}

	/// <summary>
	/// Same as Copy: the node list is left out.
	/// </summary>
	public object Clone()
	{
		return new Transform2D(x1, y1, x2, y2, x3, y3);
	}
}
