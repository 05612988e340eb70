/*
 * Key of two doubles compared by exact equality, with a hash built from both.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Xml.XPath;

using Aspose.Diagram;

internal sealed class ShapeKey
{
	private double x;

	private double y;

	public ShapeKey(double e, double f)
	{
		this.x = e;
		this.y = f;
	}

	public double X()
	{
		return this.x;
	}

	public void X(double e)
	{
		this.x = e;
	}

	public double Y()
	{
		return this.y;
	}

	public void Y(double e)
	{
		this.y = e;
	}

	public override bool Equals(object e)
	{
		if (e is ShapeKey)
		{
			ShapeKey shapeKey = (ShapeKey)e;
			return this.X() == shapeKey.X() && this.Y() == shapeKey.Y();
		}
		return false;
	}

	public override int GetHashCode()
	{
		// The hash is 100000 times X plus Y, truncated, so (1.5, 2) hashes to 150002, and equal
		// keys always share a hash.
		return (int)(100000.0 * this.X() + this.Y());
	}
}
