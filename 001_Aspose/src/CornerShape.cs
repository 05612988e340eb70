/*
 * Builds the outline of a rectangle whose corners are rounded in diagonal pairs, and a smaller
 * inner rectangle for layout. Both methods size the corners from RenderContext2.GetFrame(): buyr
 * entries are scaled by the shorter side and divided by ShapeScale. Without a frame or entries,
 * the first radius is 16% of the shorter side and the second is zero. RenderContext2.xau picks
 * which diagonal gets which radius. UpdateBounds passes the inner rectangle, not the full one, to
 * base.lyf.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CornerShape : ShapeBase
{
	internal CornerShape(RenderContext c, Single e, Single g, ShapeOptions2 i)
		: base(c, e, g, i)
	{
	}

	internal override GraphicsPath BuildCornerPath(RectangleF c)
	{
		Single num2, num3;
		PointF[] pointFArray = new PointF[6];
		GraphicsPath result = new GraphicsPath();
		if (RenderContext2.GetFrame() != null)
		{
			if (RenderContext2.GetFrame().buyr.Count > 0)
			{
				num2 = Math.Min(c.Width, c.Height) * Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale;
				// The second entry is optional. With one entry num3 stays 0, so only one diagonal
				// is rounded.
				num3 = ((RenderContext2.GetFrame().buyr.Count > 1) ? Math.Min(c.Width, c.Height) * Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / ShapeScale : 0f);
			}
			else
			{
				// Example: a 100 by 60 rectangle gives num2 = 60 * 0.16 = 9.6, so each num2 arc
				// sits in a 19.2-square box.
				num2 = Math.Min(c.Width, c.Height) * 0.16f;
				num3 = 0f;
			}
		}
		else
		{
			num2 = Math.Min(c.Width, c.Height) * 0.16f;
			num3 = 0f;
		}
		// With no positive first radius and no second radius, the outline is the plain rectangle.
		if (num2 <= 0f && num3 == 0f)
		{
			result.AddRectangle(c);
			result.CloseFigure();
			return result;
		}
		// Each arc box is twice its radius on a side and starts at the top-left corner. The
		// branches below move it to the other corners before each AddArc.
		RectangleF rect = new RectangleF(c.Location, new SizeF(num2 * 2f, num2 * 2f));
		RectangleF rect2 = new RectangleF(c.Location, new SizeF(num3 * 2f, num3 * 2f));
		if (num2 != 0f && num3 != 0f)
		{
			// Values 1 and 3 give top-left and bottom-right the num2 radius and the other two
			// corners num3; 2 and 4 swap them. GDI+ joins successive arcs in one figure with
			// straight lines, so only the arcs are added. Any other xau value adds nothing,
			// leaving an empty figure before CloseFigure.
			switch (RenderContext2.xau)
			{
			case 1:
			case 3:
				result.AddArc(rect, 180f, 90f);
				rect2.X = c.Right - num3 * 2f;
				result.AddArc(rect2, 270f, 90f);
				rect.X = c.Right - num2 * 2f;
				rect.Y = c.Bottom - num2 * 2f;
				result.AddArc(rect, 0f, 90f);
				rect2.X = c.Left;
				rect2.Y = c.Bottom - num3 * 2f;
				result.AddArc(rect2, 90f, 90f);
				break;
			case 2:
			case 4:
				result.AddArc(rect2, 180f, 90f);
				rect.X = c.Right - num2 * 2f;
				result.AddArc(rect, 270f, 90f);
				rect2.X = c.Right - num3 * 2f;
				rect2.Y = c.Bottom - num3 * 2f;
				result.AddArc(rect2, 0f, 90f);
				rect.X = c.Left;
				rect.Y = c.Bottom - num2 * 2f;
				result.AddArc(rect, 90f, 90f);
				break;
			}
		}
		else if (num2 != 0f && num3 == 0f)
		{
			// Only num2 is set. Values 1 and 3 round top-left and bottom-right, 2 and 4 round
			// top-right and bottom-left, and the other corners stay square. The six points are
			// where straight edges meet the arcs or the square corners.
			switch (RenderContext2.xau)
			{
			case 1:
			case 3:
				pointFArray[0] = new PointF(num2 + c.X, c.Y);
				pointFArray[1] = new PointF(c.Right, c.Y);
				pointFArray[2] = new PointF(c.Right, c.Bottom - num2);
				pointFArray[3] = new PointF(c.Right - num2, c.Bottom);
				pointFArray[4] = new PointF(c.X, c.Bottom);
				pointFArray[5] = new PointF(c.X, num2 + c.Y);
				result.AddArc(rect, 180f, 90f);
				result.AddLine(pointFArray[0], pointFArray[1]);
				result.AddLine(pointFArray[1], pointFArray[2]);
				rect.X = c.Right - num2 * 2f;
				rect.Y = c.Bottom - num2 * 2f;
				result.AddArc(rect, 0f, 90f);
				result.AddLine(pointFArray[3], pointFArray[4]);
				result.AddLine(pointFArray[4], pointFArray[5]);
				break;
			case 2:
			case 4:
				pointFArray[0] = new PointF(c.X, c.Y);
				pointFArray[1] = new PointF(c.Right - num2, c.Y);
				pointFArray[2] = new PointF(c.Right, num2 + c.Y);
				pointFArray[3] = new PointF(c.Right, c.Bottom);
				pointFArray[4] = new PointF(num2 + c.X, c.Bottom);
				pointFArray[5] = new PointF(c.X, c.Bottom - num2);
				result.AddLine(pointFArray[0], pointFArray[1]);
				rect.X = c.Right - num2 * 2f;
				result.AddArc(rect, 270f, 90f);
				result.AddLine(pointFArray[2], pointFArray[3]);
				result.AddLine(pointFArray[3], pointFArray[4]);
				rect.X = c.Left;
				rect.Y = c.Bottom - num2 * 2f;
				result.AddArc(rect, 90f, 90f);
				result.AddLine(pointFArray[5], pointFArray[0]);
				break;
			}
		}
		else if (num2 == 0f && num3 != 0f)
		{
			// Only num3 is set. The diagonals swap: 1 and 3 round top-right and bottom-left, and 2
			// and 4 round top-left and bottom-right.
			switch (RenderContext2.xau)
			{
			case 1:
			case 3:
				pointFArray[0] = new PointF(c.X, c.Y);
				pointFArray[1] = new PointF(c.Right - num3, c.Y);
				pointFArray[2] = new PointF(c.Right, num3 + c.Y);
				pointFArray[3] = new PointF(c.Right, c.Bottom);
				pointFArray[4] = new PointF(num3 + c.X, c.Bottom);
				pointFArray[5] = new PointF(c.X, c.Bottom - num3);
				result.AddLine(pointFArray[0], pointFArray[1]);
				rect2.X = c.Right - num3 * 2f;
				result.AddArc(rect2, 270f, 90f);
				result.AddLine(pointFArray[2], pointFArray[3]);
				result.AddLine(pointFArray[3], pointFArray[4]);
				rect2.X = c.Left;
				rect2.Y = c.Bottom - num3 * 2f;
				result.AddArc(rect2, 90f, 90f);
				result.AddLine(pointFArray[5], pointFArray[0]);
				break;
			case 2:
			case 4:
				pointFArray[0] = new PointF(num3 + c.X, c.Y);
				pointFArray[1] = new PointF(c.Right, c.Y);
				pointFArray[2] = new PointF(c.Right, c.Bottom - num3);
				pointFArray[3] = new PointF(c.Right - num3, c.Bottom);
				pointFArray[4] = new PointF(c.X, c.Bottom);
				pointFArray[5] = new PointF(c.X, num3 + c.Y);
				result.AddArc(rect2, 180f, 90f);
				result.AddLine(pointFArray[0], pointFArray[1]);
				result.AddLine(pointFArray[1], pointFArray[2]);
				rect2.X = c.Right - num3 * 2f;
				rect2.Y = c.Bottom - num3 * 2f;
				result.AddArc(rect2, 0f, 90f);
				result.AddLine(pointFArray[3], pointFArray[4]);
				result.AddLine(pointFArray[4], pointFArray[5]);
				break;
			}
		}
		result.CloseFigure();
		return result;
	}

	internal override void UpdateBounds()
	{
		RectangleF r = GetInnerRectangle(RenderContext2.GetRectangle());
		base.lyf(r);
	}

	/// <summary>
	/// Reads buyr only when it has two or more entries; otherwise it uses 16% of the shorter side
	/// and zero.
	/// </summary>
	private RectangleF GetInnerRectangle(RectangleF c)
	{
		Single num;
		Single num2;
		if (RenderContext2.GetFrame() != null)
		{
			if (RenderContext2.GetFrame().buyr.Count > 1)
			{
				num = Math.Min(c.Width, c.Height) * Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale;
				num2 = Math.Min(c.Width, c.Height) * Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / ShapeScale;
			}
			else
			{
				num = Math.Min(c.Width, c.Height) * 0.16f;
				num2 = 0f;
			}
		}
		else
		{
			num = Math.Min(c.Width, c.Height) * 0.16f;
			num2 = 0f;
		}
		// When both radii are zero or negative, no inset is applied.
		if (num <= 0f && num2 <= 0f)
		{
			return c;
		}
		RectangleF result = new RectangleF(c.X, c.Y, c.Width, c.Height);
		Single num3 = num / 3f;
		Single num4 = num2 / 3f;
		// num5 is the larger third: num3 if strictly greater, else num4.
		Single num5 = ((!(num3 > num4)) ? num4 : num3);
		Single num6;
		Single num7;
		Single num8;
		// All four sides are inset by num5. Example: 100 by 60 with defaults gives num = 9.6 and
		// num5 = 3.2, so the result is offset 3.2 on X and Y and sized 93.6 by 53.6.
		num8 = (num7 = (num6 = num5));
		result.X += num5;
		result.Width -= num5;
		result.Width -= num6;
		result.Y += num7;
		result.Height -= num7;
		result.Height -= num8;
		return result;
	}
}
