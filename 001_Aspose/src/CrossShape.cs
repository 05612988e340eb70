/*
 * Builds the outline of an 18-point polygon: a horizontal band of thickness num with pointed ends
 * at left and right, crossed by a centred full-height vertical band of width num4. Sizes come from
 * the frame's adjust list when it has at least four entries, otherwise from fixed defaults, each
 * divided by ShapeScale. lef passes the frame rectangle, narrowed to that vertical band, to
 * base.lyf, using the same fourth adjust value so the two stay aligned.
 */
using System;
using System.Drawing.Drawing2D;

internal sealed class CrossShape : ShapeBase
{
	//	 constructor

	internal CrossShape(RenderContext c, float e, float g, ShapeOptions2 i)
		: base(c, e, g, (ShapeObject)i)
	{
	}

	internal override GraphicsPath lee(System.Drawing.RectangleF c)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		System.Drawing.PointF[] array = new System.Drawing.PointF[18];
		float num = 0f;
		float num2 = 0f;
		float num3 = 0f;
		float num4 = 0f;
		// The first three sizes scale with the shorter side and num4 with the width: for a 200 by
		// 100 rectangle num5 is 100, so num is 100*25000/ShapeScale while num4 is
		// 200*48123/ShapeScale.
		float num5 = Math.Min(c.Width, c.Height);
		if (this.RenderContext2.GetFrame() != null)
		{
			if (this.RenderContext2.GetFrame().buyr.Count > 3)
			{
				// Adjust values are read only when at least four exist; fewer keep the defaults.
				num = num5 * (Convert.ToSingle(this.RenderContext2.GetFrame().buyr[0]) / this.ShapeScale);
				num2 = num5 * Convert.ToSingle(this.RenderContext2.GetFrame().buyr[1]) / this.ShapeScale;
				num3 = num5 * Convert.ToSingle(this.RenderContext2.GetFrame().buyr[2]) / this.ShapeScale;
				num4 = c.Width * Convert.ToSingle(this.RenderContext2.GetFrame().buyr[3]) / this.ShapeScale;
			}
			else
			{
				num = num5 * (25000f / this.ShapeScale);
				num2 = num5 * 25000f / this.ShapeScale;
				num3 = num5 * 25000f / this.ShapeScale;
				num4 = c.Width * 48123f / this.ShapeScale;
			}
		}
		else
		{
			num = num5 * (25000f / this.ShapeScale);
			num2 = num5 * 25000f / this.ShapeScale;
			num3 = num5 * 25000f / this.ShapeScale;
			num4 = c.Width * 48123f / this.ShapeScale;
		}
		// Vertices run clockwise in screen coordinates from the left tip: up along the left point,
		// over the top of the vertical band, to the right tip, then back along the bottom.
		array[0] = new System.Drawing.PointF(c.X, c.Y + c.Height / 2f);
		array[1] = new System.Drawing.PointF(c.X + num3, c.Y + c.Height / 2f - num2);
		array[2] = new System.Drawing.PointF(c.X + num3, c.Y + c.Height / 2f - num / 2f);
		array[3] = new System.Drawing.PointF(c.X + (c.Width - num4) / 2f, c.Y + c.Height / 2f - num / 2f);
		array[4] = new System.Drawing.PointF(c.X + (c.Width - num4) / 2f, c.Y);
		array[5] = new System.Drawing.PointF(c.X + (c.Width - num4) / 2f + num4, c.Y);
		array[6] = new System.Drawing.PointF(c.X + (c.Width - num4) / 2f + num4, c.Y + c.Height / 2f - num / 2f);
		array[7] = new System.Drawing.PointF(c.X + c.Width - num3, c.Y + c.Height / 2f - num / 2f);
		array[8] = new System.Drawing.PointF(c.X + c.Width - num3, c.Y + c.Height / 2f - num2);
		array[9] = new System.Drawing.PointF(c.X + c.Width, c.Y + c.Height / 2f);
		array[10] = new System.Drawing.PointF(c.X + c.Width - num3, c.Y + c.Height / 2f + num2);
		array[11] = new System.Drawing.PointF(c.X + c.Width - num3, c.Y + c.Height / 2f - num / 2f + num);
		array[12] = new System.Drawing.PointF(c.X + (c.Width - num4) / 2f + num4, c.Y + c.Height / 2f - num / 2f + num);
		array[13] = new System.Drawing.PointF(c.X + (c.Width - num4) / 2f + num4, c.Y + c.Height);
		array[14] = new System.Drawing.PointF(c.X + (c.Width - num4) / 2f, c.Y + c.Height);
		array[15] = new System.Drawing.PointF(c.X + (c.Width - num4) / 2f, c.Y + c.Height / 2f - num / 2f + num);
		array[16] = new System.Drawing.PointF(c.X + num3, c.Y + c.Height / 2f - num / 2f + num);
		array[17] = new System.Drawing.PointF(c.X + num3, c.Y + c.Height / 2f + num2);
		graphicsPath.AddPolygon(array);
		return graphicsPath;
	}

	internal override void lef()
	{
		//矩形的宽度
		System.Drawing.RectangleF rectangle;
		rectangle = new System.Drawing.RectangleF(RenderContext2.GetRectangle().X, RenderContext2.GetRectangle().Y, RenderContext2.GetRectangle().Width, RenderContext2.GetRectangle().Height);
		float num2 = 0f;
		if (this.RenderContext2.GetFrame() != null)
		{
			if (this.RenderContext2.GetFrame().buyr.Count > 3)
			{
				// Must match num4 in lee, so both read buyr[3] or fall back to 48123.
				num2 = rectangle.Width * Convert.ToSingle(this.RenderContext2.GetFrame().buyr[3]) / this.ShapeScale;
			}
			else
			{
				num2 = rectangle.Width * 48123f / this.ShapeScale;
			}
		}
		else
		{
			num2 = rectangle.Width * 48123f / this.ShapeScale;
		}
		// Centres the narrowed rectangle: width 200 with num2 of 80 moves X right by 60 and sets
		// the width to 80.
		rectangle.X += (rectangle.Width - num2) / 2f;
		rectangle.Width = num2;
		base.lyf(rectangle);
	}
}
