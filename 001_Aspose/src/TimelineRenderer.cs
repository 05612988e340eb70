/*
 * Renders a timeline shape onto the shape's GraphicsCanvas with System.Drawing. Render fetches a
 * TimelineLayout only for Timeline shapes, saves the canvas state and draws top to bottom:
 * DrawFrame stores the outer rectangle in bounds, which later steps use for the right edge, and
 * DrawCaption, DrawFirstLabel and DrawItems each return the y where the next part starts.
 * DrawLastLabel shares the first label's row and DrawRangeSelector comes last, before the state is
 * restored.
 */
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Draws a timeline shape.
/// </summary>
internal sealed class TimelineRenderer : ShapeBase
{
	/// <summary>
	/// Outer rectangle, set by DrawFrame and read by every later drawing step.
	/// </summary>
	private RectangleF bounds;

	/// <summary>
	/// Inset from both side edges; bounds.Right minus this is the usable right edge.
	/// </summary>
	private float horizontalPadding = 6f;

	/// <summary>
	/// Vertical gap after each row, doubled after the period labels and the item bars.
	/// </summary>
	private float verticalSpacing = 5f;

	internal TimelineRenderer(RenderContext chartData, float width, float height, ShapeOptions2 layout)
		: base(chartData, width, height, (ShapeObject)layout)
	{
	}

	internal LinePen CreatePen(Color color, float lineWeight)
	{
		LinePen pen = new LinePen(color, lineWeight);
		// Weights of 2 or more also call ApplySmoothing with HighQuality, a side effect on the
		// canvas rather than the pen; inside Render this follows the AntiAlias call.
		if (lineWeight >= 2f)
		{
			GraphicsCanvas.ApplySmoothing(SmoothingMode.HighQuality, true);
		}
		return pen;
	}

	internal override void Render()
	{
		TimelineLayout layout = null;
		// Any other shape type leaves layout null and nothing is drawn.
		if (RenderContext2.shape.MsoDrawingType == MsoDrawingType.Timeline)
		{
			TimelineShape timelineShape = (TimelineShape)RenderContext2.shape;
			layout = timelineShape.cexn();
		}
		if (layout != null)
		{
			System.Drawing.Drawing2D.GraphicsState gs = GraphicsCanvas.Save();
			GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
			// Must run first because it sets bounds, which the clip rectangle and all later steps
			// read.
			DrawFrame(layout);
			float num = bounds.X + horizontalPadding;
			float num2 = bounds.Y + verticalSpacing;
			// Padded area widened by half a unit per side: bounds 200 by 100 with padding 6 and
			// spacing 5 give a 189 by 91 clip at (X + 5.5, Y + 4.5).
			RectangleF rect = new RectangleF(num - 0.5f, num2 - 0.5f, bounds.Width + 1f - 2f * horizontalPadding, bounds.Height + 1f - 2f * verticalSpacing);
			GraphicsCanvas.SetClip(rect);
			num2 = DrawCaption(layout, num, num2);
			// Uses the same top as DrawFirstLabel so both labels share one row; only
			// DrawFirstLabel advances y.
			DrawLastLabel(layout, num2);
			num2 = DrawFirstLabel(layout, num, num2);
			num2 = DrawItems(layout, num, num2);
			DrawRangeSelector(layout, num, num2);
			GraphicsCanvas.RestoreState(gs);
		}
	}

