/*
 * Mutable value type holding an origin point and two doubles, read and written through paired
 * getter and setter methods. Because it is a struct, a setter called on a copy leaves the original
 * unchanged.
 */
using System.Diagnostics;

internal struct TextureQuad
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private SpacePoint origin;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double x;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double y;

	public TextureQuad(SpacePoint origin, double x, double y)
	{
		this.origin = origin;
		this.x = x;
		this.y = y;
	}

	public SpacePoint Origin()
	{
		return origin;
	}

	public void Origin(SpacePoint value)
	{
		origin = value;
	}

	public double X()
	{
		return x;
	}

	public void X(double value)
	{
		x = value;
	}

	public double Y()
	{
		return y;
	}

	public void Y(double value)
	{
		y = value;
	}
}
