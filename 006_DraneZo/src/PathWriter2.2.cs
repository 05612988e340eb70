/*
 * Writes path operators through a FunctionObject. Each operation first runs optional callbacks,
 * then writes point or rectangle operands, then an operator string. Path operations run doubleDraw
 * and then singleDraw. WritePolyline runs only doubleDraw and writes with gquc rather than gque.
 */
using System;
using System.Drawing;

internal sealed class PathWriter2
{
	private readonly FunctionObject drawer;

	private readonly Action doubleDraw;

	private readonly Action singleDraw;

	private bool written;

	public PathWriter2(FunctionObject drawer, Action doubleDrawAction, Action singleDrawAction)
	{
		this.drawer = drawer;
		doubleDraw = doubleDrawAction;
		singleDraw = singleDrawAction;
	}

	public void ClosePath()
	{
		RunDrawActions();
		drawer.gque(StringTable5.Lookup(-845086841));
	}

	internal void MoveTo(PointF start)
	{
		RunDrawActions();
		drawer.gqug(start);
		drawer.gque(StringTable5.Lookup(-845086834));
	}

	internal void LineTo(PointF end)
	{
		RunDrawActions();
		drawer.gqug(end);
		drawer.gque(StringTable5.Lookup(-845086827));
	}

	internal void WriteRectangle(RectangleF dimensions)
	{
		RunDrawActions();
		// X, Y, Width and Height are each formatted by fjkb and written in that order, followed by
		// the operator.
		drawer.gque(GraphicsWriter.fjkb(dimensions.X));
		drawer.gque(GraphicsWriter.fjkb(dimensions.Y));
		drawer.gque(GraphicsWriter.fjkb(dimensions.Width));
		drawer.gque(GraphicsWriter.fjkb(dimensions.Height));
		drawer.gque(StringTable5.Lookup(-845086820));
	}

	internal void WritePolyline(PointF[] points)
	{
		RunDoubleDraw();
		for (int i = 0; i < points.Length; i++)
		{
			drawer.gqug(points[i]);
			// A separator goes only between points: three points produce two separators, then the
			// closing string.
			if (i < points.Length - 1)
			{
				drawer.gquc(StringTable5.Lookup(-844756260));
			}
		}
		drawer.gquc(StringTable5.Lookup(-845086814));
	}

	private void RunDrawActions()
	{
		RunDoubleDraw();
		if (singleDraw != null)
		{
			singleDraw();
		}
	}

	private void RunDoubleDraw()
	{
		if (doubleDraw != null)
		{
			doubleDraw();
		}
	}
}
