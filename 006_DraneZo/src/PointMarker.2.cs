/*
 * Base for markers drawn at a point, with a stored integer size.
 */
using System.Drawing;

internal abstract class PointMarker
{
	private int size;

	public abstract void Draw(Graphics graphics, PointF point);

	public int GetSize()
	{
		return size;
	}

	public void SetSize(int value)
	{
		size = value;
	}
}
