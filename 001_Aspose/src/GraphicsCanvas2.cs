/*
 * Wraps a System.Drawing Graphics target behind the RenderContext interface, so rendering code can
 * draw, fill, clip, transform and measure without touching Graphics directly. Almost every method
 * forwards straight to the target. The exceptions are brushes and text. Brushes that implement
 * IBrushFactory are swapped for the brush they create, and text passed with a StringFormat may be
 * extended before drawing. Measuring goes through GetGraphics, which uses a separate measuring
 * Graphics when one is set and the target otherwise. Subclasses supply the page lifecycle, bitmap
 * output, print options and disposal, and may override the smoothing and hinting hooks.
 */
using Aspose.Cells;
using Aspose.Cells.Rendering;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

/// <summary>
/// Subclasses must supply the page, bitmap, options and disposal members. This base class keeps
/// only the shared drawing state held in the fields below.
/// </summary>
internal abstract class GraphicsCanvas2 : RenderContext, IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected Graphics graphics;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected ITextMeasurer textMeasurer;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Graphics measureGraphics;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected AbstractTextRenderer textRenderer;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private IWarningCallback warningCallback;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Matrix savedTransform;

	/// <summary>
	/// None of these abstract members is called from this base class, so their order of use is set
	/// by subclasses and callers.
	/// </summary>
	public abstract ImageOrPrintOptions GetPrintOptions();

	public abstract void BeginPage();

	public abstract Bitmap RenderBitmap();

	public abstract void EndPage();

	public abstract void Dispose();

	/// <summary>
	/// Only WarningCallback is read from options, and null options are accepted. The graphics and
	/// pageHolder arguments are stored as given, with no null check.
	/// </summary>
	public GraphicsCanvas2(Graphics graphics, ImageOrPrintOptions options, AbstractTextRenderer pageHolder)
	{
		this.graphics = graphics;
		textRenderer = pageHolder;
		if (options != null)
		{
			warningCallback = options.WarningCallback;
		}
	}

	/// <summary>
	/// Measuring calls go through here while drawing calls use the graphics field directly, so text
	/// can be measured against one Graphics and drawn on another.
	/// </summary>
	internal Graphics GetGraphics()
	{
		if (measureGraphics == null)
		{
			return graphics;
		}
		return measureGraphics;
	}

	/// <summary>
	/// Ignores its arguments, so markers have no effect on this canvas.
	/// </summary>
	public void Annotate(RectangleF rc, string marker)
	{
	}

	/// <summary>
	/// Returns the measurer last given to the setter overload below, or null if none was given.
	/// </summary>
	public ITextMeasurer ActiveSettings()
	{
		return textMeasurer;
	}

	public void ActiveSettings(ITextMeasurer borderRep)
	{
		textMeasurer = borderRep;
	}

	/// <summary>
	/// Always returns the drawing target, even when GetGraphics would return the measuring Graphics
	/// instead.
	/// </summary>
	public Graphics GetTargetGraphics()
	{
		return graphics;
	}

	public AbstractTextRenderer GetContext()
	{
		return textRenderer;
	}

	public void Clear(Color color)
	{
		graphics.Clear(color);
	}

	/// <summary>
	/// Each Draw* overload that takes a LinePen converts it to a Pen through GetPen and forwards
	/// its other arguments unchanged. Argument checks are therefore those of the matching Graphics
	/// method.
	/// </summary>
	public void DrawArc(LinePen penRep, Rectangle rect, float startAngle, float sweepAngle)
	{
		graphics.DrawArc(penRep.GetPen(), rect, startAngle, sweepAngle);
	}

	public void DrawArc(LinePen penRep, RectangleF rect, float startAngle, float sweepAngle)
	{
		graphics.DrawArc(penRep.GetPen(), rect, startAngle, sweepAngle);
	}

	public void DrawArc(LinePen penRep, int x, int y, int width, int height, int startAngle, int sweepAngle)
	{
		graphics.DrawArc(penRep.GetPen(), x, y, width, height, startAngle, sweepAngle);
	}

	public void DrawArc(LinePen penRep, float x, float y, float width, float height, float startAngle, float sweepAngle)
	{
		graphics.DrawArc(penRep.GetPen(), x, y, width, height, startAngle, sweepAngle);
	}

	public void DrawBezier(LinePen penRep, Point pt1, Point pt2, Point pt3, Point pt4)
	{
		graphics.DrawBezier(penRep.GetPen(), pt1, pt2, pt3, pt4);
	}

	public void DrawBezier(LinePen penRep, PointF pt1, PointF pt2, PointF pt3, PointF pt4)
	{
		graphics.DrawBezier(penRep.GetPen(), pt1, pt2, pt3, pt4);
	}

	public void DrawBezier(LinePen penRep, float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
	{
		graphics.DrawBezier(penRep.GetPen(), x1, y1, x2, y2, x3, y3, x4, y4);
	}

	public void DrawBeziers(LinePen penRep, Point[] points)
	{
		graphics.DrawBeziers(penRep.GetPen(), points);
	}

	public void DrawBeziers(LinePen penRep, PointF[] points)
	{
		graphics.DrawBeziers(penRep.GetPen(), points);
	}

	public void DrawClosedCurve(LinePen penRep, Point[] points)
	{
		graphics.DrawClosedCurve(penRep.GetPen(), points);
	}

	public void DrawClosedCurve(LinePen penRep, PointF[] points)
	{
		graphics.DrawClosedCurve(penRep.GetPen(), points);
	}

	public void DrawClosedCurve(LinePen penRep, Point[] points, float tension, FillMode fillMode)
	{
		graphics.DrawClosedCurve(penRep.GetPen(), points, tension, fillMode);
	}

	public void DrawClosedCurve(LinePen penRep, PointF[] points, float tension, FillMode fillMode)
	{
		graphics.DrawClosedCurve(penRep.GetPen(), points, tension, fillMode);
	}

	public void DrawCurve(LinePen penRep, Point[] points)
	{
		graphics.DrawCurve(penRep.GetPen(), points);
	}

	public void DrawCurve(LinePen penRep, PointF[] points)
	{
		graphics.DrawCurve(penRep.GetPen(), points);
	}

	public void DrawCurve(LinePen penRep, Point[] points, float tension)
	{
		graphics.DrawCurve(penRep.GetPen(), points, tension);
	}

	public void DrawCurve(LinePen penRep, PointF[] points, float tension)
	{
		graphics.DrawCurve(penRep.GetPen(), points, tension);
	}

	public void DrawCurve(LinePen penRep, PointF[] points, int offset, int numberOfSegments)
	{
		graphics.DrawCurve(penRep.GetPen(), points, offset, numberOfSegments);
	}

	public void DrawCurve(LinePen penRep, Point[] points, int offset, int numberOfSegments, float tension)
	{
		graphics.DrawCurve(penRep.GetPen(), points, offset, numberOfSegments, tension);
	}

	public void DrawCurve(LinePen penRep, PointF[] points, int offset, int numberOfSegments, float tension)
	{
		graphics.DrawCurve(penRep.GetPen(), points, offset, numberOfSegments, tension);
	}

	public void DrawEllipse(LinePen penRep, Rectangle rect)
	{
		graphics.DrawEllipse(penRep.GetPen(), rect);
	}

	public void DrawEllipse(LinePen penRep, RectangleF rect)
	{
		graphics.DrawEllipse(penRep.GetPen(), rect);
	}

	public void DrawEllipse(LinePen penRep, int x, int y, int width, int height)
	{
		graphics.DrawEllipse(penRep.GetPen(), x, y, width, height);
	}

	public void DrawEllipse(LinePen penRep, float x, float y, float width, float height)
	{
		graphics.DrawEllipse(penRep.GetPen(), x, y, width, height);
	}

	public void DrawImage(Image image, Point point)
	{
		graphics.DrawImage(image, point);
	}

	public void DrawImage(Image image, PointF point)
	{
		graphics.DrawImage(image, point);
	}

	public void DrawImage(Image image, Rectangle rect)
	{
		graphics.DrawImage(image, rect);
	}

	public void DrawImage(Image image, RectangleF rect)
	{
		graphics.DrawImage(image, rect);
	}

	public void DrawImage(Image image, int x, int y)
	{
		graphics.DrawImage(image, x, y);
	}

	public void DrawImage(Image image, float x, float y)
	{
		graphics.DrawImage(image, x, y);
	}

	/// <summary>
	/// Skips the call only when width and height are both zero. A call with one zero side, such as
	/// width 0 and height 5, still reaches Graphics.DrawImage.
	/// </summary>
	public void DrawImage(Image image, int x, int y, int width, int height)
	{
		if (width != 0 || height != 0)
		{
			graphics.DrawImage(image, x, y, width, height);
		}
	}

	/// <summary>
	/// This uses the same rule as the integer overload, with exact float comparison: a width of
	/// 0.0001f counts as non-zero and is drawn.
	/// </summary>
	public void DrawImage(Image image, float x, float y, float width, float height)
	{
		if (width != 0f || height != 0f)
		{
			graphics.DrawImage(image, x, y, width, height);
		}
	}

	/// <summary>
	/// Unlike the two sized overloads above, the source-rectangle overloads pass zero sizes through
	/// without any check.
	/// </summary>
	public void DrawImage(Image image, Rectangle destRect, float srcX, float srcY, float srcWidth, float srcHeight, GraphicsUnit srcUnit)
	{
		graphics.DrawImage(image, destRect, srcX, srcY, srcWidth, srcHeight, srcUnit);
	}

	public void DrawImage(Image image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit srcUnit)
	{
		graphics.DrawImage(image, destRect, srcX, srcY, srcWidth, srcHeight, srcUnit);
	}

	public void DrawImage(Image image, Rectangle destRect, Rectangle srcRect, GraphicsUnit srcUnit)
	{
		graphics.DrawImage(image, destRect, srcRect, srcUnit);
	}

	public void DrawImage(Image image, RectangleF destRect, RectangleF srcRect, GraphicsUnit srcUnit)
	{
		graphics.DrawImage(image, destRect, srcRect, srcUnit);
	}

	public void DrawImage(Image image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit srcUnit, ImageAttributes imageAttr)
	{
		graphics.DrawImage(image, destRect, srcX, srcY, srcWidth, srcHeight, srcUnit, imageAttr);
	}

	public void DrawLine(LinePen penRep, Point pt1, Point pt2)
	{
		graphics.DrawLine(penRep.GetPen(), pt1, pt2);
	}

	public void DrawLine(LinePen penRep, PointF pt1, PointF pt2)
	{
		graphics.DrawLine(penRep.GetPen(), pt1, pt2);
	}

	public void DrawLine(LinePen penRep, int x1, int y1, int x2, int y2)
	{
		graphics.DrawLine(penRep.GetPen(), x1, y1, x2, y2);
	}

	public void DrawLine(LinePen penRep, float x1, float y1, float x2, float y2)
	{
		graphics.DrawLine(penRep.GetPen(), x1, y1, x2, y2);
	}

	public void DrawLines(LinePen penRep, Point[] points)
	{
		graphics.DrawLines(penRep.GetPen(), points);
	}

	public void DrawLines(LinePen penRep, PointF[] points)
	{
		graphics.DrawLines(penRep.GetPen(), points);
	}

	public void DrawPath(LinePen penRep, GraphicsPath path)
	{
		graphics.DrawPath(penRep.GetPen(), path);
	}

	public void DrawPie(LinePen penRep, Rectangle rect, float startAngle, float sweepAngle)
	{
		graphics.DrawPie(penRep.GetPen(), rect, startAngle, sweepAngle);
	}

	public void DrawPie(LinePen penRep, RectangleF rect, float startAngle, float sweepAngle)
	{
		graphics.DrawPie(penRep.GetPen(), rect, startAngle, sweepAngle);
	}

	public void DrawPie(LinePen penRep, int x, int y, int width, int height, int startAngle, int sweepAngle)
	{
		graphics.DrawPie(penRep.GetPen(), x, y, width, height, startAngle, sweepAngle);
	}

	public void DrawPie(LinePen penRep, float x, float y, float width, float height, float startAngle, float sweepAngle)
	{
		graphics.DrawPie(penRep.GetPen(), x, y, width, height, startAngle, sweepAngle);
	}

	public void DrawPolygon(LinePen penRep, Point[] points)
	{
		graphics.DrawPolygon(penRep.GetPen(), points);
	}

	public void DrawPolygon(LinePen penRep, PointF[] points)
	{
		graphics.DrawPolygon(penRep.GetPen(), points);
	}

	public void DrawRectangle(LinePen penRep, Rectangle rect)
	{
		graphics.DrawRectangle(penRep.GetPen(), rect);
	}

	public void DrawRectangle(LinePen penRep, int x, int y, int width, int height)
	{
		graphics.DrawRectangle(penRep.GetPen(), x, y, width, height);
	}

	public void DrawRectangle(LinePen penRep, float x, float y, float width, float height)
	{
		graphics.DrawRectangle(penRep.GetPen(), x, y, width, height);
	}

	public void DrawRectangles(LinePen penRep, Rectangle[] rects)
	{
		graphics.DrawRectangles(penRep.GetPen(), rects);
	}

	public void DrawRectangles(LinePen penRep, RectangleF[] rects)
	{
		graphics.DrawRectangles(penRep.GetPen(), rects);
	}

	/// <summary>
	/// Returns the font it was given, and the text argument is unused. Reading Name dereferences
	/// the font, so a null font fails here before any drawing starts.
	/// </summary>
	private Font ResolveFont(string text, Font font)
	{
		_ = font.Name;
		return font;
	}

	/// <summary>
	/// Every DrawString overload runs the font through ResolveFont and the brush through
	/// ResolveBrush. Only the overloads that take a StringFormat also pass the text through
	/// AdjustTrailingText.
	/// </summary>
	public void DrawString(string text, Font font, Brush brush, PointF point)
	{
		font = ResolveFont(text, font);
		graphics.DrawString(text, font, ResolveBrush(brush), point);
	}

	public void DrawString(string text, Font font, Brush brush, RectangleF layoutRectangle)
	{
		font = ResolveFont(text, font);
		graphics.DrawString(text, font, ResolveBrush(brush), layoutRectangle);
	}

	/// <summary>
	/// AdjustTrailingText may set a flag on format, so the caller's own StringFormat instance can
	/// come back changed after this call.
	/// </summary>
	public void DrawString(string text, Font font, Brush brush, PointF point, StringFormat format)
	{
		font = ResolveFont(text, font);
		string text2 = AdjustTrailingText(text, format);
		graphics.DrawString(text2, font, ResolveBrush(brush), point, format);
	}

	public void DrawString(string text, Font font, Brush brush, RectangleF layoutRectangle, StringFormat format)
	{
		font = ResolveFont(text, font);
		string text2 = AdjustTrailingText(text, format);
		graphics.DrawString(text2, font, ResolveBrush(brush), layoutRectangle, format);
	}

	public void DrawString(string text, Font font, Brush brush, float x, float y)
	{
		font = ResolveFont(text, font);
		graphics.DrawString(text, font, ResolveBrush(brush), x, y);
	}

	public void DrawString(string text, Font font, Brush brush, float x, float y, StringFormat format)
	{
		font = ResolveFont(text, font);
		string text2 = AdjustTrailingText(text, format);
		graphics.DrawString(text2, font, ResolveBrush(brush), x, y, format);
	}

	/// <summary>
	/// Converts the integer rectangle to RectangleF, so (10, 20, 30, 40) becomes (10f, 20f, 30f,
	/// 40f). It then delegates to the RectangleF overload, which runs ResolveFont and ResolveBrush
	/// again on the already resolved values.
	/// </summary>
	public void DrawString(string text, Font font, Brush brush, Rectangle layoutRectangle)
	{
		font = ResolveFont(text, font);
		RectangleF layoutRectangle2 = new RectangleF(layoutRectangle.X, layoutRectangle.Y, layoutRectangle.Width, layoutRectangle.Height);
		DrawString(text, font, ResolveBrush(brush), layoutRectangle2);
	}

	/// <summary>
	/// Uses the same conversion as the overload above. The format goes along with it, so
	/// AdjustTrailingText runs once, inside the RectangleF overload.
	/// </summary>
	public void DrawString(string text, Font font, Brush brush, Rectangle layoutRectangle, StringFormat format)
	{
		font = ResolveFont(text, font);
		RectangleF layoutRectangle2 = new RectangleF(layoutRectangle.X, layoutRectangle.Y, layoutRectangle.Width, layoutRectangle.Height);
		DrawString(text, font, ResolveBrush(brush), layoutRectangle2, format);
	}

	/// <summary>
	/// Null text, or text without the looked-up ending, comes back as the same string. Matching
	/// text gets a second looked-up string appended. On Unix the format also gains
	/// MeasureTrailingSpaces, which is OR-ed in and never cleared here, so it stays set on that
	/// StringFormat for later calls.
	/// </summary>
	private string AdjustTrailingText(string value, StringFormat format)
	{
		string text = value;
		if (text != null && text.EndsWith(StringTable.GetString(-301373166)))
		{
			text += StringTable.GetString(-301394045);
			if (PlatformProbe.IsUnix())
			{
				format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
			}
		}
		return text;
	}

	/// <summary>
	/// Removes rect from the target's current clip region. IntersectClip and SetClip below change
	/// that same region.
	/// </summary>
	public void ExcludeClip(Rectangle rect)
	{
		graphics.ExcludeClip(rect);
	}

	public void ExcludeClip(Region region)
	{
		graphics.ExcludeClip(region);
	}

	/// <summary>
	/// Every Fill* overload resolves the brush first, so a factory brush is replaced by whatever
	/// CreateBrush returns on each call. That resulting brush is not disposed here.
	/// </summary>
	public void FillClosedCurve(Brush brush, Point[] points)
	{
		graphics.FillClosedCurve(ResolveBrush(brush), points);
	}

	public void FillClosedCurve(Brush brush, PointF[] points)
	{
		graphics.FillClosedCurve(ResolveBrush(brush), points);
	}

	public void FillClosedCurve(Brush brush, Point[] points, FillMode fillMode)
	{
		graphics.FillClosedCurve(ResolveBrush(brush), points, fillMode);
	}

	public void FillClosedCurve(Brush brush, PointF[] points, FillMode fillMode)
	{
		graphics.FillClosedCurve(ResolveBrush(brush), points, fillMode);
	}

	public void FillClosedCurve(Brush brush, Point[] points, FillMode fillMode, float tension)
	{
		graphics.FillClosedCurve(ResolveBrush(brush), points, fillMode, tension);
	}

	public void FillClosedCurve(Brush brush, PointF[] points, FillMode fillMode, float tension)
	{
		graphics.FillClosedCurve(ResolveBrush(brush), points, fillMode, tension);
	}

	public void FillEllipse(Brush brush, Rectangle rect)
	{
		graphics.FillEllipse(ResolveBrush(brush), rect);
	}

	public void FillEllipse(Brush brush, RectangleF rect)
	{
		graphics.FillEllipse(ResolveBrush(brush), rect);
	}

	public void FillEllipse(Brush brush, int x, int y, int width, int height)
	{
		graphics.FillEllipse(ResolveBrush(brush), x, y, width, height);
	}

	public void FillEllipse(Brush brush, float x, float y, float width, float height)
	{
		graphics.FillEllipse(ResolveBrush(brush), x, y, width, height);
	}

	public void FillPath(Brush brush, GraphicsPath path)
	{
		graphics.FillPath(ResolveBrush(brush), path);
	}

	public void FillPie(Brush brush, Rectangle rect, float startAngle, float sweepAngle)
	{
		graphics.FillPie(ResolveBrush(brush), rect, startAngle, sweepAngle);
	}

	public void FillPie(Brush brush, int x, int y, int width, int height, int startAngle, int sweepAngle)
	{
		graphics.FillPie(ResolveBrush(brush), x, y, width, height, startAngle, sweepAngle);
	}

	public void FillPie(Brush brush, float x, float y, float width, float height, float startAngle, float sweepAngle)
	{
		graphics.FillPie(ResolveBrush(brush), x, y, width, height, startAngle, sweepAngle);
	}

	public void FillPolygon(Brush brush, Point[] points)
	{
		graphics.FillPolygon(ResolveBrush(brush), points);
	}

	public void FillPolygon(Brush brush, PointF[] points)
	{
		graphics.FillPolygon(ResolveBrush(brush), points);
	}

	public void FillPolygon(Brush brush, Point[] points, FillMode fillMode)
	{
		graphics.FillPolygon(ResolveBrush(brush), points, fillMode);
	}

	public void FillPolygon(Brush brush, PointF[] points, FillMode fillMode)
	{
		graphics.FillPolygon(ResolveBrush(brush), points, fillMode);
	}

	public void FillRectangle(Brush brush, Rectangle rect)
	{
		graphics.FillRectangle(ResolveBrush(brush), rect);
	}

	public void FillRectangle(Brush brush, RectangleF rect)
	{
		graphics.FillRectangle(ResolveBrush(brush), rect);
	}

	public void FillRectangle(Brush brush, int x, int y, int width, int height)
	{
		graphics.FillRectangle(ResolveBrush(brush), x, y, width, height);
	}

	public void FillRectangle(Brush brush, float x, float y, float width, float height)
	{
		graphics.FillRectangle(ResolveBrush(brush), x, y, width, height);
	}

	public void FillRectangles(Brush brush, Rectangle[] rects)
	{
		graphics.FillRectangles(ResolveBrush(brush), rects);
	}

	public void FillRectangles(Brush brush, RectangleF[] rects)
	{
		graphics.FillRectangles(ResolveBrush(brush), rects);
	}

	public void FillRegion(Brush brush, Region region)
	{
		graphics.FillRegion(ResolveBrush(brush), region);
	}

	/// <summary>
	/// Only flushes pending operations on the target. Clip, transform and all other settings stay
	/// as they are.
	/// </summary>
	public void ResetState()
	{
		graphics.Flush();
	}

	public void Flush(FlushIntention intention)
	{
		graphics.Flush(intention);
	}

	public Color GetNearestColor(Color color)
	{
		return graphics.GetNearestColor(color);
	}

	public void IntersectClip(Rectangle rect)
	{
		graphics.IntersectClip(rect);
	}

	public void IntersectClip(RectangleF rect)
	{
		graphics.IntersectClip(rect);
	}

	public void IntersectClip(Region region)
	{
		graphics.IntersectClip(region);
	}

	/// <summary>
	/// Each IsVisible overload with arguments tests against the target's visible clip region, in
	/// the target's current coordinates.
	/// </summary>
	public bool IsVisible(Point point)
	{
		return graphics.IsVisible(point);
	}

	public bool IsVisible(PointF point)
	{
		return graphics.IsVisible(point);
	}

	public bool IsVisible(Rectangle rect)
	{
		return graphics.IsVisible(rect);
	}

	public bool IsVisible(RectangleF rect)
	{
		return graphics.IsVisible(rect);
	}

	public bool IsVisible(int x, int y)
	{
		return graphics.IsVisible(x, y);
	}

	public bool IsVisible(float x, float y)
	{
		return graphics.IsVisible(x, y);
	}

	public bool IsVisible(int x, int y, int width, int height)
	{
		return graphics.IsVisible(x, y, width, height);
	}

	public bool IsVisible(float x, float y, float width, float height)
	{
		return graphics.IsVisible(x, y, width, height);
	}

	/// <summary>
	/// Measures through GetGraphics, so the result comes from the measuring Graphics when one is
	/// set. Every MeasureString variant below does the same.
	/// </summary>
	public Region[] MeasureCharacterRanges2(string text, Font font, RectangleF layoutRect, StringFormat stringFormat)
	{
		return GetGraphics().MeasureCharacterRanges(text, font, layoutRect, stringFormat);
	}

	public SizeF MeasureString8(string text, Font font)
	{
		return GetGraphics().MeasureString(text, font);
	}

	public SizeF MeasureString7(string text, Font font, SizeF layoutArea)
	{
		return GetGraphics().MeasureString(text, font, layoutArea);
	}

	public SizeF MeasureString6(string text, Font font, int width)
	{
		return GetGraphics().MeasureString(text, font, width);
	}

	public SizeF MeasureString5(string text, Font font, PointF origin, StringFormat stringFormat)
	{
		return GetGraphics().MeasureString(text, font, origin, stringFormat);
	}

	public SizeF MeasureString4(string text, Font font, SizeF layoutArea, StringFormat stringFormat)
	{
		return GetGraphics().MeasureString(text, font, layoutArea, stringFormat);
	}

	public SizeF MeasureString3(string text, Font font, int width, StringFormat format)
	{
		return GetGraphics().MeasureString(text, font, width, format);
	}

	/// <summary>
	/// The charactersFitted and linesFilled values come straight from Graphics.MeasureString for
	/// the given layoutArea and format.
	/// </summary>
	public SizeF MeasureString2(string text, Font font, SizeF layoutArea, StringFormat stringFormat, out int charactersFitted, out int linesFilled)
	{
		return GetGraphics().MeasureString(text, font, layoutArea, stringFormat, out charactersFitted, out linesFilled);
	}

	/// <summary>
	/// Transform changes apply only to the target and are not recorded in savedTransform. Call
	/// SaveTransform to make Restore return to a chosen matrix.
	/// </summary>
	public void MultiplyTransform(Matrix matrix)
	{
		graphics.MultiplyTransform(matrix);
	}

	public void MultiplyTransform(Matrix matrix, MatrixOrder order)
	{
		graphics.MultiplyTransform(matrix, order);
	}

	/// <summary>
	/// Resets only the clip. The transform, page unit and other settings are kept.
	/// </summary>
	public void Reset()
	{
		graphics.ResetClip();
	}

	/// <summary>
	/// Does nothing until SaveTransform has stored a matrix. After that, every call reapplies the
	/// same stored matrix.
	/// </summary>
	public void Restore()
	{
		if (savedTransform != null)
		{
			graphics.Transform = savedTransform;
		}
	}

	/// <summary>
	/// Keeps a clone so the caller may change or dispose its own matrix afterwards. The previous
	/// clone is disposed only after the new one is stored, so if Clone throws, the old saved matrix
	/// stays in place and usable.
	/// </summary>
	internal void SaveTransform(Matrix matrix)
	{
		Matrix previous = savedTransform;
		savedTransform = matrix.Clone();
		previous?.Dispose();
	}

	/// <summary>
	/// Pairs with Save below: state must be a value returned by Save on this same target.
	/// </summary>
	public void RestoreState(GraphicsState state)
	{
		graphics.Restore(state);
	}

	public void RotateTransform(float angle)
	{
		graphics.RotateTransform(angle);
	}

	public void RotateTransform(float angle, MatrixOrder order)
	{
		graphics.RotateTransform(angle, order);
	}

	public GraphicsState Save()
	{
		return graphics.Save();
	}

	public void ScaleTransform(float sx, float sy)
	{
		graphics.ScaleTransform(sx, sy);
	}

	public void ScaleTransform(float sx, float sy, MatrixOrder order)
	{
		graphics.ScaleTransform(sx, sy, order);
	}

	public void SetClip(GraphicsPath path)
	{
		graphics.SetClip(path);
	}

	/// <summary>
	/// Copies the clip from another canvas's target Graphics, not from its measuring one. Any other
	/// RenderContext, and also null (which fails the type test), throws InvalidOperationException.
	/// </summary>
	public void SetClip(RenderContext g)
	{
		if (g is GraphicsCanvas2)
		{
			graphics.SetClip(((GraphicsCanvas2)g).GetTargetGraphics());
			return;
		}
		throw new InvalidOperationException();
	}

	public void SetClip(Rectangle rect)
	{
		graphics.SetClip(rect);
	}

	public void SetClip(RectangleF rect)
	{
		graphics.SetClip(rect);
	}

	public void SetClip(GraphicsPath path, CombineMode combineMode)
	{
		graphics.SetClip(path, combineMode);
	}

	/// <summary>
	/// Follows the same type rule as the overload above, but combines the clip using combineMode
	/// instead of replacing it.
	/// </summary>
	public void SetClip(RenderContext g, CombineMode combineMode)
	{
		if (g is GraphicsCanvas2)
		{
			graphics.SetClip(((GraphicsCanvas2)g).GetTargetGraphics(), combineMode);
			return;
		}
		throw new InvalidOperationException();
	}

	public void SetClip(Rectangle rect, CombineMode combineMode)
	{
		graphics.SetClip(rect, combineMode);
	}

	public void SetClip(RectangleF rect, CombineMode combineMode)
	{
		graphics.SetClip(rect, combineMode);
	}

	public void SetClip(Region region, CombineMode combineMode)
	{
		graphics.SetClip(region, combineMode);
	}

	public void TranslateClip(int dx, int dy)
	{
		graphics.TranslateClip(dx, dy);
	}

	public void TranslateClip(float dx, float dy)
	{
		graphics.TranslateClip(dx, dy);
	}

	public void TranslateTransform(float dx, float dy)
	{
		graphics.TranslateTransform(dx, dy);
	}

	public void TranslateTransform(float dx, float dy, MatrixOrder order)
	{
		graphics.TranslateTransform(dx, dy, order);
	}

	public Region Clip()
	{
		return graphics.Clip;
	}

	public void Clip(Region value)
	{
		graphics.Clip = value;
	}

	/// <summary>
	/// Returns ClipBounds of the target. ClipBounds() further down returns VisibleClipBounds
	/// instead.
	/// </summary>
	public RectangleF Bounds()
	{
		return graphics.ClipBounds;
	}

	/// <summary>
	/// Returns the target's DpiX value; OffsetY below returns DpiY.
	/// </summary>
	public float OffsetX()
	{
		return graphics.DpiX;
	}

	public float OffsetY()
	{
		return graphics.DpiY;
	}

	/// <summary>
	/// Returns the target's IsClipEmpty value, while IsEmpty below returns IsVisibleClipEmpty.
	/// </summary>
	public bool IsVisible()
	{
		return graphics.IsClipEmpty;
	}

	public bool IsEmpty()
	{
		return graphics.IsVisibleClipEmpty;
	}

	public GraphicsUnit Unit()
	{
		return graphics.PageUnit;
	}

	public void PageUnit(GraphicsUnit value)
	{
		graphics.PageUnit = value;
	}

	public float PageScale()
	{
		return graphics.PageScale;
	}

	public void PageScale(float value)
	{
		graphics.PageScale = value;
	}

	public Point Origin()
	{
		return graphics.RenderingOrigin;
	}

	public void RenderingOrigin(Point value)
	{
		graphics.RenderingOrigin = value;
	}

	public SmoothingMode Smoothing()
	{
		return graphics.SmoothingMode;
	}

	public void SmoothingMode(SmoothingMode value)
	{
		graphics.SmoothingMode = value;
	}

	public System.Drawing.Text.TextRenderingHint TextHint()
	{
		return graphics.TextRenderingHint;
	}

	public void TextRenderingHint(System.Drawing.Text.TextRenderingHint value)
	{
		graphics.TextRenderingHint = value;
	}

	public Matrix Transform()
	{
		return graphics.Transform;
	}

	public void Transform(Matrix value)
	{
		graphics.Transform = value;
	}

	public RectangleF ClipBounds()
	{
		return graphics.VisibleClipBounds;
	}

	public CompositingQuality Quality()
	{
		return graphics.CompositingQuality;
	}

	public void CompositingQuality(CompositingQuality value)
	{
		graphics.CompositingQuality = value;
	}

	/// <summary>
	/// Returns the target's TextContrast value, the same property that TextContrast(int) sets.
	/// </summary>
	public int SaveCount()
	{
		return graphics.TextContrast;
	}

	public void TextContrast(int value)
	{
		graphics.TextContrast = value;
	}

	/// <summary>
	/// Brushes implementing IBrushFactory are replaced by the result of CreateBrush. Any other
	/// brush, including null, passes through unchanged, so the Graphics call decides what happens
	/// with null.
	/// </summary>
	private Brush ResolveBrush(Brush brush)
	{
		if (brush is IBrushFactory)
		{
			return ((IBrushFactory)brush).CreateBrush();
		}
		return brush;
	}

	/// <summary>
	/// This is a no-op here. Unlike the SmoothingMode setter, it changes nothing on the target
	/// unless a subclass overrides it.
	/// </summary>
	public virtual void ApplySmoothing(SmoothingMode value, bool bestQuality)
	{
	}

	/// <summary>
	/// This is a no-op here as well. The TextRenderingHint setter is the path that actually changes
	/// the target.
	/// </summary>
	public virtual void ApplyTextHinting(System.Drawing.Text.TextRenderingHint value, bool bestQuality)
	{
	}
}
