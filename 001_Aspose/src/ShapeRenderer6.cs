/*
 * Draws worksheet shapes, form controls and pictures onto a RenderContext. Most methods take that
 * context plus a ShapeRenderer2, which supplies geometry, text, font, fill, line settings and
 * flags. The text-bearing drawers follow one path: DrawBackgroundAndBorder paints fill and
 * outline, then a text rectangle is shrunk by line weight, margins and padding, grown to at least
 * one font height, and passed to BrushFactory2.DrawOrientedText. Control drawers imitate check
 * boxes, radio buttons, list boxes, combo and spin buttons and a scroll bar with fixed sizes and
 * grey levels, and share DrawScrollButton and DrawGradientButton. Several methods clear the line
 * format's arrow kinds around an outline and put them back, and several save and restore the
 * context state around clips and transforms. The RenderShapeNN methods pass the shape to a
 * dedicated painter class and call its drawing method.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Aspose.Cells;

/// <summary>
/// Every member is static, so no state is kept between calls; anything that changes lives in the
/// RenderContext (transform, clip) or in the ShapeRenderer2 passed in, and several methods restore
/// both before returning.
/// </summary>
internal struct ShapeRenderer6
{
	/// <summary>
	/// Sets up the shape's mirror and rotation transform, paints fill and border, then fits the
	/// text inside GetBounds and draws it. The transform is multiplied into the context and is not
	/// undone here, so the caller must save and restore the context state around this call if later
	/// drawing should be unrotated.
	/// </summary>
	internal static void DrawRotatedText(RenderContext c, ShapeRenderer2 e)
	{
		// Holds the renderer's IsPrinted value so it can be put back after the matrix is built.
		bool flag;
		Matrix matrix3;
		if (e.inGroup)
		{
			flag = e.IsPrinted();
			// IsPrinted is forced to true when exactly one of these holds: the parent group is
			// flipped horizontally, or IsLocked2 is true. When both or neither hold, IsPrinted
			// keeps its own value. BuildRotationMatrix reads IsPrinted to decide whether to mirror
			// the x axis.
			if (!((Aspose.Cells.Drawing.GroupShape)e.shape.ParentShape).IsFlippedHorizontally && e.IsLocked2())
			{
				e.SetPrinted(true);
			}
			else if (((Aspose.Cells.Drawing.GroupShape)e.shape.ParentShape).IsFlippedHorizontally && !e.IsLocked2())
			{
				e.SetPrinted(true);
			}
			// The matrix must be built while IsPrinted holds the adjusted value;
			// BuildRotationMatrix reads it both for the mirror and for the sign of the rotation
			// angle.
			Matrix matrix = BuildRotationMatrix(e);
			c.MultiplyTransform(matrix);
			// Restoring the saved value keeps the adjustment local to this draw, so later reads of
			// IsPrinted on the same renderer see the shape's own setting.
			e.SetPrinted(flag);
		}
		else if (e.GetRotation() != 0)
		{
			matrix3 = BuildRotationMatrix(e);
			c.MultiplyTransform(matrix3);
		}
		// Fill and outline are painted after the transform, so they rotate with the text.
		DrawBackgroundAndBorder(c, e);
		RectangleF text = e.GetBounds();
		// When there is a border, the text area loses half the line weight on every side, so text
		// does not overlap the stroke. With weight 2 the rectangle shrinks by 1 on each edge: 2
		// narrower and 2 shorter overall.
		if (!e.GetRightHandle().IsNoLine())
		{
			text.Inflate(-((float)e.GetRightHandle().GetWeight() / 2f), -((float)e.GetRightHandle().GetWeight() / 2f));
		}
		// Padding from BrushFactory2.QuarterValue of the font size. It is added only for
		// left-aligned text whose left margin truncates to 0, so the text does not touch the edge.
		float num = BrushFactory2.QuarterValue(e.GetFont().Size);
		if (e.GetHorizontalAlignment() == TextAlignmentType.Left && (int)e.GetTextBody().GetLeftMargin() == 0)
		{
			text.X = text.X + num;
		}
		// Top-to-bottom text also loses the padding from its width.
		if (e.GetOrientation() == TextOrientationType.TopToBottom)
		{
			text.Width = text.Width - num;
		}
		// The left and top margins move the origin, and the right and bottom margins shrink the
		// far edges. For top-to-bottom text the left and top margins are removed from width and
		// height a second time.
		text.X = text.X + (float)e.GetTextBody().GetLeftMargin();
		text.Width = text.Width - (float)e.GetTextBody().GetLeftMargin();
		text.Y = text.Y + (float)e.GetTextBody().GetTopMargin();
		if (e.GetOrientation() == TextOrientationType.TopToBottom)
		{
			text.Width = text.Width - (float)e.GetTextBody().GetLeftMargin();
			text.Height = text.Height - (float)e.GetTextBody().GetTopMargin();
		}
		text.Width = text.Width - (float)e.GetTextBody().GetRightMargin();
		text.Height = text.Height - (float)e.GetTextBody().GetBottomMargin();
		// If the remaining height is below one font line, the rectangle grows to that height and
		// stays centred on its old middle. Example: height 10 and font height 16 give a shift of 3
		// upward and a height of 16.
		int height = e.GetFont().Height;
		if (text.Height < (float)height)
		{
			float num2 = ((float)height - text.Height) / 2f;
			text = new RectangleF(text.X, text.Y - num2, text.Width, (float)height);
		}
		// Font colour and both alignments come from the renderer, so all layout inside the
		// rectangle is left to DrawOrientedText.
		BrushFactory2.DrawOrientedText(c, e, text, e.GetText(), e.GetOrientation(), e.GetFont(), e.GetFontColor(), e.GetHorizontalAlignment(), e.GetVerticalAlignment());
	}

	/// <summary>
	/// Draws a straight line across the shape's box, pulled in at each end by an amount set by the
	/// arrow kind at that end. For diagonal lines it stores the drawn end points in lineStart and
	/// lineEnd. Nothing is drawn when the line format has no line.
	/// </summary>
	private static void DrawConnectorLine(RenderContext c, ShapeRenderer2 e)
	{
		if (e.GetRightHandle().IsNoLine())
		{
			return;
		}
		// The pen is built from the full line format, arrow kinds included, so the arrows are
		// drawn by the pen at the shortened ends.
		LinePen pen = BrushFactory2.CreateLinePen(e.GetRightHandle());
		double num = e.GetRightHandle().GetWeight();
		// Only an Open begin arrow shortens the line, by about 0.6 times the weight; Arrow,
		// Stealth, Oval, Diamond and any kind not listed leave the offset at 0. Example: weight 5
		// pulls the start in by about 3.
		double num2 = 0.0;
		switch (e.GetRightHandle().GetBeginArrow())
		{
		case ArrowKind.Arrow:
		case ArrowKind.Stealth:
			num2 = 0.0;
			break;
		case ArrowKind.Open:
			num2 = num * 0.6000000238418579;
			break;
		case ArrowKind.Oval:
			num2 = 0.0;
			break;
		case ArrowKind.Diamond:
			num2 = 0.0;
			break;
		}
		// Same rule for the end arrow, kept in a separate offset so the two ends can differ.
		double num3 = 0.0;
		switch (e.GetRightHandle().GetEndArrow())
		{
		case ArrowKind.Arrow:
		case ArrowKind.Stealth:
			num3 = 0.0;
			break;
		case ArrowKind.Open:
			num3 = num * 0.6000000238418579;
			break;
		case ArrowKind.Oval:
			num3 = 0.0;
			break;
		case ArrowKind.Diamond:
			num3 = 0.0;
			break;
		}
		// A zero-width box is a vertical line at the left edge. Directions 1 and 4 run top to
		// bottom, with the begin offset at the top; other directions run bottom to top, with the
		// begin offset at the bottom.
		if (e.GetWidth() == 0f)
		{
			PointF pt = new PointF(e.GetLeft(), e.GetTop());
			PointF pt2 = new PointF(e.GetLeft(), e.GetRectangle().Bottom);
			if (e.direction == 1 || e.direction == 4)
			{
				pt.Y += (float)num2;
				pt2.Y -= (float)num3;
				c.DrawLine(pen, pt, pt2);
				return;
			}
			pt2.Y -= (float)num2;
			pt.Y += (float)num3;
			c.DrawLine(pen, pt2, pt);
			return;
		}
		// A zero-height box is a horizontal line along the top. Directions 1 and 2 run left to
		// right; others run right to left. The begin offset is always applied at the start point
		// that is passed to DrawLine.
		if (e.GetHeight() == 0f)
		{
			PointF pt = new PointF(e.GetLeft(), e.GetTop());
			PointF pt2 = new PointF(e.GetLeft() + e.GetWidth(), e.GetTop());
			if (e.direction == 1 || e.direction == 2)
			{
				pt.X += (float)num2;
				pt2.X -= (float)num3;
				c.DrawLine(pen, pt, pt2);
				return;
			}
			pt2.X -= (float)num2;
			pt.X += (float)num3;
			c.DrawLine(pen, pt2, pt);
			return;
		}
		// For a diagonal, each offset is split along the diagonal's direction. Example: width 30
		// and height 40 give a length of 50, so a begin offset of 5 moves the start by 3 in x and
		// 4 in y.
		double num4 = Math.Sqrt(Math.Pow((double)e.GetWidth(), 2.0) + Math.Pow((double)e.GetHeight(), 2.0));
		double num5 = (double)e.GetWidth() * num2 / num4;
		double num6 = (double)e.GetHeight() * num2 / num4;
		double num7 = (double)e.GetWidth() * num3 / num4;
		double num8 = (double)e.GetHeight() * num3 / num4;
		PointF pointF = new PointF(e.GetLeft(), e.GetTop());
		PointF pointF2 = new PointF(e.GetLeft(), e.GetTop() + e.GetHeight());
		PointF pointF3 = new PointF(e.GetLeft() + e.GetWidth(), e.GetTop() + e.GetHeight());
		PointF pointF4 = new PointF(e.GetLeft() + e.GetWidth(), e.GetTop());
		// Direction 1 runs top-left to bottom-right, 2 bottom-left to top-right, 3 bottom-right to
		// top-left, and anything else top-right to bottom-left. Each branch moves both ends inward
		// along the line before drawing.
		if (e.direction == 1)
		{
			pointF.X += (float)num5;
			pointF.Y += (float)num6;
			pointF3.X -= (float)num7;
			pointF3.Y -= (float)num8;
			c.DrawLine(pen, pointF, pointF3);
			// The stored end points are the shortened ones. The vertical and horizontal branches
			// return without setting them.
			e.lineStart = pointF;
			e.lineEnd = pointF3;
			return;
		}
		if (e.direction == 2)
		{
			pointF2.X += (float)num5;
			pointF2.Y -= (float)num6;
			pointF4.X -= (float)num7;
			pointF4.Y += (float)num8;
			c.DrawLine(pen, pointF2, pointF4);
			e.lineStart = pointF2;
			e.lineEnd = pointF4;
			return;
		}
		if (e.direction == 3)
		{
			pointF3.X -= (float)num5;
			pointF3.Y -= (float)num6;
			pointF.X += (float)num7;
			pointF.Y += (float)num8;
			c.DrawLine(pen, pointF3, pointF);
			e.lineStart = pointF3;
			e.lineEnd = pointF;
			return;
		}
		pointF4.X -= (float)num5;
		pointF4.Y += (float)num6;
		pointF2.X += (float)num7;
		pointF2.Y -= (float)num8;
		c.DrawLine(pen, pointF4, pointF2);
		e.lineStart = pointF4;
		e.lineEnd = pointF2;
	}

	/// <summary>
	/// Rotates the context about the centre of the shape's rectangle by GetRotation degrees. It
	/// translates to the centre, rotates, then translates back, so the centre stays in place.
	/// Example: a box at (10,20) sized 40 by 60 pivots about (30,50).
	/// </summary>
	private static void ApplyRotation(RenderContext c, ShapeRenderer2 e)
	{
		float x = e.GetLeft();
		float y = e.GetTop();
		SizeF size = e.GetRectangle().Size;
		RectangleF rectangleF = new RectangleF(x, y, size.Width, e.GetRectangle().Size.Height);
		PointF pointF = new PointF(rectangleF.X + rectangleF.Width / 2f, rectangleF.Y + rectangleF.Height / 2f);
		c.TranslateTransform(pointF.X, pointF.Y);
		c.RotateTransform((float)e.GetRotation());
		c.TranslateTransform(-pointF.X, -pointF.Y);
	}

	/// <summary>
	/// Unrotated counterpart of DrawRotatedText. It uses GetRectangle instead of GetBounds, and
	/// margins only move the origin: width and height are not reduced by them.
	/// </summary>
	internal static void DrawTextInBounds(RenderContext c, ShapeRenderer2 e)
	{
		DrawBackgroundAndBorder(c, e);
		RectangleF rectangleF = e.GetRectangle();
		if (!e.GetRightHandle().IsNoLine())
		{
			rectangleF.Inflate(-((float)e.GetRightHandle().GetWeight() / 2f), -((float)e.GetRightHandle().GetWeight() / 2f));
		}
		float num = BrushFactory2.QuarterValue(e.GetFont().Size);
		// Left and Top both count as start alignments for the padding rule. Right and Bottom cut
		// the padding from the width instead, and only when the right margin truncates to 0.
		if (e.GetHorizontalAlignment() == TextAlignmentType.Left || e.GetHorizontalAlignment() == TextAlignmentType.Top)
		{
			if ((int)e.GetTextBody().GetLeftMargin() == 0)
			{
				rectangleF.X = rectangleF.X + num;
			}
		}
		else if ((e.GetHorizontalAlignment() == TextAlignmentType.Bottom || e.GetHorizontalAlignment() == TextAlignmentType.Right) && (int)e.GetTextBody().GetRightMargin() == 0)
		{
			rectangleF.Width = rectangleF.Width - num;
		}
		rectangleF.X = rectangleF.X + (float)e.GetTextBody().GetLeftMargin();
		rectangleF.Y = rectangleF.Y + (float)e.GetTextBody().GetTopMargin();
		// Same minimum-height rule as the other text drawers: a short rectangle grows to the font
		// height and stays centred on its old middle.
		int height = e.GetFont().Height;
		if (rectangleF.Height < (float)height)
		{
			float num2 = ((float)height - rectangleF.Height) / 2f;
			rectangleF = new RectangleF(rectangleF.X, rectangleF.Y - num2, rectangleF.Width, (float)height);
		}
		BrushFactory2.DrawOrientedText(c, e, rectangleF, e.GetText(), e.GetOrientation(), e.GetFont(), e.GetFontColor(), e.GetHorizontalAlignment(), e.GetVerticalAlignment());
	}

	/// <summary>
	/// Fills and outlines an ellipse filling the shape's rectangle, then draws the text inside the
	/// largest axis-aligned rectangle whose corners lie on that ellipse. Returns at once for an
	/// empty rectangle, so nothing at all is drawn.
	/// </summary>
	internal static void DrawFilledShape(RenderContext c, ShapeRenderer2 e)
	{
		if (DrawingUtils.IsEmptyRectangleF(e.GetRectangle()))
		{
			return;
		}
		RectangleF rectangleF = e.GetRectangle();
		if (!e.GetLeftHandle().IsNoFill())
		{
			Brush brush = BrushFactory2.GetFillBrushForRect(e.GetLeftHandle(), e.GetRectangle());
			GraphicsPath graphicsPath = new GraphicsPath();
			// A full 360-degree pie is used to fill the ellipse, with the brush built for the
			// shape's rectangle.
			graphicsPath.AddPie(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height, 0f, 360f);
			graphicsPath.CloseFigure();
			c.FillPath(brush, graphicsPath);
		}
		if (!e.GetRightHandle().IsNoLine())
		{
			// The arrow kinds on the line format are cleared for the ellipse outline, then put
			// back afterwards.
			ArrowKind beginArrow = e.GetRightHandle().GetBeginArrow();
			ArrowKind endArrow = e.GetRightHandle().GetEndArrow();
			e.GetRightHandle().SetBeginArrow(ArrowKind.None);
			e.GetRightHandle().SetEndArrow(ArrowKind.None);
			LinePen pen = BrushFactory2.CreateLinePen(e.GetRightHandle());
			c.DrawEllipse(pen, rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
			e.GetRightHandle().SetBeginArrow(beginArrow);
			e.GetRightHandle().SetEndArrow(endArrow);
		}
		// The text area is recomputed from the shape's rectangle and reduced to the box inscribed
		// in the ellipse; see GetInscribedEllipseRect for the numbers.
		rectangleF = e.GetRectangle();
		rectangleF = GetInscribedEllipseRect(rectangleF);
		if (!e.GetRightHandle().IsNoLine())
		{
			rectangleF.Inflate(-((float)e.GetRightHandle().GetWeight() / 2f), -((float)e.GetRightHandle().GetWeight() / 2f));
		}
		// When IsVisible is true only the padding rule is applied and the margins are ignored.
		// Otherwise all four margins are applied, and a zero top margin lifts the text by 1.
		if (e.IsVisible())
		{
			float num = BrushFactory2.QuarterValue(e.GetFont().Size);
			if (e.GetHorizontalAlignment() == TextAlignmentType.Left || e.GetHorizontalAlignment() == TextAlignmentType.Top)
			{
				if ((int)e.GetTextBody().GetLeftMargin() == 0)
				{
					rectangleF.X = rectangleF.X + num;
				}
			}
			else if ((e.GetHorizontalAlignment() == TextAlignmentType.Bottom || e.GetHorizontalAlignment() == TextAlignmentType.Right) && (int)e.GetTextBody().GetRightMargin() == 0)
			{
				rectangleF.Width = rectangleF.Width - num;
			}
		}
		else
		{
			if (0.0 == e.GetTextBody().GetTopMargin())
			{
				rectangleF.Y = rectangleF.Y - 1f;
			}
			rectangleF.X = rectangleF.X + (float)e.GetTextBody().GetLeftMargin();
			rectangleF.Width = rectangleF.Width - (float)(e.GetTextBody().GetLeftMargin() + e.GetTextBody().GetRightMargin());
			rectangleF.Y = rectangleF.Y + (float)e.GetTextBody().GetTopMargin();
			rectangleF.Height = rectangleF.Height - (float)(e.GetTextBody().GetTopMargin() + e.GetTextBody().GetBottomMargin());
		}
		// Enforces the minimum of one font line on the inscribed box, centred on its old middle.
		int height = e.GetFont().Height;
		if (rectangleF.Height < (float)height)
		{
			float num2 = ((float)height - rectangleF.Height) / 2f;
			rectangleF = new RectangleF(rectangleF.X, rectangleF.Y - num2, rectangleF.Width, (float)height);
		}
		BrushFactory2.DrawOrientedText(c, e, rectangleF, e.GetText(), e.GetOrientation(), e.GetFont(), e.GetFontColor(), e.GetHorizontalAlignment(), e.GetVerticalAlignment());
	}

	/// <summary>
	/// Draws the text in the shape's rectangle with no fill or border, always in black and aligned
	/// left and top. The orientation still comes from the renderer.
	/// </summary>
	internal static void DrawPlainText(RenderContext c, ShapeRenderer2 e)
	{
		RectangleF rectangleF = e.GetRectangle();
		int height = e.GetFont().Height;
		if (rectangleF.Height < (float)height)
		{
			float num = ((float)height - rectangleF.Height) / 2f;
			rectangleF = new RectangleF(rectangleF.X, rectangleF.Y - num, rectangleF.Width, (float)height);
		}
		BrushFactory2.DrawOrientedText(c, e, rectangleF, e.GetText(), e.GetOrientation(), e.GetFont(), Color.Black, TextAlignmentType.Left, TextAlignmentType.Top);
	}

	/// <summary>
	/// Draws a frame open along its top edge, with a gap where the text sits across that edge. The
	/// left stub is fixed at 8; the right stub takes whatever width the text leaves.
	/// </summary>
	internal static void DrawCallout(RenderContext c, ShapeRenderer2 e)
	{
		float num = 8f;
		float num2 = 8f;
		LinePen pen = new LinePen(Color.Black);
		SizeF sizeF = c.MeasureString8(e.GetText(), e.GetFont());
		// If the measured text plus both 8-wide stubs exceeds the shape width, the text is
		// narrowed to fit. Otherwise the right stub grows to fill the rest. Example: width 100 and
		// text width 40 give a right stub of 52.
		if (sizeF.Width + num + num2 > (float)e.GetWidth())
		{
			sizeF.Width = (float)e.GetWidth() - num - num2;
		}
		else
		{
			num2 = (float)e.GetWidth() - num - sizeF.Width;
		}
		// The frame path runs from the left stub, down, along the bottom one pixel above the edge,
		// up the right side, and back to the right stub.
		RectangleF rectangleF = new RectangleF(e.GetLeft(), e.GetTop(), e.GetWidth(), e.GetHeight());
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddLine(rectangleF.X, rectangleF.Y, rectangleF.X + num, rectangleF.Y);
		graphicsPath.AddLine(rectangleF.X, rectangleF.Y, rectangleF.X, rectangleF.Bottom - 1f);
		graphicsPath.AddLine(rectangleF.X, rectangleF.Bottom - 1f, rectangleF.Right, rectangleF.Bottom - 1f);
		graphicsPath.AddLine(rectangleF.Right, rectangleF.Bottom - 1f, rectangleF.Right, rectangleF.Y);
		graphicsPath.AddLine(rectangleF.Right, rectangleF.Y, rectangleF.Right - num2, rectangleF.Y);
		c.DrawPath(pen, graphicsPath);
		// The text box is centred vertically on the top edge, so half the text sits above the
		// frame.
		RectangleF rectangleF2 = new RectangleF(rectangleF.X + num, rectangleF.Y - sizeF.Height / 2f, sizeF.Width, sizeF.Height);
		BrushFactory2.DrawOrientedText(c, e, rectangleF2, e.GetText(), e.GetOrientation(), e.GetFont(), e.GetFontColor(), e.GetHorizontalAlignment(), e.GetVerticalAlignment());
	}

	/// <summary>
	/// Paints a raised panel: a ButtonFace fill, a shadow line inside the bottom and right edges,
	/// white top and left edges, and black outer bottom and right edges. The text is then drawn
	/// clipped to the shape.
	/// </summary>
	internal static void DrawBevelFrame(RenderContext c, ShapeRenderer2 e)
	{
		Color btnFace = ControlColors.ButtonFace;
		Color btnShadow = ControlColors.ButtonShadow;
		Color white = Color.White;
		Color black = Color.Black;
		Brush brush = new SolidBrush(btnFace);
		RectangleF rectangleF = e.GetRectangle();
		c.FillRectangle(brush, rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddLine(rectangleF.X + 1f, rectangleF.Bottom - 1f, rectangleF.Right - 1f, rectangleF.Bottom - 1f);
		graphicsPath.AddLine(rectangleF.Right - 1f, rectangleF.Y + 1f, rectangleF.Right - 1f, rectangleF.Bottom - 1f);
		c.DrawPath(new LinePen(btnShadow), graphicsPath);
		GraphicsPath graphicsPath2 = new GraphicsPath();
		graphicsPath2.AddLine(rectangleF.X, rectangleF.Y, rectangleF.Right, rectangleF.Y);
		graphicsPath2.AddLine(rectangleF.X, rectangleF.Y, rectangleF.X, rectangleF.Bottom);
		c.DrawPath(new LinePen(white), graphicsPath2);
		GraphicsPath graphicsPath3 = new GraphicsPath();
		graphicsPath3.AddLine(rectangleF.X, rectangleF.Bottom, rectangleF.Right, rectangleF.Bottom);
		graphicsPath3.AddLine(rectangleF.Right, rectangleF.Y, rectangleF.Right, rectangleF.Bottom);
		c.DrawPath(new LinePen(black), graphicsPath3);
		// The clip is set inside a saved state and removed by RestoreState, so later drawing is
		// not clipped.
		GraphicsState state = c.Save();
		c.SetClip(e.GetRectangle());
		BrushFactory2.DrawOrientedText(c, e, e.GetRectangle(), e.GetText(), e.GetOrientation(), e.GetFont(), e.GetFontColor(), e.GetHorizontalAlignment(), e.GetVerticalAlignment());
		c.RestoreState(state);
	}

	/// <summary>
	/// Paints a check box: background and border, a 10 by 10 box placed 5 in from the left and
	/// centred vertically, its mark, then the label to the right. All of it is clipped to the shape
	/// inside a saved state.
	/// </summary>
	internal static void DrawCheckBox(RenderContext c, ShapeRenderer2 e)
	{
		DrawBackgroundAndBorder(c, e);
		GraphicsState state = c.Save();
		RectangleF rectangleF = new RectangleF(e.GetLeft(), e.GetTop(), e.GetWidth(), e.GetHeight());
		// A clip rectangle needs a positive size, so zero or negative sizes are raised to 0.01.
		// The drawing then shows almost nothing instead of escaping the clip.
		if (rectangleF.Width <= 0f)
		{
			rectangleF.Width = 0.01f;
		}
		if (rectangleF.Height <= 0f)
		{
			rectangleF.Height = 0.01f;
		}
		c.SetClip(rectangleF);
		float num = 10f;
		// The box is centred vertically. Example: a shape 20 high gives a box top 5 below the
		// shape top.
		RectangleF rect = new RectangleF(rectangleF.X + 5f, rectangleF.Y + (rectangleF.Height - num) / 2f, num, num);
		Brush brush = new SolidBrush(Color.White);
		c.FillRectangle(brush, rect.X, rect.Y, rect.Width, rect.Height);
		// Checked draws a two-segment tick inside the box; Mixed fills the box with a 50 percent
		// black-on-white hatch. Any other state leaves the box white.
		if (e.GetDataSource() == CheckState.Checked)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddLine(rect.X + 3f, rect.Y + 6f, rect.X + 5f, rect.Y + 8f);
			graphicsPath.AddLine(rect.X + 5f, rect.Y + 8f, rect.X + 7f, rect.Y + 4f);
			c.DrawPath(new LinePen(Color.Black), graphicsPath);
		}
		else if (e.GetDataSource() == CheckState.Mixed)
		{
			Brush brush2 = new HatchBrushWrapper(HatchStyle.Percent50, Color.Black, Color.White);
			c.FillRectangle(brush2, rect.X, rect.Y, rect.Width, rect.Height);
		}
		// The box outline is drawn after the mark so it stays on top.
		c.DrawRectangle(new LinePen(Color.Black), rect.X, rect.Y, rect.Width, rect.Height);
		if (!string.IsNullOrEmpty(e.GetText()))
		{
			StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
			stringFormat.FormatFlags |= StringFormatFlags.LineLimit;
			// The label is measured with a width limit of the shape width plus 1, widened to at
			// least the width of its first character. The height limit is one line, the height of
			// that first character, so LineLimit keeps the measure to one line.
			float num2 = (float)e.GetWidth() + 1f;
			string s = StringTable.GetString(-301288514);
			if (e.GetText().Length > 0)
			{
				s = e.GetText().Substring(0, 1);
			}
			SizeF sizeF = c.MeasureString8(s, e.GetFont());
			if (num2 < sizeF.Width)
			{
				num2 = sizeF.Width;
			}
			float height = sizeF.Height;
			SizeF proposedSize = new SizeF(num2, height);
			SizeF sizeF2 = c.MeasureString4(e.GetText(), e.GetFont(), proposedSize, stringFormat);
			int num3 = DrawingUtils.MeasureIndentWidth(c, e.GetFont());
			// The label starts after the box plus the indent from MeasureIndentWidth, and is
			// centred vertically on its measured height.
			RectangleF text = new RectangleF(rect.Right + (float)num3, rectangleF.Y + (rectangleF.Height - sizeF2.Height) / 2f, sizeF2.Width, sizeF2.Height);
			BrushFactory2.DrawOrientedText(c, e, text, e.GetText(), e.GetOrientation(), e.GetFont(), e.GetFontColor(), e.GetHorizontalAlignment(), e.GetVerticalAlignment());
		}
		c.RestoreState(state);
	}

	/// <summary>
	/// Paints a radio button in the same layout as DrawCheckBox: a 10-wide circle 5 in from the
	/// left, centred vertically, with the label to its right. Unlike the check box it sets no clip.
	/// </summary>
	internal static void DrawRadioButton(RenderContext c, ShapeRenderer2 e)
	{
		RectangleF rectangleF = new RectangleF(e.GetLeft(), e.GetTop(), e.GetWidth(), e.GetHeight());
		DrawBackgroundAndBorder(c, e);
		float num = 10f;
		RectangleF rectangleF2 = new RectangleF(rectangleF.X + 5f, rectangleF.Y + (rectangleF.Height - num) / 2f, num, num);
		// The circle is drawn as a black full-sweep pie outline, and its inside is filled white
		// one pixel in.
		c.DrawPie(new LinePen(Color.Black), rectangleF2.X, rectangleF2.Y, rectangleF2.Width, rectangleF2.Height, 0f, 360f);
		Brush brush = new SolidBrush(Color.White);
		c.FillPie(brush, rectangleF2.X + 1f, rectangleF2.Y + 1f, rectangleF2.Width - 2f, rectangleF2.Height - 2f, -90f, 450f);
		if (e.GetDataSource() == CheckState.Checked)
		{
			// A checked button gets a black dot 5 across, placed 2.5 in on each side, so it is
			// centred in the 10-wide circle.
			c.FillPie(new SolidBrush(Color.Black), rectangleF2.X + 2.5f, rectangleF2.Y + 2.5f, num / 2f, num / 2f, 0f, 360f);
		}
		// The label is measured and placed by the same rules as the check box label, but it is
		// drawn even when the text is empty.
		StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
		stringFormat.FormatFlags |= StringFormatFlags.LineLimit;
		float num2 = (float)e.GetWidth() + 1f;
		string s = StringTable.GetString(-301288514);
		if (e.GetText().Length > 0)
		{
			s = e.GetText().Substring(0, 1);
		}
		SizeF sizeF = c.MeasureString8(s, e.GetFont());
		if (num2 < sizeF.Width)
		{
			num2 = sizeF.Width;
		}
		float height = sizeF.Height;
		SizeF proposedSize = new SizeF(num2, height);
		SizeF sizeF2 = c.MeasureString4(e.GetText(), e.GetFont(), proposedSize, stringFormat);
		int num3 = DrawingUtils.MeasureIndentWidth(c, e.GetFont());
		RectangleF text = new RectangleF(rectangleF2.Right + (float)num3, rectangleF.Y + (rectangleF.Height - sizeF2.Height) / 2f, sizeF2.Width, sizeF2.Height);
		BrushFactory2.DrawOrientedText(c, e, text, e.GetText(), e.GetOrientation(), e.GetFont(), e.GetFontColor(), e.GetHorizontalAlignment(), e.GetVerticalAlignment());
	}

	/// <summary>
	/// Paints a list box: a white list area, rows from GetSeries starting at GetTopIndex, outlines
	/// on rows selected through GetCategories, and a 14-wide scroll column on the right with two
	/// buttons and a thumb when not all rows fit.
	/// </summary>
	internal static void DrawListBox(RenderContext c, ShapeRenderer2 e)
	{
		RectangleF rectangleF = e.GetRectangle();
		float num = 14f;
		// The list area is the shape minus the 14-wide scroll column. It is outlined on the top,
		// left and bottom only, since the scroll column supplies the right side.
		RectangleF rectangleF2 = new RectangleF(rectangleF.X, rectangleF.Y, rectangleF.Width - num, rectangleF.Height);
		c.FillRectangle(new SolidBrush(Color.White), rectangleF2.X, rectangleF2.Y, rectangleF2.Width, rectangleF2.Height);
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddLine(rectangleF2.X, rectangleF2.Y, rectangleF2.Right, rectangleF2.Y);
		graphicsPath.AddLine(rectangleF2.X, rectangleF2.Y, rectangleF2.X, rectangleF2.Bottom);
		graphicsPath.AddLine(rectangleF2.X, rectangleF2.Bottom, rectangleF2.Right, rectangleF2.Bottom);
		c.DrawPath(new LinePen(Color.Black), graphicsPath);
		// Every row has the height of a fixed string measured in the shape's font, so all rows are
		// the same height.
		SizeF sizeF = c.MeasureString8(StringTable.GetString(-301288514), e.GetFont());
		float height = sizeF.Height;
		float num2 = rectangleF.Y + 1f;
		int num3 = e.GetTopIndex();
		// Rows are drawn while items remain and the next row would start above the bottom edge
		// minus 1. The last row may therefore be cut by the edge.
		while (e.GetSeries() != null && num3 < e.GetSeries().Count && num2 < rectangleF.Bottom - 1f)
		{
			string text = Convert.ToString(e.GetSeries()[num3]);
			RectangleF text2 = new RectangleF(rectangleF.X + 1f, num2, rectangleF2.Width - 2f, height);
			BrushFactory2.DrawOrientedText(c, e, text2, text, e.GetOrientation(), e.GetFont(), e.GetFontColor(), e.GetHorizontalAlignment(), e.GetVerticalAlignment());
			// Each entry in GetCategories is converted to a short and compared with the row index;
			// a match outlines that row. Duplicate entries only draw the same outline twice.
			if (e.GetCategories() != null)
			{
				foreach (object obj in e.GetCategories())
				{
					if ((int)Convert.ToInt16(obj) == num3)
					{
						c.DrawRectangle(new LinePen(Color.Black), text2.X, text2.Y, text2.Width, text2.Height);
					}
				}
			}
			num2 += height;
			num3++;
		}
		// Index of the last row drawn, used to size the thumb.
		int num4 = num3 - 1;
		// The scroll column starts one pixel right of the list area and is filled with a flat grey
		// one pixel taller than the shape.
		RectangleF rectangleF3 = new RectangleF(rectangleF2.Right + 1f, rectangleF2.Y, num, rectangleF.Height);
		c.FillRectangle(new SolidBrush(Color.FromArgb(212, 208, 200)), rectangleF3.X, rectangleF3.Y, rectangleF3.Width, rectangleF3.Height + 1f);
		// The top button is 11 high and is drawn inline with the same edge scheme as
		// DrawScrollButton, but without that method's extra bottom row. The bottom button, also 11
		// high, is drawn by DrawScrollButton. Each gets a 2 by 2 black mark.
		RectangleF rectangleF4 = new RectangleF(rectangleF3.X, rectangleF3.Y, num, 11f);
		c.FillRectangle(new SolidBrush(ControlColors.ButtonFace), rectangleF4.X, rectangleF4.Y, rectangleF4.Width, rectangleF4.Height);
		c.DrawLine(new LinePen(Color.White), rectangleF4.X + 1f, rectangleF4.Y + 1f, rectangleF4.X + 1f, rectangleF4.Bottom - 1f);
		c.DrawLine(new LinePen(ControlColors.ButtonShadow), rectangleF4.X + 1f, rectangleF4.Bottom, rectangleF4.Right - 2f, rectangleF4.Bottom);
		c.DrawLine(new LinePen(ControlColors.ButtonShadow), rectangleF4.Right - 1f, rectangleF4.Y + 1f, rectangleF4.Right - 1f, rectangleF4.Bottom - 1f);
		GraphicsPath graphicsPath2 = new GraphicsPath();
		graphicsPath2.AddLine(rectangleF4.Right, rectangleF4.Y, rectangleF4.Right, rectangleF4.Bottom);
		graphicsPath2.AddLine(rectangleF4.Right - 1f, rectangleF4.Bottom, rectangleF4.Right, rectangleF4.Bottom);
		c.DrawPath(new LinePen(Color.Black), graphicsPath2);
		c.FillRectangle(new SolidBrush(Color.Black), rectangleF4.X + 5f, rectangleF4.Y + 5f, 2f, 2f);
		RectangleF rect = new RectangleF(rectangleF3.X, rectangleF3.Bottom - 11f, num, 11f);
		DrawScrollButton(c, rect);
		c.FillRectangle((Brush)new SolidBrush(Color.Black), rect.X + 5f, rect.Y + 5f, 2f, 2f);
		// The thumb appears only when fewer rows were drawn than there are items from index 0 on,
		// that is, when scrolling is possible.
		if (e.GetSeries() != null && num4 - e.GetTopIndex() < e.GetSeries().Count - 1)
		{
			// Thumb height and offset are fractions of the track left between the two 11-high
			// buttons. Example: 10 items, top index 2, last drawn 4, track 100 gives offset 30 and
			// height 30.
			float num5 = (float)(num4 - e.GetTopIndex() + 1) / (float)e.GetSeries().Count * (rectangleF.Height - rectangleF4.Height - rect.Height);
			float num6 = (float)(e.GetTopIndex() + 1) / (float)e.GetSeries().Count * (rectangleF.Height - rectangleF4.Height - rect.Height);
			RectangleF rect2 = new RectangleF(rectangleF3.X, rectangleF3.Y + rectangleF4.Height + num6, num, num5);
			DrawScrollButton(c, rect2);
		}
	}

	/// <summary>
	/// Paints a raised button in a rectangle: a ButtonFace fill, a white inner left edge,
	/// ButtonShadow inner bottom and right edges, and a black outer right edge that wraps one row
	/// below the bottom.
	/// </summary>
	private static void DrawScrollButton(RenderContext c, RectangleF e)
	{
		c.FillRectangle((Brush)new SolidBrush(ControlColors.ButtonFace), e.X, e.Y, e.Width, e.Height);
		c.DrawLine(new LinePen(Color.White), e.X + 1f, e.Y + 1f, e.X + 1f, e.Bottom - 1f);
		c.DrawLine(new LinePen(ControlColors.ButtonShadow), e.X + 1f, e.Bottom, e.Right - 2f, e.Bottom);
		c.DrawLine(new LinePen(ControlColors.ButtonShadow), e.Right - 1f, e.Y + 1f, e.Right - 1f, e.Bottom - 1f);
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddLine(e.Right, e.Y, e.Right, e.Bottom);
		graphicsPath.AddLine(e.Right - 1f, e.Bottom, e.Right, e.Bottom);
		graphicsPath.AddLine(e.Right - 1f, e.Bottom, e.Right - 1f, e.Bottom + 1f);
		graphicsPath.AddLine(e.X, e.Bottom + 1f, e.Right - 1f, e.Bottom + 1f);
		c.DrawPath(new LinePen(Color.Black), graphicsPath);
	}

	/// <summary>
	/// Paints a combo box: a white field, a square gradient button at the right end, a downward
	/// triangle on it, an optional title, and a grey border drawn last so it sits over everything.
	/// </summary>
	internal static void DrawComboArrow(RenderContext c, ShapeRenderer2 e)
	{
		RectangleF rectangleF = e.GetRectangle();
		c.FillRectangle(new SolidBrush(Color.White), rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
		float num = 0f;
		// The button side is the shorter of width and height, so the button is square and fits the
		// field.
		num = ((!(rectangleF.Width > rectangleF.Height)) ? rectangleF.Width : rectangleF.Height);
		RectangleF rectangleF2 = new RectangleF(rectangleF.Right - num, rectangleF.Y, num, rectangleF.Height);
		DrawGradientButton(c, rectangleF2);
		// The triangle's width is half the shorter side of the button, and its height is half of
		// that. Example: a 20 by 20 button gives width 10 and height 5, with the tip 2 below the
		// centre and the base corners at x plus or minus 5, 3 above the centre.
		float num2 = rectangleF2.Width / 2f;
		if (rectangleF2.Height < rectangleF2.Width)
		{
			num2 = rectangleF2.Height / 2f;
		}
		float num3 = num2 / 2f;
		PointF pointF = new PointF(rectangleF2.X + rectangleF2.Width / 2f, rectangleF2.Y + rectangleF2.Height / 2f + num3 * 0.4f);
		PointF pointF2 = new PointF(pointF.X - num2 / 2f, pointF.Y - num3);
		PointF pointF3 = new PointF(pointF.X + num2 / 2f, pointF2.Y);
		c.FillPolygon((Brush)new SolidBrush(Color.Black), new PointF[]
		{
			pointF,
			pointF2,
			pointF3
		});
		// The title is drawn only when the field is wider than tall and the title is not empty. It
		// is indented 5 from the left edge, aligned left and centred vertically.
		if (rectangleF.Width > rectangleF.Height && !string.IsNullOrEmpty(e.GetTitle()))
		{
			RectangleF text = new RectangleF(e.GetLeft(), e.GetTop(), e.GetWidth(), e.GetHeight());
			text.X = text.X + 5f;
			BrushFactory2.DrawOrientedText(c, e, text, e.GetTitle(), e.GetOrientation(), e.GetFont(), e.GetFontColor(), TextAlignmentType.Left, TextAlignmentType.Center);
		}
		c.DrawRectangle(new LinePen(Color.FromArgb(130, 135, 144)), rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
	}

	/// <summary>
	/// Draws a text shape with a thick shadow along its right and bottom edges under one
	/// translation, then, with the transform restored, a thin arrow whose end points depend on how
	/// the shape's column and row values compare.
	/// </summary>
	internal static void DrawResizeArrows(RenderContext c, ShapeRenderer2 e)
	{
		GraphicsState state = c.Save();
		// num is one past the end column of the cell area FindCellArea returns for GetColumnOffset
		// and GetRowOffset. Both the translation and the arrow branches compare num with
		// GetRowIndex and GetColumnOffset with GetColumnIndex.
		int endColumn = CellGeometryHelpers.FindCellArea(e.GetWorksheet().Cells.CellStore, e.GetColumnOffset(), e.GetRowOffset()).EndColumn;
		int num = endColumn + 1;
		// The four cases choose the translation: x only by GetLineWeight; y only by GetDashOffset;
		// none; or both. The arrow branches below test the same conditions in the same order.
		if (e.GetColumnOffset() > e.GetColumnIndex() && num <= e.GetRowIndex())
		{
			c.TranslateTransform(e.GetLineWeight(), 0f);
		}
		else if (num > e.GetRowIndex() && e.GetColumnOffset() <= e.GetColumnIndex())
		{
			c.TranslateTransform(0f, e.GetDashOffset());
		}
		else if (num > e.GetRowIndex() && e.GetColumnOffset() > e.GetColumnIndex())
		{
			c.TranslateTransform(0f, 0f);
		}
		else
		{
			c.TranslateTransform(e.GetLineWeight(), e.GetDashOffset());
		}
		DrawBackgroundAndBorder(c, e);
		RectangleF rectangleF = e.GetRectangle();
		// The text sits 3 in from the sides and 1 in from top and bottom, in black, aligned left
		// and top.
		rectangleF.Inflate(-3f, -1f);
		BrushFactory2.DrawOrientedText(c, e, rectangleF, e.GetText(), e.GetOrientation(), e.GetFont(), Color.Black, TextAlignmentType.Left, TextAlignmentType.Top);
		RectangleF rectangleF2 = e.GetRectangle();
		PointF pointF = new PointF(rectangleF2.X, rectangleF2.Y);
		// The two 3-wide lines run down the right edge from 3 below the top and along the bottom
		// from 3 right of the left edge, just outside the rectangle.
		PointF pointF2 = new PointF(rectangleF2.Right + 1f, rectangleF2.Y + 3f);
		PointF pointF5 = new PointF(rectangleF2.Right + 1f, rectangleF2.Bottom + 2f);
		PointF pointF3 = new PointF(rectangleF2.X + 3f, rectangleF2.Bottom + 1f);
		LinePen pen = BrushFactory2.CreateLinePen(e.GetRightHandle());
		// Widening the pen changes it in place; the same pen is used for the arrow after being set
		// back to width 1.
		pen.SetWidth(3f);
		c.DrawLine(pen, pointF2, pointF5);
		pointF5 = new PointF(rectangleF2.Right + 3f, rectangleF2.Bottom + 1f);
		c.DrawLine(pen, pointF3, pointF5);
		// Restoring the state removes the translation, so the arrow end points below are in the
		// untranslated coordinates.
		c.RestoreState(state);
		pen.SetWidth(1f);
		AdjustableArrowCap customLineCap = new AdjustableArrowCap(3f, 3f);
		pen.SetCustomEndCap(customLineCap);
		// Defaults: the arrow starts at the rectangle's top-left and ends at (GetLineWeight,
		// GetDashOffset). The last case, and the third case when both values lie within the
		// rectangle, keep these defaults.
		PointF pointF4 = new PointF(e.GetLineWeight(), e.GetDashOffset());
		// First case: the arrow ends at (GetLineWeight, 0) and starts at the left, 5 above the
		// bottom of GetBounds, or at height GetDashOffset when that is less than the rectangle
		// height.
		if (e.GetColumnOffset() > e.GetColumnIndex() && num <= e.GetRowIndex())
		{
			float num2 = 0f;
			rectangleF2 = e.GetBounds();
			pointF = new PointF(num2, rectangleF2.Height - 5f);
			pointF4 = new PointF(e.GetLineWeight(), 0f);
			float num3 = e.GetDashOffset();
			rectangleF2 = e.GetRectangle();
			if (num3 < rectangleF2.Height)
			{
				pointF = new PointF(0f, e.GetDashOffset());
			}
		}
		else if (num > e.GetRowIndex() && e.GetColumnOffset() <= e.GetColumnIndex())
		{
			// Second case: the arrow ends at the rectangle's right edge at height GetDashOffset
			// and starts 5 left of the right of GetBounds on the top line, or at x GetLineWeight
			// when that is less than the rectangle width.
			rectangleF2 = e.GetBounds();
			pointF = new PointF(rectangleF2.Width - 5f, 0f);
			rectangleF2 = e.GetRectangle();
			pointF4 = new PointF(rectangleF2.Width, e.GetDashOffset());
			float num4 = e.GetLineWeight();
			rectangleF2 = e.GetRectangle();
			if (num4 < rectangleF2.Width)
			{
				pointF = new PointF(e.GetLineWeight(), 0f);
			}
		}
		else if (num > e.GetRowIndex() && e.GetColumnOffset() > e.GetColumnIndex())
		{
			// Third case: the arrow's end depends on whether GetDashOffset exceeds the rectangle
			// height and GetLineWeight exceeds its width. Beyond both, it ends at the bottom-right
			// corner; beyond only the width, at the top-right corner.
			if (e.GetDashOffset() > e.GetRectangle().Height && e.GetLineWeight() > e.GetRectangle().Width)
			{
				rectangleF2 = e.GetBounds();
				pointF = new PointF(rectangleF2.Width - 5f, e.GetDashOffset());
				rectangleF2 = e.GetRectangle();
				pointF4 = new PointF(rectangleF2.Width, rectangleF2.Height);
			}
			else if (e.GetDashOffset() <= e.GetRectangle().Height && e.GetLineWeight() > e.GetRectangle().Width)
			{
				rectangleF2 = e.GetBounds();
				pointF = new PointF(rectangleF2.Width - 5f, e.GetDashOffset());
				rectangleF2 = e.GetRectangle();
				pointF4 = new PointF(rectangleF2.Width, 0f);
			}
			else if (e.GetDashOffset() > e.GetRectangle().Height && e.GetLineWeight() <= e.GetRectangle().Width)
			{
				// Beyond only the height, the arrow starts at x GetLineWeight, 5 above the bottom
				// of GetBounds, and ends 5 left of the right of GetBounds on the rectangle's
				// bottom.
				float num11 = e.GetLineWeight();
				rectangleF2 = e.GetBounds();
				pointF = new PointF(num11, rectangleF2.Height - 5f);
				float x = rectangleF2.Width - 5f;
				rectangleF2 = e.GetRectangle();
				pointF4 = new PointF(x, rectangleF2.Height);
			}
		}
		// The arrow cap set on the pen puts the head at the second point.
		c.DrawLine(pen, pointF, pointF4);
	}

	/// <summary>
	/// Paints a vertical scroll bar from fixed grey levels: a light fill, shaded bottom, left and
	/// right edges, a pixel image centred in a square at each end, and a 7-row thumb whose position
	/// follows GetFirstRowIndex.
	/// </summary>
	internal static void DrawScrollFrame(RenderContext c, ShapeRenderer2 e)
	{
		RectangleF rectangleF = e.GetRectangle();
		c.FillRectangle(new SolidBrush(Color.FromArgb(240, 240, 240)), rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
		// The bottom six rows are drawn upward from the bottom edge, one grey per row.
		float num = rectangleF.Bottom - 1f;
		c.DrawLine(new LinePen(Color.FromArgb(234, 234, 234)), rectangleF.Left, num, rectangleF.Right, num);
		num -= 1f;
		c.DrawLine(new LinePen(Color.FromArgb(244, 244, 244)), rectangleF.Left, num, rectangleF.Right, num);
		num -= 1f;
		c.DrawLine(new LinePen(Color.FromArgb(244, 244, 244)), rectangleF.Left, num, rectangleF.Right, num);
		num -= 1f;
		c.DrawLine(new LinePen(Color.FromArgb(243, 243, 243)), rectangleF.Left, num, rectangleF.Right, num);
		num -= 1f;
		c.DrawLine(new LinePen(Color.FromArgb(242, 242, 242)), rectangleF.Left, num, rectangleF.Right, num);
		num -= 1f;
		c.DrawLine(new LinePen(Color.FromArgb(241, 241, 241)), rectangleF.Left, num, rectangleF.Right, num);
		// The left edge gets six shaded columns drawn inward, and the right edge three.
		float num2 = rectangleF.Left;
		c.DrawLine(new LinePen(Color.FromArgb(248, 248, 248)), num2, rectangleF.Top, num2, rectangleF.Bottom);
		num2 += 1f;
		c.DrawLine(new LinePen(Color.FromArgb(227, 227, 227)), num2, rectangleF.Top, num2, rectangleF.Bottom);
		num2 += 1f;
		c.DrawLine(new LinePen(Color.FromArgb(227, 227, 227)), num2, rectangleF.Top, num2, rectangleF.Bottom);
		num2 += 1f;
		c.DrawLine(new LinePen(Color.FromArgb(231, 231, 231)), num2, rectangleF.Top, num2, rectangleF.Bottom);
		num2 += 1f;
		c.DrawLine(new LinePen(Color.FromArgb(237, 237, 237)), num2, rectangleF.Top, num2, rectangleF.Bottom);
		num2 += 1f;
		c.DrawLine(new LinePen(Color.FromArgb(239, 239, 239)), num2, rectangleF.Top, num2, rectangleF.Bottom);
		num2 = rectangleF.Right - 1f;
		c.DrawLine(new LinePen(Color.FromArgb(234, 234, 234)), num2, rectangleF.Top, num2, rectangleF.Bottom);
		num2 -= 1f;
		c.DrawLine(new LinePen(Color.FromArgb(242, 242, 242)), num2, rectangleF.Top, num2, rectangleF.Bottom);
		num2 -= 1f;
		c.DrawLine(new LinePen(Color.FromArgb(241, 241, 241)), num2, rectangleF.Top, num2, rectangleF.Bottom);
		// Each entry is a grey level for one pixel. Rows map to y and columns to x, and each value
		// v is drawn as a one-pixel line in colour (v, v, v).
		int[,] array = new int[,]
		{
			{
				245,
				246,
				243,
				241,
				236,
				246,
				238,
				249,
				243,
				242,
				241,
				240,
				240,
				240,
				240
			},
			{
				237,
				235,
				232,
				237,
				242,
				245,
				247,
				244,
				244,
				244,
				242,
				242,
				241,
				240,
				240
			},
			{
				240,
				245,
				242,
				239,
				250,
				243,
				243,
				34,
				246,
				244,
				243,
				241,
				240,
				240,
				240
			},
			{
				244,
				231,
				242,
				247,
				245,
				249,
				32,
				36,
				66,
				249,
				242,
				242,
				242,
				241,
				240
			},
			{
				239,
				247,
				245,
				248,
				236,
				33,
				42,
				89,
				88,
				78,
				254,
				243,
				248,
				240,
				234
			},
			{
				241,
				247,
				243,
				246,
				31,
				55,
				86,
				117,
				116,
				93,
				78,
				240,
				244,
				246,
				244
			},
			{
				238,
				243,
				247,
				45,
				78,
				125,
				153,
				154,
				155,
				148,
				126,
				113,
				252,
				237,
				247
			},
			{
				243,
				247,
				104,
				138,
				176,
				191,
				186,
				191,
				191,
				196,
				195,
				193,
				167,
				246,
				246
			},
			{
				241,
				249,
				242,
				249,
				241,
				251,
				247,
				244,
				239,
				246,
				247,
				239,
				239,
				243,
				247
			},
			{
				242,
				245,
				249,
				243,
				243,
				241,
				244,
				247,
				247,
				250,
				248,
				240,
				250,
				249,
				234
			}
		};
		int num3 = ArrayUtil.GetDimensionLength(array, 0);
		int num4 = ArrayUtil.GetDimensionLength(array, 1);
		// The image is centred horizontally and vertically centred on a point half the bar width
		// below the top, so it sits in the top square. Integer halving rounds down: 15 columns
		// start 7 left of the centre.
		float num5 = rectangleF.X + rectangleF.Width / 2f - (float)(num4 / 2);
		num = rectangleF.Y + rectangleF.Width / 2f - (float)(num3 / 2);
		for (int i = 0; i < num3; i++)
		{
			float num6 = num5;
			for (int j = 0; j < num4; j++)
			{
				int num7 = array[i, j];
				c.DrawLine(new LinePen(Color.FromArgb(num7, num7, num7)), num6, num, num6 + 1f, num);
				num6 += 1f;
			}
			num += 1f;
		}
		int[,] array2 = new int[,]
		{
			{
				242,
				248,
				241,
				245,
				249,
				242,
				243,
				246,
				245,
				241,
				251,
				238,
				244,
				245
			},
			{
				244,
				245,
				243,
				240,
				245,
				244,
				249,
				247,
				241,
				248,
				243,
				247,
				249,
				245
			},
			{
				246,
				55,
				45,
				31,
				29,
				35,
				28,
				26,
				37,
				41,
				84,
				122,
				244,
				233
			},
			{
				244,
				247,
				100,
				104,
				88,
				84,
				91,
				85,
				108,
				156,
				180,
				238,
				245,
				251
			},
			{
				244,
				245,
				249,
				124,
				130,
				132,
				121,
				155,
				183,
				204,
				246,
				247,
				245,
				239
			},
			{
				241,
				241,
				246,
				243,
				133,
				139,
				154,
				178,
				198,
				241,
				245,
				245,
				241,
				243
			},
			{
				240,
				241,
				246,
				242,
				247,
				132,
				185,
				205,
				254,
				244,
				253,
				238,
				237,
				239
			},
			{
				240,
				239,
				245,
				244,
				242,
				251,
				189,
				244,
				241,
				246,
				236,
				238,
				247,
				241
			},
			{
				240,
				239,
				240,
				241,
				244,
				245,
				246,
				245,
				244,
				240,
				240,
				240,
				240,
				240
			}
		};
		int num8 = ArrayUtil.GetDimensionLength(array2, 0);
		int num9 = ArrayUtil.GetDimensionLength(array2, 1);
		float num10 = rectangleF.X + rectangleF.Width / 2f - (float)(num9 / 2);
		// The second image is centred in the square at the bottom, its rows starting half the bar
		// width above the bottom minus half its row count.
		num = rectangleF.Bottom - rectangleF.Width / 2f - (float)(num8 / 2);
		for (int k = 0; k < num8; k++)
		{
			float num11 = num10;
			for (int l = 0; l < num9; l++)
			{
				int num12 = array2[k, l];
				c.DrawLine(new LinePen(Color.FromArgb(num12, num12, num12)), num11, num, num11 + 1f, num);
				num11 += 1f;
			}
			num += 1f;
		}
		// Grey levels for the thumb's seven rows: the first and last are its top and bottom edges,
		// and the middle five are its body right of the image below.
		int[] array3 = new int[]
		{
			154,
			227,
			221,
			215,
			211,
			221,
			150
		};
		int num13 = 150;
		int num14 = 207;
		int num15 = 151;
		// Four grey levels for the thumb's corner pixels, in the order top-left, top-right,
		// bottom-left, bottom-right.
		int[] array4 = new int[]
		{
			203,
			206,
			199,
			187
		};
		// A small pixel image drawn at the left of the thumb body, 2 in from the bar's left edge.
		int[,] array5 = new int[,]
		{
			{
				246,
				246,
				246,
				242,
				241,
				239
			},
			{
				245,
				245,
				243,
				240,
				238,
				236
			},
			{
				245,
				243,
				240,
				236,
				234,
				232
			},
			{
				244,
				241,
				236,
				233,
				231,
				230
			},
			{
				228,
				241,
				239,
				236,
				235,
				234
			}
		};
		// The thumb centre sits in the track between the two end squares, each as tall as the bar
		// is wide, at the fraction GetFirstRowIndex over (GetLastColumnIndex minus
		// GetLastRowIndex). Example: top 0, width 16, height 100, index 2 and difference 8 give 16
		// plus 68 times 2 over 8, so 33.
		float thumbY = rectangleF.Y + rectangleF.Width + (rectangleF.Height - 2f * rectangleF.Width) * (float)e.GetFirstRowIndex() / (float)(e.GetLastColumnIndex() - e.GetLastRowIndex());
		num3 = ArrayUtil.GetDimensionLength(array5, 0);
		num4 = ArrayUtil.GetDimensionLength(array5, 1);
		// The image covers the five rows from 2 above to 2 below the thumb centre.
		num5 = rectangleF.X + 2f;
		num = thumbY - 2f;
		for (int m = 0; m < num3; m++)
		{
			float num16 = num5;
			for (int n = 0; n < num4; n++)
			{
				int num17 = array5[m, n];
				c.DrawLine(new LinePen(Color.FromArgb(num17, num17, num17)), num16, num, num16 + 1f, num);
				num16 += 1f;
			}
			num += 1f;
		}
		// Corner pixels on the thumb's top and bottom rows, 3 above and 3 below the centre.
		c.DrawLine(new LinePen(Color.FromArgb(array4[0], array4[0], array4[0])), rectangleF.X + 1f, thumbY - 3f, rectangleF.X + 2f, thumbY - 3f);
		c.DrawLine(new LinePen(Color.FromArgb(array4[1], array4[1], array4[1])), rectangleF.Right - 3f, thumbY - 3f, rectangleF.Right - 2f, thumbY - 3f);
		c.DrawLine(new LinePen(Color.FromArgb(array4[2], array4[2], array4[2])), rectangleF.X + 1f, thumbY + 3f, rectangleF.X + 2f, thumbY + 3f);
		c.DrawLine(new LinePen(Color.FromArgb(array4[3], array4[3], array4[3])), rectangleF.Right - 3f, thumbY + 3f, rectangleF.Right - 2f, thumbY + 3f);
		// The body rows start right after the image's columns and run to 3 inside the right edge.
		// Indexes 1 to 5 of the row greys fill the five middle rows.
		num5 = rectangleF.X + 2f + (float)ArrayUtil.GetDimensionLength(array5, 1);
		num = thumbY - 2f;
		for (int num18 = 1; num18 < array3.Length - 1; num18++)
		{
			c.DrawLine(new LinePen(Color.FromArgb(array3[num18], array3[num18], array3[num18])), num5, num, rectangleF.Right - 3f, num);
			num += 1f;
		}
		// The edge rows use the first and last row greys, spanning from 2 in on the left to 3 in
		// on the right.
		num5 = rectangleF.X + 2f;
		num = thumbY - 3f;
		c.DrawLine(new LinePen(Color.FromArgb(array3[0], array3[0], array3[0])), num5, num, rectangleF.Right - 3f, num);
		num5 = rectangleF.X + 2f;
		num = thumbY + 3f;
		c.DrawLine(new LinePen(Color.FromArgb(array3[array3.Length - 1], array3[array3.Length - 1], array3[array3.Length - 1])), num5, num, rectangleF.Right - 3f, num);
		// Vertical lines finish the thumb's left side and the two columns at its right, over the
		// middle five rows.
		c.DrawLine(new LinePen(Color.FromArgb(num15, num15, num15)), rectangleF.X + 1f, thumbY - 2f, rectangleF.X + 1f, thumbY + 2f);
		c.DrawLine(new LinePen(Color.FromArgb(num13, num13, num13)), rectangleF.Right - 2f, thumbY - 2f, rectangleF.Right - 2f, thumbY + 2f);
		c.DrawLine(new LinePen(Color.FromArgb(num14, num14, num14)), rectangleF.Right - 3f, thumbY - 2f, rectangleF.Right - 3f, thumbY + 2f);
	}

	/// <summary>
	/// Paints spin buttons: the shape is split into top and bottom halves, each a gradient button,
	/// with an upward triangle on the top half and a downward one on the bottom.
	/// </summary>
	internal static void DrawSpinArrows(RenderContext c, ShapeRenderer2 e)
	{
		RectangleF rectangleF = e.GetRectangle();
		c.FillRectangle(new SolidBrush(Color.White), rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
		RectangleF rectangleF2 = new RectangleF(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height / 2f);
		DrawGradientButton(c, rectangleF2);
		// The triangle is sized from the top half only. Both halves are equal, so the same size
		// fits the bottom triangle.
		float num = rectangleF2.Width / 2f;
		if (rectangleF2.Height < rectangleF2.Width)
		{
			num = rectangleF2.Height / 2f;
		}
		float num2 = num / 2f;
		// The upward triangle's tip is 0.4 of its height above the centre of the top half.
		PointF pointF = new PointF(rectangleF2.X + rectangleF2.Width / 2f, rectangleF2.Y + rectangleF2.Height / 2f - num2 * 0.4f);
		PointF pointF2 = new PointF(pointF.X - num / 2f, pointF.Y + num2);
		PointF pointF3 = new PointF(pointF.X + num / 2f, pointF2.Y);
		c.FillPolygon((Brush)new SolidBrush(Color.Black), new PointF[]
		{
			pointF,
			pointF2,
			pointF3
		});
		RectangleF rectangleF3 = new RectangleF(rectangleF.X, rectangleF.Y + rectangleF.Height / 2f, rectangleF.Width, rectangleF.Height / 2f);
		DrawGradientButton(c, rectangleF3);
		// The downward triangle's tip is 0.4 of its height below the centre of the bottom half, so
		// the two triangles point apart.
		pointF = new PointF(rectangleF3.X + rectangleF3.Width / 2f, rectangleF3.Y + rectangleF3.Height / 2f + num2 * 0.4f);
		pointF2 = new PointF(pointF.X - num / 2f, pointF.Y - num2);
		pointF3 = new PointF(pointF.X + num / 2f, pointF2.Y);
		c.FillPolygon((Brush)new SolidBrush(Color.Black), new PointF[]
		{
			pointF,
			pointF2,
			pointF3
		});
	}

	/// <summary>
	/// Paints a rounded gradient button: horizontal bands of grey fill the inside, corner pixels
	/// round the corners, and borders in dark grey with light inner lines are drawn last.
	/// </summary>
	private static void DrawGradientButton(RenderContext c, RectangleF e)
	{
		int[] array = new int[]
		{
			242,
			241,
			240,
			239,
			237,
			236,
			235
		};
		int[] array2 = new int[]
		{
			221,
			219,
			218,
			216,
			214,
			212,
			210,
			209,
			207
		};
		// Each of the seven upper shades covers the same number of rows, enough to fill half the
		// inner height, rounded up by BrushFactory2.CeilingToInt. Example: height 24 gives 20 over
		// 2 over 7, about 1.43, so 2 rows each, 14 rows from 3 below the top.
		int num = BrushFactory2.CeilingToInt((double)((e.Height - 4f) / 2f / (float)array.Length));
		float num2 = e.Y + 3f;
		for (int i = 0; i < array.Length; i++)
		{
			for (int j = 0; j < num; j++)
			{
				using (LinePen p = new LinePen(Color.FromArgb(array[i], array[i], array[i])))
				{
					c.DrawLine(p, e.X + 2f, num2, e.Right - 3f, num2);
					num2 += 1f;
				}
			}
		}
		// The lower shades start at the vertical middle. They overdraw any upper rows that ran
		// past it, so the upper half's rounding never leaks below the middle.
		num2 = e.Y + e.Height / 2f;
		num = BrushFactory2.CeilingToInt((double)((e.Height - 4f) / 2f / (float)array2.Length));
		for (int k = 0; k < array2.Length; k++)
		{
			for (int l = 0; l < num; l++)
			{
				using (LinePen p = new LinePen(Color.FromArgb(array2[k], array2[k], array2[k])))
				{
					c.DrawLine(p, e.X + 2f, num2, e.Right - 3f, num2);
					num2 += 1f;
					// The lower bands stop 3 above the bottom, leaving room for the border rows.
					// Example: height 24 gives 2 rows per shade, and drawing stops after 9 rows.
					if (num2 >= e.Bottom - 3f)
					{
						break;
					}
				}
			}
			if (num2 >= e.Bottom - 3f)
			{
				break;
			}
		}
		// Single-pixel lines in set greys round off the four corners.
		c.DrawLine(new LinePen(Color.FromArgb(138, 138, 138)), e.X, e.Y + 1f, e.X + 1f, e.Y + 1f);
		c.DrawLine(new LinePen(Color.FromArgb(147, 147, 147)), e.X + 1f, e.Y, e.X + 1f, e.Y + 1f);
		c.DrawLine(new LinePen(Color.FromArgb(143, 143, 143)), e.X + 1f, e.Y + 1f, e.X + 2f, e.Y + 1f);
		c.DrawLine(new LinePen(Color.FromArgb(226, 226, 226)), e.X + 1f, e.Y + 2f, e.X + 2f, e.Y + 2f);
		c.DrawLine(new LinePen(Color.FromArgb(228, 228, 228)), e.X + 2f, e.Y + 1f, e.X + 3f, e.Y + 1f);
		c.DrawLine(new LinePen(Color.FromArgb(250, 250, 250)), e.X + 2f, e.Y + 2f, e.X + 3f, e.Y + 2f);
		c.DrawLine(new LinePen(Color.FromArgb(226, 226, 226)), e.X + 1f, e.Bottom - 3f, e.X + 2f, e.Bottom - 3f);
		c.DrawLine(new LinePen(Color.FromArgb(250, 250, 250)), e.X + 2f, e.Bottom - 3f, e.X + 3f, e.Bottom - 3f);
		c.DrawLine(new LinePen(Color.FromArgb(138, 138, 138)), e.X, e.Bottom - 2f, e.X + 1f, e.Bottom - 2f);
		c.DrawLine(new LinePen(Color.FromArgb(143, 143, 143)), e.X + 1f, e.Bottom - 2f, e.X + 2f, e.Bottom - 2f);
		c.DrawLine(new LinePen(Color.FromArgb(228, 228, 228)), e.X + 2f, e.Bottom - 2f, e.X + 3f, e.Bottom - 2f);
		c.DrawLine(new LinePen(Color.FromArgb(147, 147, 147)), e.X + 1f, e.Bottom - 1f, e.X + 2f, e.Bottom - 1f);
		c.DrawLine(new LinePen(Color.FromArgb(147, 147, 147)), e.Right - 3f, e.Y, e.Right - 2f, e.Y);
		c.DrawLine(new LinePen(Color.FromArgb(226, 226, 226)), e.Right - 3f, e.Y + 1f, e.Right - 2f, e.Y + 1f);
		c.DrawLine(new LinePen(Color.FromArgb(143, 143, 143)), e.Right - 2f, e.Y + 1f, e.Right - 1f, e.Y + 1f);
		c.DrawLine(new LinePen(Color.FromArgb(138, 138, 138)), e.Right - 1f, e.Y + 1f, e.Right - 1f, e.Y + 2f);
		c.DrawLine(new LinePen(Color.FromArgb(250, 250, 250)), e.Right - 3f, e.Y + 2f, e.Right - 2f, e.Y + 2f);
		c.DrawLine(new LinePen(Color.FromArgb(228, 228, 228)), e.Right - 2f, e.Y + 2f, e.Right - 1f, e.Y + 2f);
		c.DrawLine(new LinePen(Color.FromArgb(250, 250, 250)), e.Right - 3f, e.Bottom - 3f, e.Right - 2f, e.Bottom - 3f);
		c.DrawLine(new LinePen(Color.FromArgb(226, 226, 226)), e.Right - 2f, e.Bottom - 3f, e.Right - 1f, e.Bottom - 3f);
		c.DrawLine(new LinePen(Color.FromArgb(228, 228, 228)), e.Right - 3f, e.Bottom - 2f, e.Right - 2f, e.Bottom - 2f);
		c.DrawLine(new LinePen(Color.FromArgb(147, 147, 147)), e.Right - 2f, e.Bottom - 2f, e.Right - 2f, e.Bottom - 1f);
		c.DrawLine(new LinePen(Color.FromArgb(143, 143, 143)), e.Right - 2f, e.Bottom - 2f, e.Right - 1f, e.Bottom - 2f);
		c.DrawLine(new LinePen(Color.FromArgb(138, 138, 138)), e.Right - 1f, e.Bottom - 3f, e.Right - 1f, e.Bottom - 2f);
		// The border is 112-grey on all four sides, inset 2 at the corners, with lighter lines
		// just inside. The inner side lines change shade at the middle to follow the two gradient
		// halves.
		c.DrawLine(new LinePen(Color.FromArgb(112, 112, 112)), e.X + 2f, e.Y, e.Right - 3f, e.Y);
		c.DrawLine(new LinePen(Color.FromArgb(252, 252, 252)), e.X + 3f, e.Y + 1f, e.Right - 4f, e.Y + 1f);
		c.DrawLine(new LinePen(Color.FromArgb(array[0], array[0], array[0])), e.X + 3f, e.Y + 2f, e.Right - 4f, e.Y + 2f);
		c.DrawLine(new LinePen(Color.FromArgb(112, 112, 112)), e.Right - 1f, e.Y + 2f, e.Right - 1f, e.Bottom - 3f);
		c.DrawLine(new LinePen(Color.FromArgb(250, 250, 250)), e.Right - 2f, e.Y + 3f, e.Right - 2f, e.Bottom - 4f - (e.Height - 4f) / 2f);
		c.DrawLine(new LinePen(Color.FromArgb(245, 245, 245)), e.Right - 2f, e.Y + 3f + (e.Height - 4f) / 2f, e.Right - 2f, e.Bottom - 4f);
		c.DrawLine(new LinePen(Color.FromArgb(112, 112, 112)), e.X, e.Y + 2f, e.X, e.Bottom - 3f);
		c.DrawLine(new LinePen(Color.FromArgb(250, 250, 250)), e.X + 1f, e.Y + 3f, e.X + 1f, e.Bottom - 4f - (e.Height - 4f) / 2f);
		c.DrawLine(new LinePen(Color.FromArgb(246, 246, 246)), e.X + 1f, e.Y + 3f + (e.Height - 4f) / 2f, e.X + 1f, e.Bottom - 4f);
		c.DrawLine(new LinePen(Color.FromArgb(112, 112, 112)), e.X + 2f, e.Bottom - 1f, e.Right - 3f, e.Bottom - 1f);
		c.DrawLine(new LinePen(Color.FromArgb(243, 243, 243)), e.X + 3f, e.Bottom - 2f, e.Right - 4f, e.Bottom - 2f);
		c.DrawLine(new LinePen(Color.FromArgb(array2[array2.Length - 1], array2[array2.Length - 1], array2[array2.Length - 1])), e.X + 3f, e.Bottom - 3f, e.Right - 4f, e.Bottom - 3f);
	}

	/// <summary>
	/// Draws a picture shape: it applies the mirror and rotation transform, fills the background,
	/// decodes the picture data, optionally crops it or converts it to grey, draws it over the
	/// shape's box, and outlines the box without arrowheads.
	/// </summary>
	internal static void DrawPictureShape(RenderContext c, ShapeRenderer2 e)
	{
		// The transform is multiplied into the context and is not undone here, so the caller owns
		// the save and restore around this call.
		c.MultiplyTransform(BuildRotationMatrix(e));
		Image image = null;
		RectangleF rectangleF = new RectangleF(e.GetLeft(), e.GetTop(), e.GetWidth(), e.GetHeight());
		if (!e.GetLeftHandle().IsNoFill())
		{
			Brush brush = BrushFactory2.GetFillBrushForRect(e.GetLeftHandle(), rectangleF);
			c.FillRectangle(brush, rectangleF);
		}
		Aspose.Cells.Drawing.Picture picture = (Aspose.Cells.Drawing.Picture)e.shape;
		// An absent or empty stream ends the drawing after the fill, with no image and no outline.
		Stream stream = DrawingUtils.GetPictureStream(picture);
		if (stream == null || stream.Length == 0L)
		{
			if (stream != null)
			{
				stream.Close();
			}
			return;
		}
		// The stream is replaced by converted data when ListHelper.NeedsConversion says so. It is
		// then rewound, since decoding must start at position 0.
		Aspose.Cells.Drawing.ImageType imageType = ImageLoader.DetectImageTypeFromStream(stream);
		if (ListHelper.NeedsConversion(picture, imageType))
		{
			Stream stream2 = ListHelper.ConvertImage(picture, stream);
			stream.Close();
			stream = stream2;
			stream.Position = 0L;
		}
		// A decoding failure closes the stream and raises a CellsException of type IO, so a bad
		// picture stops the render instead of being skipped.
		try
		{
			image = Image.FromStream(stream);
		}
		catch (ArgumentException)
		{
			stream.Close();
			CellsException ex = new CellsException(ExceptionType.IO, StringTable.GetString(-301250315));
			throw ex;
		}
		// For a bi-level picture the image is copied into a new Bitmap and then cloned. If
		// disposing or cloning fails, the first copy is kept.
		if (e.shape.FormatPicture.IsBiLevel)
		{
			Bitmap bitmap = new Bitmap(image);
			try
			{
				image.Dispose();
				image = DrawingUtils.CloneBitmap(bitmap);
				bitmap.Dispose();
			}
			catch
			{
				image = bitmap;
			}
		}
		if (image == null)
		{
			if (stream != null)
			{
				stream.Close();
			}
			return;
		}
		Aspose.Cells.Drawing.MsoFormatPicture formatPicture = picture.FormatPicture;
		double leftCrop = formatPicture.LeftCrop;
		double rightCrop = formatPicture.RightCrop;
		double topCrop = formatPicture.TopCrop;
		double botCrop = formatPicture.BottomCrop;
		// The crop fractions are applied to the decoded image size to get the source region.
		// Example: a 200 by 100 image with left 0.1, right 0.2, top 0 and bottom 0.5 gives x 20, y
		// 0, width 140, height 50.
		float x = (float)((double)image.Size.Width * leftCrop);
		float y = (float)((double)image.Size.Height * topCrop);
		float width = (float)((double)image.Size.Width * (1.0 - leftCrop - rightCrop));
		float height = (float)((double)image.Size.Height * (1.0 - topCrop - botCrop));
		if (leftCrop + rightCrop + topCrop + botCrop != 0.0)
		{
			if (image != null)
			{
				// With any crop, the source region is drawn into the shape's box truncated to
				// whole pixels, and grey conversion is not applied.
				c.DrawImage(image, new Rectangle((int)e.GetLeft(), (int)e.GetTop(), (int)e.GetWidth(), (int)e.GetHeight()), x, y, width, height, GraphicsUnit.Pixel);
			}
		}
		else if (image != null)
		{
			// Without a crop, a picture that is neither bi-level nor gray is drawn as decoded.
			// Otherwise it is first converted by ToGrayscaleBitmap, but only when both shape sides
			// truncate to at least 1.
			if (!formatPicture.IsBiLevel && !formatPicture.IsGray)
			{
				c.DrawImage(image, e.GetLeft(), e.GetTop(), e.GetWidth(), e.GetHeight());
			}
			else
			{
				if ((int)e.GetWidth() != 0 && (int)e.GetHeight() != 0)
				{
					Image grayImage = ShapeRenderer6.ToGrayscaleBitmap(image, e);
					image.Dispose();
					image = grayImage;
				}
				c.DrawImage(image, e.GetLeft(), e.GetTop(), e.GetWidth(), e.GetHeight());
			}
		}
		// The image is disposed before its stream is closed. GDI+ needs the source stream open for
		// as long as an image decoded from it is in use.
		if (image != null)
		{
			image.Dispose();
		}
		if (stream != null)
		{
			stream.Close();
		}
		if (!e.GetRightHandle().IsNoLine())
		{
			ArrowKind beginArrow = e.GetRightHandle().GetBeginArrow();
			ArrowKind endArrow = e.GetRightHandle().GetEndArrow();
			e.GetRightHandle().SetBeginArrow(ArrowKind.None);
			e.GetRightHandle().SetEndArrow(ArrowKind.None);
			LinePen pen = BrushFactory2.CreateLinePen(e.GetRightHandle());
			// The outline rectangle is grown by half the line weight so the stroke lies around the
			// picture, not over it. The arrow kinds are cleared for the outline and then put back.
			rectangleF.Inflate((float)e.GetRightHandle().GetWeight() / 2f, (float)e.GetRightHandle().GetWeight() / 2f);
			c.DrawRectangle(pen, rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
			e.GetRightHandle().SetBeginArrow(beginArrow);
			e.GetRightHandle().SetEndArrow(endArrow);
		}
	}

	/// <summary>
	/// Builds a matrix that mirrors and rotates about the centre of the shape's box. IsPrinted
	/// mirrors x and IsLocked2 mirrors y, each about that centre. Each centre coordinate is passed
	/// through DrawingUtils.KeepSize first.
	/// </summary>
	internal static Matrix BuildRotationMatrix(ShapeRenderer2 c)
	{
		RectangleF rectangleF = new RectangleF(c.GetLeft(), c.GetTop(), c.GetWidth(), c.GetHeight());
		float num = rectangleF.X + rectangleF.Width / 2f;
		float num2 = rectangleF.Y + rectangleF.Height / 2f;
		// A mirror maps x to 2 times the centre minus x. Example: centre x 50 sends 30 to 70.
		Matrix matrix = new Matrix(c.IsPrinted() ? -1 : 1, 0f, 0f, c.IsLocked2() ? -1 : 1, c.IsPrinted() ? ((float)DrawingUtils.KeepSize(num) * 2f) : 0f, c.IsLocked2() ? ((float)DrawingUtils.KeepSize(num2) * 2f) : 0f);
		// RotateAt prepends by default, so points are rotated first and then mirrored. A single
		// mirror reverses the turning direction, so the angle is negated when exactly one of the
		// two mirrors is on.
		matrix.RotateAt((float)((c.IsPrinted() ^ c.IsLocked2()) ? (-(float)c.GetRotation()) : ((float)c.GetRotation())), new PointF((float)DrawingUtils.KeepSize(num), (float)DrawingUtils.KeepSize(num2)));
		// Vertical text that is not inline, not in a group and has IsLocked set is shifted after
		// the rest of the transform by half the width minus height difference. Example: width 100
		// and height 40 give (-30, 30).
		if (c.IsVerticalText() && !c.isInline && !c.inGroup && c.IsLocked())
		{
			matrix.Translate((float)DrawingUtils.KeepSize(rectangleF.Height / 2f - rectangleF.Width / 2f), (float)DrawingUtils.KeepSize(rectangleF.Width / 2f - rectangleF.Height / 2f), MatrixOrder.Append);
		}
		return matrix;
	}

	/// <summary>
	/// Returns a grey copy of the image, scaled to the shape size truncated to whole pixels. Fully
	/// transparent pixels keep their colour; every other pixel is made opaque.
	/// </summary>
	private static Bitmap ToGrayscaleBitmap(Image c, ShapeRenderer2 e)
	{
		Bitmap bitmap = new Bitmap(c, (int)e.GetWidth(), (int)e.GetHeight());
		float num = 0.8f;
		for (int num2 = bitmap.Width - 1; num2 >= 0; num2--)
		{
			for (int num3 = bitmap.Height - 1; num3 >= 0; num3--)
			{
				Color pixel = bitmap.GetPixel(num2, num3);
				int a = (int)pixel.A;
				int num4 = (int)pixel.R;
				int num5 = (int)pixel.G;
				int num6 = (int)pixel.B;
				if (a != 0)
				{
					// Pure black is first turned white, so black areas end up as light grey (204)
					// instead of black.
					if (num4 + num6 + num5 == 0)
					{
						num4 = byte.MaxValue;
						num5 = byte.MaxValue;
						num6 = byte.MaxValue;
					}
					// Each channel is scaled by 0.8, truncated, and the three are averaged.
					// Example: (100, 150, 200) gives 80 plus 120 plus 160, which is 360, divided
					// by 3, so 120.
					int num7 = ((int)((float)num4 * num) + (int)((float)num6 * num) + (int)((float)num5 * num)) / 3;
					bitmap.SetPixel(num2, num3, Color.FromArgb(byte.MaxValue, num7, num7, num7));
				}
			}
		}
		return bitmap;
	}

	/// <summary>
	/// Draws an OLE object's preview image in the shape's box, then outlines the box without
	/// arrowheads. Missing image data skips the image but still draws the outline.
	/// </summary>
	internal static void DrawOleObject(RenderContext c, ShapeRenderer2 e)
	{
		RectangleF rectangleF = new RectangleF(e.GetLeft(), e.GetTop(), e.GetWidth(), e.GetHeight());
		Aspose.Cells.Drawing.OleObject oleObject = (Aspose.Cells.Drawing.OleObject)e.shape;
		byte[] imageData = oleObject.ImageData;
		if (imageData != null)
		{
			// Some metafile types are rasterized by ImageLoader first, so the data passed on is an
			// image that Image.FromStream can decode.
			if (ImageLoader.RequiresCloudMetafileRendering(oleObject.ImageType))
			{
				imageData = ImageLoader.RasterizeMetafile(imageData, oleObject.ImageType);
			}
			Stream stream = new MemoryStream(imageData);
			if (stream != null && stream.Length != 0L)
			{
				Image image = Image.FromStream(stream);
				// A zero-width or zero-height shape skips drawing, but the decoded image is still
				// disposed.
				if (image != null && rectangleF.Width != 0f && rectangleF.Height != 0f)
				{
					// The crop fractions are read before ApplyPictureFormat runs, and are then
					// applied to the size of the image it returns.
					double leftCrop = e.shape.FormatPicture.LeftCrop;
					double rightCrop = e.shape.FormatPicture.RightCrop;
					double topCrop = e.shape.FormatPicture.TopCrop;
					double botCrop = e.shape.FormatPicture.BottomCrop;
					ApplyPictureFormat(ref image, e.shape.FormatPicture);
					if (leftCrop + rightCrop + topCrop + botCrop != 0.0)
					{
						float x = (float)((double)image.Size.Width * leftCrop);
						float y = (float)((double)image.Size.Height * topCrop);
						float width = (float)((double)image.Size.Width * (1.0 - leftCrop - rightCrop));
						float height = (float)((double)image.Size.Height * (1.0 - topCrop - botCrop));
						// The crop region is widened by half a pixel on every side before it is
						// passed with the shape rectangle. Example: x 20 and width 140 become 19.5
						// and 141.
						float num = 0.5f;
						RectangleF destRect = new RectangleF(x - num, y - num, width + 2f * num, height + 2f * num);
						c.DrawImage(image, rectangleF, destRect, GraphicsUnit.Pixel);
					}
					else if (image.Width != 0 && image.Height != 0)
					{
						// Without a crop, the image is stretched over the shape's box, provided it
						// has a nonzero size.
						c.DrawImage(image, e.GetLeft(), e.GetTop(), e.GetWidth(), e.GetHeight());
					}
				}
				if (image != null)
				{
					image.Dispose();
				}
			}
			if (stream != null)
			{
				stream.Close();
			}
		}
		if (!e.GetRightHandle().IsNoLine())
		{
			ArrowKind beginArrow = e.GetRightHandle().GetBeginArrow();
			ArrowKind endArrow = e.GetRightHandle().GetEndArrow();
			e.GetRightHandle().SetBeginArrow(ArrowKind.None);
			e.GetRightHandle().SetEndArrow(ArrowKind.None);
			LinePen pen = BrushFactory2.CreateLinePen(e.GetRightHandle());
			// As for pictures, the outline is grown by half the weight so the stroke lies around
			// the image, with the arrow kinds cleared and then restored.
			rectangleF.Inflate((float)e.GetRightHandle().GetWeight() / 2f, (float)e.GetRightHandle().GetWeight() / 2f);
			c.DrawRectangle(pen, rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
			e.GetRightHandle().SetBeginArrow(beginArrow);
			e.GetRightHandle().SetEndArrow(endArrow);
		}
	}

	/// <summary>
	/// Replaces the image, through the ref parameter, with adjusted versions in a fixed order: grey
	/// or bi-level conversion, then brightness and contrast, then transparency. Each step works on
	/// the output of the step before.
	/// </summary>
	private static void ApplyPictureFormat(ref Image c, Aspose.Cells.Drawing.MsoFormatPicture e)
	{
		// A zero-sized image is returned unchanged, since each helper is called with the image's
		// width and height.
		if (c.Width == 0 || c.Height == 0)
		{
			return;
		}
		// Gray alone and gray with bi-level both call ToThresholdGrayscale with threshold 127; the
		// boolean differs between the two. Bi-level without gray is left unchanged here.
		if (!e.IsBiLevel && e.IsGray)
		{
			c = DrawingUtils.ToThresholdGrayscale(c, c.Width, c.Height, false, 127);
		}
		else if (e.IsBiLevel && e.IsGray)
		{
			c = DrawingUtils.ToThresholdGrayscale(c, c.Width, c.Height, true, 127);
		}
		// Levels are adjusted when either the brightness offset or the contrast is nonzero,
		// passing GetContrastValue, not the Contrast property itself.
		if (e.GetBrightnessOffset() != 0.0 || e.Contrast != 0.0)
		{
			c = DrawingUtils.AdjustLevels(c, c.Width, c.Height, e.GetBrightnessOffset(), (double)e.GetContrastValue());
		}
		// Transparency applies only in the range above 0 up to 1; 0, negatives and values above 1
		// leave the image opaque.
		if (e.Transparency > 0.0 && e.Transparency <= 1.0)
		{
			c = DrawingUtils.ApplyAlpha(c, e.Transparency);
		}
	}

	/// <summary>
	/// Returns the largest axis-aligned rectangle inside the ellipse that fills the given
	/// rectangle, centred on it. The angle atan(b/a) points at the box's corner direction, and the
	/// ellipse radius there puts the corner at (a/√2, b/√2) from the centre, so each side keeps
	/// about 0.7071 of its length. Example: 100 by 60 gives a = 50 and b = 30, and an inset of
	/// about 14.64 and 8.79, leaving 70.7 by 42.4.
	/// </summary>
	internal static RectangleF GetInscribedEllipseRect(RectangleF c)
	{
		double num = (double)(c.Width / 2f);
		double num2 = (double)(c.Height / 2f);
		double num3 = Math.Atan(num2 / num);
		double num4 = Math.Sqrt(1.0 / (Math.Cos(num3) * Math.Cos(num3) / (num * num) + Math.Sin(num3) * Math.Sin(num3) / (num2 * num2)));
		float num5 = (float)(num - num4 * Math.Cos(num3));
		float num6 = (float)(num2 - num4 * Math.Sin(num3));
		RectangleF result = new RectangleF(c.X, c.Y, c.Width, c.Height);
		result.Inflate(-num5, -num6);
		return result;
	}

	/// <summary>
	/// Builds a rectangle from two squares inscribed in circles set at the rectangle's origin: one
	/// with half the shorter side as radius, one with half the longer side. The longer-side square
	/// supplies position and length along the long axis, and the shorter-side square supplies them
	/// along the other axis.
	/// </summary>
	private static RectangleF GetInscribedSquareRect(RectangleF c, int e)
	{
		float num = 0f;
		float num2 = 0f;
		bool flag = true;
		if (c.Width > c.Height)
		{
			flag = true;
			num = c.Height / 2f;
			num2 = c.Width / 2f;
		}
		else
		{
			flag = false;
			num = c.Width / 2f;
			num2 = c.Height / 2f;
		}
		RectangleF rectangleF = ShapeRenderer6.GetCircleInscribedSquare(num, c.Location);
		RectangleF rectangleF2 = ShapeRenderer6.GetCircleInscribedSquare(num2, c.Location);
		PointF location = default(PointF);
		SizeF size = default(SizeF);
		// When the rectangle is wider than tall, x and width come from the larger square and y and
		// height from the smaller one; otherwise the roles swap.
		if (flag)
		{
			location.X = rectangleF2.Left;
			location.Y = rectangleF.Top;
			size.Width = rectangleF2.Width;
			size.Height = rectangleF.Height;
		}
		else
		{
			location.X = rectangleF.Left;
			location.Y = rectangleF2.Top;
			size.Width = rectangleF.Width;
			size.Height = rectangleF2.Height;
		}
		return new RectangleF(location, size);
	}

	/// <summary>
	/// Returns the square inscribed in a circle of the given radius whose bounding box starts at
	/// the given point. Its side is radius times 2 cos 45°, that is radius times √2. Example:
	/// radius 10 gives side 14.14 at an offset of 2.93 from the point on each axis.
	/// </summary>
	private static RectangleF GetCircleInscribedSquare(float c, PointF e)
	{
		float num = e.X + c;
		float num2 = e.Y + c;
		double num3 = 0.7853981633974483;
		float x = (float)((double)num - (double)c * Math.Cos(num3));
		float y = (float)((double)num2 - (double)c * Math.Sin(num3));
		float num4 = (float)(2.0 * (double)c * Math.Cos(num3));
		return new RectangleF(x, y, num4, num4);
	}

	/// <summary>
	/// Fills the shape's rectangle with its fill brush, unless the fill format reports none, and
	/// strokes its outline without arrowheads. The arrow kinds are saved, cleared for the pen, and
	/// put back, so the line format is unchanged afterwards.
	/// </summary>
	private static void DrawBackgroundAndBorder(RenderContext c, ShapeRenderer2 e)
	{
		if (!e.GetLeftHandle().IsNoFill())
		{
			GraphicsPath path = new GraphicsPath();
			// The brush is built from a path holding the shape's rectangle, so gradient or texture
			// fills are sized to the shape.
			path.AddRectangle(e.GetRectangle());
			Brush brush = BrushFactory2.GetFillBrush(e.GetLeftHandle(), path);
			c.FillRectangle(brush, e.GetRectangle());
		}
		if (!e.GetRightHandle().IsNoLine())
		{
			ArrowKind beginArrow = e.GetRightHandle().GetBeginArrow();
			ArrowKind endArrow = e.GetRightHandle().GetEndArrow();
			e.GetRightHandle().SetBeginArrow(ArrowKind.None);
			e.GetRightHandle().SetEndArrow(ArrowKind.None);
			LinePen pen = BrushFactory2.CreateLinePen(e.GetRightHandle());
			float x = e.GetLeft();
			float y = e.GetTop();
			float width = e.GetWidth();
			float height = e.GetHeight();
			// For lines of weight 1 or less, the width and height shrink by half the weight.
			// Example: weight 1 draws a 99.5-wide rectangle for a 100-wide shape, keeping the
			// stroke inside its right and bottom edges.
			if ((double)e.GetRightHandle().GetWeight() <= 1.0)
			{
				width -= (float)e.GetRightHandle().GetWeight() / 2f;
				height -= (float)e.GetRightHandle().GetWeight() / 2f;
			}
			c.DrawRectangle(pen, x, y, width, height);
			e.GetRightHandle().SetBeginArrow(beginArrow);
			e.GetRightHandle().SetEndArrow(endArrow);
		}
	}

	/// <summary>
	/// Constructs a LineEndShape from the context, the shape's left and top, and the renderer, then
	/// draws the connector line with DrawConnectorLine.
	/// </summary>
	internal static void RenderTextBoxShape(RenderContext c, ShapeRenderer2 e)
	{
		LineEndShape lineEnd = new LineEndShape(c, e.GetLeft(), e.GetTop(), e);
		DrawConnectorLine(c, e);
	}

	/// <summary>
	/// Each RenderShapeNN method follows this pattern: it builds one painter class from the
	/// context, the shape's left and top, and the renderer, and calls its drawing method once. The
	/// painter decides everything drawn for that shape kind.
	/// </summary>
	internal static void RenderShape01(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter01 painter = new ShapePainter01(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape02(RenderContext c, ShapeRenderer2 e)
	{
		GeometryRenderer painter = new GeometryRenderer(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape03(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter03 painter = new ShapePainter03(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape04(RenderContext c, ShapeRenderer2 e)
	{
		GeometryShape painter = new GeometryShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape05(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter05 painter = new ShapePainter05(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	/// <summary>
	/// Same hand-off, but ShapeLayout's entry point is ApplyLayout, not Render.
	/// </summary>
	internal static void RenderShape06(RenderContext c, ShapeRenderer2 e)
	{
		ShapeLayout painter = new ShapeLayout(c, e.GetLeft(), e.GetTop(), e);
		painter.ApplyLayout();
	}

	internal static void RenderShape07(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter07 painter = new ShapePainter07(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	/// <summary>
	/// ShapeGeometry4 is driven through RenderShape, not Render.
	/// </summary>
	internal static void RenderShape08(RenderContext c, ShapeRenderer2 e)
	{
		ShapeGeometry4 painter = new ShapeGeometry4(c, e.GetLeft(), e.GetTop(), e);
		painter.RenderShape();
	}

	internal static void RenderShape09(RenderContext c, ShapeRenderer2 e)
	{
		PresetShapeGeometry painter = new PresetShapeGeometry(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape10(RenderContext c, ShapeRenderer2 e)
	{
		ArrowGeometry painter = new ArrowGeometry(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape11(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter11 painter = new ShapePainter11(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape12(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter12 painter = new ShapePainter12(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape13(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter13 painter = new ShapePainter13(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape14(RenderContext c, ShapeRenderer2 e)
	{
		CalloutGeometry painter = new CalloutGeometry(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape15(RenderContext c, ShapeRenderer2 e)
	{
		StarShape3 painter = new StarShape3(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape16(RenderContext c, ShapeRenderer2 e)
	{
		ComplexShapeGeometry painter = new ComplexShapeGeometry(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape17(RenderContext c, ShapeRenderer2 e)
	{
		CustomGeometryShape painter = new CustomGeometryShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape18(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter18 painter = new ShapePainter18(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape19(RenderContext c, ShapeRenderer2 e)
	{
		BlockArrowShape4 painter = new BlockArrowShape4(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape20(RenderContext c, ShapeRenderer2 e)
	{
		ArrowShape3 painter = new ArrowShape3(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape21(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter21 painter = new ShapePainter21(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape22(RenderContext c, ShapeRenderer2 e)
	{
		ChevronShape painter = new ChevronShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape23(RenderContext c, ShapeRenderer2 e)
	{
		ConnectorShape painter = new ConnectorShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape24(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter24 painter = new ShapePainter24(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape25(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter25 painter = new ShapePainter25(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape26(RenderContext c, ShapeRenderer2 e)
	{
		CalloutShape2 painter = new CalloutShape2(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape27(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter27 painter = new ShapePainter27(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape28(RenderContext c, ShapeRenderer2 e)
	{
		CalloutShape3 painter = new CalloutShape3(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape29(RenderContext c, ShapeRenderer2 e)
	{
		BorderShape painter = new BorderShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape30(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter30 painter = new ShapePainter30(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape31(RenderContext c, ShapeRenderer2 e)
	{
		PolygonShapeGeometry painter = new PolygonShapeGeometry(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape32(RenderContext c, ShapeRenderer2 e)
	{
		RectangleShape2 painter = new RectangleShape2(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape33(RenderContext c, ShapeRenderer2 e)
	{
		CutCornerShape3 painter = new CutCornerShape3(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape34(RenderContext c, ShapeRenderer2 e)
	{
		RectangleShape4 painter = new RectangleShape4(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape35(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter35 painter = new ShapePainter35(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape36(RenderContext c, ShapeRenderer2 e)
	{
		BraceShape painter = new BraceShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape37(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter37 painter = new ShapePainter37(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape38(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter38 painter = new ShapePainter38(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape39(RenderContext c, ShapeRenderer2 e)
	{
		BannerShape painter = new BannerShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	/// <summary>
	/// FramedRectShape draws through DrawShape.
	/// </summary>
	internal static void RenderShape40(RenderContext c, ShapeRenderer2 e)
	{
		FramedRectShape painter = new FramedRectShape(c, e.GetLeft(), e.GetTop(), e);
		painter.DrawShape();
	}

	/// <summary>
	/// CylinderShape4 draws through DrawCylinder.
	/// </summary>
	internal static void RenderShape41(RenderContext c, ShapeRenderer2 e)
	{
		CylinderShape4 painter = new CylinderShape4(c, e.GetLeft(), e.GetTop(), e);
		painter.DrawCylinder();
	}

	internal static void RenderShape42(RenderContext c, ShapeRenderer2 e)
	{
		SkewedRectangleShape painter = new SkewedRectangleShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape43(RenderContext c, ShapeRenderer2 e)
	{
		TrapezoidRenderer painter = new TrapezoidRenderer(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape44(RenderContext c, ShapeRenderer2 e)
	{
		TriangleShape2 painter = new TriangleShape2(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape45(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter45 painter = new ShapePainter45(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape46(RenderContext c, ShapeRenderer2 e)
	{
		PentagonShape painter = new PentagonShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape47(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter47 painter = new ShapePainter47(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape48(RenderContext c, ShapeRenderer2 e)
	{
		CylinderShape painter = new CylinderShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape49(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter49 painter = new ShapePainter49(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape50(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter50 painter = new ShapePainter50(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape51(RenderContext c, ShapeRenderer2 e)
	{
		BracketShape painter = new BracketShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape52(RenderContext c, ShapeRenderer2 e)
	{
		ScrollShapeRenderer painter = new ScrollShapeRenderer(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	/// <summary>
	/// CircleCrossShape draws through DrawCircleWithCross.
	/// </summary>
	internal static void RenderShape53(RenderContext c, ShapeRenderer2 e)
	{
		CircleCrossShape painter = new CircleCrossShape(c, e.GetLeft(), e.GetTop(), e);
		painter.DrawCircleWithCross();
	}

	internal static void RenderShape54(RenderContext c, ShapeRenderer2 e)
	{
		EllipseShape2 painter = new EllipseShape2(c, e.GetLeft(), e.GetTop(), e);
		painter.DrawShape();
	}

	internal static void RenderShape55(RenderContext c, ShapeRenderer2 e)
	{
		DiamondShape3 painter = new DiamondShape3(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape56(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter56 painter = new ShapePainter56(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape57(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter57 painter = new ShapePainter57(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape58(RenderContext c, ShapeRenderer2 e)
	{
		HexagonShape painter = new HexagonShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape59(RenderContext c, ShapeRenderer2 e)
	{
		EllipseShape painter = new EllipseShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape60(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter60 painter = new ShapePainter60(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape61(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter61 painter = new ShapePainter61(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape62(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter62 painter = new ShapePainter62(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape63(RenderContext c, ShapeRenderer2 e)
	{
		DiamondShape painter = new DiamondShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape64(RenderContext c, ShapeRenderer2 e)
	{
		RoundedRectangleShape3 painter = new RoundedRectangleShape3(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape65(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter65 painter = new ShapePainter65(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape66(RenderContext c, ShapeRenderer2 e)
	{
		TriangleShape painter = new TriangleShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape67(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter67 painter = new ShapePainter67(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape68(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter68 painter = new ShapePainter68(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape69(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter69 painter = new ShapePainter69(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape70(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter70 painter = new ShapePainter70(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape71(RenderContext c, ShapeRenderer2 e)
	{
		PentagonShape2 painter = new PentagonShape2(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	/// <summary>
	/// CellBorderRenderer draws through PaintBorders.
	/// </summary>
	internal static void RenderShape72(RenderContext c, ShapeRenderer2 e)
	{
		CellBorderRenderer painter = new CellBorderRenderer(c, e.GetLeft(), e.GetTop(), e);
		painter.PaintBorders();
	}

	/// <summary>
	/// CellShapePainter draws through PaintShape.
	/// </summary>
	internal static void RenderShape73(RenderContext c, ShapeRenderer2 e)
	{
		CellShapePainter painter = new CellShapePainter(c, e.GetLeft(), e.GetTop(), e);
		painter.PaintShape();
	}

	internal static void RenderShape74(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter74 painter = new ShapePainter74(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape75(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter75 painter = new ShapePainter75(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	/// <summary>
	/// PieIconRenderer draws through DrawPieIcon.
	/// </summary>
	internal static void RenderShape76(RenderContext c, ShapeRenderer2 e)
	{
		PieIconRenderer painter = new PieIconRenderer(c, e.GetLeft(), e.GetTop(), e);
		painter.DrawPieIcon();
	}

	internal static void RenderShape77(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter77 painter = new ShapePainter77(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape78(RenderContext c, ShapeRenderer2 e)
	{
		ArrowheadShape painter = new ArrowheadShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape79(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter79 painter = new ShapePainter79(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape80(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter80 painter = new ShapePainter80(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape81(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter81 painter = new ShapePainter81(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape82(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter82 painter = new ShapePainter82(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape83(RenderContext c, ShapeRenderer2 e)
	{
		WordArtShapeRenderer painter = new WordArtShapeRenderer(c, e.GetLeft(), e.GetTop(), e);
		painter.DrawShape();
	}

	internal static void RenderShape84(RenderContext c, ShapeRenderer2 e)
	{
		CustomGeometryShape2 painter = new CustomGeometryShape2(c, e.GetLeft(), e.GetTop(), e);
		painter.DrawShape();
	}

	internal static void RenderShape85(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter85 painter = new ShapePainter85(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape86(RenderContext c, ShapeRenderer2 e)
	{
		ArrowPainter painter = new ArrowPainter(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	/// <summary>
	/// PathShape4 draws through DrawOverlay.
	/// </summary>
	internal static void RenderShape87(RenderContext c, ShapeRenderer2 e)
	{
		PathShape4 painter = new PathShape4(c, e.GetLeft(), e.GetTop(), e);
		painter.DrawOverlay();
	}

	internal static void RenderShape88(RenderContext c, ShapeRenderer2 e)
	{
		ArcShape3 painter = new ArcShape3(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape89(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter89 painter = new ShapePainter89(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape90(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter90 painter = new ShapePainter90(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape91(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter91 painter = new ShapePainter91(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape92(RenderContext c, ShapeRenderer2 e)
	{
		CalloutShape painter = new CalloutShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	/// <summary>
	/// ArcPathRenderer2 draws through Draw.
	/// </summary>
	internal static void RenderShape93(RenderContext c, ShapeRenderer2 e)
	{
		ArcPathRenderer2 painter = new ArcPathRenderer2(c, e.GetLeft(), e.GetTop(), e);
		painter.Draw();
	}

	internal static void RenderShape94(RenderContext c, ShapeRenderer2 e)
	{
		ArcShape4 painter = new ArcShape4(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape95(RenderContext c, ShapeRenderer2 e)
	{
		PresetShapeRenderer painter = new PresetShapeRenderer(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape96(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter96 painter = new ShapePainter96(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape97(RenderContext c, ShapeRenderer2 e)
	{
		GeometryShape2 painter = new GeometryShape2(c, e.GetLeft(), e.GetTop(), e);
		painter.Draw();
	}

	internal static void RenderShape98(RenderContext c, ShapeRenderer2 e)
	{
		PresetShape3 painter = new PresetShape3(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape99(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter99 painter = new ShapePainter99(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape100(RenderContext c, ShapeRenderer2 e)
	{
		StarShape2 painter = new StarShape2(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape101(RenderContext c, ShapeRenderer2 e)
	{
		CloverShape painter = new CloverShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape102(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter102 painter = new ShapePainter102(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape103(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter103 painter = new ShapePainter103(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape104(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter104 painter = new ShapePainter104(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape105(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter105 painter = new ShapePainter105(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape106(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter106 painter = new ShapePainter106(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape107(RenderContext c, ShapeRenderer2 e)
	{
		CornerShapePainter painter = new CornerShapePainter(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	/// <summary>
	/// ShapeBorderPainter draws through Paint, like TextWarpShape below.
	/// </summary>
	internal static void RenderShape108(RenderContext c, ShapeRenderer2 e)
	{
		ShapeBorderPainter painter = new ShapeBorderPainter(c, e.GetLeft(), e.GetTop(), e);
		painter.Paint();
	}

	internal static void RenderShape109(RenderContext c, ShapeRenderer2 e)
	{
		WaveShapeGeometry painter = new WaveShapeGeometry(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape110(RenderContext c, ShapeRenderer2 e)
	{
		WaveShape4 painter = new WaveShape4(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape111(RenderContext c, ShapeRenderer2 e)
	{
		ArrowShape painter = new ArrowShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape112(RenderContext c, ShapeRenderer2 e)
	{
		PresetShape2 painter = new PresetShape2(c, e.GetLeft(), e.GetTop(), e);
		painter.Draw();
	}

	internal static void RenderShape113(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter113 painter = new ShapePainter113(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape114(RenderContext c, ShapeRenderer2 e)
	{
		FramedRectangleShape painter = new FramedRectangleShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Draw();
	}

	internal static void RenderShape115(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter115 painter = new ShapePainter115(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape116(RenderContext c, ShapeRenderer2 e)
	{
		CalloutShape4 painter = new CalloutShape4(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape117(RenderContext c, ShapeRenderer2 e)
	{
		GeometricShape painter = new GeometricShape(c, e.GetLeft(), e.GetTop(), e);
		painter.DrawShape();
	}

	internal static void RenderShape118(RenderContext c, ShapeRenderer2 e)
	{
		GuidedShape painter = new GuidedShape(c, e.GetLeft(), e.GetTop(), e);
		painter.DrawShape();
	}

	internal static void RenderShape119(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter119 painter = new ShapePainter119(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape120(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter120 painter = new ShapePainter120(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape121(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter121 painter = new ShapePainter121(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape122(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter122 painter = new ShapePainter122(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape123(RenderContext c, ShapeRenderer2 e)
	{
		WaveShape painter = new WaveShape(c, e.GetLeft(), e.GetTop(), e);
		painter.DrawShape();
	}

	internal static void RenderShape124(RenderContext c, ShapeRenderer2 e)
	{
		TextWarpShape painter = new TextWarpShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Paint();
	}

	internal static void RenderShape125(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter125 painter = new ShapePainter125(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape126(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter126 painter = new ShapePainter126(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape127(RenderContext c, ShapeRenderer2 e)
	{
		PresetShape painter = new PresetShape(c, e.GetLeft(), e.GetTop(), e);
		painter.DrawShape();
	}

	internal static void RenderShape128(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter128 painter = new ShapePainter128(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape129(RenderContext c, ShapeRenderer2 e)
	{
		AdjustedShapeRenderer painter = new AdjustedShapeRenderer(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape130(RenderContext c, ShapeRenderer2 e)
	{
		FrameShape2 painter = new FrameShape2(c, e.GetLeft(), e.GetTop(), e);
		painter.DrawShape();
	}

	internal static void RenderShape131(RenderContext c, ShapeRenderer2 e)
	{
		ShapePainter131 painter = new ShapePainter131(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape132(RenderContext c, ShapeRenderer2 e)
	{
		AdjustableShape painter = new AdjustableShape(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape133(RenderContext c, ShapeRenderer2 e)
	{
		ShapeWithAdjustments painter = new ShapeWithAdjustments(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	internal static void RenderShape134(RenderContext c, ShapeRenderer2 e)
	{
		RotatedTextRenderer3 painter = new RotatedTextRenderer3(c, e.GetLeft(), e.GetTop(), e);
		painter.Render();
	}

	/// <summary>
	/// Paints a panel with a header strip: a fill, an outline, a light-blue band at most 17 high
	/// across the top, and the text clipped to that band. Hidden or zero-sized shapes draw nothing.
	/// </summary>
	internal static void DrawHeaderBar(RenderContext c, ShapeRenderer2 e)
	{
		float num;
		if (!e.shape.IsHidden && (e.GetRectangle().Width != 0f) && (e.GetRectangle().Height != 0f))
		{
			GraphicsState state = c.Save();
			Color colorFromArgb = Color.FromArgb(240, 240, 240);
			Color lightBlue = Color.FromArgb(191, 205, 219);
			// The fill defaults to light grey and is replaced by the fill format's colour only
			// when a fill exists and its colour is not empty.
			if (!e.GetLeftHandle().IsNoFill())
			{
				Color empty = e.GetLeftHandle().GetColor();
				if (!empty.IsEmpty)
				{
					colorFromArgb = e.GetLeftHandle().GetColor();
				}
			}
			RectangleF rectangleF = e.GetRectangle();
			c.FillRectangle(new SolidBrush(colorFromArgb), rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
			// Unlike DrawBackgroundAndBorder, this outline uses the line format as it is, so any
			// arrow kinds stay on the pen.
			LinePen pen = BrushFactory2.CreateLinePen(e.GetRightHandle());
			c.DrawRectangle(pen, rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
			// The band is 17 high, or the whole shape height when the shape is shorter.
			num = 17f;
			if (rectangleF.Height < num)
			{
				num = rectangleF.Height;
			}
			// The band is offset one pixel up and left of the panel, so it overlaps the outline's
			// top and left edges.
			RectangleF rectangleF2 = new RectangleF(rectangleF.X - 1f, rectangleF.Y - 1f, rectangleF.Width, num);
			c.FillRectangle(new SolidBrush(lightBlue), rectangleF2.X, rectangleF2.Y, rectangleF2.Width, rectangleF2.Height);
			// The text is clipped to the band inside a saved state, and RestoreState removes the
			// clip before the method returns.
			c.SetClip(rectangleF2);
			BrushFactory2.DrawOrientedText(c, e, rectangleF2, e.GetText(), e.GetOrientation(), e.GetFont(), e.GetFontColor(), e.GetHorizontalAlignment(), e.GetVerticalAlignment());
			c.RestoreState(state);
		}
	}
}
