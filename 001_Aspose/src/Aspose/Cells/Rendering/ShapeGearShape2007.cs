/*
 * Builds a gear outline as one closed path of num_teeth teeth around the centre of the rectangle.
 * The loop alternates an inner arc at the root radius with an outer arc at the tip radius.
 * GraphicsPath joins consecutive arcs with straight lines, and those lines form the flanks of each
 * tooth.
 */
using Aspose.Cells;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeGearShape2007 : BaseShape
	{
		/// <summary>
		/// Number of teeth; each tooth uses two steps of PI / num_teeth, so the loop covers a full
		/// turn.
		/// </summary>
		internal int num_teeth = 6;

		internal ShapeGearShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
		{
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			float num = (float)(Math.PI / (double)num_teeth);
			float num2 = (float)(num * 180f / Math.PI);
			// Tooth depth: 10% of the shorter side, capped at 40. For a 100x100 shape it is 10,
			// which leaves an inner radius of 50 - 10 = 40.
			float num3 = (float)Math.Min(40.0, 0.1 * (double)Math.Min(rectangle.Width, rectangle.Height));
			float num4 = Math.Min(rectangle.Width, rectangle.Height) / 2f - num3;
			float num5 = num3 / 2f;
			// Width of the tooth tip, taken as the inner arc length per step less half the depth.
			// It is converted into an angle at the outer radius. For 100x100 with six teeth: 40 *
			// 0.5236 - 5 = 15.94, giving 15.94 / 50 = 0.319 rad, about 18.3 degrees.
			float num6 = num4 * num - num5;
			float num7 = num6 / (num4 + num3);
			float num8 = (float)(num7 * 180f / Math.PI);
			// Half of the step angle the tip does not cover, so the tip arc is centred in its
			// step; in the example this is about 5.9 degrees.
			float num9 = (num - num7) / 2f;
			float num10 = 0f;
			num10 = ((true) ? (num / 2f) : ((0f - num) / 2f));
			// The start angle is shifted back a quarter turn because GDI+ arc angles start at the
			// positive x axis. The first inner arc is therefore centred on the top of the gear.
			num10 -= 1.57079637f;
			PointF pointF = new PointF(rectangle.X + rectangle.Width / 2f, rectangle.Y + rectangle.Height / 2f);
			RectangleF rect = new RectangleF(pointF.X - num4, pointF.Y - num4, 2f * num4, 2f * num4);
			RectangleF rect2 = new RectangleF(pointF.X - num4 - num3, pointF.Y - num4 - num3, 2f * (num4 + num3), 2f * (num4 + num3));
			GraphicsPath graphicsPath = new GraphicsPath();
			for (int i = 0; i < num_teeth; i++)
			{
				float num11 = (float)(num10 * 180f / Math.PI);
				graphicsPath.AddArc(rect, num11, num2);
				num10 += num;
				num11 = (float)((num10 + num9) * 180f / Math.PI);
				graphicsPath.AddArc(rect2, num11, num8);
				num10 += num;
			}
			graphicsPath.CloseFigure();
			return graphicsPath;
		}
	}
}
