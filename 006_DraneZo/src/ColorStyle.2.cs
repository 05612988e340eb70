/*
 * Holds a position plus either a width or a colour; HasColor tells which constructor ran, and the
 * value that was not set keeps its default.
 */
using System.Drawing;

internal class ColorStyle : Shape
{
	private Color color;

	private int width;

	private bool hasColor;

	public ColorStyle(int x, int y, int width)
		: base(x, y)
	{
		this.width = width;
		hasColor = false;
	}

	public ColorStyle(int x, int y, Color color)
		: base(x, y)
	{
		this.color = color;
		hasColor = true;
	}

	public Color GetColor()
	{
		return color;
	}

	public int GetWidth()
	{
		return width;
	}

	public bool HasColor()
	{
		return hasColor;
	}
}
