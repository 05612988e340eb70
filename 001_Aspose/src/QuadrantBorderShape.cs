/*
 * Draws a bevelled frame: the rectangle splits into four trapezoid faces around an inner rectangle
 * set in from the edges. Paint fills each outer face with the same fill passed through a different
 * color mapper and the inner face with the plain fill. It then outlines all five and draws the
 * text into the inner rectangle. ComputeCrossPoints separately returns eight points that run from
 * the edge midpoints inward, by an inset taken from the first adjust value or an eighth of the
 * height.
 */
using System;

internal sealed class QuadrantBorderShape : ShapeBase
{
	internal QuadrantBorderShape(RenderContext context, float lineWidth, float lineHeight, ShapeOptions2 options) : base(context, lineWidth, lineHeight, (ShapeObject)options)
	{
	}

	internal override void Paint()
	{
		float inset;
		// The state is saved before smoothing changes and restored only after the text, so
		// antialiasing covers faces, outlines and text and does not carry over to later drawing.
		System.Drawing.Drawing2D.GraphicsState state = GraphicsCanvas.Save();
		GraphicsCanvas.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
		float left = base.bucl;
		float top = base.bucm;
		float width = RenderContext2.GetRectangle().Width;
		float height = RenderContext2.GetRectangle().Height;
		float ratio = 0f;
		System.Drawing.RectangleF rect = new System.Drawing.RectangleF(left, top, width, height);
		System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
		path.AddRectangle(rect);
		LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
		// The frame's first buyr value divided by ShapeScale sets the inset ratio; without a
		// frame, or with no values, the ratio is 0.125.
		if (RenderContext2.GetFrame() != null)
		{
			if (RenderContext2.GetFrame().buyr.Count > 0)
			{
				ratio = Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale;
			}
			else
			{
				ratio = 0.125f;
			}
		}
		else
		{
			ratio = 0.125f;
		}
		// The inset scales with the shorter side. An 80 by 40 box with ratio 0.125 gets inset 5,
		// so the inner rectangle runs from (left+5, top+5) to (left+75, top+35).
		float minSide = ((width > height) ? height : width);
		inset = minSide * ratio;

		System.Drawing.PointF p = new System.Drawing.PointF(left, top);
		System.Drawing.PointF p1 = new System.Drawing.PointF(left + width, top);
		System.Drawing.PointF point = new System.Drawing.PointF(left + width, top + height);
		System.Drawing.PointF p3 = new System.Drawing.PointF(left, top + height);

		System.Drawing.PointF p5 = new System.Drawing.PointF(left + inset, top + inset);
		System.Drawing.PointF point2 = new System.Drawing.PointF(left + width - inset, top + inset);
		System.Drawing.PointF p7 = new System.Drawing.PointF(left + width - inset, top + height - inset);
		System.Drawing.PointF p6 = new System.Drawing.PointF(left + inset, top + height - inset);
		// The faces are top, right, bottom, left and inner; each outer face joins two outer
		// corners to the matching inner corners.
		var values = new System.Drawing.PointF[][]
		{
			new System.Drawing.PointF[] { p, p1, point2, p5 },
			new System.Drawing.PointF[] { p1, point, p7, point2 },
			new System.Drawing.PointF[] { point, p3, p6, p7 },
			new System.Drawing.PointF[] { p3, p, p5, p6 },
			new System.Drawing.PointF[] { p5, point2, p7, p6 }
		};
		// Each brush comes from its own CreateFillBrush call on the full path, so each mapper acts
		// on a separate brush. brush5 has no mapper and fills the inner face.
		System.Drawing.Brush pattern = ShapeGeometry.ApplyColorTransform(ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), path), (ColorMapper)new ColorBrightener2());
		System.Drawing.Brush brush2 = ShapeGeometry.ApplyColorTransform(ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), path), (ColorMapper)new edi());
		System.Drawing.Brush brush3 = ShapeGeometry.ApplyColorTransform(ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), path), (ColorMapper)new ColorDarkener());
		System.Drawing.Brush brush4 = ShapeGeometry.ApplyColorTransform(ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), path), (ColorMapper)new ColorBrightener());
		System.Drawing.Brush brush5 = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), path);
		// aqmb() true skips all fills, and bera() true skips all outlines. Outlines are drawn
		// after the fills, so they lie on top.
		if (!RenderContext2.GetLeftHandle().aqmb())
		{
			GraphicsCanvas.FillPolygon(pattern, values[0]);
			GraphicsCanvas.FillPolygon(brush2, values[1]);
			GraphicsCanvas.FillPolygon(brush3, values[2]);
			GraphicsCanvas.FillPolygon(brush4, values[3]);
			GraphicsCanvas.FillPolygon(brush5, values[4]);
		}
		if (!RenderContext2.GetRightHandle().bera())
		{
			GraphicsCanvas.DrawPolygon(pen, values[0]);
			GraphicsCanvas.DrawPolygon(pen, values[1]);
			GraphicsCanvas.DrawPolygon(pen, values[2]);
			GraphicsCanvas.DrawPolygon(pen, values[3]);
			GraphicsCanvas.DrawPolygon(pen, values[4]);
		}
		// The text is laid out in the inner rectangle, between the bevels.
		System.Drawing.RectangleF rectangleF = new System.Drawing.RectangleF(p5.X, p5.Y, point2.X - p5.X, p6.Y - p5.Y);
		base.Draw(rectangleF);
		GraphicsCanvas.RestoreState(state);
		// The five brushes and the path are disposed after RestoreState; the null-conditional
		// calls allow for a null mapped brush.
		pattern?.Dispose();
		brush2?.Dispose();
		brush3?.Dispose();
		brush4?.Dispose();
		brush5?.Dispose();
		path.Dispose();
	}

	internal static System.Drawing.PointF[] ComputeCrossPoints(System.Drawing.RectangleF rect, Aspose.Cells.Drawing.Geometry shpgeom)
	{
		float width = rect.Width;
		float height = rect.Height;
		float x = rect.X;
		float y = rect.Y;
		float right = rect.X + width;
		float bottom = rect.Y + height;
		float centerX = x + width / 2f;
		float centerY = y + height / 2f;
		// The default inset is an eighth of the height. A first adjust value replaces the 0.125
		// factor, and the width never affects the inset.
		float inset = height * 0.125f;
		if (shpgeom != null && shpgeom.ShapeAdjustValues.Count > 0)
		{
			inset = (float)(height * shpgeom.ShapeAdjustValues[0].Value);
		}
		// Points come in pairs, edge midpoint then inward point, for the right, bottom, left and
		// top edges. Rect (0,0,100,40) gives
		// (100,20),(95,20),(50,40),(50,35),(0,20),(5,20),(50,0),(50,5).
		return new System.Drawing.PointF[]
		{
			new System.Drawing.PointF(right, centerY),
			new System.Drawing.PointF(right - inset, centerY),
			new System.Drawing.PointF(centerX, bottom),
			new System.Drawing.PointF(centerX, bottom - inset),
			new System.Drawing.PointF(x, centerY),
			new System.Drawing.PointF(x + inset, centerY),
			new System.Drawing.PointF(centerX, y),
			new System.Drawing.PointF(centerX, y + inset)
		};
	}
}
