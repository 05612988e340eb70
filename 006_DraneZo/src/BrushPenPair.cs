/*
 * Holds a System.Drawing brush and pen together as one mutable pair; the accessors neither
 * validate nor dispose them.
 */
using System.Drawing;

internal sealed class BrushPenPair
{
	private Brush brush;

	private Pen pen;

	public BrushPenPair(Brush brush, Pen pen)
	{
		this.brush = brush;
		this.pen = pen;
	}

	public Brush GetBrush()
	{
		return brush;
	}

	public void SetBrush(Brush brush)
	{
		this.brush = brush;
	}

	public Pen GetPen()
	{
		return pen;
	}

	public void SetPen(Pen pen)
	{
		this.pen = pen;
	}
}
