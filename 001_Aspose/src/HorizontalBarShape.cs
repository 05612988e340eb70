/*
 * Builds the outline of a horizontal bar: a rectangle centred vertically in its frame, inset 13.5%
 * of the width from each side, with a height taken from the frame's first adjust value or a
 * default ratio. CreateGraphicsPath returns that path and stores its rectangle in bounds, which
 * UpdateBounds passes to lyf, so UpdateBounds reflects the last path built.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

internal sealed class HorizontalBarShape : ShapeBase
{
	/// <summary>
	/// Starts as the options rectangle placed at x, y, and is replaced only when CreateGraphicsPath
	/// draws a closed bar.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private RectangleF bounds;
	
	internal HorizontalBarShape(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, options)
	{
		bounds = new RectangleF(x, y, 
			options.GetRectangle().Width,
			options.GetRectangle().Height);
	}
	
	internal override GraphicsPath CreateGraphicsPath(RectangleF rect)
	{
		GraphicsPath gp;
		gp = new GraphicsPath();
		PointF[] ps;
		ps = new PointF[12];
		float pd;
		pd = 0;

		//居中
		//占位13.5%

		if (RenderContext2.GetFrame() != null)
		{
			if (RenderContext2.GetFrame().buyr.Count > 0)
			{
				// The height is the shorter side times the adjust value over ShapeScale. A 200×100
				// rect whose factor comes to 0.2 gives pd 20, so the bar spans y 40 to 60 and x 27
				// to 173 before the bucl and bucm offsets.
				pd = Math.Min(rect.Width, rect.Height) *
				     Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale;
			}
			else
			{
				pd = Math.Min(rect.Width, rect.Height) * (24153f / ShapeScale);
			}
		}
		else
		{
			pd = Math.Min(rect.Width, rect.Height) * (24153f / ShapeScale);
		}

		// A zero or negative height draws only a line at mid-height and leaves bounds unchanged.
		if (pd <= 0)
		{
			ps[0] = new PointF(0.135f * rect.Width + bucl,
				rect.Height / 2f + bucm);
			ps[2] = new PointF(0.865f * rect.Width + bucl,
				rect.Height / 2f + bucm);

			gp.AddLine(ps[0], ps[2]);
			gp.StartFigure();
			return gp;
		}

		ps[0] = new PointF(0.135f * rect.Width + bucl,
			(rect.Height - pd) / 2f + bucm);
		ps[5] = new PointF(0.865f * rect.Width + bucl,
			(rect.Height - pd) / 2f + bucm);
		ps[6] = new PointF(0.865f * rect.Width + bucl,
			(rect.Height - pd) / 2f + pd + bucm);
		ps[11] = new PointF(0.135f * rect.Width + bucl,
			(rect.Height - pd) / 2f + pd + bucm);

		gp.AddLine(ps[0], ps[5]);
		gp.AddLine(ps[5], ps[6]);
		gp.AddLine(ps[6], ps[11]);
		gp.AddLine(ps[11], ps[0]);
		gp.CloseFigure();

		bounds = new RectangleF(ps[0].X, ps[0].Y,
			ps[6].X - ps[0].X, ps[6].Y - ps[0].Y);
		return gp;
	}

	/// <summary>
	/// 根据矩形和形状返回对应的4个点
	/// </summary>
	internal static PointF[] ComputeDiamondPoints(RectangleF rect, Geometry geometry)
	{
		float cy, width, height, pd;
		float left = rect.X;
		float top = rect.Y;
		float cx, ww;
		float right = rect.X + rect.Width;

		cx = left + rect.Width / 2;
		cy = top + rect.Height / 2;
		width = rect.Width;
		height = rect.Height;
		pd = (float) Math.Min(width, height) * 0.24153F;
		if ((geometry != null) && (geometry.ShapeAdjustValues.Count > 0))
			pd = Math.Min(width, height) * (float)geometry.ShapeAdjustValues[0].Value;


		ww = width * 0.135F;

		PointF[] ps;
		ps = new PointF[4];
		ps[0] = new PointF(right - ww, cy);
		ps[1] = new PointF(cx, cy + pd / 2);
		ps[2] = new PointF(left + ww, cy);
		ps[3] = new PointF(cx, cy - pd / 2);
		return ps;
	}
	

	internal override void UpdateBounds()
	{
		lyf(bounds);
	}
}
