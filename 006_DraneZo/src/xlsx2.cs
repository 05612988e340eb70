/*
 * Defines a layout group that keeps child boxes in a list with a depth, and a float rectangle
 * whose Inflate and Union work through RectangleF and return new instances.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class LayoutGroup : LayoutBox7
{
	protected int depth;

	protected List<LayoutBox7> elements = new List<LayoutBox7>();

	public LayoutGroup()
	{
	}

	public void Add(ItemLayout item)
	{
		elements.Add(item);
	}

	/// <summary>
	/// Returns the live list, so callers see and can change the group's children; depth is never
	/// assigned in this class and stays 0.
	/// </summary>
	public List<LayoutBox7> GetElements()
	{
		List<LayoutBox7> result = elements;
		return result;
	}

	public int GetDepth()
	{
		int result = depth;
		return result;
	}
}
internal sealed class BoundsRect
{
	private float x;

	private float y;

	private float height;

	private float width;

	public BoundsRect(float x, float y, float width, float height)
	{
		SetX(x);
		SetY(y);
		SetHeight(height);
		SetWidth(width);
	}

	public float GetX()
	{
		float result = x;
		return result;
	}

	public void SetX(float value)
	{
		x = value;
	}

	public float GetY()
	{
		float result = y;
		return result;
	}

	public void SetY(float value)
	{
		y = value;
	}

	public void SetHeight(float value)
	{
		height = value;
	}

	public float GetHeight()
	{
		float result = height;
		return result;
	}

	public float GetWidth()
	{
		float result = width;
		return result;
	}

	public void SetWidth(float value)
	{
		width = value;
	}

	/// <summary>
	/// Inflate grows each side: (10, 10, 20, 20) with dx = dy = 5 becomes (5, 5, 30, 30).
	/// </summary>
	public static BoundsRect Inflate(BoundsRect bounds, float dx, float dy)
	{
		RectangleF rectangleF = new RectangleF(bounds.GetX(), bounds.GetY(), bounds.GetWidth(), bounds.GetHeight());
		rectangleF = RectangleF.Inflate(rectangleF, dx, dy);
		return new BoundsRect(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
	}

	/// <summary>
	/// Union returns the smallest rectangle holding both: (0, 0, 10, 10) and (5, 5, 10, 10) give
	/// (0, 0, 15, 15).
	/// </summary>
	public static BoundsRect Union(BoundsRect first, BoundsRect second)
	{
		RectangleF rectangleF = new RectangleF(first.GetX(), first.GetY(), first.GetWidth(), first.GetHeight());
		RectangleF value = new RectangleF(second.GetX(), second.GetY(), second.GetWidth(), second.GetHeight());
		rectangleF = RectangleF.Union(rectangleF, value);
		return new BoundsRect(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
	}

	public override string ToString()
	{
		string prefix = StringDecoder2.GetString(1579549054);
		// Only height and width appear, formatted with the current culture.
		string heightText = height.ToString();
		string separator = StringDecoder2.GetString(1579548940);
		string text = prefix + heightText + separator + width.ToString();
		return text;
	}
}
