/*
 * Draws a rectangular shape: its fill and border, then its text. It also supplies a text rectangle
 * trimmed by the text body's insets. DrawContent draws the background and border first, may switch
 * to anti-aliased text, mirrors the canvas horizontally when the flip state requires it, and hands
 * the text box to base.lyf. AdjustTextBounds measures one sample character and narrows or shifts
 * the rectangle according to alignment. Two geometry helpers give the midpoints of a rectangle's
 * edges and a plain rectangle path.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class ShapeRenderer9 : ShapeBase
{
	internal ShapeRenderer9(RenderContext c, float e, float g, ShapeOptions2 i) : base(c, e, g, (ShapeObject)i)
	{
	}

	/// <summary>
	/// flag is true when the left handle's aqmb() is false, and flag2 when the right handle's
	/// bera() is false. They decide whether the fill and the outline are drawn here.
	/// </summary>
	private void DrawBackgroundAndBorder(RenderContext c, ShapeObject e)
	{
		bool flag = !e.GetLeftHandle().aqmb();
		bool flag2 = !e.GetRightHandle().bera();
		ThreeDFormat threeDFormat = e.shape.ceim();
		bool flag3 = threeDFormat != null && threeDFormat.ContourWidth > 0.0;
		if (flag3)
		{
			// ContourWidth is in points, and DPI / 72 converts it to pixels. The lee area grows by
			// that width, half on each side: at 96 DPI a 3-point contour is 4 pixels, so the area
			// starts 2 pixels up and left and is 4 pixels wider and taller.
			float num = (float)(UnitConverter3.GetDpi() * threeDFormat.ContourWidth / 72.0);
			base.lee(c, base.bucg - num / 2f, base.buch - num / 2f, e.GetWidth() + num, e.GetHeight() + num, flag, flag2);
			base.lef(c, base.bucg, base.buch, e.GetWidth(), e.GetHeight());
		}
		else
		{
			base.lee(c, base.bucg, base.buch, e.GetWidth(), e.GetHeight(), flag, flag2);
			base.lef(c, base.bucg, base.buch, e.GetWidth(), e.GetHeight());
		}
		bool flag4 = flag;
		if (flag4)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddRectangle(e.GetRectangle());
			Brush brush = ShapeGeometry.CreateFillBrush(e.GetLeftHandle(), graphicsPath);
			c.FillRectangle(brush, e.GetRectangle());
			brush.Dispose();
			graphicsPath.Dispose();
		}
		bool flag5 = flag2;
		if (flag5)
		{
			// Both arrow settings are saved and set to None so the outline pen has no arrowheads,
			// then restored after drawing.
			ArrowKind value = e.GetRightHandle().berk();
			ArrowKind value2 = e.GetRightHandle().bern();
			e.GetRightHandle().bera(ArrowKind.None);
			e.GetRightHandle().berb(ArrowKind.None);
			LinePen pen = ShapeGeometry.CreatePen(e.GetRightHandle());
			// A pen of width at most 1 with xax and xba unset takes this path. When xbj is also
			// set, dark gray lines are drawn along the top and left edges, inset by the pen width.
			bool flag6 = e.GetRightHandle().berj() <= 1f && !e.xax && !e.xba;
			if (flag6)
			{
				c.DrawRectangle(pen, e.GetLeft(), e.GetTop(), e.GetWidth(), e.GetHeight());
				bool xbj = e.xbj;
				if (xbj)
				{
					pen = new LinePen(Color.FromArgb(255, 105, 105, 105));
					RenderContext canvas = c;
					LinePen pen2 = pen;
					RectangleF rectangleF = e.GetBounds();
					float num2 = rectangleF.X + e.GetRightHandle().berj();
					rectangleF = e.GetBounds();
					float num3 = rectangleF.Y + e.GetRightHandle().berj();
					rectangleF = e.GetBounds();
					float num4 = rectangleF.X + e.GetWidth() - e.GetRightHandle().berj();
					rectangleF = e.GetBounds();
					canvas.DrawLine(pen2, num2, num3, num4, rectangleF.Y + e.GetRightHandle().berj());
					RenderContext canvas2 = c;
					LinePen pen3 = pen;
					rectangleF = e.GetBounds();
					float num5 = rectangleF.X + e.GetRightHandle().berj();
					rectangleF = e.GetBounds();
					float num6 = rectangleF.Y + e.GetRightHandle().berj();
					rectangleF = e.GetBounds();
					float num7 = rectangleF.X + e.GetRightHandle().berj();
					rectangleF = e.GetBounds();
					canvas2.DrawLine(pen3, num5, num6, num7, rectangleF.Y + e.GetHeight() - e.GetRightHandle().berj());
				}
			}
			else
			{
				c.DrawRectangle(pen, e.GetLeft(), e.GetTop(), e.GetWidth(), e.GetHeight());
			}
			e.GetRightHandle().bera(value);
			e.GetRightHandle().berb(value2);
		}
	}

	internal override void DrawContent()
	{
		this.DrawBackgroundAndBorder(base.buce, base.buci);
		GraphicsState graphicsState = null;
		// The graphics state is saved here so the anti-aliased text hint is undone at the end.
		bool flag = ((ShapeObject)base.buci).GetLeftHandle().aqmb() && ((ShapeObject)base.buci).xbg;
		if (flag)
		{
			graphicsState = base.buce.Save();
			base.buce.ApplyTextHinting(System.Drawing.Text.TextRenderingHint.AntiAlias, false);
		}
		RectangleF rectangleF = ((ShapeObject)base.buci).GetRectangle();
		var pointf = rectangleF.Location;
		rectangleF = ((ShapeObject)base.buci).GetRectangle();
		var rectangle = new RectangleF(pointf, rectangleF.Size);
		// Single-character text is laid out in the shape's bounds instead of its rectangle.
		bool flag2 = ((ShapeObject)base.buci).GetText().Length == 1;
		if (flag2)
		{
			rectangleF = ((ShapeObject)base.buci).GetBounds();
			var pointf2 = rectangleF.Location;
			rectangleF = ((ShapeObject)base.buci).GetBounds();
			rectangle = new RectangleF(pointf2, rectangleF.Size);
		}
		else
		{
			// Overflowing text that is not WordArt, whose ceqr(false, false) list has one item and
			// whose box is shorter than the font height, gets a box one font height tall.
			bool overflows = ((ShapeObject)base.buci).shape.TextVerticalOverflow == TextOverflowType.Overflow && ((ShapeObject)base.buci).shape.TextBody.ceqr(false, false).Count == 1 && rectangle.Height < ((ShapeObject)base.buci).GetFont().Height && !((ShapeObject)base.buci).shape.IsWordArt;
			if (overflows)
			{
				rectangle.Height = ((ShapeObject)base.buci).GetFont().Height;
			}
		}
		bool flag3 = ((ShapeObject)base.buci).IsPrinted();
		bool flag4 = ((ShapeObject)base.buci).IsLocked2();
		bool notGrouped = !((ShapeObject)base.buci).xbf;
		// Unless xbf is set, each enclosing group's horizontal and vertical flips toggle the two
		// flags, so an even number of flips cancels out.
		if (notGrouped)
		{
			GroupShape groupShape = ((ShapeObject)base.buci).shape.ceir() as GroupShape;
			while (groupShape != null)
			{
				flag3 ^= groupShape.IsFlippedHorizontally;
				flag4 ^= groupShape.IsFlippedVertically;
				groupShape = (groupShape.ceir() as GroupShape);
			}
		}
		// Mirrors about the vertical line through the box centre: the matrix maps x to 2·cx − x,
		// so with a centre of 50, x = 30 goes to 70.
		float num = rectangle.X + rectangle.Width / 2f;
		int num3 = ShapeGeometry.GetCombinationCode(flag3, flag4);
		bool flag5 = num3 == 2 || num3 == 4;
		if (flag5)
		{
			Matrix matrix = new Matrix(-1f, 0f, 0f, 1f, num * 2f, 0f);
			base.buce.MultiplyTransform(matrix);
		}
		base.lyf(rectangle);
		bool flag6 = ((ShapeObject)base.buci).GetLeftHandle().aqmb() && ((ShapeObject)base.buci).xbg;
		if (flag6)
		{
			base.buce.RestoreState(graphicsState);
		}
	}

	/// <summary>
	/// Measures one sample character: the first character that differs from a table string. A
	/// fallback table string is used when the text is empty or every character matches. bnpw is
	/// added to X, so it acts as the left inset and bnpy as the right.
	/// </summary>
	internal override RectangleF AdjustTextBounds(RectangleF c)
	{
		string text = string.Empty;
		bool flag = ((ShapeObject)base.buci).GetText() == null || string.Empty == ((ShapeObject)base.buci).GetText();
		if (flag)
		{
			text = StringTable.xjd(-301258985);
		}
		else
		{
			for (int i = 0; i < ((ShapeObject)base.buci).GetText().Length; i++)
			{
				char c2 = ((ShapeObject)base.buci).GetText()[i];
				text = c2.ToString();
				bool flag2 = !(text == StringTable.xjd(-301373166));
				if (flag2)
				{
					break;
				}
			}
			bool flag3 = text == StringTable.xjd(-301373166);
			if (flag3)
			{
				text = StringTable.xjd(-301258985);
			}
		}
		SizeF sizeF = DrawingUtils.MeasureTextAntiAlias(base.buce, ((ShapeObject)base.buci).IsEnabled(), text, ((ShapeObject)base.buci).GetFont());
		// num is the width left inside the left and right insets.
		double num = (double)c.Width - (double)((ShapeObject)base.buci).GetTextBody().bnpw() - (double)((ShapeObject)base.buci).GetTextBody().bnpy();
		// Centered text wider than that keeps its measured width, centred on the box. For example,
		// box X 0 and width 100 with text 120 wide give X −10 and width 120.
		bool flag4 = TextAlignmentType.Center == ((ShapeObject)base.buci).GetHorizontalAlignment();
		if (flag4)
		{
			bool flag5 = sizeF.Width > num;
			if (flag5)
			{
				c.X = c.X + c.Width / 2f - sizeF.Width / 2f;
				c.Width = sizeF.Width;
			}
			else
			{
				c.X += (float)((ShapeObject)base.buci).GetTextBody().bnpw();
				c.Width -= (float)(((ShapeObject)base.buci).GetTextBody().bnpw() + ((ShapeObject)base.buci).GetTextBody().bnpy());
			}
		}
		else
		{
			// For other alignments, text too wide for the inner width is placed after the left
			// inset if it fits there. Otherwise it is pushed flush to the right edge if it fits
			// the whole box, and if not the box is left unchanged.
			bool flag6 = sizeF.Width > num;
			if (flag6)
			{
				bool flag7 = (double)c.Width - (double)((ShapeObject)base.buci).GetTextBody().bnpw() > (double)sizeF.Width;
				if (flag7)
				{
					c.X += (float)((ShapeObject)base.buci).GetTextBody().bnpw();
					c.Width = sizeF.Width;
				}
				else
				{
					bool flag8 = (double)c.Width > (double)sizeF.Width;
					if (flag8)
					{
						c.X += c.Width - sizeF.Width;
						c.Width = sizeF.Width;
					}
				}
			}
			else
			{
				c.X += (float)((ShapeObject)base.buci).GetTextBody().bnpw();
				c.Width -= (float)(((ShapeObject)base.buci).GetTextBody().bnpw() + ((ShapeObject)base.buci).GetTextBody().bnpy());
			}
		}
		// When the font is taller than the height inside the top (bnpx) and bottom (bnpz) insets,
		// Top and Bottom alignment apply only the inset on their own side. Every other case
		// applies both.
		bool flag9 = ((double)((ShapeObject)base.buci).GetFont().Height > (double)c.Height - (double)((ShapeObject)base.buci).GetTextBody().bnpx() - (double)((ShapeObject)base.buci).GetTextBody().bnpz());
		if (flag9)
		{
			bool flag10 = TextAlignmentType.Top == ((ShapeObject)base.buci).GetVerticalAlignment();
			if (flag10)
			{
				c.Y += (float)((ShapeObject)base.buci).GetTextBody().bnpx();
				c.Height -= (float)((ShapeObject)base.buci).GetTextBody().bnpx();
			}
			else
			{
				bool flag11 = TextAlignmentType.Bottom == ((ShapeObject)base.buci).GetVerticalAlignment();
				if (flag11)
				{
					c.Height -= (float)((ShapeObject)base.buci).GetTextBody().bnpz();
				}
				else
				{
					c.Y += (float)((ShapeObject)base.buci).GetTextBody().bnpx();
					c.Height -= (float)(((ShapeObject)base.buci).GetTextBody().bnpx() + ((ShapeObject)base.buci).GetTextBody().bnpz());
				}
			}
		}
		else
		{
			c.Y += (float)((ShapeObject)base.buci).GetTextBody().bnpx();
			c.Height -= (float)(((ShapeObject)base.buci).GetTextBody().bnpx() + ((ShapeObject)base.buci).GetTextBody().bnpz());
		}
		return c;
	}

	/// <summary>
	/// Returns the midpoints of the top, left, bottom and right edges, in that order.
	/// </summary>
	internal static PointF[] GetMidpointVertices(RectangleF c)
	{
		float x = c.X;
		float y = c.Y;
		float num = x + c.Width;
		float num2 = y + c.Height;
		float x2 = x + c.Width / 2f;
		float y2 = y + c.Height / 2f;
		PointF item = new PointF(x2, y);
		PointF item2 = new PointF(x, y2);
		PointF item3 = new PointF(x2, num2);
		PointF item4 = new PointF(num, y2);
		return new PointF[]
		{
			item,
			item2,
			item3,
			item4
		};
	}

	internal override GraphicsPath CreateRectanglePath(RectangleF c)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddRectangle(c);
		return graphicsPath;
	}
}
