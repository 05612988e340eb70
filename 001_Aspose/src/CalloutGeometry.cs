/*
 * Builds a GraphicsPath for an arrow-like outline inside a rectangle, shifted by bucl horizontally
 * and bucm vertically. BuildPath first derives a shaft width (num) and a shaft length (num2) from
 * the frame's buyr entries scaled by bucj. It then picks one of three outlines: an open T of three
 * lines, a closed triangle, or a seven-point arrow whose direction depends on buci.xau.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CalloutGeometry : ShapeBase
{
	internal override GraphicsPath BuildPath(RectangleF rect)
	{
		// num is the shaft width and num2 the shaft length; every branch below replaces both
		// defaults of 1.
		float num = 1f;
		float num2 = 1f;
		PointF[] array = new PointF[7];
		GraphicsPath path = new GraphicsPath();
		int count = this.buci.GetFrame().buyr.Count;
		bool flag = count == 1;
		if (flag)
		{
			// With one entry, a column of 327 lets the entry's row set the length while the width
			// uses a fixed 5332/bucj share. Any other column lets the row set the width, and the
			// length uses a fixed 5317/bucj share.
			bool flag2 = ((IndexPair2)this.buci.GetFrame().buyr[0]).GetColumn() == 327;
			if (flag2)
			{
				num2 = rect.Height - Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / this.bucj * rect.Height;
				num = rect.Width - 2f * (rect.Width * (5332f / this.bucj));
			}
			else
			{
				// Example: a row/bucj ratio of 0.25 on a width of 100 gives num = 100 - 2 * 0.25 *
				// 100 = 50, so the shaft keeps the middle half.
				num = rect.Width - 2f * (Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / this.bucj) * rect.Width;
				num2 = rect.Height - rect.Height * (5317f / this.bucj);
			}
		}
		else
		{
			bool flag3 = count == 2;
			if (flag3)
			{
				// With two entries, buyr[1] sets the width and buyr[0] the length; any other count
				// uses both fixed shares.
				num = rect.Width - 2f * (Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[1]).GetRow()) / this.bucj) * rect.Width;
				num2 = rect.Height - Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / this.bucj * rect.Height;
			}
			else
			{
				num2 = rect.Height - rect.Height * (5317f / this.bucj);
				num = rect.Width - 2f * (rect.Width * (5332f / this.bucj));
			}
		}
		// A shaft with no width that runs the full height is drawn as an open T: the top edge plus
		// a line from its midpoint down to the bottom.
		bool flag4 = num <= 0f && num2 == rect.Height;
		GraphicsPath result;
		if (flag4)
		{
			array[0] = new PointF(this.bucl, this.bucm);
			array[1] = new PointF(this.bucl + rect.Width / 2f, this.bucm);
			array[2] = new PointF(this.bucl + rect.Width, this.bucm);
			array[3] = new PointF(this.bucl + rect.Width / 2f, rect.Height + this.bucm);
			path.AddLine(array[0], array[1]);
			path.AddLine(array[1], array[2]);
			path.AddLine(array[1], array[3]);
			result = path;
		}
		else
		{
			// With neither width nor length left, the outline becomes a triangle with its apex at
			// the top centre.
			bool flag5 = num <= 0f && num2 <= 0f;
			if (flag5)
			{
				array[0] = new PointF(this.bucl + rect.Width / 2f, this.bucm);
				array[1] = new PointF(this.bucl + rect.Width, rect.Height + this.bucm);
				array[2] = new PointF(this.bucl, rect.Height + this.bucm);
				path.AddLine(array[0], array[1]);
				path.AddLine(array[1], array[2]);
				path.AddLine(array[2], array[0]);
				result = path;
			}
			else
			{
				int num3 = this.buci.xau;
				// Cases 1 and 4 give the same upward arrow: a full-width head from the top centre
				// down to y = Height - num2, then a shaft to the bottom. Cases 2 and 3 give a
				// downward arrow: a shaft down to num2, then wings meeting at the bottom centre.
				switch (num3)
				{
				case 1:
					array[0] = new PointF(this.bucl, rect.Height - num2 + this.bucm);
					array[1] = new PointF(rect.Width / 2f + this.bucl, this.bucm);
					array[2] = new PointF(rect.Width + this.bucl, rect.Height - num2 + this.bucm);
					// The shaft is centred with its left edge at (Width - num) / 2, so with Width
					// 100 and num 50 it spans x = 25 to 75 before the bucl offset.
					array[3] = new PointF((rect.Width - num) / 2f + num + this.bucl, rect.Height - num2 + this.bucm);
					array[4] = new PointF((rect.Width - num) / 2f + num + this.bucl, rect.Height + this.bucm);
					array[5] = new PointF((rect.Width - num) / 2f + this.bucl, rect.Height + this.bucm);
					array[6] = new PointF((rect.Width - num) / 2f + this.bucl, rect.Height - num2 + this.bucm);
					break;
				case 2:
					array[0] = new PointF(this.bucl + (rect.Width - num) / 2f, this.bucm);
					array[1] = new PointF(this.bucl + (rect.Width - num) / 2f + num, this.bucm);
					array[2] = new PointF(this.bucl + (rect.Width - num) / 2f + num, num2 + this.bucm);
					array[3] = new PointF(this.bucl + rect.Width, num2 + this.bucm);
					array[4] = new PointF(this.bucl + rect.Width / 2f, rect.Height + this.bucm);
					array[5] = new PointF(this.bucl, num2 + this.bucm);
					array[6] = new PointF(this.bucl + (rect.Width - num) / 2f, num2 + this.bucm);
					break;
				case 3:
					array[0] = new PointF(this.bucl + (rect.Width - num) / 2f, this.bucm);
					array[1] = new PointF(this.bucl + (rect.Width - num) / 2f + num, this.bucm);
					array[2] = new PointF(this.bucl + (rect.Width - num) / 2f + num, num2 + this.bucm);
					array[3] = new PointF(this.bucl + rect.Width, num2 + this.bucm);
					array[4] = new PointF(this.bucl + rect.Width / 2f, rect.Height + this.bucm);
					array[5] = new PointF(this.bucl, num2 + this.bucm);
					array[6] = new PointF(this.bucl + (rect.Width - num) / 2f, num2 + this.bucm);
					break;
				case 4:
					array[0] = new PointF(this.bucl, rect.Height - num2 + this.bucm);
					array[1] = new PointF(this.bucl + rect.Width / 2f, this.bucm);
					array[2] = new PointF(this.bucl + rect.Width, rect.Height - num2 + this.bucm);
					array[3] = new PointF(this.bucl + (rect.Width - num) / 2f + num, rect.Height - num2 + this.bucm);
					array[4] = new PointF(this.bucl + (rect.Width - num) / 2f + num, rect.Height + this.bucm);
					array[5] = new PointF(this.bucl + (rect.Width - num) / 2f, rect.Height + this.bucm);
					array[6] = new PointF(this.bucl + (rect.Width - num) / 2f, rect.Height - num2 + this.bucm);
					break;
				}
				path.AddLine(array[0], array[1]);
				path.AddLine(array[1], array[2]);
				path.AddLine(array[2], array[3]);
				path.AddLine(array[3], array[4]);
				path.AddLine(array[4], array[5]);
				path.AddLine(array[5], array[6]);
				path.AddLine(array[6], array[0]);
				path.CloseFigure();
				path.CloseFigure();
				result = path;
			}
		}
		return result;
	}

	internal CalloutGeometry(RenderContext c, float x, float y, ShapeRenderer2 renderer) : base(c, x, y, (ShapeObject)renderer)
	{
	}
}
