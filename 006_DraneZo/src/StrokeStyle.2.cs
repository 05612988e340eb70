/*
 * Pairs a Brush and a Pen given at construction, either of which can be replaced later. It keeps
 * the references only and never disposes either one.
 */
using System.Drawing;

internal sealed class StrokeStyle
{
	private Brush brush;
	private Pen pen;

	public StrokeStyle(Brush brush, Pen pen)
	{
		this.brush = brush;
		this.pen = pen;
	}

	public Brush GetBrush()
	{
		Brush result = brush;
		return result;
	}

	public void SetBrush(Brush value)
	{
		brush = value;
	}

	public Pen GetPen()
	{
		Pen result = pen;
		return result;
	}

	public void SetPen(Pen value)
	{
		pen = value;
	}
}