	private void DrawRangeSelector(TimelineLayout option, float left, float top)
	{
		RectangleF rectangleF = new RectangleF(left, top, option.LeftMargin, option.LeftMargin);
		// Squares of side LeftMargin, one at left and one against the padded right edge.
		RectangleF rectangleF2 = new RectangleF(bounds.Right - horizontalPadding - option.LeftMargin, top, option.LeftMargin, option.LeftMargin);
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddRectangle(rectangleF);
		graphicsPath.AddRectangle(rectangleF2);
		LinePen pen = CreatePen(Color.Gray, 1f);
		GraphicsCanvas.DrawPath(pen, graphicsPath);
		graphicsPath.Dispose();
		// Triangles are 5 wide and 8 tall on the squares' mid-height; the left one's tip at left +
		// Gap points left, the right one mirrors it.
		PointF point = new PointF(left + option.Gap, top + option.LeftMargin / 2f);
		PointF point2 = new PointF(left + option.Gap + 5f, top - 4f + option.LeftMargin / 2f);
		PointF point3 = new PointF(left + option.Gap + 5f, top + 4f + option.LeftMargin / 2f);
		PointF point4 = new PointF(bounds.Right - horizontalPadding - option.Gap, top + option.LeftMargin / 2f);
		PointF point5 = new PointF(bounds.Right - horizontalPadding - option.Gap - 5f, top - 4f + option.LeftMargin / 2f);
		PointF point6 = new PointF(bounds.Right - horizontalPadding - option.Gap - 5f, top + 4f + option.LeftMargin / 2f);
		GraphicsPath graphicsPath2 = new GraphicsPath();
		graphicsPath2.AddPolygon(new PointF[3] { point, point2, point3 });
		graphicsPath2.AddPolygon(new PointF[3] { point4, point5, point6 });
		using (SolidBrush brush = new SolidBrush(Color.DarkGray))
		{
			GraphicsCanvas.FillPath(brush, graphicsPath2);
		}
		graphicsPath2.Dispose();
		// The range box starts RangeEnd past the left square; if its width RangeStart would pass
		// the right square, the offset is halved, e.g. left 10, LeftMargin 16, RangeEnd 100,
		// RangeStart 50 and right square at 170 give 176 > 170, so x becomes 76.
		float num = left + option.LeftMargin + option.RangeEnd;
		if (num + option.RangeStart > rectangleF2.Left)
		{
			num = left + option.LeftMargin + option.RangeEnd / 2f;
		}
		RectangleF rectangleF3 = new RectangleF(num, top, option.RangeStart, option.RangeLength);
		GraphicsPath graphicsPath3 = new GraphicsPath();
		graphicsPath3.AddRectangle(rectangleF3);
		GraphicsCanvas.DrawPath(pen, graphicsPath3);
		graphicsPath3.Dispose();
	}

