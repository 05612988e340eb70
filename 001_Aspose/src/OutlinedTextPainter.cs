/*
 * Renders text as an outline plus a fill: the string becomes a GraphicsPath, is stroked with a
 * round-joined pen of OutlineColor and OutlineWidth, then filled with a solid FillColor or a
 * supplied brush. The two Configure methods choose the fill; the measuring overloads build the
 * same path but draw nothing, reporting a size enlarged by the outline.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;

internal sealed class OutlinedTextPainter : ITextDrawer
{
	protected Color FillColor;

	protected Color OutlineColor;

	protected int OutlineWidth;

	protected Brush FillBrush;

	protected bool UseColorFill;

	public OutlinedTextPainter()
	{
		OutlineWidth = 2;
		FillBrush = null;
		UseColorFill = true;
	}

	/// <summary>
	/// Switches to solid-colour fill; FillBrush keeps its old value but is no longer used.
	/// </summary>
	public void ConfigureColor(Color fillColor, Color outlineColor, int outlineWidth)
	{
		FillColor = fillColor;
		UseColorFill = true;
		OutlineColor = outlineColor;
		OutlineWidth = outlineWidth;
	}

	/// <summary>
	/// The brush is only stored and never disposed here, so the caller keeps ownership and must
	/// keep it usable for later draws.
	/// </summary>
	public void ConfigureBrush(Brush fillBrush, Color outlineColor, int outlineWidth)
	{
		FillBrush = fillBrush;
		UseColorFill = false;
		OutlineColor = outlineColor;
		OutlineWidth = outlineWidth;
	}

	public bool DrawString(RenderContext graphics, FontFamily family, FontStyle style, int emSize, string text, Point origin, StringFormat format)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddString(text, family, (int)style, emSize, origin, format);
		LinePen pen = new LinePen(OutlineColor, OutlineWidth);
		pen.aumb(LineJoin.Round);
		graphics.DrawPath(pen, graphicsPath);
		// The fill is painted after the outline, so it covers whatever part of the stroke falls
		// inside the glyph shapes.
		if (UseColorFill)
		{
			SolidBrush brush = new SolidBrush(FillColor);
			graphics.FillPath(brush, graphicsPath);
			brush.Dispose();
		}
		else
		{
			graphics.FillPath(FillBrush, graphicsPath);
		}
		pen.Dispose();
		graphicsPath.Dispose();
		return true;
	}

	public bool DrawString(RenderContext graphics, FontFamily family, FontStyle style, int emSize, string text, Rectangle layout, StringFormat format)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddString(text, family, (int)style, emSize, layout, format);
		LinePen pen = new LinePen(OutlineColor, OutlineWidth);
		pen.aumb(LineJoin.Round);
		graphics.DrawPath(pen, graphicsPath);
		if (UseColorFill)
		{
			SolidBrush brush = new SolidBrush(FillColor);
			graphics.FillPath(brush, graphicsPath);
			brush.Dispose();
		}
		else
		{
			graphics.FillPath(FillBrush, graphicsPath);
		}
		pen.Dispose();
		graphicsPath.Dispose();
		return true;
	}

	public bool DrawString(RenderContext graphics, FontFamily family, FontStyle style, int emSize, string text, Point origin, StringFormat format, ref float width, ref float height)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddString(text, family, (int)style, emSize, origin, format);
		// Width and height are seeded with the origin coordinates before MeasureHelper.avil
		// measures the path; if either measurement fails the method returns false.
		width = origin.X;
		height = origin.Y;
		if (!MeasureHelper.avil(graphics, graphicsPath, ref width, ref height))
		{
			return false;
		}
		float num = 0f;
		float num2 = 0f;
		if (!MeasureHelper.avil(graphics, OutlineWidth, 0f, ref num, ref num2))
		{
			return false;
		}
		// For example, a measured size of 40 by 12 with an outline amount of 2 is reported as 42
		// by 14.
		width += num;
		height += num;
		return true;
	}

	public bool DrawString(RenderContext graphics, FontFamily family, FontStyle style, int emSize, string text, Rectangle layout, StringFormat format, ref float width, ref float height)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddString(text, family, (int)style, emSize, layout, format);
		width = layout.Width;
		height = layout.Height;
		if (!MeasureHelper.avil(graphics, graphicsPath, ref width, ref height))
		{
			return false;
		}
		float num = 0f;
		float num2 = 0f;
		if (!MeasureHelper.avil(graphics, OutlineWidth, 0f, ref num, ref num2))
		{
			return false;
		}
		width += num;
		height += num;
		return true;
	}
}
