/// <summary>
/// Draws text as an outlined glyph path. The text becomes a GraphicsPath, which is stroked with
/// round-joined pens of width 1 up to outlineWidth and then filled, so the fill covers the inner
/// half of each stroke. SetOutline picks either a solid color, for which a brush is made and
/// disposed on each call, or a caller's brush, which is used but never disposed here. The overloads
/// with width and height refs only measure, padding the path bounds by the outline width converted
/// to pixels.
/// </summary>
internal sealed class OutlinedTextRenderer2 : ITextDrawer
{
	protected System.Drawing.Color fillColor;

	protected System.Drawing.Color outlineColor;

	protected int outlineWidth = 2;

	protected System.Drawing.Brush fillBrush = null;

	protected bool useSolidFill = true;

	public OutlinedTextRenderer2()
	{
	}
	public void SetOutline(System.Drawing.Color fill, System.Drawing.Color outline, int width)
	{
		fillColor = fill;
		useSolidFill = true;
		outlineColor = outline;
		outlineWidth = width;
	}
	public void SetOutline(System.Drawing.Brush fill, System.Drawing.Color outline, int width)
	{
		fillBrush = fill;
		useSolidFill = false;
		outlineColor = outline;
		outlineWidth = width;
	}
	public bool DrawString(RenderContext context, System.Drawing.FontFamily family, System.Drawing.FontStyle style, int size, string text, System.Drawing.Point origin, System.Drawing.StringFormat format)
	{
		System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
		path.AddString(text, family, (int)style, (float)size, origin, format);
		// An outlineWidth of 3 strokes three times, at widths 1, 2 and 3; a value of zero or less
		// draws no outline.
		for (int width = 1; width <= outlineWidth; width++)
		{
			LinePen pen = new LinePen(outlineColor, (float)width);
			pen.SetLineJoin(System.Drawing.Drawing2D.LineJoin.Round);
			context.DrawPath(pen, path);
			pen.Dispose();
		}
		// The fill comes after the strokes so that the glyph interior stays the fill color.
		if (useSolidFill)
		{
			System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(fillColor);
			context.FillPath(brush, path);
			brush.Dispose();
		}
		else
		{
			context.FillPath(fillBrush, path);
		}
		path.Dispose();
		return true;
	}

	public bool DrawString(RenderContext context, System.Drawing.FontFamily family, System.Drawing.FontStyle style, int size, string text, System.Drawing.Rectangle bounds, System.Drawing.StringFormat format)
	{
		System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
		path.AddString(text, family, (int)style, (float)size, bounds, format);
		for (int width = 1; width <= outlineWidth; width++)
		{
			LinePen pen = new LinePen(outlineColor, (float)width);
			pen.SetLineJoin(System.Drawing.Drawing2D.LineJoin.Round);
			context.DrawPath(pen, path);
			pen.Dispose();
		}
		if (useSolidFill)
		{
			System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(fillColor);
			context.FillPath(brush, path);
			brush.Dispose();
		}
		else
		{
			context.FillPath(fillBrush, path);
		}
		path.Dispose();
		return true;
	}

	public bool DrawString(RenderContext context, System.Drawing.FontFamily family, System.Drawing.FontStyle style, int size, string text, System.Drawing.Point origin, System.Drawing.StringFormat format, ref float width, ref float height)
	{
		System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
		path.AddString(text, family, (int)style, (float)size, origin, format);
		// The origin coordinates seed the values that TryGetPathBoundsFromMax works from; a false
		// return from it or from the pixel conversion makes the whole call return false.
		width = origin.X;
		height = origin.Y;
		if (!MeasureHelper.TryGetPathBoundsFromMax(context, path, ref width, ref height))
		{
			return false;
		}
		float extraX = 0f;
		float extraY = 0f;
		if (!MeasureHelper.TryConvertToPixels(context, (float)outlineWidth, 0f, ref extraX, ref extraY))
		{
			return false;
		}
		// Both width and height grow by the horizontal pixel size of outlineWidth.
		width += extraX;
		height += extraX;
		return true;
	}

	public bool DrawString(RenderContext context, System.Drawing.FontFamily family, System.Drawing.FontStyle style, int size, string text, System.Drawing.Rectangle bounds, System.Drawing.StringFormat format, ref float width, ref float height)
	{
		System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
		path.AddString(text, family, (int)style, (float)size, bounds, format);
		// Here the rectangle's width and height seed the measurement in place of an origin.
		width = bounds.Width;
		height = bounds.Height;
		if (!MeasureHelper.TryGetPathBoundsFromMax(context, path, ref width, ref height))
		{
			return false;
		}
		float extraX = 0f;
		float extraY = 0f;
		if (!MeasureHelper.TryConvertToPixels(context, (float)outlineWidth, 0f, ref extraX, ref extraY))
		{
			return false;
		}
		width += extraX;
		height += extraX;
		return true;
	}
}