	private float DrawItems(TimelineLayout option, float left, float top)
	{
		CellStyleSet item = null;
		// Row height reserved for items without LeftText; starts at 20 and then follows the last
		// measured left label.
		float num = 20f;
		int count = option.Items.Count;
		// Tracks the lowest item bottom, so the next part starts below the tallest bar.
		float num4 = top;
		for (int i = 0; i < count; i++)
		{
			item = (CellStyleSet)option.Items[i];
			float num2 = top;
			float num3 = left;
			// Only the first item may shift right, by Ratio times its width, e.g. Ratio 0.5 and
			// SecondIndex 40 move it 20; later items follow from there.
			if (i == 0 && item.Ratio != 0.0)
			{
				double num6 = item.Ratio * item.SecondIndex;
				left = (float)((double)left + num6);
			}
			// num3 is the x before any shift and becomes the x of the right text; num2 is pushed
			// down past both labels.
			DrawItemLabels(ref num, item, num3, left, ref num2);
			// Width is SecondIndex less BorderWidth, leaving a gap before the next bar; height is
			// FirstIndex.
			RectangleF rectangleF = new RectangleF(left, num2, item.SecondIndex - option.BorderWidth, (float)item.FirstIndex);
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddRectangle(rectangleF);
			// Gradient bars blend vertically from chxw's colour at the top to chxv's at the
			// bottom, both resolved through bfar against the workbook.
			if (item.HeaderStyle.IsGradient)
			{
				Color[] colors = new Color[2]
				{
			item.HeaderStyle.chxw.bfar(RenderContext2.GetWorkbook()),
			item.HeaderStyle.chxv.bfar(RenderContext2.GetWorkbook())
				};
				LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rectangleF, colors[0], colors[1], LinearGradientMode.Vertical);
				ColorBlend interpolationColors = new ColorBlend
				{
					Colors = colors,
					Positions = new float[2]
					{
				0f,
				1f
					}
				};
				linearGradientBrush.InterpolationColors = interpolationColors;
				GraphicsCanvas.FillPath(linearGradientBrush, graphicsPath);
				linearGradientBrush.Dispose();
			}
			else
			{
				using (SolidBrush brush = new SolidBrush(item.HeaderStyle.BackgroundColor))
				{
					GraphicsCanvas.FillPath(brush, graphicsPath);
				}
			}
			num2 += (float)item.FirstIndex;
			if (num2 > num4)
			{
				num4 = num2;
			}
			left += item.SecondIndex;
		}
		// E.g. a lowest bottom of 120 with spacing 5 returns 130.
		top = num4 + verticalSpacing * 2f;
		return top;
	}

	private void DrawItemLabels(ref float maxResourceNameHeight, CellStyleSet resource, float top, float left, ref float resourceLeft)
	{
		// Without LeftText the row still takes space, e.g. 20 + 5 = 25 before any label is
		// measured, keeping the bars level.
		if (string.IsNullOrEmpty(resource.LeftText))
		{
			resourceLeft += maxResourceNameHeight + verticalSpacing;
		}
		else
		{
			Aspose.Cells.Font font = resource.LeftStyle.Font;
			Font font2 = new Font(font.Name, (float)font.DoubleSize, font.cffa());
			SizeF sizeF = GraphicsCanvas.MeasureString3(resource.LeftText, font2, int.MaxValue, StringFormat.GenericTypographic);
			using (SolidBrush brush = new SolidBrush(font.Color))
			{
				GraphicsCanvas.DrawString(resource.LeftText, font2, brush, left, resourceLeft);
			}
			font2.Dispose();
			resourceLeft += sizeF.Height + verticalSpacing;
			maxResourceNameHeight = sizeF.Height;
		}
		Aspose.Cells.Font font3 = resource.bsze.Font;
		Font font4 = new Font(font3.Name, (float)font3.DoubleSize, font3.cffa());
		SizeF sizeF2 = GraphicsCanvas.MeasureString3(resource.RightText, font4, int.MaxValue, StringFormat.GenericTypographic);
		using (SolidBrush brush = new SolidBrush(font3.Color))
		{
			// The top argument is an x here: the rectangle runs from it to the padded right edge
			// and is one measured line tall.
			GraphicsCanvas.DrawString(resource.RightText, font4, brush, new RectangleF(top, resourceLeft, bounds.Right - horizontalPadding - top, sizeF2.Height));
		}
		font4.Dispose();
		resourceLeft += sizeF2.Height + verticalSpacing;
	}

	private float DrawFirstLabel(TimelineLayout option, float left, float top)
	{
		Aspose.Cells.Font font = option.FirstPeriodStyle.Font;
		Font font2 = new Font(font.Name, (float)font.DoubleSize, font.cffa());
		SizeF sizeF = GraphicsCanvas.MeasureString3(option.FirstLabel, font2, int.MaxValue, StringFormat.GenericTypographic);
		GraphicsCanvas.DrawString(option.FirstLabel, font2, new SolidBrush(font.Color), left, top);
		// Only this label's height is counted; DrawLastLabel on the same row does not move y.
		top += sizeF.Height + verticalSpacing * 2f;
		return top;
	}

	private void DrawLastLabel(TimelineLayout option, float top)
	{
		Aspose.Cells.Font font = option.SecondPeriodStyle.Font;
		Font font2 = new Font(font.Name, (float)font.DoubleSize, font.cffa());
		SizeF sizeF = GraphicsCanvas.MeasureString3(option.LastLabel, font2, int.MaxValue, StringFormat.GenericTypographic);
		// Right-aligned by taking the measured width off the padded right edge.
		GraphicsCanvas.DrawString(option.LastLabel, font2, new SolidBrush(font.Color), bounds.Right - horizontalPadding - sizeF.Width, top);
	}

	private float DrawCaption(TimelineLayout option, float left, float top)
	{
		Aspose.Cells.Font font = option.HeaderRowStyle.Font;
		Font font2 = new Font(font.Name, (float)font.DoubleSize, font.cffa());
		SizeF sizeF = GraphicsCanvas.MeasureString3(option.Caption, font2, int.MaxValue, StringFormat.GenericTypographic);
		GraphicsCanvas.DrawString(option.Caption, font2, new SolidBrush(font.Color), left, top);
		top += sizeF.Height + verticalSpacing;
		Color color = option.WholeTableStyle.Borders[Aspose.Cells.BorderType.LeftBorder].Color;
		// The rule spans to the padded right edge with the weight from berj; as with any pen,
		// weights of 2 or more also change smoothing.
		GraphicsCanvas.DrawLine(CreatePen(color, RenderContext2.GetRightHandle().berj()), left, top, bounds.Right - horizontalPadding, top);
		top += verticalSpacing;
		return top;
	}

	private void DrawFrame(TimelineLayout option)
	{
		bounds = new RectangleF(RenderContext2.GetBounds().X, RenderContext2.GetBounds().Y, option.Width, option.Height);
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddRectangle(bounds);
		Color color = option.WholeTableStyle.Borders[Aspose.Cells.BorderType.LeftBorder].Color;
		LinePen pen = CreatePen(color, 2f);
		GraphicsCanvas.DrawPath(pen, graphicsPath);
		GraphicsCanvas.FillPath(new SolidBrush(option.WholeTableStyle.BackgroundColor), graphicsPath);
	}
}
