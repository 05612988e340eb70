/*
 * Base for drawing back ends. Subclasses implement fill, stroke, outline and clip operations on
 * points, rectangles, polygons, paths and image data. Shared drawing state lives in the
 * ImageReader given at construction, and the protected helpers read and write that reader's
 * format, info reader and current point. As a result, all commands built on one reader share a
 * single pen position and format.
 */
using System.Drawing;

internal abstract class DrawingCommandBase
{
	internal DrawingCommandBase(ImageReader reader)
	{
		this.reader = reader;
	}

	[BoolFlag(true)]
	internal abstract void Fill(PointF point, string text);

	[BoolFlag(true)]
	internal abstract void Stroke(PointF point, string text);

	[BoolFlag(true)]
	internal abstract void Fill(PointF point, Color color);

	[BoolFlag(true)]
	internal abstract void Fill(PointF point);

	[BoolFlag(true)]
	internal abstract void Fill(RectangleF rect);

	[BoolFlag(true)]
	internal abstract void Stroke(RectangleF rect);

	[BoolFlag(true)]
	internal abstract void Fill(PointF[] points);

	[BoolFlag(true)]
	internal abstract void Stroke(PointF[] points);

	[BoolFlag(true)]
	internal abstract void Fill(PointF[][] paths);

	[BoolFlag(true)]
	internal abstract void Outline(PointF[] points);

	[BoolFlag(true)]
	internal abstract void Stroke(PointF[][] paths);

	[BoolFlag(true)]
	internal abstract void Fill(RectangleF rect, PointF start, PointF end);

	[BoolFlag(true)]
	internal abstract void Outline(RectangleF rect);

	[BoolFlag(true)]
	internal abstract void Stroke(RectangleF rect, PointF start, PointF end);

	[BoolFlag(true)]
	internal abstract void Outline(RectangleF rect, PointF start, PointF end);

	[BoolFlag(true)]
	internal abstract void Fill(RectangleF rect, SizeF size);

	[BoolFlag(true)]
	internal abstract void Fill(RectangleF rect, RectangleF source, byte[] data);

	[BoolFlag(true)]
	internal abstract void Clip(RectangleF rect);

	/// <summary>
	/// This is the only drawing overload with a body, and the body is empty, so a call does nothing
	/// unless a subclass overrides it.
	/// </summary>
	[BoolFlag(true)]
	internal virtual void Fill(PointF point, SizeF size)
	{
	}

	/// <summary>
	/// These pass the reader's format straight through, so a caller can save the format before
	/// drawing and restore it afterwards.
	/// </summary>
	internal ShapeFormat4 GetState()
	{
		return this.reader.GetFormat();
	}

	internal void SetState(ShapeFormat4 state)
	{
		this.reader.SetFormat(state);
	}

	protected ImageInfoReader GetPen()
	{
		return this.reader.GetInfoReader();
	}

	protected PointF GetPosition()
	{
		return this.reader.GetCurrentPoint();
	}

	/// <summary>
	/// Moving the point changes the reader's current point, which every command sharing that reader
	/// sees through GetPosition.
	/// </summary>
	protected void MoveTo(PointF point)
	{
		this.reader.SetCurrentPoint(point);
	}

	internal bool IsClipped()
	{
		return this.isClipped;
	}

	private readonly ImageReader reader;

	/// <summary>
	/// Nothing in this class sets the flag; only subclasses do, and IsClipped reports it.
	/// </summary>
	protected bool isClipped;
}
