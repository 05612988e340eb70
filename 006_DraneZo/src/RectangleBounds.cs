/*
 * Holds one RectangleF, set at construction, as an IBox4 clip box that AxisPlotter reads through
 * Produce. GetTop, GetRight, GetBottom and GetLeft return X, Y, Width and Height.
 */
using System.Drawing;

internal sealed class RectangleBounds : IBox4, IProducer<RectangleF>
{
	private RectangleF rectangle;

	public RectangleBounds(float x, float y, float width, float height)
	{
		rectangle = new RectangleF(x, y, width, height);
	}

	public RectangleBounds(RectangleF rectangle)
	{
		this.rectangle = rectangle;
	}

	public RectangleF Produce()
	{
		return rectangle;
	}

	public float GetTop()
	{
		return rectangle.X;
	}

	public float GetRight()
	{
		return rectangle.Y;
	}

	public float GetBottom()
	{
		return rectangle.Width;
	}

	public float GetLeft()
	{
		return rectangle.Height;
	}
}
