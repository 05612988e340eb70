/*
 * Mutable holder for four PointF corners and a float weight, with plain getters and setters and no
 * validation. A new instance has every corner at (0,0) and a weight of 0, and nothing enforces any
 * geometric relation between the corners.
 */
using System.Drawing;

internal sealed class PointQuad
{
	private PointF topLeft;

	private PointF topRight;

	private PointF bottomLeft;

	private PointF bottomRight;

	private float weight;

	internal PointF GetTopLeft()
	{
		return topLeft;
	}

	internal void SetTopLeft(PointF value)
	{
		topLeft = value;
	}

	internal PointF GetTopRight()
	{
		return topRight;
	}

	internal void SetTopRight(PointF value)
	{
		topRight = value;
	}

	internal PointF GetBottomLeft()
	{
		return bottomLeft;
	}

	internal void SetBottomLeft(PointF value)
	{
		bottomLeft = value;
	}

	internal PointF GetBottomRight()
	{
		return bottomRight;
	}

	internal void SetBottomRight(PointF value)
	{
		bottomRight = value;
	}

	internal float GetWeight()
	{
		return weight;
	}

	internal void SetWeight(float value)
	{
		weight = value;
	}
}
