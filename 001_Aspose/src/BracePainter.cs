/*
 * Paints a curly-brace shape at (bucg, buch), sized by the rectangle from RenderContext2. It fills
 * a closed outline and strokes the same curve, each step skipped by its own handle check, inside a
 * saved graphics state that is restored at the end. Two vertical measures shape the brace:
 * pointer, the height of each of the four quarter arcs, and pointer2, the distance from the top to
 * the middle tip. Both come from the frame's buyr pairs or fall back to defaults. An xau of 1 or 2
 * puts the tip on the left edge, 3 or 4 puts it on the right, and any other value draws nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class BracePainter : ShapeBase
{
	internal BracePainter(RenderContext context, float x, float y, ShapeRenderer2 shape)
		: base(context, x, y, (ShapeObject)shape)
	{
	}

	internal override void Paint()
	{
		GraphicsState graphicsState = GraphicsCanvas.Save();
		GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		RectangleF rectangleF = RenderContext2.GetRectangle();
		float num = rectangleF.Width;
		float num2 = rectangleF.Height;
		// Only width and height come from the context rectangle; the origin is (bucg, buch).
		RectangleF rect = new RectangleF(bucg, buch, num, num2);
		Brush brush = BrushFactory2.GetFillBrushForRect(RenderContext2.GetLeftHandle(), rect);
		LinePen pen = BrushFactory2.CreateLinePen(RenderContext2.GetRightHandle());
		float pointer = 0f;
		float pointer2 = 0f;
		// With two pairs, each row value is scaled by num2 / ShapeScale, the first into pointer
		// and the second into pointer2. For example, height 120, ShapeScale 1000 and a row of 100
		// give 12.
		if (RenderContext2.GetFrame().buyr.Count == 2)
		{
			pointer = num2 * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale;
			pointer2 = num2 * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
		}
		else if (RenderContext2.GetFrame().buyr.Count == 1)
		{
			// With a single pair, its column decides which measure it sets, and the other measure
			// keeps its default.
			if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327)
			{
				pointer = num2 * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale;
			}
			else
			{
				pointer = num2 / 10f;
			}
			if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 328)
			{
				pointer2 = num2 * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale;
			}
			else
			{
				pointer2 = 3f * num2 / 6f;
			}
		}
		else
		{
			// Defaults: pointer is a tenth of the height and pointer2 half of it, so height 60
			// gives 6 and 30.
			pointer = num2 / 10f;
			pointer2 = 3f * num2 / 6f;
		}
		switch (RenderContext2.xau)
		{
		case 1:
		case 2:
			// The fill outline runs from the top end down to the bottom end, and CloseFigure joins
			// the ends with a straight line before filling.
			if (!RenderContext2.GetLeftHandle().aqmb())
			{
				GraphicsPath graphicsPath3 = new GraphicsPath();
				graphicsPath3.AddArc(bucg + num / 2f, buch, num, 2f * pointer, 270f, -90f);
				graphicsPath3.AddLine(bucg + num / 2f, buch + pointer, bucg + num / 2f, buch + pointer2 - pointer);
				graphicsPath3.AddArc(bucg - num / 2f, buch + pointer2 - 2f * pointer, num, 2f * pointer, 0f, 90f);
				graphicsPath3.AddArc(bucg - num / 2f, buch + pointer2, num, 2f * pointer, 270f, 90f);
				graphicsPath3.AddLine(bucg + num / 2f, buch + pointer2 + pointer, bucg + num / 2f, buch + num2 - pointer);
				graphicsPath3.AddArc(bucg + num / 2f, buch + num2 - 2f * pointer, num, 2f * pointer, 180f, -90f);
				graphicsPath3.CloseFigure();
				GraphicsCanvas.FillPath(brush, graphicsPath3);
				graphicsPath3.Dispose();
			}
			if (!RenderContext2.GetRightHandle().bera())
			{
				// The stroke draws the same four arcs and two lines one by one, without the
				// closing segment the fill uses.
				GraphicsCanvas.DrawArc(pen, bucg + num / 2f, buch, num, 2f * pointer, 270f, -90f);
				GraphicsCanvas.DrawArc(pen, bucg - num / 2f, buch + pointer2 - 2f * pointer, num, 2f * pointer, 0f, 90f);
				GraphicsCanvas.DrawArc(pen, bucg - num / 2f, buch + pointer2, num, 2f * pointer, 270f, 90f);
				GraphicsCanvas.DrawArc(pen, bucg + num / 2f, buch + num2 - 2f * pointer, num, 2f * pointer, 180f, -90f);
				GraphicsCanvas.DrawLine(pen, bucg + num / 2f, buch + pointer, bucg + num / 2f, buch + pointer2 - pointer);
				GraphicsCanvas.DrawLine(pen, bucg + num / 2f, buch + pointer2 + pointer, bucg + num / 2f, buch + num2 - pointer);
			}
			break;
		case 3:
		case 4:
		{
			if (!RenderContext2.GetLeftHandle().aqmb())
			{
				GraphicsPath graphicsPath2 = new GraphicsPath();
				graphicsPath2.AddArc(bucg - num / 2f, buch, num, 2f * pointer, 270f, 90f);
				graphicsPath2.AddLine(bucg + num / 2f, buch + pointer, bucg + num / 2f, buch + pointer2 - pointer);
				graphicsPath2.AddArc(bucg + num / 2f, buch + pointer2 - 2f * pointer, num, 2f * pointer, 180f, -90f);
				graphicsPath2.AddArc(bucg + num / 2f, buch + pointer2, num, 2f * pointer, 270f, -90f);
				graphicsPath2.AddLine(bucg + num / 2f, buch + pointer2 + pointer, bucg + num / 2f, buch + num2 - pointer);
				graphicsPath2.AddArc(bucg - num / 2f, buch + num2 - 2f * pointer, num, 2f * pointer, 0f, 90f);
				graphicsPath2.CloseFigure();
				GraphicsCanvas.FillPath(brush, graphicsPath2);
				graphicsPath2.Dispose();
			}
			if (!RenderContext2.GetRightHandle().bera())
			{
				GraphicsCanvas.DrawArc(pen, bucg - num / 2f, buch, num, 2f * pointer, 270f, 90f);
				GraphicsCanvas.DrawArc(pen, bucg + num / 2f, buch + pointer2 - 2f * pointer, num, 2f * pointer, 180f, -90f);
				GraphicsCanvas.DrawArc(pen, bucg + num / 2f, buch + pointer2, num, 2f * pointer, 270f, -90f);
				GraphicsCanvas.DrawArc(pen, bucg - num / 2f, buch + num2 - 2f * pointer, num, 2f * pointer, 0f, 90f);
				GraphicsCanvas.DrawLine(pen, bucg + num / 2f, buch + pointer, bucg + num / 2f, buch + pointer2 - pointer);
				GraphicsCanvas.DrawLine(pen, bucg + num / 2f, buch + pointer2 + pointer, bucg + num / 2f, buch + num2 - pointer);
			}
			break;
		}
		}
		// base.lef runs while the saved state is still active, before RestoreState undoes the
		// smoothing change.
		base.lef();
		GraphicsCanvas.RestoreState(graphicsState);
	}
}
