/*
 * Wraps a RectangleF, either built from four floats or given whole. Produce returns the rectangle
 * unchanged, and the IBox4 getters expose its fields.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class RectangleWrapper : IBox4, IProducer<RectangleF>
{
	private RectangleF rectangle;

	public RectangleWrapper(float x, float y, float width, float height)
	{
		rectangle = new RectangleF(x, y, width, height);
	}

	public RectangleWrapper(RectangleF value)
	{
		rectangle = value;
	}

	[SpecialName]
	public RectangleF Produce()
	{
		return rectangle;
	}

	/// <summary>
	/// The getters return X, Y, Width and Height, in that order, under the names top, right, bottom
	/// and left.
	/// </summary>
	[SpecialName]
	public float GetTop()
	{
		return rectangle.X;
	}

	[SpecialName]
	public float GetRight()
	{
		return rectangle.Y;
	}

	[SpecialName]
	public float GetBottom()
	{
		return rectangle.Width;
	}

	[SpecialName]
	public float GetLeft()
	{
		return rectangle.Height;
	}
}
