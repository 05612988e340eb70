/*
 * Paints an outline of four quarter-ellipse arcs and two vertical lines inside the shape's
 * rectangle, then lays out its text in a region derived from that outline. Paint saves the
 * graphics state, turns on anti-aliasing, optionally fills and strokes the outline, updates
 * textBounds, calls LayoutInner and restores the state. textBounds starts as the full shape
 * rectangle and is replaced only when the outline is stroked.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Utility;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

internal class RoundedBorderRenderer : ShapeBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private RectangleF textBounds;

	internal RoundedBorderRenderer(RenderContext ps, float x, float y, ShapeOptions2 ev)
		: base(ps, x, y, (ShapeObject)ev)
	{
		this.textBounds = new RectangleF(x, y, ev.GetRectangle().Width, ev.GetRectangle().Height);
	}

	internal override void Paint()
	{
		float num = this.bucg;
		float num2 = this.buch;
		float width = this.buci.GetRectangle().Width;
		float height = this.buci.GetRectangle().Height;
		float num3 = Math.Min(width, height);
		GraphicsState graphicsState = this.buce.Save();
		this.buce.ApplySmoothing(SmoothingMode.AntiAlias, true);
		RectangleF rect = new RectangleF(this.bucg, this.buch, width, height);
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddRectangle(rect);
		// The fill brush is created over a rectangle path covering the full bounds, not over the
		// outline path.
		Brush brush = ShapeGeometry.CreateFillBrush(this.buci.GetLeftHandle(), graphicsPath);
		LinePen pen = ShapeGeometry.CreatePen(this.buci.GetRightHandle());
		float num4 = 0f;
		float num5 = 0f;
		// num4 is each arc's vertical radius and num5 the y offset of the middle point; with at
		// least two frame values both are scaled from them by bucj, and a zero num4 is raised to
		// 0.1.
		bool flag = this.buci.GetFrame() != null && this.buci.GetFrame().buyr.Count > 1;
		if (flag)
		{
			num4 = num3 * Convert.ToSingle(this.buci.GetFrame().buyr[0]) / (this.bucj * 1.2f);
			bool flag2 = num4 == 0f;
			if (flag2)
			{
				num4 = 0.1f;
			}
			num5 = height * Convert.ToSingle(this.buci.GetFrame().buyr[1]) / this.bucj;
			// Swaps the two when the first frame value is below bucj and the radius would exceed
			// the middle offset.
			bool flag3 = Convert.ToSingle(this.buci.GetFrame().buyr[0]) < this.bucj && num4 > num5;
			if (flag3)
			{
				float num6 = num4;
				num4 = num5;
				num5 = num6;
			}
		}
		else
		{
			// Without frame values the radius is a twelfth of the shorter side and the middle sits
			// at half the height; for example, 20 by 120 gives num4 of about 1.67 and num5 of 60.
			num4 = num3 / 12f;
			num5 = 3f * height / 6f;
		}
		// Clamps the radius so the two arcs below the middle point fit: with height 100 and num5
		// 90, num7 is 5 and num4 becomes at most 5.
		float num7 = (height - num5) / 2f;
		bool flag4 = num7 < num4;
		if (flag4)
		{
			num4 = num7;
		}
		int shapeType = this.buci.xau;
		// Types 1 and 2 put the middle point on the left edge at x = num, with the arm ends
		// reaching the right edge; 3 and 4 mirror this, and other types draw nothing but still lay
		// out text.
		switch (shapeType)
		{
		case 1:
		case 2:
			// Filling is skipped when the left handle's aqmb() is true, and stroking when the
			// right handle's bera() is true.
			bool flag5 = !this.buci.GetLeftHandle().aqmb();
			if (flag5)
			{
				GraphicsPath graphicsPath2 = new GraphicsPath();
				// Top and bottom ends are inset by half of the right handle's berj().
				graphicsPath2.AddArc(num + width / 2f, num2 + this.buci.GetRightHandle().berj() / 2f, width, 2f * num4, 270f, -90f);
				graphicsPath2.AddLine(num + width / 2f, num2 + num4, num + width / 2f, num2 + num5 - num4);
				graphicsPath2.AddArc(num - width / 2f, num2 + num5 - 2f * num4, width, 2f * num4, 0f, 90f);
				graphicsPath2.AddArc(num - width / 2f, num2 + num5, width, 2f * num4, 270f, 90f);
				graphicsPath2.AddLine(num + width / 2f, num2 + num5 + num4, num + width / 2f, num2 + height - num4 - this.buci.GetRightHandle().berj() / 2f);
				graphicsPath2.AddArc(num + width / 2f, num2 + height - 2f * num4 - this.buci.GetRightHandle().berj() / 2f, width, 2f * num4, 180f, -90f);
				graphicsPath2.CloseFigure();
				this.buce.FillPath(brush, graphicsPath2);
				graphicsPath2.Dispose();
			}
			bool flag6 = !this.buci.GetRightHandle().bera();
			if (flag6)
			{
				this.buce.DrawArc(pen, num + width / 2f, num2 + this.buci.GetRightHandle().berj() / 2f, width, 2f * num4, 270f, -90f);
				this.buce.DrawArc(pen, num - width / 2f, num2 + num5 - 2f * num4, width, 2f * num4, 0f, 90f);
				this.buce.DrawArc(pen, num - width / 2f, num2 + num5, width, 2f * num4, 270f, 90f);
				this.buce.DrawArc(pen, num + width / 2f, num2 + height - 2f * num4 - this.buci.GetRightHandle().berj() / 2f, width, 2f * num4, 180f, -90f);
				this.buce.DrawLine(pen, num + width / 2f, num2 + num4, num + width / 2f, num2 + num5 - num4);
				this.buce.DrawLine(pen, num + width / 2f, num2 + num5 + num4, num + width / 2f, num2 + height - num4 - this.buci.GetRightHandle().berj() / 2f);
				float num8 = width / 2f;
				float num9 = num4;
				float num10 = 3f * num4 / 4f;
				// Text width is the ellipse's half-width at three quarters of its vertical radius,
				// (width/2)*sqrt(7)/4, about 0.33 of width whatever num4 is; 20 wide gives roughly
				// 6.6.
				float num11 = (float)(Math.Sqrt((double)(num9 * num9 - num10 * num10)) * (double)num8 / (double)num9);
				// For types 1 and 2 the text box sits against the right edge, while types 3 and 4
				// start it at x = num.
				this.textBounds = new RectangleF(num + width - num11, num2 + this.buci.GetRightHandle().berj() / 2f + num4 / 4f, num11, height - num4 / 2f);
			}
			break;
		case 3:
		case 4:
			bool flag7 = !this.buci.GetLeftHandle().aqmb();
			if (flag7)
			{
				GraphicsPath graphicsPath3 = new GraphicsPath();
				graphicsPath3.AddArc(num - width / 2f, num2 + this.buci.GetRightHandle().berj() / 2f, width, 2f * num4, 270f, 90f);
				graphicsPath3.AddLine(num + width / 2f, num2 + num4, num + width / 2f, num2 + num5 - num4 - this.buci.GetRightHandle().berj() / 2f);
				graphicsPath3.AddArc(num + width / 2f, num2 + num5 - 2f * num4 - this.buci.GetRightHandle().berj() / 2f, width, 2f * num4, 180f, -90f);
				graphicsPath3.AddArc(num + width / 2f, num2 + num5 - this.buci.GetRightHandle().berj() / 2f, width, 2f * num4, 270f, -90f);
				graphicsPath3.AddLine(num + width / 2f, num2 + num5 + num4 - this.buci.GetRightHandle().berj() / 2f, num + width / 2f, num2 + height - num4 - this.buci.GetRightHandle().berj() / 2f);
				graphicsPath3.AddArc(num - width / 2f, num2 + height - 2f * num4 - this.buci.GetRightHandle().berj(), width, 2f * num4, 0f, 90f);
				graphicsPath3.CloseFigure();
				this.buce.FillPath(brush, graphicsPath3);
				graphicsPath3.Dispose();
			}
			bool flag8 = !this.buci.GetRightHandle().bera();
			if (flag8)
			{
				this.buce.DrawArc(pen, num - width / 2f, num2 + this.buci.GetRightHandle().berj() / 2f, width, 2f * num4, 270f, 90f);
				this.buce.DrawLine(pen, num + width / 2f, num2 + num4 + this.buci.GetRightHandle().berj() / 2f, num + width / 2f, num2 + num5 - num4 - this.buci.GetRightHandle().berj() / 2f);
				this.buce.DrawArc(pen, num + width / 2f, num2 + num5 - 2f * num4 - this.buci.GetRightHandle().berj() / 2f, width, 2f * num4, 180f, -90f);
				this.buce.DrawArc(pen, num + width / 2f, num2 + num5 - this.buci.GetRightHandle().berj() / 2f, width, 2f * num4, 270f, -90f);
				this.buce.DrawLine(pen, num + width / 2f, num2 + num5 + num4 - this.buci.GetRightHandle().berj() / 2f, num + width / 2f, num2 + height - num4 - this.buci.GetRightHandle().berj() / 2f);
				this.buce.DrawArc(pen, num - width / 2f, num2 + height - 2f * num4 - this.buci.GetRightHandle().berj(), width, 2f * num4, 0f, 90f);
				float num12 = width / 2f;
				float num13 = num4;
				float num14 = 3f * num4 / 4f;
				float num15 = (float)(Math.Sqrt((double)(num13 * num13 - num14 * num14)) * (double)num12 / (double)num13);
				this.textBounds = new RectangleF(num, num2 + this.buci.GetRightHandle().berj() / 2f + num4 / 4f, num15, height - num4 / 2f);
			}
			break;
		}
		// Layout runs while the anti-aliased state is still in effect.
		this.LayoutInner();
		this.buce.RestoreState(graphicsState);
		brush.Dispose();
		pen.Dispose();
		graphicsPath.Dispose();
	}

	internal override void LayoutInner()
	{
		// Passes the current textBounds to the base layout, so after a Paint it uses the bounds
		// that Paint computed.
		base.lyf(this.textBounds);
	}
}
