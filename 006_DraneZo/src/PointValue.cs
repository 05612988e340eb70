/*
 * Wraps one PointF and serves it both as the produced value and as a box whose width is X and
 * height is Y. Int coordinates are converted to float.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class PointValue : IBox, IProducer<PointF>
{
	private PointF point;

	public PointValue(int x, int y)
	{
		point = new PointF((float)x, (float)y);
	}

	public PointValue(float x, float y)
	{
		point = new PointF(x, y);
	}

	[SpecialName]
	public PointF Produce()
	{
		return point;
	}

	[SpecialName]
	public float GetWidth()
	{
		return point.X;
	}

	[SpecialName]
	public float GetHeight()
	{
		return point.Y;
	}
}
