/*
 * Draws spreadsheet drawing objects onto a RenderContext. Form and ActiveX controls, comment
 * boxes, pictures, OLE objects and header bands are painted directly here, while many other shape
 * kinds are handed to one renderer class each, built at the shape's left and top. Drawing entries
 * take a RenderContext and a ShapeOptions2: its GetLeftHandle() is what CreateFillBrush receives,
 * and its GetRightHandle() is what CreatePen receives. Several methods set that line handle's end
 * kinds to ArrowKind.None while building a pen and put them back afterwards, so the options object
 * is briefly changed during a call. GetConnectionPoints reuses per-shape point helpers and maps
 * their output through a flip and rotation matrix.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.ActiveXControls;
using Aspose.Cells.Rendering;

/// <summary>
/// Holds no instance data. Every member is static, so the struct only groups drawing routines.
/// </summary>
internal struct CellShapeRenderer
{
	/// <summary>
	/// Draws a label-style control. DrawFillAndBorder paints the fill and border first. The text
	/// then goes into a rectangle narrowed by the stroke, by an alignment margin and by the text
	/// body's offsets, so it lands inside the frame just painted.
	/// </summary>
	internal static void DrawLabelCell(RenderContext context, ShapeOptions2 options)
	{
		CellShapeRenderer.DrawFillAndBorder(context, options);
		RectangleF textRect = options.GetRectangle();
		// The rectangle shrinks only when bera() on the line handle is false. Half of berj() comes
		// off every side, so a berj() of 2 moves each edge in by 1.
		if (!options.GetRightHandle().bera())
		{
			textRect.Inflate(-((float)options.GetRightHandle().berj() / 2f), -((float)options.GetRightHandle().berj() / 2f));
		}
		// The margin comes from the font. It is added on the left for Left or Top alignment and
		// taken off the width for Bottom or Right alignment. Any other alignment keeps the full
		// width.
		float margin = ShapeGeometry.GetFontMarginUnit(options.GetFont());
		if (options.GetHorizontalAlignment() == TextAlignmentType.Left || options.GetHorizontalAlignment() == TextAlignmentType.Top)
		{
			textRect.X += margin;
		}
		else if (options.GetHorizontalAlignment() == TextAlignmentType.Bottom || options.GetHorizontalAlignment() == TextAlignmentType.Right)
		{
			textRect.Width -= margin;
		}
		// The text body's bnpw() and bnpx() move the rectangle across and down without changing
		// its size.
		textRect.X += (float)options.GetTextBody().bnpw();
		textRect.Y += (float)options.GetTextBody().bnpx();
		int fontHeight = options.GetFont().Height;
		// A box shorter than one line of the font grows to exactly the font height and moves up by
		// half the difference, so it stays centred on the original. For example, height 10 with a
		// 16-unit font gives a shift of 3: Y moves up 3 and the height becomes 16.
		if (textRect.Height < (float)fontHeight)
		{
			float shift = ((float)fontHeight - textRect.Height) / 2f;
			textRect = new RectangleF(textRect.X, textRect.Y - shift, textRect.Width, (float)fontHeight);
		}
		ShapeGeometry.DrawTextBox(context, options, textRect, options.GetText(), options.GetOrientation(), options.GetFont(), options.GetFontColor(), options.GetHorizontalAlignment(), options.GetVerticalAlignment(), options.GetTextDirection());
	}

	/// <summary>
	/// Draws the shape as one straight line along its box. An end whose kind is ArrowKind.Open is
	/// pulled in by 0.6 of the line width, and nothing is drawn when bera() is true. Zero width
	/// gives a vertical line, zero height gives a horizontal one, and any other size gives a
	/// diagonal chosen by xau. Only the diagonal branch records its drawn end points in xbd and
	/// xbe.
	/// </summary>
	internal static void DrawLineEnds(RenderContext context, ShapeOptions2 options)
	{
		if (!options.GetRightHandle().bera())
		{
			LinePen pen = ShapeGeometry.CreatePen(options.GetRightHandle());
			double lineWidth = options.GetRightHandle().berj();
			double startInset = 0.0;
			// berk() gives the kind at the start of the line. Only Open gets an inset, and kinds
			// not listed in the switch keep 0. With berj() of 5, the Open inset is about 3.
			switch (options.GetRightHandle().berk())
			{
			case ArrowKind.Triangle:
			case ArrowKind.Stealth:
				startInset = 0.0;
				break;
			case ArrowKind.Open:
				startInset = lineWidth * 0.6f;
				break;
			case ArrowKind.Oval:
				startInset = 0.0;
				break;
			case ArrowKind.Diamond:
				startInset = 0.0;
				break;
			}
			double endInset = 0.0;
			// bern() gives the kind at the end of the line, and the same table as for the start
			// applies.
			switch (options.GetRightHandle().bern())
			{
			case ArrowKind.Triangle:
			case ArrowKind.Stealth:
				endInset = 0.0;
				break;
			case ArrowKind.Open:
				endInset = lineWidth * 0.6f;
				break;
			case ArrowKind.Oval:
				endInset = 0.0;
				break;
			case ArrowKind.Diamond:
				endInset = 0.0;
				break;
			}
			// Vertical case. An xau of 1 or 4 draws from top to bottom. Any other value draws from
			// bottom to top, so the start inset then comes off the bottom point and the end inset
			// comes off the top point.
			if (options.GetWidth() == 0f)
			{
				PointF from = new PointF(options.GetLeft(), options.GetTop());
				PointF to = new PointF(options.GetLeft(), options.GetRectangle().Bottom);
				if (options.xau == 1 || options.xau == 4)
				{
					from.Y += (float)startInset;
					to.Y -= (float)endInset;
					context.DrawLine(pen, from, to);
					return;
				}
				to.Y -= (float)startInset;
				from.Y += (float)endInset;
				context.DrawLine(pen, to, from);
				return;
			}
			else if (options.GetHeight() == 0f)
			{
				// Horizontal case. An xau of 1 or 2 draws left to right. Any other value reverses
				// the direction, and the insets swap ends the same way as in the vertical case.
				PointF from = new PointF(options.GetLeft(), options.GetTop());
				PointF to = new PointF(options.GetLeft() + options.GetWidth(), options.GetTop());
				if (options.xau == 1 || options.xau == 2)
				{
					from.X += (float)startInset;
					to.X -= (float)endInset;
					context.DrawLine(pen, from, to);
					return;
				}
				to.X -= (float)startInset;
				from.X += (float)endInset;
				context.DrawLine(pen, to, from);
				return;
			}
			else
			{
				// The insets lie along the diagonal, so each one is split into x and y parts in
				// proportion to width and height over the diagonal length. For width 30 and height
				// 40 the length is 50, and an inset of 5 becomes dx 3 and dy 4.
				double length = Math.Sqrt(Math.Pow((double)options.GetWidth(), 2.0) + Math.Pow((double)options.GetHeight(), 2.0));
				float startDx = (float)((double)options.GetWidth() * startInset / length);
				float startDy = (float)((double)options.GetHeight() * startInset / length);
				float endDx = (float)((double)options.GetWidth() * endInset / length);
				float endDy = (float)((double)options.GetHeight() * endInset / length);
				PointF topLeft = new PointF(options.GetLeft(), options.GetTop());
				PointF bottomLeft = new PointF(options.GetLeft(), options.GetTop() + options.GetHeight());
				PointF bottomRight = new PointF(options.GetLeft() + options.GetWidth(), options.GetTop() + options.GetHeight());
				PointF topRight = new PointF(options.GetLeft() + options.GetWidth(), options.GetTop());
				// xau picks the diagonal and its direction. 1 runs top-left to bottom-right, 2
				// runs bottom-left to top-right, 3 runs bottom-right to top-left, and any other
				// value runs top-right to bottom-left. The start point moves toward the end by the
				// start inset, and the end point moves back toward the start by the end inset.
				if (options.xau == 1)
				{
					topLeft.X += startDx;
					topLeft.Y += startDy;
					bottomRight.X -= endDx;
					bottomRight.Y -= endDy;
					context.DrawLine(pen, topLeft, bottomRight);
					// xbd receives the drawn start and xbe the drawn end, both after the insets,
					// so the fields hold the shortened line rather than the box corners.
					options.xbd = topLeft;
					options.xbe = bottomRight;
					return;
				}
				if (options.xau == 2)
				{
					bottomLeft.X += startDx;
					bottomLeft.Y -= startDy;
					topRight.X -= endDx;
					topRight.Y += endDy;
					context.DrawLine(pen, bottomLeft, topRight);
					options.xbd = bottomLeft;
					options.xbe = topRight;
					return;
				}
				if (options.xau == 3)
				{
					bottomRight.X -= startDx;
					bottomRight.Y -= startDy;
					topLeft.X += endDx;
					topLeft.Y += endDy;
					context.DrawLine(pen, bottomRight, topLeft);
					options.xbd = bottomRight;
					options.xbe = topLeft;
					return;
				}
				topRight.X -= startDx;
				topRight.Y += startDy;
				bottomLeft.X += endDx;
				bottomLeft.Y -= endDy;
				context.DrawLine(pen, topRight, bottomLeft);
				options.xbd = topRight;
				options.xbe = bottomLeft;
			}
		}
	}

	/// <summary>
	/// Draws through DrawPlainElement with both end kinds set to ArrowKind.None. berk() and bern()
	/// are saved, bera and berb receive None, and the saved kinds are passed back once drawing
	/// returns.
	/// </summary>
	internal static void DrawWithoutBorders(RenderContext context, ShapeOptions2 options)
	{
		ArrowKind beginArrow = options.GetRightHandle().berk();
		ArrowKind endArrow = options.GetRightHandle().bern();
		options.GetRightHandle().bera(ArrowKind.None);
		options.GetRightHandle().berb(ArrowKind.None);
		DrawPlainElement(context, options);
		options.GetRightHandle().bera(beginArrow);
		options.GetRightHandle().berb(endArrow);
	}

	internal static void DrawPlainElement(RenderContext context, ShapeOptions2 options)
	{
		// Hidden shapes and boxes with exactly zero width or height draw nothing. Only zero is
		// tested here.
		if (options.shape.IsHidden || (options.GetRectangle().Width == 0f || options.GetRectangle().Height == 0f))
		{
			return;
		}
		// aui is built at the shape's left and top and draws through lee(). aui.whm also supplies
		// the connection points for Oval and the related types in GetConnectionPoints.
		aui renderer = new aui(context, options.GetLeft(), options.GetTop(), options);
		renderer.lee();
	}

	internal static void DrawSecondaryElement(RenderContext context, ShapeOptions2 options)
	{
		if (options.shape.IsHidden || (options.GetRectangle().Width == 0f || options.GetRectangle().Height == 0f))
		{
			return;
		}
		// Uses the same guard as DrawPlainElement, then kmi draws through lee().
		kmi renderer = new kmi(context, options.GetLeft(), options.GetTop(), options);
		renderer.lee();
	}

	internal static void DrawTertiaryElement(RenderContext context, ShapeOptions2 options)
	{
		if (options.shape.IsHidden || (options.GetRectangle().Width == 0f || options.GetRectangle().Height == 0f))
		{
			return;
		}
		// Uses the same guard again, and TimelineRenderer draws through Render().
		TimelineRenderer renderer = new TimelineRenderer(context, options.GetLeft(), options.GetTop(), options);
		renderer.Render();
	}

	/// <summary>
	/// Draws bare text with no fill, border, margin or rotation. The text is always black and
	/// anchored top-left; only the text direction comes from the options. A box shorter than the
	/// font height is grown and re-centred exactly as in DrawLabelCell.
	/// </summary>
	internal static void DrawPlainLabel(RenderContext context, ShapeOptions2 options)
	{
		RectangleF textRect = options.GetRectangle();
		int fontHeight = options.GetFont().Height;
		if (textRect.Height < (float)fontHeight)
		{
			float shift = ((float)fontHeight - textRect.Height) / 2f;
			textRect = new RectangleF(textRect.X, textRect.Y - shift, textRect.Width, (float)fontHeight);
		}
		ShapeGeometry.DrawTextBox(context, options, textRect, options.GetText(), TextOrientationType.NoRotation, options.GetFont(), Color.Black, TextAlignmentType.Left, TextAlignmentType.Top, options.GetTextDirection());
	}

	/// <summary>
	/// Draws a frame whose top edge stays open where the caption sits, with the caption centred on
	/// that edge. The gap starts 8 units from the left corner. When the caption plus both 8-unit
	/// gaps fits, the right segment grows to fill the rest.
	/// </summary>
	internal static void DrawCommentTab(RenderContext context, ShapeOptions2 options)
	{
		float leftGap = 8f;
		float rightGap = 8f;
		LinePen pen = new LinePen(Color.Black);
		SizeF textSize = context.MeasureString8(options.GetText(), options.GetFont());
		RectangleF frame = new RectangleF(options.GetLeft(), options.GetTop(), options.GetWidth(), options.GetHeight());
		// Width 100 and caption width 40 give rightGap 100 - 8 - 40 = 52. The top edge is then
		// drawn from X to X+8 and from Right-52 to Right, leaving exactly 40 open. A caption that
		// is too wide keeps rightGap at 8, so the text runs over the right segment.
		if (textSize.Width + leftGap + rightGap <= options.GetWidth())
		{
			rightGap = options.GetWidth() - leftGap - textSize.Width;
		}
		// All the lines go into one figure, so GraphicsPath joins each segment to the next. The
		// sides end at Bottom - 1, so the bottom stroke stays inside the box.
		GraphicsPath path = new GraphicsPath();
		path.AddLine(frame.X, frame.Y, frame.X + leftGap, frame.Y);
		path.AddLine(frame.X, frame.Y, frame.X, frame.Bottom - 1f);
		path.AddLine(frame.X, frame.Bottom - 1f, frame.Right, frame.Bottom - 1f);
		path.AddLine(frame.Right, frame.Bottom - 1f, frame.Right, frame.Y);
		path.AddLine(frame.Right, frame.Y, frame.Right - rightGap, frame.Y);
		context.DrawPath(pen, path);
		// The text box is exactly the measured caption size. It sits after the left gap and is
		// moved up by half its height, so the top edge runs through the middle of the text.
		RectangleF layout = new RectangleF(frame.X + leftGap, frame.Y - textSize.Height / 2f, textSize.Width, textSize.Height);
		ShapeGeometry.DrawTextBox(context, options, layout, options.GetText(), options.GetOrientation(), options.GetFont(), options.GetFontColor(), options.GetHorizontalAlignment(), options.GetVerticalAlignment(), options.GetTextDirection());
	}

	/// <summary>
	/// Paints a raised panel: a face fill in iso.bpsp, then edge lines in a fixed order. The
	/// iso.bpsq lines sit one unit inside the bottom and right edges, and white runs along the top
	/// and left edges. Black goes along the outer bottom and right and is drawn last, so it covers
	/// the ends of the white lines at those corners.
	/// </summary>
	internal static void DrawRaisedFrame(RenderContext context, ShapeOptions2 options)
	{
		Color faceColor = iso.bpsp;
		Color shadowColor = iso.bpsq;
		Color highlightColor = Color.White;
		Color darkColor = Color.Black;
		RectangleF bounds = options.GetRectangle();
		context.FillRectangle(new SolidBrush(faceColor), bounds.X, bounds.Y, bounds.Width, bounds.Height);
		GraphicsPath shadowPath = new GraphicsPath();
		shadowPath.AddLine(bounds.X + 1f, bounds.Bottom - 1f, bounds.Right - 1f, bounds.Bottom - 1f);
		shadowPath.AddLine(bounds.Right - 1f, bounds.Y + 1f, bounds.Right - 1f, bounds.Bottom - 1f);
		context.DrawPath(new LinePen(shadowColor), shadowPath);
		GraphicsPath highlightPath = new GraphicsPath();
		highlightPath.AddLine(bounds.X, bounds.Y, bounds.Right, bounds.Y);
		highlightPath.AddLine(bounds.X, bounds.Y, bounds.X, bounds.Bottom);
		context.DrawPath(new LinePen(highlightColor), highlightPath);
		GraphicsPath darkPath = new GraphicsPath();
		darkPath.AddLine(bounds.X, bounds.Bottom, bounds.Right, bounds.Bottom);
		darkPath.AddLine(bounds.Right, bounds.Y, bounds.Right, bounds.Bottom);
		context.DrawPath(new LinePen(darkColor), darkPath);
		// The text is clipped to the panel inside a saved state. RestoreState removes the clip, so
		// later drawing is not cut off.
		GraphicsState state = context.Save();
		context.SetClip(options.GetRectangle());
		ShapeGeometry.DrawTextBox(context, options, options.GetRectangle(), options.GetText(), options.GetOrientation(), options.GetFont(), options.GetFontColor(), options.GetHorizontalAlignment(), options.GetVerticalAlignment(), options.GetTextDirection());
		context.RestoreState(state);
	}

	/// <summary>
	/// Draws an ActiveX check box in the control's own pixel space and then scales it to the
	/// shape's box. This keeps the box size, insets and check mark in fixed proportion to the
	/// control. An invisible control returns before the state is saved, so nothing needs restoring.
	/// </summary>
	internal static void DrawCheckBox(RenderContext context, ShapeOptions2 options)
	{
		CheckBoxActiveXControl control = (CheckBoxActiveXControl)options.shape.ActiveXControl;
		if (!control.IsVisible)
		{
			return;
		}
		GraphicsState state = context.Save();
		// Alpha is forced to 255, so any alpha in the converted OLE colour is dropped.
		Color backColor = Color.FromArgb(255, ColorHelper.FromOleColor(control.BackOleColor));
		Color foreColor = Color.FromArgb(255, ColorHelper.FromOleColor(control.ForeOleColor));
		// Control sizes are in points and become pixels through DPI / 72. At 96 DPI a 72-point
		// width is 96 pixels, and a shape 48 wide then gives a scaleX of 0.5. A zero control width
		// or height makes the scale infinite.
		float controlWidth = (float)((double)control.Width * CellsHelper.DPI / 72.0);
		float controlHeight = (float)((double)control.Height * CellsHelper.DPI / 72.0);
		float scaleX = options.GetWidth() / controlWidth;
		float scaleY = options.GetHeight() / controlHeight;
		// Translate, then scale. Everything after this is drawn from (0,0) in control pixels, and
		// RestoreState at the end removes both transforms.
		context.TranslateTransform(options.GetLeft(), options.GetTop());
		context.ScaleTransform(scaleX, scaleY);
		RectangleF bounds = new RectangleF(0f, 0f, controlWidth, controlHeight);
		SolidBrush brush = new SolidBrush(backColor);
		context.FillRectangle(brush, bounds);
		float boxSize = 10f;
		// The 10-unit box sits 3 units from the left edge and is centred vertically.
		RectangleF box = new RectangleF(bounds.X + 3f, bounds.Y + (bounds.Height - boxSize) / 2f, boxSize, boxSize);
		SolidBrush boxBrush = new SolidBrush(Color.White);
		context.FillRectangle(boxBrush, box.X, box.Y, box.Width, box.Height);
		Color boxBorderColor = Color.FromArgb(255, 227, 227, 227);
		// The light border is drawn first. Two kinds of line then paint over its top and left
		// sides so those sides read darker: 105-gray lines one unit inside the box, and 160-gray
		// lines on the edges themselves.
		context.DrawRectangle(new LinePen(boxBorderColor, 1f), (int)box.X, (int)box.Y, (int)box.Width, (int)box.Height);
		Color edgeColor = Color.FromArgb(255, 105, 105, 105);
		context.DrawLine(new LinePen(edgeColor, 1f), new PointF(box.Right - 1f, box.Y + 1f), new PointF(box.X + 1f, box.Y + 1f));
		context.DrawLine(new LinePen(edgeColor, 1f), new PointF(box.X + 1f, box.Y + 1f), new PointF(box.X + 1f, box.Bottom - 1f));
		edgeColor = Color.FromArgb(255, 160, 160, 160);
		context.DrawLine(new LinePen(edgeColor, 1f), new PointF(box.Right, box.Y), new PointF(box.X, box.Y));
		context.DrawLine(new LinePen(edgeColor, 1f), new PointF(box.X, box.Y), new PointF(box.X, box.Bottom));
		// Only CheckValueType.Checked adds the two-segment tick. Other values leave the box empty.
		if (control.Value == CheckValueType.Checked)
		{
			GraphicsPath checkPath = new GraphicsPath();
			checkPath.AddLine(box.X + 2f, box.Y + 4f, box.X + 4f, box.Y + 8f);
			checkPath.AddLine(box.X + 4f, box.Y + 8f, box.X + 9f, box.Y + 2f);
			context.DrawPath(new LinePen(Color.Black, 1.5f), checkPath);
		}
		string caption = control.Caption;
		if (!string.IsNullOrEmpty(caption))
		{
			StringFormat defaultStringFormat = new StringFormat(StringFormat.GenericTypographic);
			// The layout area is the shape's width plus 1 by its height minus 10. Each dimension
			// is raised to at least the size of the caption's first character, so even a narrow or
			// short control measures at least one character.
			float layoutWidth = options.GetWidth() + 1f;
			string firstChar = StringTable.xjd(-301288514);
			if (caption.Length > 0)
			{
				firstChar = caption.Substring(0, 1);
			}
			ImageOrPrintOptions printOptions = new ImageOrPrintOptions();
			// The font comes from DrawingUtils.ResolveFont, using the caption, the control's font
			// and default ImageOrPrintOptions.
			System.Drawing.Font font = DrawingUtils.ResolveFont(caption, control.Font, printOptions, null);
			SizeF charSize = context.MeasureString8(firstChar, font);
			if (layoutWidth < charSize.Width)
			{
				layoutWidth = charSize.Width;
			}
			float layoutHeight = options.GetHeight() - 10f;
			if (layoutHeight <= charSize.Height)
			{
				layoutHeight = charSize.Height;
			}
			SizeF layoutArea = new SizeF(layoutWidth, layoutHeight);
			// The caption is measured inside that area with GenericTypographic, so it may wrap to
			// several lines. The measured height then sets the text box height.
			SizeF textSize = context.MeasureString4(caption, font, layoutArea, defaultStringFormat);
			int indent = DrawingUtils.MeasureIndentWidth(context, font);
			// The text starts after the box plus an indent measured from the font. It takes the
			// rest of the control's width, or the measured width when that is larger. For example,
			// bounds.Right 100, box.Right 13 and indent 4 give 83.
			float textWidth = bounds.Right - (box.Right + (float)indent);
			if (textWidth < textSize.Width)
			{
				textWidth = textSize.Width;
			}
			RectangleF layout = new RectangleF(box.Right + (float)indent, bounds.Y + (bounds.Height - textSize.Height) / 2f, textWidth, textSize.Height);
			layout.Height += 0.5f;
			ShapeGeometry.DrawTextBox(context, options, layout, caption, options.GetOrientation(), font, foreColor, options.GetHorizontalAlignment(), options.GetVerticalAlignment(), options.GetTextDirection());
		}
		context.RestoreState(state);
	}

	/// <summary>
	/// Draws a form check box or option button in this order: optional fill, border, glyph,
	/// caption. When aqmb() is true and shape.cejd() is false, the state is saved and text hinting
	/// is set to AntiAlias for the rest of the call. restoreState records this so that only that
	/// case restores.
	/// </summary>
	internal static void DrawCheckableLabel(RenderContext context, ShapeOptions2 options)
	{
		RectangleF bounds = new RectangleF(options.GetLeft(), options.GetTop(), options.GetWidth(), options.GetHeight());
		GraphicsState graphicsState = null;
		bool restoreState = false;
		if (!options.GetLeftHandle().aqmb())
		{
			System.Drawing.Brush brush = ShapeGeometry.CreateFillBrush(options.GetLeftHandle(), bounds);
			context.FillRectangle(brush, bounds);
		}
		if (options.GetLeftHandle().aqmb() && !options.shape.cejd())
		{
			graphicsState = context.Save();
			restoreState = true;
			context.ApplyTextHinting(System.Drawing.Text.TextRenderingHint.AntiAlias, false);
		}
		// The border is drawn with both end kinds set to None, and they are put back afterwards.
		// Inflating by half of berj() grows the box outward, so the inner edge of a stroke berj()
		// wide lies on the bounds.
		if (!options.GetRightHandle().bera())
		{
			ArrowKind beginArrow = options.GetRightHandle().berk();
			ArrowKind endArrow = options.GetRightHandle().bern();
			options.GetRightHandle().bera(ArrowKind.None);
			options.GetRightHandle().berb(ArrowKind.None);
			LinePen pen = ShapeGeometry.CreatePen(options.GetRightHandle());
			RectangleF rect = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
			rect.Inflate(options.GetRightHandle().berj() / 2f, options.GetRightHandle().berj() / 2f);
			context.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
			options.GetRightHandle().bera(beginArrow);
			options.GetRightHandle().berb(endArrow);
		}
		// For an ActiveX control its Type decides the glyph; otherwise GetOwner() decides. Any
		// other type or owner gets the caption with no glyph.
		if (options.HasActiveXControl())
		{
			if (options.shape.ActiveXControl.Type == ControlType.CheckBox)
			{
				CellShapeRenderer.DrawCheckMarkBox(context, options, bounds);
			}
			else if (options.shape.ActiveXControl.Type == ControlType.RadioButton)
			{
				CellShapeRenderer.DrawRadioCircle(context, options, bounds);
			}
		}
		else if (options.GetOwner() == ShapeKind.CheckBox)
		{
			CellShapeRenderer.DrawCheckMarkBox(context, options, bounds);
		}
		else if (options.GetOwner() == ShapeKind.RadioButton)
		{
			CellShapeRenderer.DrawRadioCircle(context, options, bounds);
		}
		if (!string.IsNullOrEmpty(options.GetText()))
		{
			// The caption is laid out as in DrawCheckBox, with two differences. The options' font
			// is used, and the box sits 5 units from the left to match DrawCheckMarkBox and
			// DrawRadioCircle, so text starts at X + 15 plus the indent.
			float boxSize = 10f;
			RectangleF box = new RectangleF(bounds.X + 5f, bounds.Y + (bounds.Height - boxSize) / 2f, boxSize, boxSize);
			StringFormat defaultStringFormat = new StringFormat(StringFormat.GenericTypographic);
			float layoutWidth = options.GetWidth() + 1f;
			string firstChar = StringTable.xjd(-301288514);
			if (options.GetText().Length > 0)
			{
				firstChar = options.GetText().Substring(0, 1);
			}
			SizeF charSize = context.MeasureString8(firstChar, options.GetFont());
			if (layoutWidth < charSize.Width)
			{
				layoutWidth = charSize.Width;
			}
			float layoutHeight = options.GetHeight() - 10f;
			if (layoutHeight <= charSize.Height)
			{
				layoutHeight = charSize.Height;
			}
			SizeF layoutArea = new SizeF(layoutWidth, layoutHeight);
			SizeF textSize = context.MeasureString4(options.GetText(), options.GetFont(), layoutArea, defaultStringFormat);
			int indent = DrawingUtils.MeasureIndentWidth(context, options.GetFont());
			float textWidth = bounds.Right - (box.Right + (float)indent);
			if (textWidth < textSize.Width)
			{
				textWidth = textSize.Width;
			}
			RectangleF layout = new RectangleF(box.Right + (float)indent, bounds.Y + (bounds.Height - textSize.Height) / 2f, textWidth, textSize.Height);
			layout.Height += 0.5f;
			ShapeGeometry.DrawTextBox(context, options, layout, options.GetText(), options.GetOrientation(), options.GetFont(), options.GetFontColor(), options.GetHorizontalAlignment(), options.GetVerticalAlignment(), options.GetTextDirection());
		}
		if (restoreState)
		{
			context.RestoreState(graphicsState);
		}
	}

	/// <summary>
	/// Draws the 10-unit box clipped to the control's bounds inside a saved state. A non-positive
	/// width or height is replaced by 0.01, so the clip rectangle is never empty or inverted.
	/// </summary>
	private static void DrawCheckMarkBox(RenderContext context, ShapeOptions2 options, RectangleF bounds)
	{
		GraphicsState state = context.Save();
		RectangleF clip = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		if (clip.Width <= 0f)
		{
			clip.Width = 0.01f;
		}
		if (clip.Height <= 0f)
		{
			clip.Height = 0.01f;
		}
		context.SetClip(clip);
		float boxSize = 10f;
		RectangleF box = new RectangleF(bounds.X + 5f, bounds.Y + (bounds.Height - boxSize) / 2f, boxSize, boxSize);
		SolidBrush brush = new SolidBrush(Color.White);
		context.FillRectangle(brush, box.X, box.Y, box.Width, box.Height);
		// GetDataSource() picks the content. Checked draws a tick, Mixed fills with a 50 percent
		// black-and-white hatch, and anything else leaves the box white. The black border is drawn
		// last, so it lies over the hatch.
		if (options.GetDataSource() == CheckState.Checked)
		{
			GraphicsPath checkPath = new GraphicsPath();
			checkPath.AddLine(box.X + 3f, box.Y + 6f, box.X + 5f, box.Y + 8f);
			checkPath.AddLine(box.X + 5f, box.Y + 8f, box.X + 7f, box.Y + 4f);
			context.DrawPath(new LinePen(Color.Black), checkPath);
		}
		else if (options.GetDataSource() == CheckState.Mixed)
		{
			HatchBrushWrapper hatchBrush = new HatchBrushWrapper(HatchStyle.Percent50, Color.Black, Color.White);
			context.FillRectangle(hatchBrush, box.X, box.Y, box.Width, box.Height);
		}
		context.DrawRectangle(new LinePen(Color.Black), box.X, box.Y, box.Width, box.Height);
		context.RestoreState(state);
	}

	/// <summary>
	/// Draws the option-button circle with the same clip rule as DrawCheckMarkBox. The outline
	/// comes first, then a white disc one unit inside it. For Checked, a 5-unit black dot is placed
	/// 2.5 units in, so its centre matches the circle's.
	/// </summary>
	private static void DrawRadioCircle(RenderContext context, ShapeOptions2 options, RectangleF bounds)
	{
		GraphicsState state = context.Save();
		RectangleF clip = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		if (clip.Width <= 0f)
		{
			clip.Width = 0.01f;
		}
		if (clip.Height <= 0f)
		{
			clip.Height = 0.01f;
		}
		context.SetClip(clip);
		float circleSize = 10f;
		RectangleF circle = new RectangleF(bounds.X + 5f, bounds.Y + (bounds.Height - circleSize) / 2f, circleSize, circleSize);
		context.DrawPie(new LinePen(Color.Black), circle.X, circle.Y, circle.Width, circle.Height, 0f, 360f);
		SolidBrush brush = new SolidBrush(Color.White);
		// A sweep of 450 degrees starting from -90 covers at least a full turn, so the whole inner
		// disc is filled.
		context.FillPie(brush, circle.X + 1f, circle.Y + 1f, circle.Width - 2f, circle.Height - 2f, -90f, 450f);
		if (options.GetDataSource() == CheckState.Checked)
		{
			context.FillPie(new SolidBrush(Color.Black), circle.X + 2.5f, circle.Y + 2.5f, circleSize / 2f, circleSize / 2f, 0f, 360f);
		}
		context.RestoreState(state);
	}

	/// <summary>
	/// Draws a list box: a white list area with a 14-unit scroll bar on its right, and visible
	/// items from index xdb() onward with selected ones highlighted. A thumb is drawn only when not
	/// every item fits.
	/// </summary>
	internal static void DrawListBox(RenderContext context, ShapeOptions2 options)
	{
		RectangleF rectangle = options.GetRectangle();
		float scrollWidth = 14f;
		RectangleF listRect = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width - scrollWidth, rectangle.Height);
		context.FillRectangle(new SolidBrush(Color.White), listRect.X, listRect.Y, listRect.Width, listRect.Height);
		// The list outline has only top, left and bottom sides; the scroll bar supplies the right
		// side.
		GraphicsPath path = new GraphicsPath();
		path.AddLine(listRect.X, listRect.Y, listRect.Right, listRect.Y);
		path.AddLine(listRect.X, listRect.Y, listRect.X, listRect.Bottom);
		path.AddLine(listRect.X, listRect.Bottom, listRect.Right, listRect.Bottom);
		context.DrawPath(new LinePen(Color.Black), path);
		// Item height is the measured height of one string from StringTable in the options' font,
		// so every row has the same height.
		SizeF sizeF = context.MeasureString8(StringTable.xjd(-301288514), options.GetFont());
		float itemHeight = sizeF.Height;
		float itemTop = rectangle.Y + 1f;
		int i = options.xdb();
		// Rows are drawn while items remain and the next row's top is above Bottom - 1. Only the
		// top is tested, so the last drawn row can reach past the bottom. A null series draws no
		// rows.
		while (options.GetSeries() != null && i < options.GetSeries().Count && itemTop < rectangle.Bottom - 1f)
		{
			string text = Convert.ToString(options.GetSeries()[i]);
			RectangleF itemRect = new RectangleF(rectangle.X + 1f, itemTop, listRect.Width - 2f, itemHeight);
			// Each entry of GetCategories() is converted with Convert.ToInt16 and compared with
			// the item index. A match fills the row in blue before its text is drawn.
			// Convert.ToInt16 throws for values it cannot convert or that lie outside the Int16
			// range.
			if (options.GetCategories() != null)
			{
				foreach (object selected in options.GetCategories())
				{
					if (Convert.ToInt16(selected) == i)
					{
						context.FillRectangle(new SolidBrush(Color.FromArgb(51, 153, 255)), itemRect.X, itemRect.Y, itemRect.Width, itemRect.Height);
					}
				}
			}
			ShapeGeometry.DrawTextBox(context, options, itemRect, text, options.GetOrientation(), options.GetFont(), options.GetFontColor(), options.GetHorizontalAlignment(), options.GetVerticalAlignment(), options.GetTextDirection());
			itemTop += itemHeight;
			i++;
		}
		// lastIndex is the index of the last drawn row, or xdb() - 1 when no row was drawn.
		int lastIndex = i - 1;
		RectangleF rect = new RectangleF(listRect.Right + 1f, listRect.Y, scrollWidth, rectangle.Height);
		context.FillRectangle(new SolidBrush(Color.FromArgb(212, 208, 200)), rect.X, rect.Y, rect.Width, rect.Height + 1f);
		// rect2 is an 11-unit button at the top of the bar, drawn with the same face and inner
		// lines as DrawScrollButton but a shorter black path. rect3 at the bottom uses
		// DrawScrollButton itself. Each button gets a 2-unit black square.
		RectangleF rect2 = new RectangleF(rect.X, rect.Y, scrollWidth, 11f);
		context.FillRectangle(new SolidBrush(iso.bpsp), rect2.X, rect2.Y, rect2.Width, rect2.Height);
		context.DrawLine(new LinePen(Color.White), rect2.X + 1f, rect2.Y + 1f, rect2.X + 1f, rect2.Bottom - 1f);
		context.DrawLine(new LinePen(iso.bpsq), rect2.X + 1f, rect2.Bottom, rect2.Right - 2f, rect2.Bottom);
		context.DrawLine(new LinePen(iso.bpsq), rect2.Right - 1f, rect2.Y + 1f, rect2.Right - 1f, rect2.Bottom - 1f);
		GraphicsPath path2 = new GraphicsPath();
		path2.AddLine(rect2.Right, rect2.Y, rect2.Right, rect2.Bottom);
		path2.AddLine(rect2.Right - 1f, rect2.Bottom, rect2.Right, rect2.Bottom);
		context.DrawPath(new LinePen(Color.Black), path2);
		context.FillRectangle(new SolidBrush(Color.Black), rect2.X + 5f, rect2.Y + 5f, 2f, 2f);
		RectangleF rect3 = new RectangleF(rect.X, rect.Bottom - 11f, scrollWidth, 11f);
		DrawScrollButton(context, rect3);
		context.FillRectangle(new SolidBrush(Color.Black), rect3.X + 5f, rect3.Y + 5f, 2f, 2f);
		// The thumb appears only when fewer rows were drawn than there are items. Its length and
		// offset are shares of the track between the two buttons. Example: 20 items, xdb() 4, rows
		// 4 to 8 drawn and a 100-unit box. The track is 78 units, so thumb height is 5/20 × 78 =
		// 19.5 and the offset is (4+1)/20 × 78 = 19.5 below the top button.
		if (options.GetSeries() != null && lastIndex - options.xdb() < options.GetSeries().Count - 1)
		{
			float thumbHeight = (float)(lastIndex - options.xdb() + 1) / (float)options.GetSeries().Count * (rectangle.Height - rect2.Height - rect3.Height);
			float thumbOffset = (float)(options.xdb() + 1) / (float)options.GetSeries().Count * (rectangle.Height - rect2.Height - rect3.Height);
			RectangleF thumbRect = new RectangleF(rect.X, rect.Y + rect2.Height + thumbOffset, scrollWidth, thumbHeight);
			DrawScrollButton(context, thumbRect);
		}
	}

	/// <summary>
	/// Draws a drop-down in this order: white field, a square button on the right, a downward black
	/// triangle, and the title when the control is wider than tall. The outline comes last. The
	/// button's side is the smaller of width and height.
	/// </summary>
	internal static void DrawComboArrow(RenderContext context, ShapeOptions2 options)
	{
		RectangleF bounds = options.GetRectangle();
		context.FillRectangle(new SolidBrush(Color.White), bounds.X, bounds.Y, bounds.Width, bounds.Height);
		float width;
		if (bounds.Width > bounds.Height)
		{
			width = bounds.Height;
		}
		else
		{
			width = bounds.Width;
		}
		RectangleF buttonRect = new RectangleF(bounds.Right - width, bounds.Y, width, bounds.Height);
		CellShapeRenderer.DrawButtonFace(context, buttonRect);
		// Triangle size comes from the shorter side of the button, with a height of half the
		// width, and the tip lies below the centre by 0.4 of that height. For an 80 by 20 box the
		// button is 20 by 20 and the triangle is 10 wide and 5 high, with its tip 2 below the
		// centre and its base 3 above it.
		float arrowWidth = buttonRect.Width / 2f;
		if (buttonRect.Height < buttonRect.Width)
		{
			arrowWidth = buttonRect.Height / 2f;
		}
		float arrowHeight = arrowWidth / 2f;
		PointF tip = new PointF(buttonRect.X + buttonRect.Width / 2f, buttonRect.Y + buttonRect.Height / 2f + arrowHeight * 0.4f);
		PointF left = new PointF(tip.X - arrowWidth / 2f, tip.Y - arrowHeight);
		PointF right = new PointF(tip.X + arrowWidth / 2f, left.Y);
		context.FillPolygon(new SolidBrush(Color.Black), new PointF[]
		{
			tip,
			left,
			right
		});
		// The title starts 5 units from the left, is left-aligned and centred vertically, and its
		// box is the whole control, so a long title can run over the button.
		if (bounds.Width > bounds.Height && !string.IsNullOrEmpty(options.GetTitle()))
		{
			RectangleF layout = new RectangleF(options.GetLeft(), options.GetTop(), options.GetWidth(), options.GetHeight());
			layout.X += 5f;
			ShapeGeometry.DrawTextBox(context, options, layout, options.GetTitle(), options.GetOrientation(), options.GetFont(), options.GetFontColor(), TextAlignmentType.Left, TextAlignmentType.Center, options.GetTextDirection());
		}
		context.DrawRectangle(new LinePen(Color.FromArgb(130, 135, 144)), bounds.X, bounds.Y, bounds.Width, bounds.Height);
	}

	/// <summary>
	/// Draws a comment and its connector. Threaded comments printed with PrintWithThreadedComments
	/// get a rounded card instead of the legacy box and return early.
	/// </summary>
	internal static void DrawCommentBubble(RenderContext context, ShapeOptions2 options)
	{
		GraphicsState state = context.Save();
		CommentShape commentShape = options.shape as CommentShape;
		if (commentShape != null && commentShape.Comment.IsThreadedComment && commentShape.Worksheet.cjaf().PrintComments == PrintCommentsType.PrintWithThreadedComments)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			PointF[] array = new PointF[3];
			// The pointer is a small black triangle at x = 0. It sits 5 above the bottom of the
			// bounds, unless GetDashOffset() is less than the rectangle height; then it sits at
			// that offset.
			array[0] = new PointF(0f, options.GetBounds().Height - 5f);
			if (options.GetDashOffset() < options.GetRectangle().Height)
			{
				array[0] = new PointF(0f, options.GetDashOffset());
			}
			array[1] = new PointF(array[0].X, array[0].Y + 5f);
			array[2] = new PointF(array[0].X - 5f, array[0].Y);
			graphicsPath.AddPolygon(array);
			context.FillPath(Brushes.Black, graphicsPath);
			// ArcMath.apfe is called twice with the same commentShape. The first call, with true,
			// is used only for its returned size, which sets the card's width and height from a
			// box 267 wide with unlimited height. The second call, with false, comes after the
			// card is filled and stroked.
			RectangleF layoutRectangle = new RectangleF(array[0].X, array[0].Y, 267f, float.MaxValue);
			SizeF sizeF = ArcMath.apfe(context, commentShape, layoutRectangle, true);
			layoutRectangle.Width = sizeF.Width;
			layoutRectangle.Height = sizeF.Height;
			graphicsPath = new GraphicsPath();
			// The card outline is four 90-degree arcs in 5-unit squares at the corners, joined
			// clockwise and closed.
			float radius = 5f;
			SizeF size = new SizeF(radius, radius);
			RectangleF cornerRect = new RectangleF(layoutRectangle.Location, size);
			graphicsPath.AddArc(cornerRect, 180f, 90f);
			cornerRect.X = layoutRectangle.Right - radius;
			graphicsPath.AddArc(cornerRect, 270f, 90f);
			cornerRect.Y = layoutRectangle.Bottom - radius;
			graphicsPath.AddArc(cornerRect, 0f, 90f);
			cornerRect.X = layoutRectangle.Left;
			graphicsPath.AddArc(cornerRect, 90f, 90f);
			graphicsPath.CloseFigure();
			context.FillPath(Brushes.White, graphicsPath);
			LinePen borderPen = ShapeGeometry.CreatePen(options.GetRightHandle());
			context.DrawPath(borderPen, graphicsPath);
			ArcMath.apfe(context, commentShape, layoutRectangle, false);
			return;
		}
		// nextColumn is one past the EndColumn of the cell area that FindCellArea finds in
		// Cells.cbmu at GetColumnOffset() and GetRowOffset(). Comparing nextColumn with
		// GetRowIndex(), and GetColumnOffset() with GetColumnIndex(), gives four cases. Each case
		// picks a translation for the box here and a connector layout below.
		int nextColumn = CellGeometryHelpers.FindCellArea(options.GetWorksheet().Cells.cbmu, options.GetColumnOffset(), options.GetRowOffset()).EndColumn + 1;
		// The first case shifts across by GetLineWeight(), the second shifts down by
		// GetDashOffset(), the third does not shift, and the fourth shifts by both.
		if (options.GetColumnOffset() > options.GetColumnIndex() && nextColumn <= options.GetRowIndex())
		{
			context.TranslateTransform(options.GetLineWeight(), 0f);
		}
		else if (nextColumn > options.GetRowIndex() && options.GetColumnOffset() <= options.GetColumnIndex())
		{
			context.TranslateTransform(0f, options.GetDashOffset());
		}
		else if (nextColumn > options.GetRowIndex() && options.GetColumnOffset() > options.GetColumnIndex())
		{
			context.TranslateTransform(0f, 0f);
		}
		else
		{
			context.TranslateTransform(options.GetLineWeight(), options.GetDashOffset());
		}
		// Inside the translation the box gets its fill and border, then its text, inset 3 across
		// and 1 down. After aumc(3f), two offset lines are drawn, one down the right side and one
		// along the bottom.
		CellShapeRenderer.DrawFillAndBorder(context, options);
		RectangleF textRect = options.GetRectangle();
		textRect.Inflate(-3f, -1f);
		ShapeGeometry.DrawTextBox(context, options, textRect, options.GetText(), TextOrientationType.NoRotation, options.GetFont(), options.GetFontColor(), TextAlignmentType.Left, TextAlignmentType.Top, options.GetTextDirection());
		RectangleF boxRect = options.GetRectangle();
		PointF lineStart = new PointF(boxRect.X, boxRect.Y);
		PointF shadowStart = new PointF(boxRect.Right + 1f, boxRect.Y + 3f);
		PointF shadowEnd = new PointF(boxRect.Right + 1f, boxRect.Bottom + 2f);
		PointF shadowBottomStart = new PointF(boxRect.X + 3f, boxRect.Bottom + 1f);
		LinePen pen = ShapeGeometry.CreatePen(options.GetRightHandle());
		pen.aumc(3f);
		context.DrawLine(pen, shadowStart, shadowEnd);
		shadowEnd = new PointF(boxRect.Right + 3f, boxRect.Bottom + 1f);
		context.DrawLine(pen, shadowBottomStart, shadowEnd);
		// Restoring the state drops the translation, so the connector below is drawn in
		// untranslated space, starting from the unshifted box corner. The pen goes back to
		// aumc(1f) and gets a 3 by 3 AdjustableArrowCap through auma.
		context.RestoreState(state);
		pen.aumc(1f);
		AdjustableArrowCap customEndCap = new AdjustableArrowCap(3f, 3f);
		pen.auma(customEndCap);
		PointF lineEnd = new PointF(options.GetLineWeight(), options.GetDashOffset());
		// lineStart defaults to the box's top-left corner and lineEnd to (GetLineWeight(),
		// GetDashOffset()). The first two cases move both points. The third case moves them in
		// three of its four sub-cases and keeps the defaults when GetDashOffset() and
		// GetLineWeight() both fit within the rectangle.
		if (options.GetColumnOffset() > options.GetColumnIndex() && nextColumn <= options.GetRowIndex())
		{
			lineStart = new PointF(0f, options.GetBounds().Height - 5f);
			lineEnd = new PointF(options.GetLineWeight(), 0f);
			if (options.GetDashOffset() < options.GetRectangle().Height)
			{
				lineStart = new PointF(0f, options.GetDashOffset());
			}
		}
		else if (nextColumn > options.GetRowIndex() && options.GetColumnOffset() <= options.GetColumnIndex())
		{
			lineStart = new PointF(options.GetBounds().Width - 5f, 0f);
			lineEnd = new PointF(options.GetRectangle().Width, options.GetDashOffset());
			if (options.GetLineWeight() < options.GetRectangle().Width)
			{
				lineStart = new PointF(options.GetLineWeight(), 0f);
			}
		}
		else if (nextColumn > options.GetRowIndex() && options.GetColumnOffset() > options.GetColumnIndex())
		{
			if (options.GetDashOffset() > options.GetRectangle().Height && options.GetLineWeight() > options.GetRectangle().Width)
			{
				lineStart = new PointF(options.GetBounds().Width - 5f, options.GetDashOffset());
				lineEnd = new PointF(options.GetRectangle().Width, options.GetRectangle().Height);
			}
			else if (options.GetDashOffset() <= options.GetRectangle().Height && options.GetLineWeight() > options.GetRectangle().Width)
			{
				lineStart = new PointF(options.GetBounds().Width - 5f, options.GetDashOffset());
				lineEnd = new PointF(options.GetRectangle().Width, 0f);
			}
			else if (options.GetDashOffset() > options.GetRectangle().Height && options.GetLineWeight() <= options.GetRectangle().Width)
			{
				lineStart = new PointF(options.GetLineWeight(), options.GetBounds().Height - 5f);
				lineEnd = new PointF(options.GetBounds().Width - 5f, options.GetRectangle().Height);
			}
		}
		context.DrawLine(pen, lineStart, lineEnd);
	}

	/// <summary>
	/// Uses the same threaded-comment card as DrawCommentBubble. The legacy branch places the box
	/// by comparing the comment's UpperLeftColumn and LowerRightRow with the anchor cell area. Both
	/// branches end at a single RestoreState.
	/// </summary>
	internal static void DrawCommentBox(RenderContext context, ShapeOptions2 options)
	{
		GraphicsState state = context.Save();
		GraphicsPath graphicsPath = new GraphicsPath();
		CommentShape commentShape = options.shape as CommentShape;
		if (commentShape != null && commentShape.Comment.IsThreadedComment && commentShape.Worksheet.cjaf().PrintComments == PrintCommentsType.PrintWithThreadedComments)
		{
			PointF[] array = new PointF[3];
			array[0] = new PointF(0f, options.GetBounds().Height - 5f);
			if (options.GetDashOffset() < options.GetRectangle().Height)
			{
				array[0] = new PointF(0f, options.GetDashOffset());
			}
			array[1] = new PointF(array[0].X, array[0].Y + 5f);
			array[2] = new PointF(array[0].X - 5f, array[0].Y);
			graphicsPath.AddPolygon(array);
			context.FillPath(Brushes.Black, graphicsPath);
			RectangleF rectangle = new RectangleF(array[0].X, array[0].Y, 267f, float.MaxValue);
			SizeF sizeF = ArcMath.apfe(context, commentShape, rectangle, true);
			rectangle.Width = sizeF.Width;
			rectangle.Height = sizeF.Height;
			graphicsPath = new GraphicsPath();
			float radius = 5f;
			SizeF size = new SizeF(radius, radius);
			RectangleF cornerRect = new RectangleF(rectangle.Location, size);
			graphicsPath.AddArc(cornerRect, 180f, 90f);
			cornerRect.X = rectangle.Right - radius;
			graphicsPath.AddArc(cornerRect, 270f, 90f);
			cornerRect.Y = rectangle.Bottom - radius;
			graphicsPath.AddArc(cornerRect, 0f, 90f);
			cornerRect.X = rectangle.Left;
			graphicsPath.AddArc(cornerRect, 90f, 90f);
			graphicsPath.CloseFigure();
			context.FillPath(Brushes.White, graphicsPath);
			LinePen borderPen = ShapeGeometry.CreatePen(options.GetRightHandle());
			context.DrawPath(borderPen, graphicsPath);
			ArcMath.apfe(context, commentShape, rectangle, false);
		}
		else
		{
			RectangleF boxRect = options.GetRectangle();
			PointF topLeft = new PointF(boxRect.X, boxRect.Y);
			PointF shadowStart = new PointF(boxRect.Right + 1f, boxRect.Y + 3f);
			PointF shadowEnd = new PointF(boxRect.Right + 1f, boxRect.Bottom + 2f);
			PointF shadowBottomStart = new PointF(boxRect.X + 3f, boxRect.Bottom + 1f);
			// The legacy branch reads commentShape directly, so it expects options.shape to be a
			// CommentShape.
			CellArea cellArea = CellGeometryHelpers.FindCellArea(options.GetWorksheet().Cells.cbmu, options.GetColumnOffset(), options.GetRowOffset());
			SizeF offset = default(SizeF);
			PointF lineStart = topLeft;
			PointF lineEnd = default(PointF);
			// When the box lies right of the area, the connector runs from the box's top-left
			// corner to (-GetLineWeight(), ±GetDashOffset()) and the box shifts right by
			// GetLineWeight(). It also shifts down by GetDashOffset() when LowerRightRow is not
			// above EndRow. Otherwise the connector leaves the bottom-right corner, or the
			// top-right corner with a downward shift, toward (GetLineWeight(), ±GetDashOffset()).
			if (commentShape.UpperLeftColumn > cellArea.EndColumn)
			{
				if (commentShape.LowerRightRow < cellArea.EndRow)
				{
					lineEnd = new PointF(-options.GetLineWeight(), options.GetDashOffset());
					offset.Width = options.GetLineWeight();
				}
				else
				{
					lineEnd = new PointF(-options.GetLineWeight(), -options.GetDashOffset());
					offset.Width = options.GetLineWeight();
					offset.Height = options.GetDashOffset();
				}
			}
			else if (commentShape.LowerRightRow < cellArea.EndRow)
			{
				lineStart = new PointF(boxRect.Right, boxRect.Bottom);
				lineEnd = new PointF(options.GetLineWeight(), options.GetDashOffset());
			}
			else
			{
				lineStart = new PointF(boxRect.Right, boxRect.Y);
				lineEnd = new PointF(options.GetLineWeight(), -options.GetDashOffset());
				offset.Height = options.GetDashOffset();
			}
			// The offset applies only when IsLocked() is false. The fill, text, offset lines and
			// connector all share it, unlike DrawCommentBubble, where the connector is drawn after
			// the state is restored.
			if (!options.IsLocked())
			{
				context.TranslateTransform(offset.Width, offset.Height);
			}
			CellShapeRenderer.DrawFillAndBorder(context, options);
			RectangleF rect = boxRect;
			rect.Inflate(-3f, -1f);
			ShapeGeometry.DrawTextBox(context, options, rect, options.GetText(), TextOrientationType.NoRotation, options.GetFont(), options.GetFontColor(), TextAlignmentType.Left, TextAlignmentType.Top, options.GetTextDirection());
			LinePen pen = ShapeGeometry.CreatePen(options.GetRightHandle());
			pen.aumc(3f);
			context.DrawLine(pen, shadowStart, shadowEnd);
			shadowEnd = new PointF(boxRect.Right + 3f, boxRect.Bottom + 1f);
			context.DrawLine(pen, shadowBottomStart, shadowEnd);
			pen.aumc(1f);
			AdjustableArrowCap customEndCap = new AdjustableArrowCap(3f, 3f);
			// Here the 3 by 3 cap is set through aumb; DrawCommentBubble uses auma.
			pen.aumb(customEndCap);
			context.DrawLine(pen, lineStart, lineEnd);
		}
		context.RestoreState(state);
	}

	/// <summary>
	/// Draws a picture in its flipped and rotated frame. The steps are background fill, image
	/// decode, then either a cropped draw or a chain of colour adjustments and a full draw, and
	/// finally the border.
	/// </summary>
	internal static void DrawPicture(RenderContext context, ShapeOptions2 options)
	{
		RectangleF layout = new RectangleF(options.GetLeft(), options.GetTop(), options.GetWidth(), options.GetHeight());
		System.Drawing.Drawing2D.Matrix matrix = CellShapeRenderer.BuildFlipMatrix(options);
		// The flip and rotation matrix is multiplied onto the context and not undone in this
		// method, so it stays in effect after return unless the caller restores the state.
		context.MultiplyTransform(matrix);
		if (!options.GetLeftHandle().aqmb())
		{
			System.Drawing.Brush brush = ShapeGeometry.CreateFillBrush(options.GetLeftHandle(), layout);
			context.FillRectangle(brush, layout);
		}
		// A Model3DShape supplies its picture through algy(). Any other shape is cast to Picture
		// directly, and that cast throws for other types.
		Picture picture = (options.shape is Model3DShape) ? ((Model3DShape)options.shape).algy() : ((Picture)options.shape);
		Image image = null;
		ImageType imageType = ImageType.Png;
		Stream stream = DrawingUtils.GetPictureStream(picture);
		// An absent or empty stream returns at once, after the background fill but before the
		// border.
		if (stream == null || stream.Length == 0L)
		{
			return;
		}
		// A signature line draws its stamp into a memory stream, and the decoded image is copied
		// into a new Bitmap. The copy is needed because an Image from Image.FromStream needs its
		// stream to stay open, and this stream is disposed straight after.
		if (picture.SignatureLine != null)
		{
			MemoryStream memoryStream = new MemoryStream();
			try
			{
				DrawingUtils.DrawSignatureStamp(picture, memoryStream, true);
				using (Image stamp = Image.FromStream(memoryStream))
				{
					image = new Bitmap(stamp);
				}
			}
			finally
			{
				if (memoryStream != null)
				{
					((IDisposable)memoryStream).Dispose();
				}
			}
		}
		else
		{
			// For ordinary pictures the type is detected from the stream. When ListHelper.abwg
			// accepts the picture and type, the stream is replaced by its result and rewound. GIFs
			// go through GifDecoder and other data through Image.FromStream. Any decode exception
			// is swallowed, leaving image null, so only the border is drawn.
			imageType = ImageLoader.DetectImageTypeFromStream(stream);
			if (ListHelper.abwg(picture, imageType))
			{
				stream = ListHelper.abwg(picture, stream);
				stream.Position = 0L;
			}
			try
			{
				if (imageType == ImageType.Gif)
				{
					GifDecoder gifDecoder = new GifDecoder();
					image = gifDecoder.btmw(stream);
				}
				else
				{
					image = Image.FromStream(stream);
				}
			}
			catch
			{
			}
		}
		// Nothing is drawn for a missing image or a zero-size box, but the image is still disposed
		// below.
		if (image != null && layout.Width != 0f && layout.Height != 0f)
		{
			MsoFormatPicture formatPicture = options.shape.FormatPicture;
			double leftCrop = formatPicture.LeftCrop;
			double rightCrop = formatPicture.RightCrop;
			double topCrop = formatPicture.TopCrop;
			double bottomCrop = formatPicture.BottomCrop;
			// Crop fractions select a sub-rectangle of the image and stretch it over the box, with
			// half a pixel of padding on every side. Example: a 200 by 100 image with left 0.1,
			// right 0.2, top 0 and bottom 0.5 gives x 20, y 0, width 140, height 50, padded to
			// (19.5, -0.5, 141, 51). A cropped picture skips the colour adjustments below.
			if (leftCrop + rightCrop + topCrop + bottomCrop != 0.0)
			{
				float x = (float)((double)image.Size.Width * leftCrop);
				float y = (float)((double)image.Size.Height * topCrop);
				float width = (float)((double)image.Size.Width * (1.0 - leftCrop - rightCrop));
				float height = (float)((double)image.Size.Height * (1.0 - topCrop - bottomCrop));
				float padding = 0.5f;
				RectangleF srcRect = new RectangleF(x - padding, y - padding, width + 2f * padding, height + 2f * padding);
				// EMF and WMF sources shift the crop origin by the aojx() and aojy() values loaded
				// from picture.cedt().
				if (imageType == ImageType.Emf || imageType == ImageType.Wmf)
				{
					ImageMetrics metrics = ImageLoader.LoadImageInfo(picture.cedt());
					srcRect = new RectangleF(srcRect.X + metrics.aojx(), srcRect.Y + metrics.aojy(), srcRect.Width, srcRect.Height);
				}
				context.DrawImage(image, layout, srcRect, System.Drawing.GraphicsUnit.Pixel);
			}
			else
			{
				// The adjustments run in a fixed order, each one replacing image: bi-level
				// threshold, grey, brightness and contrast, colour temperature, gradient map,
				// transparency. A picture marked both gray and bi-level goes through both grey
				// calls.
				if (formatPicture.IsGray && formatPicture.IsBiLevel)
				{
					// The threshold is cdzp() / 100000 × 255, truncated, so 50000 gives 127.
					int threshold = (int)(formatPicture.cdzp() / 100000f * 255f);
					image = DrawingUtils.ToThresholdGrayscale(image, (int)options.GetWidth(), (int)options.GetHeight(), true, threshold);
				}
				if (formatPicture.IsGray)
				{
					image = DrawingUtils.ToThresholdGrayscale(image, (int)options.GetWidth(), (int)options.GetHeight(), false, 127);
				}
				if (formatPicture.cdzk() != 0.0 || formatPicture.Contrast != 0.0)
				{
					image = DrawingUtils.AdjustBrightnessContrast(image, (int)options.GetWidth(), (int)options.GetHeight(), formatPicture.cdzk(), formatPicture.Contrast);
				}
				// Colour temperature runs only when cdzn() differs from 100000 or cdzo() differs
				// from 6500.
				if (formatPicture.cdzn() != 100000 || formatPicture.cdzo() != 6500)
				{
					image = DrawingUtils.ApplyColorTemperature(image, image.Width, image.Height, formatPicture.cdzn(), formatPicture.cdzo());
				}
				// Entries 0 and 1 of cdze are resolved against the workbook. The gradient map is
				// applied only when neither resolved colour is empty.
				if (formatPicture.cdze != null)
				{
					Color fromColor = formatPicture.cdze[0].bfar(options.GetWorksheet().Workbook);
					Color toColor = formatPicture.cdze[1].bfar(options.GetWorksheet().Workbook);
					if (!fromColor.IsEmpty && !toColor.IsEmpty)
					{
						image = DrawingUtils.ApplyGradientMap(image, fromColor, toColor);
					}
				}
				// Transparency outside the interval (0, 1] is ignored.
				if (formatPicture.Transparency > 0.0 && formatPicture.Transparency <= 1.0)
				{
					image = DrawingUtils.ApplyAlpha(image, formatPicture.Transparency);
				}
				if (image.Size.Width != 0 && image.Size.Height != 0)
				{
					// When picture.cedl is set, the whole image plus one pixel of padding all
					// round is stretched over the box. Otherwise the image is drawn straight into
					// the shape's left, top, width and height.
					if (picture.cedl)
					{
						float padding = 1f;
						float x = -padding;
						float y = -padding;
						float width = image.Size.Width + 2f * padding;
						float height = image.Size.Height + 2f * padding;
						RectangleF srcRect = new RectangleF(x, y, width, height);
						context.DrawImage(image, layout, srcRect, System.Drawing.GraphicsUnit.Pixel);
					}
					else
					{
						context.DrawImage(image, options.GetLeft(), options.GetTop(), options.GetWidth(), options.GetHeight());
					}
				}
			}
		}
		if (image != null)
		{
			image.Dispose();
		}
		// The border is drawn with both end kinds set to None and then restored. It uses a box
		// grown by half the line width, so the stroke's inner edge lies on the picture's edge.
		if (!options.GetRightHandle().bera())
		{
			ArrowKind beginArrow = options.GetRightHandle().berk();
			ArrowKind endArrow = options.GetRightHandle().bern();
			options.GetRightHandle().bera(ArrowKind.None);
			options.GetRightHandle().berb(ArrowKind.None);
			LinePen pen = ShapeGeometry.CreatePen(options.GetRightHandle());
			layout.Inflate(options.GetRightHandle().berj() / 2f, options.GetRightHandle().berj() / 2f);
			context.DrawRectangle(pen, layout.X, layout.Y, layout.Width, layout.Height);
			options.GetRightHandle().bera(beginArrow);
			options.GetRightHandle().berb(endArrow);
		}
	}

	/// <summary>
	/// Paints a vertical scroll bar track pixel by pixel: a light fill, graded lines along the
	/// bottom, left and right edges, two arrow tables near the ends, and a thumb whose centre row
	/// is placed from GetFirstRowIndex().
	/// </summary>
	internal static void DrawScrollTrack(RenderContext context, ShapeOptions2 options)
	{
		RectangleF track = options.GetRectangle();
		context.FillRectangle(new SolidBrush(Color.FromArgb(240, 240, 240)), track.X, track.Y, track.Width, track.Height);
		// The bottom five rows, then the leftmost six and rightmost three columns, each get a
		// one-unit line of a fixed gray, stepping one unit per line.
		float lineY = track.Bottom - 1f;
		context.DrawLine(new LinePen(Color.FromArgb(234, 234, 234)), track.Left, lineY, track.Right, lineY);
		lineY -= 1f;
		context.DrawLine(new LinePen(Color.FromArgb(244, 244, 244)), track.Left, lineY, track.Right, lineY);
		lineY -= 1f;
		context.DrawLine(new LinePen(Color.FromArgb(244, 244, 244)), track.Left, lineY, track.Right, lineY);
		lineY -= 1f;
		context.DrawLine(new LinePen(Color.FromArgb(243, 243, 243)), track.Left, lineY, track.Right, lineY);
		lineY -= 1f;
		context.DrawLine(new LinePen(Color.FromArgb(242, 242, 242)), track.Left, lineY, track.Right, lineY);
		lineY -= 1f;
		context.DrawLine(new LinePen(Color.FromArgb(241, 241, 241)), track.Left, lineY, track.Right, lineY);
		float lineX = track.Left;
		context.DrawLine(new LinePen(Color.FromArgb(248, 248, 248)), lineX, track.Top, lineX, track.Bottom);
		lineX += 1f;
		context.DrawLine(new LinePen(Color.FromArgb(227, 227, 227)), lineX, track.Top, lineX, track.Bottom);
		lineX += 1f;
		context.DrawLine(new LinePen(Color.FromArgb(227, 227, 227)), lineX, track.Top, lineX, track.Bottom);
		lineX += 1f;
		context.DrawLine(new LinePen(Color.FromArgb(231, 231, 231)), lineX, track.Top, lineX, track.Bottom);
		lineX += 1f;
		context.DrawLine(new LinePen(Color.FromArgb(237, 237, 237)), lineX, track.Top, lineX, track.Bottom);
		lineX += 1f;
		context.DrawLine(new LinePen(Color.FromArgb(239, 239, 239)), lineX, track.Top, lineX, track.Bottom);
		lineX = track.Right - 1f;
		context.DrawLine(new LinePen(Color.FromArgb(234, 234, 234)), lineX, track.Top, lineX, track.Bottom);
		lineX -= 1f;
		context.DrawLine(new LinePen(Color.FromArgb(242, 242, 242)), lineX, track.Top, lineX, track.Bottom);
		lineX -= 1f;
		context.DrawLine(new LinePen(Color.FromArgb(241, 241, 241)), lineX, track.Top, lineX, track.Bottom);
		int[,] upArrowPixels = new int[,]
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
		// Each table entry is a gray level drawn as a one-unit line, row by row. The table is
		// centred across the track and within a square at the top whose side equals the track
		// width. Integer division halves the size, so 15 columns give an offset of 7.
		int rows = upArrowPixels.GetLength(0);
		int columns = upArrowPixels.GetLength(1);
		float startX = track.X + track.Width / 2f - (float)(columns / 2);
		float pixelY = track.Y + track.Width / 2f - (float)(rows / 2);
		int j = 0;
		while (j < rows)
		{
			float pixelX = startX;
			for (int k = 0; k < columns; k++)
			{
				int gray = upArrowPixels[j, k];
				context.DrawLine(new LinePen(Color.FromArgb(gray, gray, gray)), pixelX, pixelY, pixelX + 1f, pixelY);
				pixelX += 1f;
			}
			pixelY += 1f;
			j++;
		}
		int[,] downArrowPixels = new int[,]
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
		// The down table is placed the same way against the bottom end of the track.
		rows = downArrowPixels.GetLength(0);
		columns = downArrowPixels.GetLength(1);
		startX = track.X + track.Width / 2f - (float)(columns / 2);
		pixelY = track.Bottom - track.Width / 2f - (float)(rows / 2);
		for (int l = 0; l < rows; l++)
		{
			float pixelX = startX;
			for (int m = 0; m < columns; m++)
			{
				int gray = downArrowPixels[l, m];
				context.DrawLine(new LinePen(Color.FromArgb(gray, gray, gray)), pixelX, pixelY, pixelX + 1f, pixelY);
				pixelX += 1f;
			}
			pixelY += 1f;
		}
		int[] thumbRows = new int[]
		{
			154,
			227,
			221,
			215,
			211,
			221,
			150
		};
		int rightOuterGray = 150;
		int rightInnerGray = 207;
		int leftGray = 151;
		int[] cornerGrays = new int[]
		{
			203,
			206,
			199,
			187
		};
		int[,] thumbLeftPixels = new int[,]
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
		// thumbY is the centre row of the thumb. It lies one track width below the top, plus the
		// share GetFirstRowIndex() / (GetLastColumnIndex() - GetLastRowIndex()) of the height left
		// after both end squares. A 17 by 200 track with index 10 and a range of 40 gives 17 + 166
		// × 0.25 = 58.5. The division is in float, so a zero range yields an infinite or NaN
		// position instead of an exception.
		float thumbY = track.Y + track.Width + (track.Height - 2f * track.Width) * (float)options.GetFirstRowIndex() / (float)(options.GetLastColumnIndex() - options.GetLastRowIndex());
		rows = thumbLeftPixels.GetLength(0);
		columns = thumbLeftPixels.GetLength(1);
		// The 5 by 6 left table starts two units in from the left and two rows above thumbY.
		startX = track.X + 2f;
		pixelY = thumbY - 2f;
		for (int n = 0; n < rows; n++)
		{
			float pixelX = startX;
			for (int c = 0; c < columns; c++)
			{
				int gray = thumbLeftPixels[n, c];
				context.DrawLine(new LinePen(Color.FromArgb(gray, gray, gray)), pixelX, pixelY, pixelX + 1f, pixelY);
				pixelX += 1f;
			}
			pixelY += 1f;
		}
		// cornerGrays set four one-unit corner pixels, three rows above and three rows below
		// thumbY.
		context.DrawLine(new LinePen(Color.FromArgb(cornerGrays[0], cornerGrays[0], cornerGrays[0])), track.X + 1f, thumbY - 3f, track.X + 2f, thumbY - 3f);
		context.DrawLine(new LinePen(Color.FromArgb(cornerGrays[1], cornerGrays[1], cornerGrays[1])), track.Right - 3f, thumbY - 3f, track.Right - 2f, thumbY - 3f);
		context.DrawLine(new LinePen(Color.FromArgb(cornerGrays[2], cornerGrays[2], cornerGrays[2])), track.X + 1f, thumbY + 3f, track.X + 2f, thumbY + 3f);
		context.DrawLine(new LinePen(Color.FromArgb(cornerGrays[3], cornerGrays[3], cornerGrays[3])), track.Right - 3f, thumbY + 3f, track.Right - 2f, thumbY + 3f);
		// Rows 1 to 5 of thumbRows continue each table row out to Right - 3, and rows 0 and 6 span
		// the full thumb width on the edge rows. Single vertical lines finish the left and right
		// sides, so the thumb is seven rows tall, from thumbY - 3 to thumbY + 3.
		startX = track.X + 2f + (float)thumbLeftPixels.GetLength(1);
		pixelY = thumbY - 2f;
		for (int r = 1; r < thumbRows.Length - 1; r++)
		{
			context.DrawLine(new LinePen(Color.FromArgb(thumbRows[r], thumbRows[r], thumbRows[r])), startX, pixelY, track.Right - 3f, pixelY);
			pixelY += 1f;
		}
		startX = track.X + 2f;
		pixelY = thumbY - 3f;
		context.DrawLine(new LinePen(Color.FromArgb(thumbRows[0], thumbRows[0], thumbRows[0])), startX, pixelY, track.Right - 3f, pixelY);
		startX = track.X + 2f;
		pixelY = thumbY + 3f;
		context.DrawLine(new LinePen(Color.FromArgb(thumbRows[6], thumbRows[6], thumbRows[6])), startX, pixelY, track.Right - 3f, pixelY);
		context.DrawLine(new LinePen(Color.FromArgb(leftGray, leftGray, leftGray)), track.X + 1f, thumbY - 2f, track.X + 1f, thumbY + 2f);
		context.DrawLine(new LinePen(Color.FromArgb(rightOuterGray, rightOuterGray, rightOuterGray)), track.Right - 2f, thumbY - 2f, track.Right - 2f, thumbY + 2f);
		context.DrawLine(new LinePen(Color.FromArgb(rightInnerGray, rightInnerGray, rightInnerGray)), track.Right - 3f, thumbY - 2f, track.Right - 3f, thumbY + 2f);
	}

	/// <summary>
	/// Draws a spin button as two stacked halves, each a DrawButtonFace with a black triangle. The
	/// triangle size comes from the top half and is reused for the bottom one. For a 20 by 40
	/// control each half is 20 by 20, giving a triangle 10 wide and 5 high.
	/// </summary>
	internal static void DrawSpinButton(RenderContext context, ShapeOptions2 options)
	{
		RectangleF bounds = options.GetRectangle();
		context.FillRectangle(new SolidBrush(Color.White), bounds.X, bounds.Y, bounds.Width, bounds.Height);
		RectangleF upRect = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height / 2f);
		CellShapeRenderer.DrawButtonFace(context, upRect);
		float arrowWidth = upRect.Width / 2f;
		if (upRect.Height < upRect.Width)
		{
			arrowWidth = upRect.Height / 2f;
		}
		float arrowHeight = arrowWidth / 2f;
		// The up arrow's tip sits above the half's centre by 0.4 of the arrow height, with the
		// base below it. The down arrow mirrors this.
		PointF tip = new PointF(upRect.X + upRect.Width / 2f, upRect.Y + upRect.Height / 2f - arrowHeight * 0.4f);
		PointF left = new PointF(tip.X - arrowWidth / 2f, tip.Y + arrowHeight);
		PointF right = new PointF(tip.X + arrowWidth / 2f, left.Y);
		context.FillPolygon(new SolidBrush(Color.Black), new PointF[]
		{
			tip,
			left,
			right
		});
		RectangleF downRect = new RectangleF(bounds.X, bounds.Y + bounds.Height / 2f, bounds.Width, bounds.Height / 2f);
		CellShapeRenderer.DrawButtonFace(context, downRect);
		tip = new PointF(downRect.X + downRect.Width / 2f, downRect.Y + downRect.Height / 2f + arrowHeight * 0.4f);
		left = new PointF(tip.X - arrowWidth / 2f, tip.Y - arrowHeight);
		right = new PointF(tip.X + arrowWidth / 2f, left.Y);
		context.FillPolygon(new SolidBrush(Color.Black), new PointF[]
		{
			tip,
			left,
			right
		});
	}

	/// <summary>
	/// Paints a button face: a lighter gradient filling down from near the top, a darker one from
	/// the middle down to Bottom - 3, then fixed corner pixels and edge lines drawn over both.
	/// </summary>
	private static void DrawButtonFace(RenderContext context, RectangleF bounds)
	{
		int[] upperGrays = new int[]
		{
			242,
			241,
			240,
			239,
			237,
			236,
			235
		};
		int[] lowerGrays = new int[]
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
		// Each of the 7 upper shades draws linesPerShade lines one unit apart, starting at Y + 3.
		// The count is ToCeilingInt of half the inner height divided by 7. These rows can run past
		// the middle, where the lower gradient then paints over them.
		int linesPerShade = ShapeGeometry.ToCeilingInt((double)((bounds.Height - 4f) / 2f / (float)upperGrays.Length));
		float lineY = bounds.Y + 3f;
		for (int i = 0; i < upperGrays.Length; i++)
		{
			for (int j = 0; j < linesPerShade; j++)
			{
				LinePen pen = new LinePen(Color.FromArgb(upperGrays[i], upperGrays[i], upperGrays[i]));
				try
				{
					context.DrawLine(pen, bounds.X + 2f, lineY, bounds.Right - 3f, lineY);
					lineY += 1f;
				}
				finally
				{
					if (pen != null)
					{
						((IDisposable)pen).Dispose();
					}
				}
			}
		}
		lineY = bounds.Y + bounds.Height / 2f;
		// The lower gradient starts at the middle and stops as soon as lineY reaches Bottom - 3,
		// even partway through a shade. A break inside try still runs the finally block, so each
		// pen is disposed.
		linesPerShade = ShapeGeometry.ToCeilingInt((double)((bounds.Height - 4f) / 2f / (float)lowerGrays.Length));
		for (int k = 0; k < lowerGrays.Length; k++)
		{
			for (int l = 0; l < linesPerShade; l++)
			{
				LinePen pen2 = new LinePen(Color.FromArgb(lowerGrays[k], lowerGrays[k], lowerGrays[k]));
				try
				{
					context.DrawLine(pen2, bounds.X + 2f, lineY, bounds.Right - 3f, lineY);
					lineY += 1f;
					if (lineY >= bounds.Bottom - 3f)
					{
						break;
					}
				}
				finally
				{
					if (pen2 != null)
					{
						((IDisposable)pen2).Dispose();
					}
				}
			}
			if (lineY >= bounds.Bottom - 3f)
			{
				break;
			}
		}
		// The corner and edge lines below use fixed offsets of up to 4 units from the edges and
		// are drawn after the gradients, so they sit on top of them.
		context.DrawLine(new LinePen(Color.FromArgb(138, 138, 138)), bounds.X, bounds.Y + 1f, bounds.X + 1f, bounds.Y + 1f);
		context.DrawLine(new LinePen(Color.FromArgb(147, 147, 147)), bounds.X + 1f, bounds.Y, bounds.X + 1f, bounds.Y + 1f);
		context.DrawLine(new LinePen(Color.FromArgb(143, 143, 143)), bounds.X + 1f, bounds.Y + 1f, bounds.X + 2f, bounds.Y + 1f);
		context.DrawLine(new LinePen(Color.FromArgb(226, 226, 226)), bounds.X + 1f, bounds.Y + 2f, bounds.X + 2f, bounds.Y + 2f);
		context.DrawLine(new LinePen(Color.FromArgb(228, 228, 228)), bounds.X + 2f, bounds.Y + 1f, bounds.X + 3f, bounds.Y + 1f);
		context.DrawLine(new LinePen(Color.FromArgb(250, 250, 250)), bounds.X + 2f, bounds.Y + 2f, bounds.X + 3f, bounds.Y + 2f);
		context.DrawLine(new LinePen(Color.FromArgb(226, 226, 226)), bounds.X + 1f, bounds.Bottom - 3f, bounds.X + 2f, bounds.Bottom - 3f);
		context.DrawLine(new LinePen(Color.FromArgb(250, 250, 250)), bounds.X + 2f, bounds.Bottom - 3f, bounds.X + 3f, bounds.Bottom - 3f);
		context.DrawLine(new LinePen(Color.FromArgb(138, 138, 138)), bounds.X, bounds.Bottom - 2f, bounds.X + 1f, bounds.Bottom - 2f);
		context.DrawLine(new LinePen(Color.FromArgb(143, 143, 143)), bounds.X + 1f, bounds.Bottom - 2f, bounds.X + 2f, bounds.Bottom - 2f);
		context.DrawLine(new LinePen(Color.FromArgb(228, 228, 228)), bounds.X + 2f, bounds.Bottom - 2f, bounds.X + 3f, bounds.Bottom - 2f);
		context.DrawLine(new LinePen(Color.FromArgb(147, 147, 147)), bounds.X + 1f, bounds.Bottom - 1f, bounds.X + 2f, bounds.Bottom - 1f);
		context.DrawLine(new LinePen(Color.FromArgb(147, 147, 147)), bounds.Right - 3f, bounds.Y, bounds.Right - 2f, bounds.Y);
		context.DrawLine(new LinePen(Color.FromArgb(226, 226, 226)), bounds.Right - 3f, bounds.Y + 1f, bounds.Right - 2f, bounds.Y + 1f);
		context.DrawLine(new LinePen(Color.FromArgb(143, 143, 143)), bounds.Right - 2f, bounds.Y + 1f, bounds.Right - 1f, bounds.Y + 1f);
		context.DrawLine(new LinePen(Color.FromArgb(138, 138, 138)), bounds.Right - 1f, bounds.Y + 1f, bounds.Right - 1f, bounds.Y + 2f);
		context.DrawLine(new LinePen(Color.FromArgb(250, 250, 250)), bounds.Right - 3f, bounds.Y + 2f, bounds.Right - 2f, bounds.Y + 2f);
		context.DrawLine(new LinePen(Color.FromArgb(228, 228, 228)), bounds.Right - 2f, bounds.Y + 2f, bounds.Right - 1f, bounds.Y + 2f);
		context.DrawLine(new LinePen(Color.FromArgb(250, 250, 250)), bounds.Right - 3f, bounds.Bottom - 3f, bounds.Right - 2f, bounds.Bottom - 3f);
		context.DrawLine(new LinePen(Color.FromArgb(226, 226, 226)), bounds.Right - 2f, bounds.Bottom - 3f, bounds.Right - 1f, bounds.Bottom - 3f);
		context.DrawLine(new LinePen(Color.FromArgb(228, 228, 228)), bounds.Right - 3f, bounds.Bottom - 2f, bounds.Right - 2f, bounds.Bottom - 2f);
		context.DrawLine(new LinePen(Color.FromArgb(147, 147, 147)), bounds.Right - 2f, bounds.Bottom - 2f, bounds.Right - 2f, bounds.Bottom - 1f);
		context.DrawLine(new LinePen(Color.FromArgb(143, 143, 143)), bounds.Right - 2f, bounds.Bottom - 2f, bounds.Right - 1f, bounds.Bottom - 2f);
		context.DrawLine(new LinePen(Color.FromArgb(138, 138, 138)), bounds.Right - 1f, bounds.Bottom - 3f, bounds.Right - 1f, bounds.Bottom - 2f);
		context.DrawLine(new LinePen(Color.FromArgb(112, 112, 112)), bounds.X + 2f, bounds.Y, bounds.Right - 3f, bounds.Y);
		context.DrawLine(new LinePen(Color.FromArgb(252, 252, 252)), bounds.X + 3f, bounds.Y + 1f, bounds.Right - 4f, bounds.Y + 1f);
		context.DrawLine(new LinePen(Color.FromArgb(upperGrays[0], upperGrays[0], upperGrays[0])), bounds.X + 3f, bounds.Y + 2f, bounds.Right - 4f, bounds.Y + 2f);
		context.DrawLine(new LinePen(Color.FromArgb(112, 112, 112)), bounds.Right - 1f, bounds.Y + 2f, bounds.Right - 1f, bounds.Bottom - 3f);
		// The inner right and left edges change gray at the middle. The upper parts stop at Bottom
		// - 4 - (H - 4)/2 and the lower parts start at Y + 3 + (H - 4)/2.
		context.DrawLine(new LinePen(Color.FromArgb(250, 250, 250)), bounds.Right - 2f, bounds.Y + 3f, bounds.Right - 2f, bounds.Bottom - 4f - (bounds.Height - 4f) / 2f);
		context.DrawLine(new LinePen(Color.FromArgb(245, 245, 245)), bounds.Right - 2f, bounds.Y + 3f + (bounds.Height - 4f) / 2f, bounds.Right - 2f, bounds.Bottom - 4f);
		context.DrawLine(new LinePen(Color.FromArgb(112, 112, 112)), bounds.X, bounds.Y + 2f, bounds.X, bounds.Bottom - 3f);
		context.DrawLine(new LinePen(Color.FromArgb(250, 250, 250)), bounds.X + 1f, bounds.Y + 3f, bounds.X + 1f, bounds.Bottom - 4f - (bounds.Height - 4f) / 2f);
		context.DrawLine(new LinePen(Color.FromArgb(246, 246, 246)), bounds.X + 1f, bounds.Y + 3f + (bounds.Height - 4f) / 2f, bounds.X + 1f, bounds.Bottom - 4f);
		context.DrawLine(new LinePen(Color.FromArgb(112, 112, 112)), bounds.X + 2f, bounds.Bottom - 1f, bounds.Right - 3f, bounds.Bottom - 1f);
		context.DrawLine(new LinePen(Color.FromArgb(243, 243, 243)), bounds.X + 3f, bounds.Bottom - 2f, bounds.Right - 4f, bounds.Bottom - 2f);
		context.DrawLine(new LinePen(Color.FromArgb(lowerGrays[lowerGrays.Length - 1], lowerGrays[lowerGrays.Length - 1], lowerGrays[lowerGrays.Length - 1])), bounds.X + 3f, bounds.Bottom - 3f, bounds.Right - 4f, bounds.Bottom - 3f);
	}

	/// <summary>
	/// Builds the flip and rotation for a shape. IsPrinted() mirrors x and IsLocked2() mirrors y
	/// about the shape's centre, and the GetRotation() angle turns about that same centre.
	/// Mirroring x uses x' = 2·cx − x: left 10 and width 20 give cx 20, so x = 10 maps to 30.
	/// </summary>
	internal static System.Drawing.Drawing2D.Matrix BuildFlipMatrix(ShapeObject shape)
	{
		float centerX = shape.GetLeft() + shape.GetWidth() / 2f;
		float centerY = shape.GetTop() + shape.GetHeight() / 2f;
		System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(shape.IsPrinted() ? -1 : 1, 0f, 0f, shape.IsLocked2() ? -1 : 1, shape.IsPrinted() ? DrawingUtils.KeepSize(centerX * 2f) : 0f, shape.IsLocked2() ? DrawingUtils.KeepSize(centerY * 2f) : 0f);
		// RotateAt prepends, so points are rotated first and mirrored afterwards. When exactly one
		// axis is mirrored the angle is negated, because a single mirror reverses the direction of
		// turning. With both mirrors or none, the angle keeps its sign.
		matrix.RotateAt((float)(shape.IsPrinted() ^ shape.IsLocked2() ? -shape.GetRotation() : shape.GetRotation()), new PointF(DrawingUtils.KeepSize(centerX), DrawingUtils.KeepSize(centerY)));
		return matrix;
	}

	/// <summary>
	/// Gives the same flip and rotation as BuildFlipMatrix, built from ShapeOptions2, with two
	/// additions for vertical text. The translation here is KeepSize(center) times 2, whereas
	/// BuildFlipMatrix passes the doubled value to KeepSize.
	/// </summary>
	internal static System.Drawing.Drawing2D.Matrix BuildTransformMatrix(ShapeOptions2 options, bool inGroup)
	{
		RectangleF bounds = new RectangleF(options.GetLeft(), options.GetTop(), options.GetWidth(), options.GetHeight());
		float centerX;
		float centerY;
		if (options.IsVerticalText())
		{
			if (options.IsLocked())
			{
				centerX = bounds.X + bounds.Width / 2f;
				centerY = bounds.Y + bounds.Height / 2f;
				// For locked vertical text inside a group whose ceir() is a GroupShape, the centre
				// uses the swapped size: height across and width down.
				if (inGroup && options.shape.ceir() is GroupShape)
				{
					centerX = bounds.X + bounds.Height / 2f;
					centerY = bounds.Y + bounds.Width / 2f;
				}
			}
			else
			{
				centerX = bounds.X + bounds.Width / 2f;
				centerY = bounds.Y + bounds.Height / 2f;
			}
		}
		else
		{
			centerX = bounds.X + bounds.Width / 2f;
			centerY = bounds.Y + bounds.Height / 2f;
		}
		System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(options.IsPrinted() ? -1 : 1, 0f, 0f, options.IsLocked2() ? -1 : 1, options.IsPrinted() ? DrawingUtils.KeepSize(centerX) * 2f : 0f, options.IsLocked2() ? DrawingUtils.KeepSize(centerY) * 2f : 0f);
		matrix.RotateAt((float)(options.IsPrinted() ^ options.IsLocked2() ? -options.GetRotation() : options.GetRotation()), new PointF(DrawingUtils.KeepSize(centerX), DrawingUtils.KeepSize(centerY)));
		// Locked vertical text with xba and xax both false gets an extra appended translation of
		// (H/2 - W/2, W/2 - H/2). A 100 by 40 box moves by (-30, 30).
		if (options.IsVerticalText() && !options.xba && !options.xax && options.IsLocked())
		{
			matrix.Translate(DrawingUtils.KeepSize(bounds.Height / 2f - bounds.Width / 2f), DrawingUtils.KeepSize(bounds.Width / 2f - bounds.Height / 2f), MatrixOrder.Append);
		}
		return matrix;
	}

	/// <summary>
	/// Draws an OLE object's stored image in this order: background fill, optional rasterising,
	/// picture formatting, a cropped or full draw, and the border last. Svm data and a null
	/// ImageData skip the image but still get the border.
	/// </summary>
	internal static void DrawOleObject(RenderContext context, ShapeOptions2 options)
	{
		RectangleF bounds = new RectangleF(options.GetLeft(), options.GetTop(), options.GetWidth(), options.GetHeight());
		if (!options.GetLeftHandle().aqmb())
		{
			System.Drawing.Brush brush = ShapeGeometry.CreateFillBrush(options.GetLeftHandle(), bounds);
			context.FillRectangle(brush, bounds);
		}
		OleObject oleObject = (OleObject)options.shape;
		byte[] imageData = oleObject.ImageData;
		if (imageData != null && oleObject.ImageType != ImageType.Svm)
		{
			// Types reported by ImageLoader.RequiresCloudMetafileRendering are converted to new
			// bytes by RasterizeMetafile before decoding.
			if (ImageLoader.RequiresCloudMetafileRendering(oleObject.ImageType))
			{
				imageData = ImageLoader.RasterizeMetafile(imageData, oleObject.ImageType);
			}
			MemoryStream memoryStream = new MemoryStream(imageData);
			if (memoryStream.Length != 0L)
			{
				// Image.FromStream is not wrapped here, so bytes it cannot decode throw out of the
				// method. The image is disposed before the stream is closed, because the image
				// reads from the stream for its whole lifetime.
				Image image = Image.FromStream(memoryStream);
				if (image != null && bounds.Width != 0f && bounds.Height != 0f)
				{
					// The crop fractions are read before ApplyPictureFormat, which may replace
					// image, so the crop is taken from the formatted image's size. Unlike in
					// DrawPicture, formatting here also applies to cropped images.
					double leftCrop = options.shape.FormatPicture.LeftCrop;
					double rightCrop = options.shape.FormatPicture.RightCrop;
					double topCrop = options.shape.FormatPicture.TopCrop;
					double bottomCrop = options.shape.FormatPicture.BottomCrop;
					CellShapeRenderer.ApplyPictureFormat(ref image, options.shape.FormatPicture);
					if (leftCrop + rightCrop + topCrop + bottomCrop != 0.0)
					{
						float x = (float)((double)image.Size.Width * leftCrop);
						float y = (float)((double)image.Size.Height * topCrop);
						float width = (float)((double)image.Size.Width * (1.0 - leftCrop - rightCrop));
						float height = (float)((double)image.Size.Height * (1.0 - topCrop - bottomCrop));
						float padding = 0.5f;
						RectangleF srcRect = new RectangleF(x - padding, y - padding, width + 2f * padding, height + 2f * padding);
						context.DrawImage(image, bounds, srcRect, System.Drawing.GraphicsUnit.Pixel);
					}
					else if (image.Size.Width != 0 && image.Size.Height != 0)
					{
						context.DrawImage(image, options.GetLeft(), options.GetTop(), options.GetWidth(), options.GetHeight());
					}
				}
				if (image != null)
				{
					image.Dispose();
				}
			}
			memoryStream.Close();
		}
		if (!options.GetRightHandle().bera())
		{
			ArrowKind beginArrow = options.GetRightHandle().berk();
			ArrowKind endArrow = options.GetRightHandle().bern();
			options.GetRightHandle().bera(ArrowKind.None);
			options.GetRightHandle().berb(ArrowKind.None);
			LinePen pen = ShapeGeometry.CreatePen(options.GetRightHandle());
			bounds.Inflate(options.GetRightHandle().berj() / 2f, options.GetRightHandle().berj() / 2f);
			context.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
			options.GetRightHandle().bera(beginArrow);
			options.GetRightHandle().berb(endArrow);
		}
	}

	/// <summary>
	/// Applies grey and brightness formatting through ref, with each step replacing image. A
	/// zero-sized image is left unchanged.
	/// </summary>
	private static void ApplyPictureFormat(ref Image image, MsoFormatPicture format)
	{
		if (image.Width == 0 || image.Height == 0)
		{
			return;
		}
		// Grey without bi-level and grey with bi-level both call ToThresholdGrayscale with a fixed
		// 127 and differ only in the flag. Bi-level without grey does nothing.
		if (!format.IsBiLevel && format.IsGray)
		{
			image = DrawingUtils.ToThresholdGrayscale(image, image.Width, image.Height, false, 127);
		}
		else if (format.IsBiLevel && format.IsGray)
		{
			image = DrawingUtils.ToThresholdGrayscale(image, image.Width, image.Height, true, 127);
		}
		// This step runs when cdzk() or Contrast is non-zero, and it passes cdzk() and cdzj() to
		// AdjustLevels.
		if (format.cdzk() != 0.0 || format.Contrast != 0.0)
		{
			image = DrawingUtils.AdjustLevels(image, image.Width, image.Height, format.cdzk(), (double)format.cdzj());
		}
	}

	/// <summary>
	/// Returns the rectangle whose corners lie on the ellipse inscribed in bounds. With ratio = ry
	/// / rx, the two square roots reduce to rx / √2 and ry / √2, so (hw/rx)² + (hh/ry)² = 1. For
	/// 100 by 60 bounds the insets are about 14.64 and 8.79, giving a rectangle of about 70.7 by
	/// 42.4 with the same centre.
	/// </summary>
	internal static RectangleF GetInscribedRect(RectangleF bounds)
	{
		double radiusX = (double)(bounds.Width / 2f);
		double radiusY = (double)(bounds.Height / 2f);
		double ratio = radiusY / radiusX;
		double halfWidth = Math.Sqrt(1.0 / (1.0 / (radiusX * radiusX) + ratio * ratio / (radiusY * radiusY)));
		double halfHeight = Math.Sqrt(1.0 / (1.0 / (radiusX * radiusX * ratio * ratio) + 1.0 / (radiusY * radiusY)));
		float insetX = (float)(radiusX - halfWidth);
		float insetY = (float)(radiusY - halfHeight);
		RectangleF result = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		result.Inflate(-insetX, -insetY);
		return result;
	}

	/// <summary>
	/// Provides the shared fill and border for rectangular controls. The brush is built over a path
	/// holding GetRectangle(). The border drops both end kinds to None while the pen is created and
	/// then restores them.
	/// </summary>
	private static void DrawFillAndBorder(RenderContext context, ShapeOptions2 options)
	{
		if (!options.GetLeftHandle().aqmb())
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddRectangle(options.GetRectangle());
			System.Drawing.Brush brush = ShapeGeometry.CreateFillBrush(options.GetLeftHandle(), graphicsPath);
			context.FillRectangle(brush, options.GetRectangle());
		}
		if (!options.GetRightHandle().bera())
		{
			ArrowKind beginArrow = options.GetRightHandle().berk();
			ArrowKind endArrow = options.GetRightHandle().bern();
			options.GetRightHandle().bera(ArrowKind.None);
			options.GetRightHandle().berb(ArrowKind.None);
			LinePen pen = ShapeGeometry.CreatePen(options.GetRightHandle());
			// Lines of width 1 or less start at GetBounds() X and Y, and thicker lines start at
			// GetLeft() and GetTop(). Both use GetWidth() and GetHeight().
			if (options.GetRightHandle().berj() <= 1f)
			{
				context.DrawRectangle(pen, options.GetBounds().X, options.GetBounds().Y, options.GetWidth(), options.GetHeight());
			}
			else
			{
				context.DrawRectangle(pen, options.GetLeft(), options.GetTop(), options.GetWidth(), options.GetHeight());
			}
			options.GetRightHandle().bera(beginArrow);
			options.GetRightHandle().berb(endArrow);
		}
	}

	/// <summary>
	/// Draws a small raised button: an iso.bpsp face, a white inner left line, iso.bpsq inner
	/// bottom and right lines, and a black path on the outer right and one unit below the bottom.
	/// DrawListBox uses it for the bottom button and the thumb.
	/// </summary>
	private static void DrawScrollButton(RenderContext context, RectangleF bounds)
	{
		context.FillRectangle(new SolidBrush(iso.bpsp), bounds.X, bounds.Y, bounds.Width, bounds.Height);
		context.DrawLine(new LinePen(Color.White), bounds.X + 1f, bounds.Y + 1f, bounds.X + 1f, bounds.Bottom - 1f);
		context.DrawLine(new LinePen(iso.bpsq), bounds.X + 1f, bounds.Bottom, bounds.Right - 2f, bounds.Bottom);
		context.DrawLine(new LinePen(iso.bpsq), bounds.Right - 1f, bounds.Y + 1f, bounds.Right - 1f, bounds.Bottom - 1f);
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddLine(bounds.Right, bounds.Y, bounds.Right, bounds.Bottom);
		graphicsPath.AddLine(bounds.Right - 1f, bounds.Bottom, bounds.Right, bounds.Bottom);
		graphicsPath.AddLine(bounds.Right - 1f, bounds.Bottom, bounds.Right - 1f, bounds.Bottom + 1f);
		graphicsPath.AddLine(bounds.X, bounds.Bottom + 1f, bounds.Right - 1f, bounds.Bottom + 1f);
		context.DrawPath(new LinePen(Color.Black), graphicsPath);
	}

	/// <summary>
	/// From here on, most entry points only build the named renderer at the shape's left and top
	/// and call its drawing method. GetConnectionPoints calls static point helpers of many of these
	/// same classes.
	/// </summary>
	internal static void DrawElementErHandler(RenderContext context, ShapeOptions2 options)
	{
		new LabelPainter(context, options.GetLeft(), options.GetTop(), options).DrawLabel();
	}

	internal static void DrawWordArt(RenderContext context, ShapeOptions2 options)
	{
		new WordArtRenderer(context, options.GetLeft(), options.GetTop(), options).Render();
	}

	internal static void DrawRectangleContent(RenderContext context, ShapeOptions2 options)
	{
		new ShapeRenderer9(context, options.GetLeft(), options.GetTop(), options).DrawContent();
	}

	internal static void DrawArcLabel(RenderContext context, ShapeOptions2 options)
	{
		new ArcLabelRenderer(context, options.GetLeft(), options.GetTop(), options).Draw();
	}

	internal static void DrawRoundedRectangle(RenderContext context, ShapeOptions2 options)
	{
		new RoundedRectangleShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape01(RenderContext context, ShapeOptions2 options)
	{
		// ehn also supplies the connection points for Cross, the line callouts, the snip and round
		// corner rectangles, Pie and Cloud.
		new ehn(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawIsoscelesTriangle(RenderContext context, ShapeOptions2 options)
	{
		new jga(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawRightTriangle(RenderContext context, ShapeOptions2 options)
	{
		new cyh(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawParallelogram(RenderContext context, ShapeOptions2 options)
	{
		new ParallelogramShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawTrapezoid(RenderContext context, ShapeOptions2 options)
	{
		// In GetConnectionPoints, Trapezoid points come from BevelRectangleShape.GetDiamondPoints,
		// the same class that draws here.
		new BevelRectangleShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape02(RenderContext context, ShapeOptions2 options)
	{
		new ifv(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawRegularPentagon(RenderContext context, ShapeOptions2 options)
	{
		new PointedShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawHexagon(RenderContext context, ShapeOptions2 options)
	{
		new bdq(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawOctagon(RenderContext context, ShapeOptions2 options)
	{
		new iuw(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawChamferedRectangle(RenderContext context, ShapeOptions2 options)
	{
		new ChamferedRectangle(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawChamferedOutline(RenderContext context, ShapeOptions2 options)
	{
		new ChamferedOutlineShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawCornerCut(RenderContext context, ShapeOptions2 options)
	{
		new CornerCutShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawRoundedCornerPath(RenderContext context, ShapeOptions2 options)
	{
		new RoundedCornerPath(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawRoundedCornerBorder(RenderContext context, ShapeOptions2 options)
	{
		new RoundedCornerBorder(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawCornerShape(RenderContext context, ShapeOptions2 options)
	{
		new CornerShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawLineShape(RenderContext context, ShapeOptions2 options)
	{
		new bmz(context, options.GetLeft(), options.GetTop(), options);
		ShapeGeometryHelper.DrawShapeLine(context, options);
	}

	internal static void DrawRectangularCallout(RenderContext context, ShapeOptions2 options)
	{
		new cak(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawOvalCallout(RenderContext context, ShapeOptions2 options)
	{
		new ShapeCanvasPainter(context, options.GetLeft(), options.GetTop(), options).PaintShape();
	}

	internal static void DrawRightArrow(RenderContext context, ShapeOptions2 options)
	{
		new RightArrowBuilder(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawLeftArrow(RenderContext context, ShapeOptions2 options)
	{
		new ArrowShape2(context, options.GetLeft(), options.GetTop(), options).Draw();
	}

	internal static void DrawUpArrow(RenderContext context, ShapeOptions2 options)
	{
		new TabShape(context, options.GetLeft(), options.GetTop(), options).Draw();
	}

	internal static void DrawDownArrow(RenderContext context, ShapeOptions2 options)
	{
		new DownArrowBuilder(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawLeftRightArrow(RenderContext context, ShapeOptions2 options)
	{
		new BlockArrowShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawUpDownArrow(RenderContext context, ShapeOptions2 options)
	{
		new PathShape3(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawCube(RenderContext context, ShapeOptions2 options)
	{
		new CubeShape(context, options.GetLeft(), options.GetTop(), options).DrawCube();
	}

	internal static void DrawCan(RenderContext context, ShapeOptions2 options)
	{
		new ajv(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawDiamondShape(RenderContext context, ShapeOptions2 options)
	{
		new DiamondShape2(context, options.GetLeft(), options.GetTop(), options).Draw();
	}

	internal static void DrawRoundedFrame(RenderContext context, ShapeOptions2 options)
	{
		new RoundedFrameShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawDiagonalStripe(RenderContext context, ShapeOptions2 options)
	{
		new DiagonalTriangleShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawFrameShape(RenderContext context, ShapeOptions2 options)
	{
		new FrameShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawRoundedRectangleAlternate(RenderContext context, ShapeOptions2 options)
	{
		new RoundedRectangleShape2(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape03(RenderContext context, ShapeOptions2 options)
	{
		new dlm(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape04(RenderContext context, ShapeOptions2 options)
	{
		new hvz(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape05(RenderContext context, ShapeOptions2 options)
	{
		new dcw(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawArc(RenderContext context, ShapeOptions2 options)
	{
		new PieShape(context, options.GetLeft(), options.GetTop(), options).DrawShape();
	}

	internal static void DrawLShape(RenderContext context, ShapeOptions2 options)
	{
		new SnipRectangleShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawHalfFrame(RenderContext context, ShapeOptions2 options)
	{
		new bxq(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAntiAliasedShape(RenderContext context, ShapeOptions2 options)
	{
		new AntiAliasedShape(context, options.GetLeft(), options.GetTop(), options).Draw();
	}

	internal static void DrawShapePath(RenderContext context, ShapeOptions2 options)
	{
		new ShapePathBuilder(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawRadialShape(RenderContext context, ShapeOptions2 options)
	{
		new RadialShape(context, options.GetLeft(), options.GetTop(), options).Render();
	}

	internal static void DrawShapeWithDrawer(RenderContext context, ShapeOptions2 options)
	{
		new ShapeDrawer2(context, options.GetLeft(), options.GetTop(), options).Draw();
	}

	internal static void DrawAutoShape06(RenderContext context, ShapeOptions2 options)
	{
		new iiz(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape07(RenderContext context, ShapeOptions2 options)
	{
		new fba(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawMathPlus(RenderContext context, ShapeOptions2 options)
	{
		new fzs(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawMathMinus(RenderContext context, ShapeOptions2 options)
	{
		new jzx(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawMathMultiply(RenderContext context, ShapeOptions2 options)
	{
		new dh(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape08(RenderContext context, ShapeOptions2 options)
	{
		new iit(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawMathDivide(RenderContext context, ShapeOptions2 options)
	{
		new buj(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawRoundedBorder(RenderContext context, ShapeOptions2 options)
	{
		new RoundedBorderRenderer(context, options.GetLeft(), options.GetTop(), options).Paint();
	}

	internal static void DrawAutoShape09(RenderContext context, ShapeOptions2 options)
	{
		new jrh(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawHeptagon(RenderContext context, ShapeOptions2 options)
	{
		new SevenPointShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawDecagon(RenderContext context, ShapeOptions2 options)
	{
		new dig(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawDodecagon(RenderContext context, ShapeOptions2 options)
	{
		new jwp(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape10(RenderContext context, ShapeOptions2 options)
	{
		new iyh(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawChord(RenderContext context, ShapeOptions2 options)
	{
		new ArcShape2(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawTeardrop(RenderContext context, ShapeOptions2 options)
	{
		new ShapeFillRenderer(context, options.GetLeft(), options.GetTop(), options).Render();
	}

	internal static void DrawHeart(RenderContext context, ShapeOptions2 options)
	{
		new kdm(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawLightningBolt(RenderContext context, ShapeOptions2 options)
	{
		new ArrowShapeBuilder(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawBevel(RenderContext context, ShapeOptions2 options)
	{
		new QuadrantBorderShape(context, options.GetLeft(), options.GetTop(), options).Paint();
	}

	internal static void DrawAutoShape11(RenderContext context, ShapeOptions2 options)
	{
		new guz(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawBlockArc(RenderContext context, ShapeOptions2 options)
	{
		new ArcShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawArrowShape(RenderContext context, ShapeOptions2 options)
	{
		new ArrowShapeRenderer2(context, options.GetLeft(), options.GetTop(), options).Render();
	}

	internal static void DrawPlainRectangle(RenderContext context, ShapeOptions2 options)
	{
		new RectangleShape3(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawFrame(RenderContext context, ShapeOptions2 options)
	{
		new DrawableFrame(context, options.GetLeft(), options.GetTop(), options).DrawFrame();
	}

	internal static void DrawAutoShape12(RenderContext context, ShapeOptions2 options)
	{
		new aka(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape13(RenderContext context, ShapeOptions2 options)
	{
		new knj(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawCutCornerAlternate(RenderContext context, ShapeOptions2 options)
	{
		new CutCornerShape2(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawTrapezoidShape(RenderContext context, ShapeOptions2 options)
	{
		new TrapezoidShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawArrowPentagon(RenderContext context, ShapeOptions2 options)
	{
		new ArrowPentagonShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawCutCornerShape(RenderContext context, ShapeOptions2 options)
	{
		new CutCornerShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawPunchedTape(RenderContext context, ShapeOptions2 options)
	{
		new ScrollShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape14(RenderContext context, ShapeOptions2 options)
	{
		new iyn(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawCollate(RenderContext context, ShapeOptions2 options)
	{
		new jsu(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape15(RenderContext context, ShapeOptions2 options)
	{
		new dxd(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawExtract(RenderContext context, ShapeOptions2 options)
	{
		new gna(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawStoredData(RenderContext context, ShapeOptions2 options)
	{
		new CurvedBannerShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawBracket(RenderContext context, ShapeOptions2 options)
	{
		new BracketShape2(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape16(RenderContext context, ShapeOptions2 options)
	{
		new apu(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawMagneticDisk(RenderContext context, ShapeOptions2 options)
	{
		new CylinderShape2(context, options.GetLeft(), options.GetTop(), options).CreateOutline();
	}

	internal static void DrawDirectAccessStorage(RenderContext context, ShapeOptions2 options)
	{
		new CylinderShape3(context, options.GetLeft(), options.GetTop(), options).BuildPaths();
	}

	internal static void DrawArcBox(RenderContext context, ShapeOptions2 options)
	{
		new ArcBoxShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawExplosion1(RenderContext context, ShapeOptions2 options)
	{
		new StarShape5(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawExplosion2(RenderContext context, ShapeOptions2 options)
	{
		new kop(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape17(RenderContext context, ShapeOptions2 options)
	{
		new akh(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawCloud(RenderContext context, ShapeOptions2 options)
	{
		new CloudShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawGradientShape(RenderContext context, ShapeOptions2 options)
	{
		new ShapeGradientPainter(context, options.GetLeft(), options.GetTop(), options).Paint();
	}

	internal static void DrawLeftRightUpArrow(RenderContext context, ShapeOptions2 options)
	{
		new RibbonShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawBentArrow(RenderContext context, ShapeOptions2 options)
	{
		new jso(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawUTurnArrow(RenderContext context, ShapeOptions2 options)
	{
		new RoundCornerRectangleShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawLeftUpArrow(RenderContext context, ShapeOptions2 options)
	{
		new cxc(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawBentUpArrow(RenderContext context, ShapeOptions2 options)
	{
		new BlockArrowShape3(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawCurvedRightArrow(RenderContext context, ShapeOptions2 options)
	{
		new ChartShape2(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape18(RenderContext context, ShapeOptions2 options)
	{
		new foh(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawHomePlate(RenderContext context, ShapeOptions2 options)
	{
		new HomePlateShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawChevron(RenderContext context, ShapeOptions2 options)
	{
		new ArrowRibbonShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawRightArrowCallout(RenderContext context, ShapeOptions2 options)
	{
		new BlockArrowShape2(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawDownArrowCallout(RenderContext context, ShapeOptions2 options)
	{
		new UpDownArrowShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawMoon(RenderContext context, ShapeOptions2 options)
	{
		new GeometryShapeRenderer2(context, options.GetLeft(), options.GetTop(), options).Render();
	}

	internal static void DrawShapePainter(RenderContext context, ShapeOptions2 options)
	{
		new ShapePainter2(context, options.GetLeft(), options.GetTop(), options).DrawShape();
	}

	internal static void DrawStar4(RenderContext context, ShapeOptions2 options)
	{
		new StarShape4(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawStar5(RenderContext context, ShapeOptions2 options)
	{
		new StarShape6(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawStar6(RenderContext context, ShapeOptions2 options)
	{
		new gm(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawStar7(RenderContext context, ShapeOptions2 options)
	{
		new gda(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawStar8(RenderContext context, ShapeOptions2 options)
	{
		new ekq(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawStar10(RenderContext context, ShapeOptions2 options)
	{
		new ddl(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawStar12(RenderContext context, ShapeOptions2 options)
	{
		new StarBurstShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawStar16(RenderContext context, ShapeOptions2 options)
	{
		new ich(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawStar(RenderContext context, ShapeOptions2 options)
	{
		new StarShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape19(RenderContext context, ShapeOptions2 options)
	{
		new dom(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawPathFactoryShape(RenderContext context, ShapeOptions2 options)
	{
		new ShapePathFactory(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawDocument(RenderContext context, ShapeOptions2 options)
	{
		new WaveShape2(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawSpinButtonShape(RenderContext context, ShapeOptions2 options)
	{
		new SpinButtonShape(context, options.GetLeft(), options.GetTop(), options).DrawShape();
	}

	internal static void DrawAutoShape20(RenderContext context, ShapeOptions2 options)
	{
		new dof(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawPaintedShape(RenderContext context, ShapeOptions2 options)
	{
		new ShapePainter(context, options.GetLeft(), options.GetTop(), options).PaintContent();
	}

	internal static void DrawMathNotEqual(RenderContext context, ShapeOptions2 options)
	{
		new hgw(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawLeftArrowCallout(RenderContext context, ShapeOptions2 options)
	{
		new ArrowPolygonRenderer(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawUpArrowCallout(RenderContext context, ShapeOptions2 options)
	{
		new ArrowShape4(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawCross(RenderContext context, ShapeOptions2 options)
	{
		new CrossShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape21(RenderContext context, ShapeOptions2 options)
	{
		new hte(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawArrowShapeAlternate(RenderContext context, ShapeOptions2 options)
	{
		new ArrowShapeRenderer(context, options.GetLeft(), options.GetTop(), options).Render();
	}

	internal static void DrawShadowShape(RenderContext context, ShapeOptions2 options)
	{
		new ShadowShape(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape22(RenderContext context, ShapeOptions2 options)
	{
		new gfg(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawCalloutShape(RenderContext context, ShapeOptions2 options)
	{
		new CalloutShape5(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawArrowButton(RenderContext context, ShapeOptions2 options)
	{
		new ArrowButtonShape(context, options.GetLeft(), options.GetTop(), options).PaintContent();
	}

	internal static void DrawRotatedText(RenderContext context, ShapeOptions2 options)
	{
		new RotatedTextRenderer2(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawWalls(RenderContext context, ShapeOptions2 options)
	{
		new WallRenderer(context, options.GetLeft(), options.GetTop(), options).DrawWalls();
	}

	internal static void DrawAutoShape23(RenderContext context, ShapeOptions2 options)
	{
		new apn(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawBorderRectangles(RenderContext context, ShapeOptions2 options)
	{
		new fml(context, options.GetLeft(), options.GetTop(), options).DrawBorderRectangles();
	}

	internal static void DrawBaseShape(RenderContext context, ShapeOptions2 options)
	{
		new ShapeRenderBase(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawRenderedShape(RenderContext context, ShapeOptions2 options)
	{
		new ShapeRenderer4(context, options.GetLeft(), options.GetTop(), options).Render();
	}

	internal static void DrawAutoShape24(RenderContext context, ShapeOptions2 options)
	{
		new dww(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape25(RenderContext context, ShapeOptions2 options)
	{
		new itu(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawCloudCallout(RenderContext context, ShapeOptions2 options)
	{
		new GeometryShapeRenderer(context, options.GetLeft(), options.GetTop(), options).DrawShape();
	}

	internal static void DrawVerticalScroll(RenderContext context, ShapeOptions2 options)
	{
		new ShapeTextRenderer(context, options.GetLeft(), options.GetTop(), options).RenderShape();
	}

	internal static void DrawHorizontalScroll(RenderContext context, ShapeOptions2 options)
	{
		new BorderRenderer(context, options.GetLeft(), options.GetTop(), options).PaintBorder();
	}

	internal static void DrawUpRibbon(RenderContext context, ShapeOptions2 options)
	{
		new ftp(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawDownRibbon(RenderContext context, ShapeOptions2 options)
	{
		new ShapeFrame(context, options.GetLeft(), options.GetTop(), options).Paint();
	}

	internal static void DrawWave(RenderContext context, ShapeOptions2 options)
	{
		new BorderShapeRenderer(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawDoubleWave(RenderContext context, ShapeOptions2 options)
	{
		new WaveShape3(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawRenderedShapeAlternate(RenderContext context, ShapeOptions2 options)
	{
		new ShapeRenderer7(context, options.GetLeft(), options.GetTop(), options).Draw();
	}

	internal static void DrawCurvedConnector(RenderContext context, ShapeOptions2 options)
	{
		new CurvedConnector2Builder(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawCurvedUpArrow(RenderContext context, ShapeOptions2 options)
	{
		new xc(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawCurvedDownArrow(RenderContext context, ShapeOptions2 options)
	{
		new StyledShape(context, options.GetLeft(), options.GetTop(), options).Render();
	}

	internal static void DrawCurvedLeftArrow(RenderContext context, ShapeOptions2 options)
	{
		new ShapeDrawer(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawShapePainterAlternate(RenderContext context, ShapeOptions2 options)
	{
		// Uses the same renderer and call as DrawShapePainter.
		new ShapePainter2(context, options.GetLeft(), options.GetTop(), options).DrawShape();
	}

	internal static void DrawLeftBracket(RenderContext context, ShapeOptions2 options)
	{
		new gqg(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawRightBracket(RenderContext context, ShapeOptions2 options)
	{
		new fnd(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawCircularArrow(RenderContext context, ShapeOptions2 options)
	{
		new ArcShapeRenderer(context, options.GetLeft(), options.GetTop(), options).DrawShape();
	}

	internal static void DrawAutoShape26(RenderContext context, ShapeOptions2 options)
	{
		new dfs(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape27(RenderContext context, ShapeOptions2 options)
	{
		new dhs(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawAutoShape28(RenderContext context, ShapeOptions2 options)
	{
		new exh(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawCurvedShape(RenderContext context, ShapeOptions2 options)
	{
		new CurvedShapeRenderer(context, options.GetLeft(), options.GetTop(), options).Render();
	}

	/// <summary>
	/// Draws a vertical scroller as three 17-unit bevel boxes: a top button with an upward
	/// triangle, a thumb, and a bottom button with the triangle turned 180 degrees.
	/// </summary>
	internal static void DrawScrollerControl(RenderContext context, ShapeOptions2 options)
	{
		RectangleF bounds = options.GetRectangle();
		context.FillRectangle(new SolidBrush(Color.FromArgb(240, 240, 240)), bounds);
		float range = options.GetLastColumnIndex() - options.GetLastRowIndex();
		float position = options.GetFirstRowIndex();
		float buttonSize = 17f;
		float arrowWidth = 9f;
		float arrowHeight = 5f;
		RectangleF topButton = new RectangleF(bounds.X, bounds.Y, bounds.Width, buttonSize);
		CellShapeRenderer.DrawBevelBox(context, topButton, false);
		CellShapeRenderer.DrawArrowTriangle(context, topButton, arrowWidth, arrowHeight, 0f);
		// The thumb moves within the height left after three button lengths. Height 200, position
		// 10 and range 40 give Y + 17 + 149 × 0.25 = Y + 54.25. A zero range makes the position
		// infinite or NaN.
		float thumbTop = bounds.Y + buttonSize + (bounds.Height - 3f * buttonSize) * position / range;
		RectangleF thumb = new RectangleF(bounds.X, thumbTop, bounds.Width, buttonSize);
		CellShapeRenderer.DrawBevelBox(context, thumb, false);
		RectangleF bottomButton = new RectangleF(bounds.X, bounds.Bottom - buttonSize, bounds.Width, buttonSize);
		CellShapeRenderer.DrawBevelBox(context, bottomButton, false);
		CellShapeRenderer.DrawArrowTriangle(context, bottomButton, arrowWidth, arrowHeight, 180f);
	}

	/// <summary>
	/// Paints a bevelled box with half-unit lines over a light fill. Raised: light and white lines
	/// on the top and left, dark and shadow lines on the bottom and right. Pressed: dark and shadow
	/// lines along the top and left, light lines on the bottom and right.
	/// </summary>
	private static void DrawBevelBox(RenderContext context, RectangleF bounds, bool pressed)
	{
		float half = 0.5f;
		LinePen darkPen = new LinePen(Color.FromArgb(105, 105, 105), half);
		LinePen shadowPen = new LinePen(Color.FromArgb(160, 160, 160), half);
		LinePen lightPen = new LinePen(Color.FromArgb(227, 227, 227), half);
		LinePen whitePen = new LinePen(Color.FromArgb(255, 255, 255), half);
		SolidBrush brush = new SolidBrush(Color.FromArgb(240, 240, 240));
		context.FillRectangle(brush, bounds);
		if (pressed)
		{
			float bottom = bounds.Top + bounds.Height;
			context.DrawLine(lightPen, bounds.Left + half, bottom, bounds.Right - half, bottom);
			context.DrawLine(darkPen, bounds.Left, bounds.Top, bounds.Left, bottom);
			context.DrawLine(shadowPen, bounds.Left + half, bounds.Top, bounds.Left + half, bottom - half);
			context.DrawLine(darkPen, bounds.Left, bounds.Top, bounds.Right - half, bounds.Top);
			context.DrawLine(shadowPen, bounds.Left + half, bounds.Top + half, bounds.Right - half, bounds.Top + half);
			context.DrawLine(lightPen, bounds.Right - half, bounds.Top + half, bounds.Right - half, bounds.Y + bounds.Height);
			return;
		}
		float bottom2 = bounds.Top + bounds.Height;
		context.DrawLine(darkPen, bounds.Left, bottom2, bounds.Right - half, bottom2);
		context.DrawLine(shadowPen, bounds.Left + half, bottom2 - half, bounds.Right - 2f * half, bottom2 - half);
		context.DrawLine(lightPen, bounds.Left, bounds.Top, bounds.Left, bottom2 - half);
		context.DrawLine(whitePen, bounds.Left + half, bounds.Top, bounds.Left + half, bottom2 - 2f * half);
		context.DrawLine(lightPen, bounds.Left, bounds.Top, bounds.Right - half, bounds.Top);
		context.DrawLine(whitePen, bounds.Left + half, bounds.Top + half, bounds.Right - 2f * half, bounds.Top + half);
		context.DrawLine(darkPen, bounds.Right - half, bounds.Top, bounds.Right - half, bounds.Y + bounds.Height);
		context.DrawLine(shadowPen, bounds.Right - 2f * half, bounds.Top + half, bounds.Right - 2f * half, bounds.Y + bounds.Height - half);
	}

	/// <summary>
	/// Builds an upward triangle centred in bounds, with its tip at Y + (H - height)/2 and its base
	/// one height below. It is filled rotated by angle about the centre inside a saved state, so
	/// the rotation ends with the call. An angle of 180 gives a downward arrow in the same place.
	/// </summary>
	private static void DrawArrowTriangle(RenderContext context, RectangleF bounds, float width, float height, float angle)
	{
		PointF tip = new PointF
		{
			X = bounds.X + bounds.Width / 2f,
			Y = bounds.Y + (bounds.Height - height) / 2f
		};
		PointF left = new PointF
		{
			X = tip.X - width / 2f,
			Y = tip.Y + height
		};
		PointF right = new PointF
		{
			X = tip.X + width / 2f,
			Y = tip.Y + height
		};
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.StartFigure();
		graphicsPath.AddLine(tip, left);
		graphicsPath.AddLine(left, right);
		graphicsPath.CloseFigure();
		PointF center = new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);
		GraphicsState state = context.Save();
		System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
		matrix.RotateAt(angle, center);
		context.MultiplyTransform(matrix);
		context.FillPath(Brushes.Black, graphicsPath);
		context.RestoreState(state);
	}

	/// <summary>
	/// ico draws through lee() with blui set to 6 beforehand.
	/// </summary>
	internal static void DrawIcoElementSix(RenderContext context, ShapeOptions2 options)
	{
		new ico(context, options.GetLeft(), options.GetTop(), options)
		{
			blui = 6
		}.lee();
	}

	/// <summary>
	/// Differs from DrawIcoElementSix only in setting blui to 9.
	/// </summary>
	internal static void DrawIcoElementNine(RenderContext context, ShapeOptions2 options)
	{
		new ico(context, options.GetLeft(), options.GetTop(), options)
		{
			blui = 9
		}.lee();
	}

	internal static void DrawAutoShape29(RenderContext context, ShapeOptions2 options)
	{
		new hzf(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	internal static void DrawFilledShape(RenderContext context, ShapeOptions2 options)
	{
		new ShapeRenderer5(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	/// <summary>
	/// Computes a shape's connection points in page space. The AutoShapeType selects a static point
	/// helper that works on the unrotated box, usually from the class that draws that shape. Types
	/// not listed return an empty array. Non-empty results are flipped and rotated in place by
	/// BuildShapeMatrix.
	/// </summary>
	internal static PointF[] GetConnectionPoints(Shape shape)
	{
		PointF[] array = new PointF[0];
		RectangleF shapeRect = new RectangleF(shape.Left, shape.Top, shape.Width, shape.Height);
		switch (shape.AutoShapeType)
		{
		case AutoShapeType.Cross:
		case AutoShapeType.LineCalloutNoBorder2:
		case AutoShapeType.LineCalloutNoBorder3:
		case AutoShapeType.LineCalloutNoBorder4:
		case AutoShapeType.LineCalloutWithAccentBar2:
		case AutoShapeType.LineCalloutWithAccentBar3:
		case AutoShapeType.LineCalloutWithAccentBar4:
		case AutoShapeType.LineCalloutWithBorder2:
		case AutoShapeType.LineCalloutWithBorder3:
		case AutoShapeType.LineCalloutWithBorder4:
		case AutoShapeType.LineCalloutNoBorder1:
		case AutoShapeType.LineCalloutWithAccentBar1:
		case AutoShapeType.LineCalloutWithBorder1:
		case AutoShapeType.RoundSameSideCornerRectangle:
		case AutoShapeType.RoundDiagonalCornerRectangle:
		case AutoShapeType.SnipRoundSingleCornerRectangle:
		case AutoShapeType.SnipSingleCornerRectangle:
		case AutoShapeType.SnipSameSideCornerRectangle:
		case AutoShapeType.SnipDiagonalCornerRectangle:
		case AutoShapeType.Pie:
		case AutoShapeType.Cloud:
			array = ehn.arek(shapeRect);
			break;
		case AutoShapeType.Oval:
		case AutoShapeType.Donut:
		case AutoShapeType.NoSymbol:
		case AutoShapeType.SmileyFace:
		case AutoShapeType.FlowChartSummingJunction:
		case AutoShapeType.FlowChartOr:
			array = aui.whm(shapeRect);
			break;
		case AutoShapeType.IsoscelesTriangle:
		case AutoShapeType.TextTriangle:
			array = jga.bsbp(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.RightTriangle:
			array = cyh.aiqv(shapeRect);
			break;
		case AutoShapeType.Parallelogram:
		case AutoShapeType.FlowChartData:
			array = ParallelogramShape.ComputeVertices(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.Trapezoid:
			array = BevelRectangleShape.GetDiamondPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.RegularPentagon:
			array = PointedShape.CreateHexagonPoints(shapeRect);
			break;
		case AutoShapeType.Hexagon:
			array = bdq.ygu(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.Heptagon:
			array = SevenPointShape.GetVertices(shapeRect);
			break;
		case AutoShapeType.Octagon:
			array = iuw.bqdj(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.Decagon:
			array = dig.almm(shapeRect);
			break;
		case AutoShapeType.Dodecagon:
			array = jwp.bvql(shapeRect);
			break;
		case AutoShapeType.Chord:
			array = ArcShape2.ComputeAdjustPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.Teardrop:
			array = ShapeFillRenderer.GetBevelPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.HalfFrame:
			array = bxq.acwj(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.L_Shape:
			array = SnipRectangleShape.GetAdjustedPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.DiagonalStripe:
			array = DiagonalTriangleShape.GetAdjustedPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.Can:
			array = ajv.twa(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.Cube:
			array = CubeShape.ComputeCubeVertices(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.Bevel:
			array = QuadrantBorderShape.ComputeCrossPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.BlockArc:
			array = ArcShape.ComputeArcPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.Heart:
			array = kdm.bxln(shapeRect);
			break;
		case AutoShapeType.LightningBolt:
			array = ArrowShapeBuilder.GetPolygonPoints(shapeRect);
			break;
		case AutoShapeType.Moon:
			array = GeometryShapeRenderer2.BuildShapePoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.Arc:
			array = PieShape.ComputeArcPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.LeftBracket:
		case AutoShapeType.LeftBrace:
			array = gqg.bduk(shapeRect);
			break;
		case AutoShapeType.RightBracket:
		case AutoShapeType.RightBrace:
			array = fnd.aybt(shapeRect);
			break;
		case AutoShapeType.RightArrow:
		case AutoShapeType.StripedRightArrow:
			array = RightArrowBuilder.aafz(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.LeftArrow:
			array = ArrowShape2.BuildArrowPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.UpArrow:
			array = TabShape.BuildDiamondPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.DownArrow:
			array = DownArrowBuilder.xrf(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.LeftRightArrow:
			array = BlockArrowShape.ComputeShapeVertices(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.UpDownArrow:
			array = PathShape3.BuildAdjustedPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.LeftRightUpArrow:
			array = RibbonShape.GetDiamondPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.BentArrow:
			array = jso.buur(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.UTurnArrow:
			array = RoundCornerRectangleShape.ComputePoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.LeftUpArrow:
			array = cxc.ailc(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.BentUpArrow:
			array = BlockArrowShape3.ComputeVertices(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.CurvedRightArrow:
			array = ChartShape2.bpqg(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.CurvedLeftArrow:
			array = ShapeDrawer.axnh(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.CurvedUpArrow:
			array = xc.qqa(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.CurvedDownArrow:
		case AutoShapeType.NotchedRightArrow:
			array = StyledShape.ComputeOutline(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.HomePlate:
			array = HomePlateShape.ComputePoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.Chevron:
			array = ArrowRibbonShape.BuildArrowPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.RightArrowCallout:
			array = BlockArrowShape2.CreateDiamondPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.DownArrowCallout:
			array = UpDownArrowShape.ComputeArrowPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.LeftArrowCallout:
			array = ArrowPolygonRenderer.ComputeArrowPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.UpArrowCallout:
			array = ArrowShape4.GetDiamondPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.CircularArrow:
			array = ArcShapeRenderer.ComputeArcPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.MathPlus:
			array = fzs.baaq(shapeRect);
			break;
		case AutoShapeType.MathMinus:
			array = jzx.ComputeDiamondPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.MathMultiply:
			array = dh.leg(shapeRect);
			break;
		case AutoShapeType.MathDivide:
		case AutoShapeType.MathEqual:
			array = buj.acbv(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.MathNotEqual:
			array = hgw.bhru(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.FlowChartDocument:
			array = WaveShape2.ComputeAnchorPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.FlowChartPunchedTape:
			array = ScrollShape.DiamondPoints(shapeRect);
			break;
		case AutoShapeType.FlowChartCollate:
			array = jsu.buvq(shapeRect);
			break;
		case AutoShapeType.FlowChartExtract:
		case AutoShapeType.FlowChartMerge:
			array = gna.bcwg(shapeRect);
			break;
		case AutoShapeType.FlowChartStoredData:
			array = CurvedBannerShape.GetAnchorPoints(shapeRect);
			break;
		case AutoShapeType.FlowChartMagneticDisk:
			array = CylinderShape2.BuildPolygonPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.FlowChartDirectAccessStorage:
			array = CylinderShape3.ComputeVertices(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.Explosion1:
			array = StarShape5.GetAnchorPoints(shapeRect);
			break;
		case AutoShapeType.Explosion2:
			array = kop.bzro(shapeRect);
			break;
		case AutoShapeType.Star5:
			array = StarShape6.ComputeVertices(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.Star6:
			array = gm.lzl(shapeRect);
			break;
		case AutoShapeType.Star7:
			array = gda.bayc(shapeRect);
			break;
		case AutoShapeType.Star8:
			array = ekq.asbi(shapeRect);
			break;
		case AutoShapeType.Star10:
			array = ddl.ajul(shapeRect);
			break;
		case AutoShapeType.Star12:
			array = StarBurstShape.GetDodecagonPoints(shapeRect);
			break;
		case AutoShapeType.Star16:
			array = ich.blti(shapeRect);
			break;
		case AutoShapeType.UpRibbon:
		case AutoShapeType.CurvedUpRibbon:
			array = ftp.azkr(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.DownRibbon:
		case AutoShapeType.CurvedDownRibbon:
			array = ShapeFrame.ComputeDiamondPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.VerticalScroll:
			array = ShapeTextRenderer.CalculatePolygon(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.HorizontalScroll:
			array = BorderRenderer.BuildDiamondPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.Wave:
			array = BorderShapeRenderer.GetDiamondPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.DoubleWave:
			array = WaveShape3.CalculateAdjustedPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.RectangularCallout:
		case AutoShapeType.RoundedRectangularCallout:
			array = cak.adpl(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.OvalCallout:
			array = ShapeCanvasPainter.ComputeAdjustedPoints(shapeRect, shape.Geometry);
			break;
		case AutoShapeType.CloudCallout:
			array = GeometryShapeRenderer.BuildArrowPoints(shapeRect, shape.Geometry);
			break;
		// Rectangle-like types and several others share the midpoint vertices of ShapeRenderer9,
		// the class DrawRectangleContent draws with.
		case AutoShapeType.Rectangle:
		case AutoShapeType.RoundedRectangle:
		case AutoShapeType.Diamond:
		case AutoShapeType.Plaque:
		case AutoShapeType.Star32:
		case AutoShapeType.FoldedCorner:
		case AutoShapeType.PictureFrame:
		case AutoShapeType.QuadArrow:
		case AutoShapeType.LeftRightArrowCallout:
		case AutoShapeType.QuadArrowCallout:
		case AutoShapeType.Star24:
		case AutoShapeType.FlowChartProcess:
		case AutoShapeType.FlowChartDecision:
		case AutoShapeType.FlowChartPredefinedProcess:
		case AutoShapeType.FlowChartInternalStorage:
		case AutoShapeType.FlowChartSort:
		case AutoShapeType.FlowChartSequentialAccessStorage:
		case AutoShapeType.FlowChartDisplay:
		case AutoShapeType.FlowChartDelay:
		case AutoShapeType.FlowChartAlternateProcess:
		case AutoShapeType.Sun:
		case AutoShapeType.DoubleBracket:
		case AutoShapeType.DoubleBrace:
		case AutoShapeType.Star4:
		case AutoShapeType.TextBox:
		case AutoShapeType.RoundSingleCornerRectangle:
		case AutoShapeType.Frame:
			array = ShapeRenderer9.GetMidpointVertices(shapeRect);
			break;
		}
		// TransformPoints changes the array in place. An empty array skips building the matrix.
		if (array.Length != 0)
		{
			CellShapeRenderer.BuildShapeMatrix(shape, shapeRect).TransformPoints(array);
		}
		return array;
	}

	/// <summary>
	/// Gives the same flip and rotation as BuildFlipMatrix, but reads the public Shape properties
	/// IsFlippedHorizontally, IsFlippedVertically and RotationAngle. The rotation centre is not
	/// passed through KeepSize.
	/// </summary>
	private static System.Drawing.Drawing2D.Matrix BuildShapeMatrix(Shape shape, RectangleF bounds)
	{
		float centerX = bounds.X + bounds.Width / 2f;
		float centerY = bounds.Y + bounds.Height / 2f;
		System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix((float)(shape.IsFlippedHorizontally ? -1 : 1), 0f, 0f, (float)(shape.IsFlippedVertically ? -1 : 1), shape.IsFlippedHorizontally ? DrawingUtils.KeepSize(centerX * 2f) : 0f, shape.IsFlippedVertically ? DrawingUtils.KeepSize(centerY * 2f) : 0f);
		matrix.RotateAt(shape.IsFlippedHorizontally ^ shape.IsFlippedVertically ? -(float)shape.RotationAngle : (float)shape.RotationAngle, new PointF(centerX, centerY));
		return matrix;
	}

	internal static void DrawKrqElement(RenderContext context, ShapeOptions2 options)
	{
		new krq(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	/// <summary>
	/// Draws a panel with a 17-unit header band, guarded like DrawPlainElement. The panel is light
	/// gray unless the fill handle has a non-None aqlz and aqmb() is false; then aqmc() gives the
	/// colour. The border, the header and the clipped caption follow.
	/// </summary>
	internal static void DrawHeaderBand(RenderContext context, ShapeOptions2 options)
	{
		if (options.shape.IsHidden || (options.GetRectangle().Width == 0f || options.GetRectangle().Height == 0f))
		{
			return;
		}
		GraphicsState state = context.Save();
		Color backColor = Color.FromArgb(240, 240, 240);
		Color headerColor = Color.FromArgb(191, 205, 219);
		if (options.GetLeftHandle().aqlz != FillType.None && !options.GetLeftHandle().aqmb())
		{
			backColor = options.GetLeftHandle().aqmc();
		}
		RectangleF bounds = options.GetRectangle();
		context.FillRectangle(new SolidBrush(backColor), bounds.X, bounds.Y, bounds.Width, bounds.Height);
		LinePen pen = ShapeGeometry.CreatePen(options.GetRightHandle());
		context.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
		float headerHeight = 17f;
		// A box shorter than 17 units gets a header as tall as the box itself.
		if (bounds.Height < headerHeight)
		{
			headerHeight = bounds.Height;
		}
		// The header is shifted one unit up and left so it covers the top and left border lines.
		// The caption is clipped to the header, and RestoreState removes the clip.
		RectangleF headerRect = new RectangleF(bounds.X - 1f, bounds.Y - 1f, bounds.Width, headerHeight);
		context.FillRectangle(new SolidBrush(headerColor), headerRect.X, headerRect.Y, headerRect.Width, headerRect.Height);
		context.SetClip(headerRect);
		ShapeGeometry.DrawTextBox(context, options, headerRect, options.GetText(), options.GetOrientation(), options.GetFont(), options.GetFontColor(), options.GetHorizontalAlignment(), options.GetVerticalAlignment(), options.GetTextDirection());
		context.RestoreState(state);
	}

	internal static void DrawHaiElement(RenderContext context, ShapeOptions2 options)
	{
		new hai(context, options.GetLeft(), options.GetTop(), options).lee();
	}

	/// <summary>
	/// Decodes the bytes returned by the CustomXmlShape's cdjz() and draws the image stretched over
	/// GetBounds(). The using blocks dispose the stream and the image once drawn. A failed cast or
	/// bad image data throws.
	/// </summary>
	internal static void DrawCustomXmlImage(RenderContext context, ShapeOptions2 options)
	{
		GraphicsState state = context.Save();
		using (MemoryStream imageStream = new MemoryStream(((CustomXmlShape)options.shape).cdjz()))
		using (Image image = Image.FromStream(imageStream))
		{
			context.DrawImage(image, options.GetBounds().X, options.GetBounds().Y, options.GetBounds().Width, options.GetBounds().Height);
		}
		context.RestoreState(state);
	}

	/// <summary>
	/// Takes a ShapeObject rather than a ShapeOptions2 and draws it with ArchTextRenderer.
	/// </summary>
	internal static void DrawGdyElement(RenderContext context, ShapeObject shape)
	{
		new ArchTextRenderer(context, shape.GetLeft(), shape.GetTop(), shape).Render();
	}
}
