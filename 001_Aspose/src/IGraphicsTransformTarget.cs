/*
 * Records GDI+-style drawing calls as a tree of DrawingElement objects. Subclasses supply the
 * output side. Nearly every Draw or Fill overload normalises its arguments and ends in a private
 * Add...Shape helper. That helper converts coordinates with the abstract ConvertToPixels, copies
 * the current matrix from Transform2, attaches a stroke from StrokePen.bgds and a cloned brush,
 * and appends the shape to CurrentGroup. Save opens a nested group and pushes the group and
 * transform state onto two parallel stacks, which RestoreState pops together. Pens with custom
 * caps are diverted to Effects.SetLineCaps, and text measuring, clip bounds and EndPage all go
 * through TextEngine.
 */
using Aspose.Cells.Rendering;
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Runtime.CompilerServices;

/// <summary>
/// Subclasses supply page handling, bitmap output, text, image and region drawing, clipping and
/// four unit conversions. Of those conversions, the code in this class calls only ConvertToPixels.
/// </summary>
internal abstract class IGraphicsTransformTarget : RenderContext, IDisposable
{
	/// <summary>
	/// Current transform state. Its matrix, reached through agey(), is cloned into every recorded
	/// shape, so later rotate, scale or translate calls never alter shapes already added.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected TransformState Transform2;

	/// <summary>
	/// Receives the TransformState that Save replaces; RestoreState pops one per call, in step with
	/// GroupStack.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected Stack StateStack;

	/// <summary>
	/// Holds the enclosing group for each Save level, so this stack and StateStack always grow and
	/// shrink together.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected Stack GroupStack;

	/// <summary>
	/// Top of the element tree; its transform is a scale of 1/UnitScale and CurrentGroup starts as
	/// its single child.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected DrawingElement RootGroup;

	/// <summary>
	/// Group that receives each new shape; Save moves it one level deeper and RestoreState moves it
	/// back out.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected DrawingElement CurrentGroup;

	/// <summary>
	/// With the value 1 the root scale built in EnsureRootGroup is 1/1 on both axes, an identity
	/// scale.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected readonly int UnitScale = 1;

	/// <summary>
	/// Set to Pixel by the public constructor; the PageUnit setter stores any unit it is given.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected GraphicsUnit PageUnit2;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected float PageScale2;

	/// <summary>
	/// Starts at 4 and is read by SaveCount and written by TextContrast; no quality setter touches
	/// it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected int RenderQuality;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected CompositingQuality Compositing;

	/// <summary>
	/// When true, filled pies, ellipses, paths and plain rectangles also get their pixel-space
	/// bounds attached; arcs and polygons never do.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool recordFillBounds;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected int Width;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected int Height;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected ImageFormat OutputFormat;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected ImageOrPrintOptions Options;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected Stream OutputStream;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	protected IStateFlags Sink;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected ITextMeasurer TextEngine;

	/// <summary>
	/// The 96 defaults are overwritten in the public constructor by UnitConverter3.GetDpi().
	/// OffsetX and OffsetY return these values, and DpiX is what every StrokePen.bgds call
	/// receives.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected float DpiX = 96f;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected float DpiY = 96f;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected AbstractTextRenderer Context;

	/// <summary>
	/// Receives pens whose caps are LineCap.Custom, together with the geometry, instead of the
	/// normal shape helpers; DefaultEffects unless replaced.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected ILineStyle Effects = new DefaultEffects();

	/// <summary>
	/// Used only in CloneBrush, where it is passed to SetScale on clones of HatchBrushWrapper
	/// brushes.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private float brushScale = 1f;

	/// <summary>
	/// Matrix that Restore reinstates; taken from the freshly created state in the constructor or
	/// replaced through SetInitialTransform.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Matrix initialTransform;

	[BoolFlag(true)]
	public abstract void BeginPage();

	[BoolFlag(true)]
	public abstract Bitmap RenderBitmap();

	public abstract void DrawImage(Image image, Rectangle destination, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit unit);

	protected abstract void DrawStringLayout(string text, Font font, Brush brush, float x, float y, float width, float height, StringFormat format);

	public abstract void FillRegion(Brush brush, Region region);

	public abstract void SetClip(GraphicsPath path, CombineMode mode);

	[BoolFlag(true)]
	public abstract DrawingElement EndPage2();

	protected abstract void IntersectRegion(Region region, CombineMode mode);

	protected abstract void DrawImageAt(float x, float y, float width, float height, Image image);

	internal abstract float ConvertUnits(float value, float scale);

	internal abstract float ConvertToPixels(float value);

	internal abstract float ConvertDimension(float value, float scale);

	internal abstract float ConvertToPixelsAlt(float value);

	/// <summary>
	/// Assigns nothing beyond the field initialisers, so Transform2, both stacks and both groups
	/// stay null, unlike with the public constructor.
	/// </summary>
	internal IGraphicsTransformTarget()
	{
	}

	/// <summary>
	/// The sink is told about this object last, after the transform state, stacks and root group
	/// exist, so Sink.SetMode sees a fully set up instance.
	/// </summary>
	public IGraphicsTransformTarget(int width, int height, ImageFormat format, ImageOrPrintOptions options, Stream stream, IStateFlags sink, AbstractTextRenderer context)
	{
		// A null options argument becomes a default ImageOrPrintOptions, so GetPrintOptions never
		// returns null after this constructor runs.
		if (options == null)
		{
			Options = new ImageOrPrintOptions();
		}
		else
		{
			Options = options;
		}
		this.Width = width;
		this.Height = height;
		OutputFormat = format;
		this.OutputStream = stream;
		this.Sink = sink;
		this.Context = context;
		Transform2 = new TransformState();
		// Keeps a separate clone of the starting matrix, so later changes made through Transform2
		// do not move the point Restore returns to.
		initialTransform = Transform2.agey().Clone();
		PageUnit2 = GraphicsUnit.Pixel;
		PageScale2 = 1f;
		RenderQuality = 4;
		Compositing = System.Drawing.Drawing2D.CompositingQuality.Default;
		// One DPI value from UnitConverter3 serves both axes.
		float dpi = UnitConverter3.GetDpi();
		DpiX = dpi;
		DpiY = dpi;
		StateStack = new Stack();
		GroupStack = new Stack();
		EnsureRootGroup();
		if (Sink != null)
		{
			Sink.SetMode(this);
		}
	}

	public bool GetRecordFillBounds()
	{
		return recordFillBounds;
	}

	/// <summary>
	/// Only shapes added after the call are affected; shapes already recorded keep or lack bounds
	/// as they were built.
	/// </summary>
	public void SetRecordFillBounds(bool value)
	{
		recordFillBounds = value;
	}

	public float GetBrushScale()
	{
		return brushScale;
	}

	/// <summary>
	/// Takes effect for hatch brushes cloned after the call; brushes already recorded keep their
	/// earlier scale.
	/// </summary>
	public void SetBrushScale(float value)
	{
		brushScale = value;
	}

	public int GetWidth()
	{
		return Width;
	}

	public int GetHeight()
	{
		return Height;
	}

	/// <summary>
	/// Does nothing once RootGroup exists, so calling it again keeps the current group and
	/// everything already drawn.
	/// </summary>
	public void EnsureRootGroup()
	{
		if (RootGroup == null)
		{
			RootGroup = new DrawingElement();
			Matrix matrix = new Matrix();
			// UnitScale is 1, so the factor is 1f / 1f = 1 on both axes.
			matrix.Scale(1f / (float)UnitScale, 1f / (float)UnitScale);
			RootGroup.SetTransform(matrix);
			CurrentGroup = new DrawingElement();
			RootGroup.ahqk(CurrentGroup);
		}
	}

	/// <summary>
	/// Getter of the TextEngine pair; every MeasureString variant, MeasureCharacterRanges2, Bounds
	/// and EndPage use this object, so it must be assigned through the setter before any of them.
	/// </summary>
	[SpecialName]
	public ITextMeasurer ActiveSettings()
	{
		return TextEngine;
	}

	[SpecialName]
	public void ActiveSettings(ITextMeasurer measurer)
	{
		TextEngine = measurer;
	}

	/// <summary>
	/// Records a link area instead of painting. The bounds are converted to pixels and wrapped in a
	/// TextElement inside its own group, which carries a copy of the current matrix. Backslashes
	/// become forward slashes, so "docs\a.htm" is stored as "docs/a.htm".
	/// </summary>
	public void Annotate(RectangleF bounds, string link)
	{
		DrawingElement element = new DrawingElement();
		element.SetTransform(Transform2.agey().Clone());
		TextElement value = new TextElement(new RectangleF(ConvertToPixels(bounds.X), ConvertToPixels(bounds.Y), ConvertToPixels(bounds.Width), ConvertToPixels(bounds.Height)), link.Replace('\\', '/'));
		element.ahqk(value);
		CurrentGroup.ahqk(element);
	}

	public void Clear(Color color)
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// Disposes TextEngine; Dispose calls this too, so TextEngine must be assigned before either
	/// runs.
	/// </summary>
	[BoolFlag(true)]
	public void EndPage()
	{
		TextEngine.Dispose();
	}

	[BoolFlag(true)]
	public void Dispose()
	{
		EndPage();
	}

	public void DrawArc(LinePen pen, Rectangle rect, float startAngle, float sweepAngle)
	{
		DrawArc(pen, rect.X, rect.Y, rect.Width, rect.Height, startAngle, sweepAngle);
	}

	public void DrawArc(LinePen pen, RectangleF rect, float startAngle, float sweepAngle)
	{
		DrawArc(pen, rect.X, rect.Y, rect.Width, rect.Height, startAngle, sweepAngle);
	}

	public void DrawArc(LinePen pen, int x, int y, int width, int height, int startAngle, int sweepAngle)
	{
		DrawArc(pen, (float)x, (float)y, (float)width, (float)height, (float)startAngle, (float)sweepAngle);
	}

	/// <summary>
	/// With a custom cap, the pen's caps are detached and set to Flat on the caller's pen. The
	/// detached caps and a clone of the pen go to Effects.SetLineCaps with the arc geometry, and
	/// this method adds nothing to CurrentGroup itself.
	/// </summary>
	public void DrawArc(LinePen pen, float x, float y, float width, float height, float startAngle, float sweepAngle)
	{
		if (HasCustomCap(pen))
		{
			PenDecoration decoration = DetachCustomCaps(pen);
			Effects.SetLineCaps(this, decoration.bgza(), decoration.bgzb(), decoration.bgzc(), x, y, width, height, startAngle, sweepAngle);
		}
		else
		{
			AddArcShape(pen, null, x, y, width, height, startAngle, sweepAngle);
		}
	}

	public void DrawBezier(LinePen pen, Point p1, Point p2, Point p3, Point p4)
	{
		throw new NotSupportedException();
	}

	public void DrawBezier(LinePen pen, PointF p1, PointF p2, PointF p3, PointF p4)
	{
		throw new NotSupportedException();
	}

	public void DrawBezier(LinePen pen, float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
	{
		throw new NotSupportedException();
	}

	public void DrawBeziers(LinePen pen, Point[] points)
	{
		throw new NotSupportedException();
	}

	public void DrawBeziers(LinePen pen, PointF[] points)
	{
		throw new NotSupportedException();
	}

	public void DrawClosedCurve(LinePen pen, Point[] points)
	{
		throw new NotSupportedException();
	}

	public void DrawClosedCurve(LinePen pen, PointF[] points)
	{
		throw new NotSupportedException();
	}

	public void DrawClosedCurve(LinePen pen, Point[] points, float tension, FillMode fillMode)
	{
		throw new NotSupportedException();
	}

	public void DrawClosedCurve(LinePen pen, PointF[] points, float tension, FillMode fillMode)
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// A tension of 0.5 is used when none is given.
	/// </summary>
	public void DrawCurve(LinePen pen, Point[] points)
	{
		DrawCurve(pen, points, 0.5f);
	}

	public void DrawCurve(LinePen pen, PointF[] points)
	{
		DrawCurve(pen, points, 0.5f);
	}

	/// <summary>
	/// Covers the whole array: for 5 points the call becomes offset 0 with 4 segments.
	/// </summary>
	public void DrawCurve(LinePen pen, Point[] points, float tension)
	{
		DrawCurve(pen, points, 0, points.Length - 1, tension);
	}

	public void DrawCurve(LinePen pen, PointF[] points, float tension)
	{
		DrawCurve(pen, points, 0, points.Length - 1, tension);
	}

	public void DrawCurve(LinePen pen, PointF[] points, int offset, int numberOfSegments)
	{
		DrawCurve(pen, points, offset, numberOfSegments, 0.5f);
	}

	/// <summary>
	/// Widens each integer point to a PointF; null or empty input returns without recording
	/// anything.
	/// </summary>
	public void DrawCurve(LinePen pen, Point[] points, int offset, int numberOfSegments, float tension)
	{
		if (points == null || points.Length == 0)
		{
			return;
		}
		PointF[] converted = new PointF[points.Length];
		for (int j = 0; j < points.Length; j++)
		{
			converted[j] = default(PointF);
			converted[j].X = points[j].X;
			converted[j].Y = points[j].Y;
		}
		DrawCurve(pen, converted, offset, numberOfSegments, tension);
	}

	/// <summary>
	/// GraphicsPath.AddCurve builds the cardinal curve, and the result goes through DrawPath, so
	/// the custom-cap check applies to curves as well.
	/// </summary>
	public void DrawCurve(LinePen pen, PointF[] points, int offset, int numberOfSegments, float tension)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddCurve(points, offset, numberOfSegments, tension);
		DrawPath(pen, graphicsPath);
	}

	public void DrawEllipse(LinePen pen, Rectangle rect)
	{
		AddEllipseShape(pen, null, rect.X, rect.Y, rect.Width, rect.Height);
	}

	public void DrawEllipse(LinePen pen, RectangleF rect)
	{
		AddEllipseShape(pen, null, rect.X, rect.Y, rect.Width, rect.Height);
	}

	public void DrawEllipse(LinePen pen, int x, int y, int width, int height)
	{
		AddEllipseShape(pen, null, x, y, width, height);
	}

	public void DrawEllipse(LinePen pen, float x, float y, float width, float height)
	{
		AddEllipseShape(pen, null, x, y, width, height);
	}

	/// <summary>
	/// Uses the image's own Width and Height as the destination size.
	/// </summary>
	public void DrawImage(Image image, Point point)
	{
		DrawImage(image, point.X, point.Y, image.Width, image.Height);
	}

	public void DrawImage(Image image, PointF point)
	{
		DrawImage(image, point.X, point.Y, image.Width, image.Height);
	}

	public void DrawImage(Image image, Rectangle rect)
	{
		DrawImage(image, rect.X, rect.Y, rect.Width, rect.Height);
	}

	public void DrawImage(Image image, RectangleF rect)
	{
		DrawImage(image, rect.X, rect.Y, rect.Width, rect.Height);
	}

	public void DrawImage(Image image, int x, int y)
	{
		DrawImage(image, x, y, image.Width, image.Height);
	}

	public void DrawImage(Image image, float x, float y)
	{
		DrawImage(image, x, y, image.Width, image.Height);
	}

	/// <summary>
	/// The int casts truncate toward zero, so a source X of 2.9 reaches the integer overload as 2.
	/// </summary>
	public void DrawImage(Image image, Rectangle destination, float srcX, float srcY, float srcWidth, float srcHeight, GraphicsUnit unit)
	{
		DrawImage(image, destination, (int)srcX, (int)srcY, (int)srcWidth, (int)srcHeight, unit);
	}

	public void DrawImage(Image image, Rectangle destination, Rectangle source, GraphicsUnit unit)
	{
		DrawImage(image, destination, source.X, source.Y, source.Width, source.Height, unit);
	}

	public void DrawImage(Image image, RectangleF destination, RectangleF source, GraphicsUnit unit)
	{
		// The destination is truncated field by field before forwarding; X 10.7 and Width 5.5
		// become 10 and 5.
		DrawImage(image, new Rectangle((int)destination.X, (int)destination.Y, (int)destination.Width, (int)destination.Height), source.X, source.Y, source.Width, source.Height, unit);
	}

	public void DrawImage(Image image, Rectangle destination, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit unit, ImageAttributes attributes)
	{
	}

	public void DrawImage(Image image, int x, int y, int width, int height)
	{
		DrawImageAt(x, y, width, height, image);
	}

	public void DrawImage(Image image, float x, float y, float width, float height)
	{
		DrawImageAt(x, y, width, height, image);
	}

	public void DrawLine(LinePen pen, Point start, Point end)
	{
		DrawLine(pen, start.X, start.Y, end.X, end.Y);
	}

	public void DrawLine(LinePen pen, PointF start, PointF end)
	{
		DrawLine(pen, start.X, start.Y, end.X, end.Y);
	}

	public void DrawLine(LinePen pen, int x1, int y1, int x2, int y2)
	{
		DrawLine(pen, (float)x1, (float)y1, (float)x2, (float)y2);
	}

	/// <summary>
	/// Same split as the float DrawArc: custom caps go to Effects.SetLineCaps with the two
	/// endpoints, while other pens become a line shape.
	/// </summary>
	public void DrawLine(LinePen pen, float x1, float y1, float x2, float y2)
	{
		if (HasCustomCap(pen))
		{
			PenDecoration decoration = DetachCustomCaps(pen);
			Effects.SetLineCaps(this, decoration.bgza(), decoration.bgzb(), decoration.bgzc(), x1, y1, x2, y2);
		}
		else
		{
			AddLineShape(pen, x1, y1, x2, y2);
		}
	}

	/// <summary>
	/// Building a path instead of separate lines sends the polyline through DrawPath's custom-cap
	/// check as one path.
	/// </summary>
	public void DrawLines(LinePen pen, Point[] points)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddLines(points);
		DrawPath(pen, graphicsPath);
	}

	public void DrawLines(LinePen pen, PointF[] points)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddLines(points);
		DrawPath(pen, graphicsPath);
	}

	/// <summary>
	/// A plain pen reaches AddPathShape, where PathConverter.ConvertPathWithUnits turns the
	/// GraphicsPath into a FilledShape.
	/// </summary>
	public void DrawPath(LinePen pen, GraphicsPath path)
	{
		if (HasCustomCap(pen))
		{
			PenDecoration decoration = DetachCustomCaps(pen);
			Effects.SetLineCaps(this, decoration.bgza(), decoration.bgzb(), decoration.bgzc(), path);
		}
		else
		{
			AddPathShape(pen, null, path);
		}
	}

	public void DrawPie(LinePen pen, Rectangle rect, float startAngle, float sweepAngle)
	{
		DrawPie(pen, rect.X, rect.Y, rect.Width, rect.Height, startAngle, sweepAngle);
	}

	public void DrawPie(LinePen pen, RectangleF rect, float startAngle, float sweepAngle)
	{
		DrawPie(pen, rect.X, rect.Y, rect.Width, rect.Height, startAngle, sweepAngle);
	}

	public void DrawPie(LinePen pen, int x, int y, int width, int height, int startAngle, int sweepAngle)
	{
		DrawPie(pen, (float)x, (float)y, (float)width, (float)height, (float)startAngle, (float)sweepAngle);
	}

	public void DrawPie(LinePen pen, float x, float y, float width, float height, float startAngle, float sweepAngle)
	{
		AddPieShape(pen, null, x, y, width, height, startAngle, sweepAngle);
	}

	/// <summary>
	/// Flattens the points into interleaved x,y pairs, so (1,2),(3,4) becomes [1,2,3,4].
	/// FillMode.Alternate is passed, but AddPolygonShape stores a fill mode only when a brush is
	/// present.
	/// </summary>
	public void DrawPolygon(LinePen pen, Point[] points)
	{
		if (points == null || points.Length == 0)
		{
			return;
		}
		float[] coordinates = new float[points.Length * 2];
		for (int i = 0; i < points.Length; i++)
		{
			coordinates[i * 2] = points[i].X;
			coordinates[i * 2 + 1] = points[i].Y;
		}
		AddPolygonShape(pen, null, coordinates, FillMode.Alternate);
	}

	public void DrawPolygon(LinePen pen, PointF[] points)
	{
		if (points == null || points.Length == 0)
		{
			return;
		}
		float[] coordinates = new float[points.Length * 2];
		for (int i = 0; i < points.Length; i++)
		{
			coordinates[i * 2] = points[i].X;
			coordinates[i * 2 + 1] = points[i].Y;
		}
		AddPolygonShape(pen, null, coordinates, FillMode.Alternate);
	}

	public void DrawRectangle(LinePen pen, Rectangle rect)
	{
		AddRectangleShape(pen, null, rect.X, rect.Y, rect.Width, rect.Height);
	}

	public void DrawRectangle(LinePen pen, int x, int y, int width, int height)
	{
		AddRectangleShape(pen, null, x, y, width, height);
	}

	public void DrawRectangle(LinePen pen, float x, float y, float width, float height)
	{
		AddRectangleShape(pen, null, x, y, width, height);
	}

	/// <summary>
	/// Each rectangle is recorded as a separate shape, in array order.
	/// </summary>
	public void DrawRectangles(LinePen pen, Rectangle[] rects)
	{
		foreach (Rectangle rect in rects)
		{
			DrawRectangle(pen, rect);
		}
	}

	public void DrawRectangles(LinePen pen, RectangleF[] rects)
	{
		foreach (RectangleF rect in rects)
		{
			DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
		}
	}

	/// <summary>
	/// PositiveInfinity stands in for the layout width and height when only a point is given.
	/// </summary>
	public void DrawString(string text, Font font, Brush brush, PointF point)
	{
		DrawStringLayout(text, font, brush, point.X, point.Y, float.PositiveInfinity, float.PositiveInfinity, null);
	}

	/// <summary>
	/// Passes the rectangle as given; unlike the overload with a StringFormat, a zero width or
	/// height is not turned into PositiveInfinity.
	/// </summary>
	public void DrawString(string text, Font font, Brush brush, RectangleF layout)
	{
		DrawStringLayout(text, font, brush, layout.X, layout.Y, layout.Width, layout.Height, null);
	}

	public void DrawString(string text, Font font, Brush brush, PointF point, StringFormat format)
	{
		DrawStringLayout(text, font, brush, point.X, point.Y, float.PositiveInfinity, float.PositiveInfinity, format);
	}

	/// <summary>
	/// A zero width or height becomes PositiveInfinity, so a 100 by 0 rectangle reaches
	/// DrawStringLayout as 100 by PositiveInfinity.
	/// </summary>
	public void DrawString(string text, Font font, Brush brush, RectangleF layout, StringFormat format)
	{
		DrawStringLayout(text, font, brush, layout.X, layout.Y, (layout.Width == 0f) ? float.PositiveInfinity : layout.Width, (layout.Height == 0f) ? float.PositiveInfinity : layout.Height, format);
	}

	public void DrawString(string text, Font font, Brush brush, float x, float y)
	{
		DrawStringLayout(text, font, brush, x, y, float.PositiveInfinity, float.PositiveInfinity, null);
	}

	public void DrawString(string text, Font font, Brush brush, float x, float y, StringFormat format)
	{
		DrawStringLayout(text, font, brush, x, y, float.PositiveInfinity, float.PositiveInfinity, format);
	}

	/// <summary>
	/// Routes to the RectangleF overload without a format, so zero sizes stay zero here, whereas
	/// the formatted Rectangle overload below gets the zero-to-infinity rule.
	/// </summary>
	public void DrawString(string text, Font font, Brush brush, Rectangle layout)
	{
		RectangleF rect = new RectangleF(layout.X, layout.Y, layout.Width, layout.Height);
		DrawString(text, font, brush, rect);
	}

	public void DrawString(string text, Font font, Brush brush, Rectangle layout, StringFormat format)
	{
		RectangleF rect = new RectangleF(layout.X, layout.Y, layout.Width, layout.Height);
		DrawString(text, font, brush, rect, format);
	}

	public void ExcludeClip(Rectangle rect)
	{
		throw new NotSupportedException();
	}

	public void ExcludeClip(Region region)
	{
		throw new NotSupportedException();
	}

	public void FillClosedCurve(Brush brush, Point[] points)
	{
		throw new NotSupportedException();
	}

	public void FillClosedCurve(Brush brush, PointF[] points)
	{
		throw new NotSupportedException();
	}

	public void FillClosedCurve(Brush brush, Point[] points, FillMode fillMode)
	{
		throw new NotSupportedException();
	}

	public void FillClosedCurve(Brush brush, PointF[] points, FillMode fillMode)
	{
		throw new NotSupportedException();
	}

	public void FillClosedCurve(Brush brush, Point[] points, FillMode fillMode, float tension)
	{
		throw new NotSupportedException();
	}

	public void FillClosedCurve(Brush brush, PointF[] points, FillMode fillMode, float tension)
	{
		throw new NotSupportedException();
	}

	public void FillEllipse(Brush brush, Rectangle rect)
	{
		AddEllipseShape(null, brush, rect.X, rect.Y, rect.Width, rect.Height);
	}

	public void FillEllipse(Brush brush, RectangleF rect)
	{
		AddEllipseShape(null, brush, rect.X, rect.Y, rect.Width, rect.Height);
	}

	public void FillEllipse(Brush brush, int x, int y, int width, int height)
	{
		AddEllipseShape(null, brush, x, y, width, height);
	}

	public void FillEllipse(Brush brush, float x, float y, float width, float height)
	{
		AddEllipseShape(null, brush, x, y, width, height);
	}

	/// <summary>
	/// Fills share AddPathShape with DrawPath; passing null for the pen means no stroke is
	/// attached.
	/// </summary>
	public void FillPath(Brush brush, GraphicsPath path)
	{
		AddPathShape(null, brush, path);
	}

	public void FillPie(Brush brush, Rectangle rect, float startAngle, float sweepAngle)
	{
		FillPie(brush, rect.X, rect.Y, rect.Width, rect.Height, startAngle, sweepAngle);
	}

	public void FillPie(Brush brush, int x, int y, int width, int height, int startAngle, int sweepAngle)
	{
		FillPie(brush, (float)x, (float)y, (float)width, (float)height, (float)startAngle, (float)sweepAngle);
	}

	public void FillPie(Brush brush, float x, float y, float width, float height, float startAngle, float sweepAngle)
	{
		AddPieShape(null, brush, x, y, width, height, startAngle, sweepAngle);
	}

	public void FillPolygon(Brush brush, Point[] points)
	{
		FillPolygon(brush, points, FillMode.Alternate);
	}

	public void FillPolygon(Brush brush, PointF[] points)
	{
		FillPolygon(brush, points, FillMode.Alternate);
	}

	/// <summary>
	/// Same flattening as DrawPolygon, but the fill mode is forwarded and kept because a brush is
	/// supplied.
	/// </summary>
	public void FillPolygon(Brush brush, Point[] points, FillMode fillMode)
	{
		if (points == null || points.Length == 0)
		{
			return;
		}
		float[] coordinates = new float[points.Length * 2];
		for (int i = 0; i < points.Length; i++)
		{
			coordinates[i * 2] = points[i].X;
			coordinates[i * 2 + 1] = points[i].Y;
		}
		AddPolygonShape(null, brush, coordinates, fillMode);
	}

	public void FillPolygon(Brush brush, PointF[] points, FillMode fillMode)
	{
		if (points == null || points.Length == 0)
		{
			return;
		}
		float[] coordinates = new float[points.Length * 2];
		for (int i = 0; i < points.Length; i++)
		{
			coordinates[i * 2] = points[i].X;
			coordinates[i * 2 + 1] = points[i].Y;
		}
		AddPolygonShape(null, brush, coordinates, fillMode);
	}

	/// <summary>
	/// Fills record plain rectangles only; the compound-pen branch in AddRectangleShape is reached
	/// only by stroked rectangles.
	/// </summary>
	public void FillRectangle(Brush brush, Rectangle rect)
	{
		AddRectangleShape(null, brush, rect.X, rect.Y, rect.Width, rect.Height);
	}

	public void FillRectangle(Brush brush, RectangleF rect)
	{
		AddRectangleShape(null, brush, rect.X, rect.Y, rect.Width, rect.Height);
	}

	public void FillRectangle(Brush brush, int x, int y, int width, int height)
	{
		AddRectangleShape(null, brush, x, y, width, height);
	}

	public void FillRectangle(Brush brush, float x, float y, float width, float height)
	{
		AddRectangleShape(null, brush, x, y, width, height);
	}

	public void FillRectangles(Brush brush, Rectangle[] rects)
	{
		foreach (Rectangle rect in rects)
		{
			FillRectangle(brush, rect);
		}
	}

	public void FillRectangles(Brush brush, RectangleF[] rects)
	{
		foreach (RectangleF rect in rects)
		{
			FillRectangle(brush, rect);
		}
	}

	public void ResetState()
	{
		throw new NotSupportedException();
	}

	public void Flush(FlushIntention intention)
	{
		throw new NotSupportedException();
	}

	public Color GetNearestColor(Color color)
	{
		throw new NotSupportedException();
	}

	public void IntersectClip(Rectangle rect)
	{
		throw new NotSupportedException();
	}

	public void IntersectClip(RectangleF rect)
	{
		throw new NotSupportedException();
	}

	public void IntersectClip(Region region)
	{
		throw new NotSupportedException();
	}

	public bool IsVisible(Point point)
	{
		throw new NotSupportedException();
	}

	public bool IsVisible(PointF point)
	{
		throw new NotSupportedException();
	}

	public bool IsVisible(Rectangle rect)
	{
		throw new NotSupportedException();
	}

	public bool IsVisible(RectangleF rect)
	{
		throw new NotSupportedException();
	}

	public bool IsVisible(int x, int y)
	{
		throw new NotSupportedException();
	}

	public bool IsVisible(float x, float y)
	{
		throw new NotSupportedException();
	}

	public bool IsVisible(int x, int y, int width, int height)
	{
		throw new NotSupportedException();
	}

	public bool IsVisible(float x, float y, float width, float height)
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// Every measuring member delegates unchanged to TextEngine and fails if ActiveSettings has not
	/// assigned it.
	/// </summary>
	public Region[] MeasureCharacterRanges2(string text, Font font, RectangleF layout, StringFormat format)
	{
		return TextEngine.MeasureCharacterRanges(text, font, layout, format);
	}

	public SizeF MeasureString8(string text, Font font)
	{
		return TextEngine.MeasureString(text, font);
	}

	public SizeF MeasureString7(string text, Font font, SizeF layoutArea)
	{
		return TextEngine.MeasureString(text, font, layoutArea);
	}

	public SizeF MeasureString6(string text, Font font, int width)
	{
		return TextEngine.MeasureString(text, font, width);
	}

	public SizeF MeasureString5(string text, Font font, PointF origin, StringFormat format)
	{
		return TextEngine.MeasureString(text, font, origin, format);
	}

	public SizeF MeasureString4(string text, Font font, SizeF layoutArea, StringFormat format)
	{
		return TextEngine.MeasureString(text, font, layoutArea, format);
	}

	public SizeF MeasureString3(string text, Font font, int width, StringFormat format)
	{
		return TextEngine.MeasureString(text, font, width, format);
	}

	public SizeF MeasureString2(string text, Font font, SizeF layoutArea, StringFormat format, out int charactersFitted, out int linesFilled)
	{
		return TextEngine.MeasureStringFit(text, font, layoutArea, format, out charactersFitted, out linesFilled);
	}

	/// <summary>
	/// Prepend is the default order, as with GDI+ Graphics.
	/// </summary>
	public void MultiplyTransform(Matrix matrix)
	{
		MultiplyTransform(matrix, MatrixOrder.Prepend);
	}

	/// <summary>
	/// Only the translation entries, elements 4 and 5, pass through ConvertToPixels, because
	/// rotation and scale factors carry no unit. If the conversion doubled its input,
	/// [1,0,0,1,10,20] would be applied as [1,0,0,1,20,40].
	/// </summary>
	public void MultiplyTransform(Matrix matrix, MatrixOrder order)
	{
		float[] elements = matrix.Elements;
		Matrix m = new Matrix(elements[0], elements[1], elements[2], elements[3], ConvertToPixels(elements[4]), ConvertToPixels(elements[5]));
		Transform2.agey().Multiply(m, order);
	}

	public void Reset()
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// Resets only the matrix, to a clone of initialTransform, and leaves CurrentGroup and both
	/// stacks untouched. Cloning means later transforms cannot alter the stored starting matrix, so
	/// Restore can be repeated.
	/// </summary>
	public void Restore()
	{
		if (initialTransform != null)
		{
			Transform2.agex(initialTransform.Clone());
		}
	}

	/// <summary>
	/// Stores a clone, so later changes to the caller's matrix do not change what Restore applies.
	/// </summary>
	internal void SetInitialTransform(Matrix matrix)
	{
		initialTransform = matrix.Clone();
	}

	/// <summary>
	/// The state argument is not read; the two stacks alone decide what is restored. If either
	/// stack is empty, InvalidOperationException is thrown before anything is popped, so both stay
	/// unchanged.
	/// </summary>
	public void RestoreState(GraphicsState state)
	{
		if (StateStack.Count == 0 || GroupStack.Count == 0)
		{
			throw new InvalidOperationException();
		}
		Transform2 = (TransformState)StateStack.Pop();
		CurrentGroup = (DrawingElement)GroupStack.Pop();
	}

	public void RotateTransform(float angle)
	{
		RotateTransform(angle, MatrixOrder.Prepend);
	}

	public void RotateTransform(float angle, MatrixOrder order)
	{
		Transform2.agey().Rotate(angle, order);
	}

	/// <summary>
	/// Each call nests a group: the new group is added to the current one before it becomes
	/// current, so shapes drawn afterwards land inside it and stay in the tree after RestoreState.
	/// The old TransformState is pushed and Transform2 becomes Transform2.agex(). Callers receive
	/// null and must pair each Save with a RestoreState in last-in, first-out order.
	/// </summary>
	public GraphicsState Save()
	{
		DrawingElement group = new DrawingElement();
		CurrentGroup.ahqk(group);
		GroupStack.Push(CurrentGroup);
		CurrentGroup = group;
		StateStack.Push(Transform2);
		Transform2 = Transform2.agex();
		return null;
	}

	/// <summary>
	/// Scale factors are unit-free, so unlike translations they are applied without
	/// ConvertToPixels, using Matrix.Scale's default Prepend order.
	/// </summary>
	public void ScaleTransform(float scaleX, float scaleY)
	{
		Transform2.agey().Scale(scaleX, scaleY);
	}

	public void ScaleTransform(float scaleX, float scaleY, MatrixOrder order)
	{
		Transform2.agey().Scale(scaleX, scaleY, order);
	}

	/// <summary>
	/// The path, rectangle and context overloads default to CombineMode.Replace. Rectangles are
	/// first wrapped in a GraphicsPath, and these overloads end in the abstract SetClip(path,
	/// mode).
	/// </summary>
	public void SetClip(GraphicsPath path)
	{
		SetClip(path, CombineMode.Replace);
	}

	public void SetClip(RenderContext context)
	{
		SetClip(context.Clip(), CombineMode.Replace);
	}

	public void SetClip(Rectangle rect)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddRectangle(rect);
		SetClip(graphicsPath, CombineMode.Replace);
	}

	public void SetClip(RectangleF rect)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddRectangle(rect);
		SetClip(graphicsPath, CombineMode.Replace);
	}

	public void SetClip(RenderContext context, CombineMode mode)
	{
		SetClip(context.Clip(), mode);
	}

	public void SetClip(Rectangle rect, CombineMode mode)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddRectangle(rect);
		SetClip(graphicsPath, mode);
	}

	public void SetClip(RectangleF rect, CombineMode mode)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddRectangle(rect);
		SetClip(graphicsPath, mode);
	}

	/// <summary>
	/// Regions bypass the path form and go to the abstract IntersectRegion with the mode unchanged,
	/// Replace included.
	/// </summary>
	public void SetClip(Region region, CombineMode mode)
	{
		IntersectRegion(region, mode);
	}

	public void TransformPoints(CoordinateSpace destination, CoordinateSpace source, Point[] points)
	{
		throw new NotSupportedException();
	}

	public void TransformPoints(CoordinateSpace destination, CoordinateSpace source, PointF[] points)
	{
		throw new NotSupportedException();
	}

	public void TranslateClip(int dx, int dy)
	{
		throw new NotSupportedException();
	}

	public void TranslateClip(float dx, float dy)
	{
		throw new NotSupportedException();
	}

	public void TranslateTransform(float dx, float dy)
	{
		TranslateTransform(dx, dy, MatrixOrder.Prepend);
	}

	/// <summary>
	/// Offsets are converted to pixels before translating, matching how MultiplyTransform and the
	/// Transform setter treat matrix offsets.
	/// </summary>
	public void TranslateTransform(float dx, float dy, MatrixOrder order)
	{
		Transform2.agey().Translate(ConvertToPixels(dx), ConvertToPixels(dy), order);
	}

	[SpecialName]
	public Region Clip()
	{
		// The clip region is held by Transform2, so Save and RestoreState swap it together with
		// the matrix.
		return Transform2.agfa();
	}

	[SpecialName]
	public void Clip(Region region)
	{
		SetClip(region, CombineMode.Replace);
	}

	/// <summary>
	/// The bounds come from TextEngine.RegionBounds applied to Transform2's clip region, so this
	/// also needs TextEngine to be set.
	/// </summary>
	[SpecialName]
	public RectangleF Bounds()
	{
		return TextEngine.RegionBounds(Transform2.agfa());
	}

	/// <summary>
	/// Returns the horizontal DPI, not a coordinate offset; this is the value handed to
	/// StrokePen.bgds for every stroked shape.
	/// </summary>
	[SpecialName]
	public float OffsetX()
	{
		return DpiX;
	}

	[SpecialName]
	public float OffsetY()
	{
		return DpiY;
	}

	[SpecialName]
	public bool IsVisible()
	{
		throw new NotSupportedException();
	}

	[SpecialName]
	public bool IsEmpty()
	{
		throw new NotSupportedException();
	}

	[SpecialName]
	public GraphicsUnit Unit()
	{
		return PageUnit2;
	}

	[SpecialName]
	public void PageUnit(GraphicsUnit unit)
	{
		if (unit == GraphicsUnit.Pixel || unit == GraphicsUnit.Point || unit == GraphicsUnit.Display)
		{
			PageUnit2 = unit;
		}
		else
		{
			PageUnit2 = unit;
		}
	}

	[SpecialName]
	public float PageScale()
	{
		return PageScale2;
	}

	[SpecialName]
	public void PageScale(float scale)
	{
		PageScale2 = scale;
	}

	[SpecialName]
	public Point Origin()
	{
		// The origin, smoothing mode and text hint below are all kept on Transform2, read through
		// agez, agfb and agfc and written through agex, so a Save level carries its own values.
		return Transform2.agez();
	}

	[SpecialName]
	public void RenderingOrigin(Point origin)
	{
		Transform2.agex(origin);
	}

	[SpecialName]
	public virtual SmoothingMode Smoothing()
	{
		return Transform2.agfb();
	}

	[SpecialName]
	public virtual void SmoothingMode(SmoothingMode mode)
	{
		Transform2.agex(mode);
	}

	[SpecialName]
	public virtual TextRenderingHint TextHint()
	{
		return Transform2.agfc();
	}

	[SpecialName]
	public virtual void TextRenderingHint(TextRenderingHint hint)
	{
		Transform2.agex(hint);
	}

	[SpecialName]
	public Matrix Transform()
	{
		// Reverses the setter by dividing the offsets by ConvertToPixels(1f), which undoes the
		// conversion exactly when it is a pure scale. If ConvertToPixels multiplied by 2, a stored
		// offset of 20 would read back as 20 / 2 = 10.
		float[] elements = Transform2.agey().Elements;
		return new Matrix(elements[0], elements[1], elements[2], elements[3], elements[4] / ConvertToPixels(1f), elements[5] / ConvertToPixels(1f));
	}

	[SpecialName]
	public void Transform(Matrix matrix)
	{
		float[] elements = matrix.Elements;
		// A new matrix with converted offsets replaces the current one; the caller's matrix object
		// is not kept.
		Transform2.agex(new Matrix(elements[0], elements[1], elements[2], elements[3], ConvertToPixels(elements[4]), ConvertToPixels(elements[5])));
	}

	[SpecialName]
	public RectangleF ClipBounds()
	{
		throw new NotSupportedException();
	}

	[SpecialName]
	public CompositingQuality Quality()
	{
		return Compositing;
	}

	[SpecialName]
	public void CompositingQuality(CompositingQuality quality)
	{
		Compositing = quality;
	}

	/// <summary>
	/// Reports the value stored by TextContrast in RenderQuality, not a count of saved states; the
	/// current Save depth is GroupStack.Count.
	/// </summary>
	[SpecialName]
	public int SaveCount()
	{
		return RenderQuality;
	}

	[SpecialName]
	public void TextContrast(int contrast)
	{
		RenderQuality = contrast;
	}

	/// <summary>
	/// The arc becomes an ArcData inside a ShapePath2. Position and size are converted to pixels,
	/// while the angles pass through as degrees unchanged.
	/// </summary>
	private void AddArcShape(LinePen pen, Brush brush, float x, float y, float width, float height, float startAngle, float sweepAngle)
	{
		FilledShape shape = new FilledShape();
		shape.SetTransform(Transform2.agey().Clone());
		ShapePath2 path = new ShapePath2();
		ArcData arc = new ArcData();
		arc.bxem(new PointF(ConvertToPixels(x), ConvertToPixels(y)));
		arc.bxem(new SizeF(ConvertToPixels(width), ConvertToPixels(height)));
		arc.bxep(startAngle);
		arc.bxet(sweepAngle);
		path.ahqk(arc);
		shape.ahqk(path);
		if (pen != null)
		{
			// StrokePen.bgds receives the pen together with the horizontal DPI from OffsetX.
			shape.qkl(StrokePen.bgds(pen, OffsetX()));
		}
		if (brush != null)
		{
			shape.qkl(CloneBrush(brush));
		}
		CurrentGroup.ahqk(shape);
	}

	/// <summary>
	/// Builds the same ArcData as AddArcShape; within this method the only difference is the fill
	/// bounds recorded when a brush is given.
	/// </summary>
	private void AddPieShape(LinePen pen, Brush brush, float x, float y, float width, float height, float startAngle, float sweepAngle)
	{
		FilledShape shape = new FilledShape();
		shape.SetTransform(Transform2.agey().Clone());
		ShapePath2 path = new ShapePath2();
		ArcData arc = new ArcData();
		arc.bxem(new PointF(ConvertToPixels(x), ConvertToPixels(y)));
		arc.bxem(new SizeF(ConvertToPixels(width), ConvertToPixels(height)));
		arc.bxep(startAngle);
		arc.bxet(sweepAngle);
		path.ahqk(arc);
		shape.ahqk(path);
		if (pen != null)
		{
			shape.qkl(StrokePen.bgds(pen, OffsetX()));
		}
		if (brush != null)
		{
			shape.qkl(CloneBrush(brush));
			if (recordFillBounds)
			{
				// The recorded fill bounds are the pixel rectangle of the full ellipse the pie is
				// cut from.
				shape.qkl(new RectangleF(ConvertToPixels(x), ConvertToPixels(y), ConvertToPixels(width), ConvertToPixels(height)));
			}
		}
		CurrentGroup.ahqk(shape);
	}

	/// <summary>
	/// A line always has a pen and never a brush; both endpoints are converted before the shape is
	/// built.
	/// </summary>
	private void AddLineShape(LinePen pen, float x1, float y1, float x2, float y2)
	{
		FilledShape shape = FilledShape.qkl(new PointF(ConvertToPixels(x1), ConvertToPixels(y1)), new PointF(ConvertToPixels(x2), ConvertToPixels(y2)));
		shape.SetTransform(Transform2.agey().Clone());
		shape.qkl(StrokePen.bgds(pen, OffsetX()));
		CurrentGroup.ahqk(shape);
	}

	private void AddEllipseShape(LinePen pen, Brush brush, float x, float y, float width, float height)
	{
		// One converted rectangle serves as the ellipse geometry and, when recordFillBounds is
		// set, as the recorded fill bounds.
		RectangleF rectangleF = new RectangleF(ConvertToPixels(x), ConvertToPixels(y), ConvertToPixels(width), ConvertToPixels(height));
		FilledShape shape = FilledShape.qkm(rectangleF);
		shape.SetTransform(Transform2.agey().Clone());
		if (pen != null)
		{
			shape.qkl(StrokePen.bgds(pen, OffsetX()));
		}
		if (brush != null)
		{
			shape.qkl(CloneBrush(brush));
			if (recordFillBounds)
			{
				shape.qkl(rectangleF);
			}
		}
		CurrentGroup.ahqk(shape);
	}

	private void AddPathShape(LinePen pen, Brush brush, GraphicsPath path)
	{
		// The fill bounds are taken from path.GetBounds() in input units and converted to pixels
		// afterwards.
		FilledShape shape = PathConverter.ConvertPathWithUnits(path, this);
		shape.SetTransform(Transform2.agey().Clone());
		if (pen != null)
		{
			shape.qkl(StrokePen.bgds(pen, OffsetX()));
		}
		if (brush != null)
		{
			shape.qkl(CloneBrush(brush));
			if (recordFillBounds)
			{
				RectangleF bounds = path.GetBounds();
				shape.qkl(new RectangleF(ConvertToPixels(bounds.X), ConvertToPixels(bounds.Y), ConvertToPixels(bounds.Width), ConvertToPixels(bounds.Height)));
			}
		}
		CurrentGroup.ahqk(shape);
	}

	private void AddPolygonShape(LinePen pen, Brush brush, float[] coordinates, FillMode fillMode)
	{
		// Fewer than two entries means no complete x,y pair, so nothing is recorded.
		if (coordinates == null || coordinates.Length < 2)
		{
			return;
		}
		// Converts the array in place, so a caller must not reuse it; every caller in this class
		// passes a freshly built array.
		for (int j = 0; j < coordinates.Length; j++)
		{
			coordinates[j] = ConvertToPixels(coordinates[j]);
		}
		FilledShape shape = new FilledShape();
		shape.SetTransform(Transform2.agey().Clone());
		if (pen != null)
		{
			shape.qkl(StrokePen.bgds(pen, OffsetX()));
		}
		if (brush != null)
		{
			shape.qkl(CloneBrush(brush));
			// The fill mode is stored only with a brush; stroke-only polygons ignore it.
			shape.qkl(fillMode);
		}
		ShapePath2 path = new ShapePath2();
		// The path is marked closed whether the polygon is stroked or filled.
		path.Closed(true);
		BoundsGeometry value = new BoundsGeometry(coordinates);
		path.ahqk(value);
		shape.ahqk(path);
		CurrentGroup.ahqk(shape);
	}

	private void AddRectangleShape(LinePen pen, Brush brush, float x, float y, float width, float height)
	{
		// A negative width records nothing; height is not checked.
		if (!(width < 0f))
		{
			RectangleF rectangleF = new RectangleF(ConvertToPixels(x), ConvertToPixels(y), ConvertToPixels(width), ConvertToPixels(height));
			// Stroked rectangles whose pen has a compound array (pen.aume()) with more than one
			// entry are split into bands. Each odd index pairs compound[index - 1] with
			// compound[index] and yields a rectangle stroked as its own shape.
			if (brush == null && pen != null && pen.aume() != null && pen.aume().Length > 1)
			{
				DrawingElement group = new DrawingElement();
				// The copy of the current matrix is set on the enclosing group; the band shapes
				// get no transform of their own.
				group.SetTransform(Transform2.agey().Clone());
				float penWidth = ConvertToPixels(pen.aumr());
				float[] compound = pen.aume();
				float previous = compound[0];
				for (int index = 1; index < compound.Length; index++)
				{
					if (index % 2 != 0)
					{
						// Offsets the band centre from the pen's centre line. For compound [0,
						// 0.25, 0.75, 1] and pen width 8, index 1 gives ((0 + 0.25) / 2 - 0.5) * 8
						// = -3, so that rectangle grows by 3 on each side. Index 3 gives ((0.75 +
						// 1) / 2 - 0.5) * 8 = 3, so that rectangle shrinks by 3 on each side.
						float inset = ((previous + compound[index]) / 2f - 0.5f) * penWidth;
						FilledShape shape = FilledShape.qks(new RectangleF(rectangleF.X + inset, rectangleF.Y + inset, rectangleF.Width - 2f * inset, rectangleF.Height - 2f * inset));
						shape.qkl(StrokePen.bgds(pen, OffsetX()));
						// Band thickness is the compound gap times the pen width, (0.25 - 0) * 8 =
						// 2 in the example above.
						shape.qkl().bgds((compound[index] - previous) * penWidth);
						try
						{
							float[] value = new float[0];
							shape.qkl().bgds(value);
						}
						catch
						{
						}
						group.ahqk(shape);
					}
					// previous advances on every index, so an even index only marks where the next
					// band starts.
					previous = compound[index];
				}
				CurrentGroup.ahqk(group);
			}
			else
			{
				FilledShape shape2 = FilledShape.qks(rectangleF);
				shape2.SetTransform(Transform2.agey().Clone());
				if (pen != null)
				{
					shape2.qkl(StrokePen.bgds(pen, OffsetX()));
				}
				if (brush != null)
				{
					shape2.qkl(CloneBrush(brush));
					if (recordFillBounds)
					{
						shape2.qkl(rectangleF);
					}
				}
				CurrentGroup.ahqk(shape2);
			}
		}
	}

	/// <summary>
	/// Turns cardinal-spline points, given as flat x,y pairs, into cubic Bezier segments. Segments
	/// run from the second point to the next-to-last, and the first and last points only shape the
	/// end tangents. At least six entries are read before the loop; with exactly three points the
	/// loop body never runs and the path stays empty.
	/// </summary>
	protected void AddCurveShape(LinePen pen, float[] points, float tension, bool closed)
	{
		FilledShape shape = new FilledShape();
		shape.SetTransform(Transform2.agey().Clone());
		if (pen != null)
		{
			shape.qkl(StrokePen.bgds(pen, OffsetX()));
		}
		// The shape joins CurrentGroup before its path is filled in, and segments appended
		// afterwards still end up in the tree because the same path object stays attached.
		CurrentGroup.ahqk(shape);
		ShapePath2 path = new ShapePath2();
		path.Closed(closed);
		shape.ahqk(path);
		float startX = points[2];
		float startY = points[3];
		// Dividing by 3 turns the tension into a Bezier handle factor. With tension 0.5 and points
		// (0,0), (3,3), (6,0), t is 0.5/3 ≈ 0.167, so the first control point is (3 + 0.167 * 6, 3
		// + 0) = (4, 3).
		tension /= 3f;
		float deltaX = points[4] - points[0];
		float deltaY = points[5] - points[1];
		float control1X = points[2] + tension * deltaX;
		float control1Y = points[3] + tension * deltaY;
		for (int j = 2; j < points.Length - 4; j += 2)
		{
			int index = j;
			// The post-increments give these six names the indices j to j + 5: previous point at
			// j, current at j + 2, next at j + 4.
			int previousX = index++;
			int previousY = index++;
			int currentX = index++;
			int currentY = index++;
			int nextX = index++;
			int nextY = index++;
			deltaX = points[nextX] - points[previousX];
			deltaY = points[nextY] - points[previousY];
			float control2X = points[currentX] - tension * deltaX;
			float control2Y = points[currentY] - tension * deltaY;
			BezierSegment segment = default(BezierSegment);
			// Control points are computed in input units and converted to pixels only when stored
			// in the segment.
			segment.awnq(new PointF(ConvertToPixels(startX), ConvertToPixels(startY)));
			segment.awnr(new PointF(ConvertToPixels(control1X), ConvertToPixels(control1Y)));
			segment.awns(new PointF(ConvertToPixels(control2X), ConvertToPixels(control2Y)));
			segment.awnt(new PointF(ConvertToPixels(points[currentX]), ConvertToPixels(points[currentY])));
			BezierSegment2 value = new BezierSegment2(segment);
			path.ahqk(value);
			startX = points[currentX];
			startY = points[currentY];
			control1X = points[currentX] + tension * deltaX;
			control1Y = points[currentY] + tension * deltaY;
		}
	}

	/// <summary>
	/// Records one open cubic Bezier through four points, all converted to pixels; no brush is
	/// accepted.
	/// </summary>
	protected void AddBezierShape(LinePen pen, float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
	{
		FilledShape shape = new FilledShape();
		shape.SetTransform(Transform2.agey().Clone());
		if (pen != null)
		{
			shape.qkl(StrokePen.bgds(pen, OffsetX()));
		}
		CurrentGroup.ahqk(shape);
		ShapePath2 path = new ShapePath2();
		path.Closed(false);
		shape.ahqk(path);
		BezierSegment segment = default(BezierSegment);
		segment.awnq(new PointF(ConvertToPixels(x1), ConvertToPixels(y1)));
		segment.awnr(new PointF(ConvertToPixels(x2), ConvertToPixels(y2)));
		segment.awns(new PointF(ConvertToPixels(x3), ConvertToPixels(y3)));
		segment.awnt(new PointF(ConvertToPixels(x4), ConvertToPixels(y4)));
		BezierSegment2 value = new BezierSegment2(segment);
		path.ahqk(value);
	}

	/// <summary>
	/// aump() and auml() are the two caps checked; either one equal to LineCap.Custom sends the
	/// call to Effects instead of the shape helpers.
	/// </summary>
	private bool HasCustomCap(LinePen pen)
	{
		if (pen.aump() == LineCap.Custom || pen.auml() == LineCap.Custom)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Changes the caller's pen: each custom cap is copied into the decoration (aumg() or aumf())
	/// and then set to LineCap.Flat on the pen. The clone taken last therefore has Flat caps
	/// wherever custom ones were.
	/// </summary>
	private PenDecoration DetachCustomCaps(LinePen pen)
	{
		PenDecoration decoration = new PenDecoration();
		if (pen.aump() == LineCap.Custom)
		{
			decoration.bgza(pen.aumg());
			pen.auma(LineCap.Flat);
		}
		if (pen.auml() == LineCap.Custom)
		{
			decoration.bgzb(pen.aumf());
			pen.aumb(LineCap.Flat);
		}
		decoration.bgza((LinePen)pen.Clone());
		return decoration;
	}

	/// <summary>
	/// Each recorded shape gets its own brush copy, so later changes to the caller's brush do not
	/// reach shapes already recorded. Hatch clones get brushScale. For linear gradients, a
	/// ColorBlend built from copies of the source's Colors and Positions arrays is assigned to the
	/// clone's InterpolationColors.
	/// </summary>
	protected Brush CloneBrush(Brush source)
	{
		Brush brush = (Brush)source.Clone();
		if (source is HatchBrushWrapper)
		{
			((HatchBrushWrapper)brush).SetScale(brushScale);
		}
		else if (source is LinearGradientBrush)
		{
			ColorBlend interpolationColors = ((LinearGradientBrush)source).InterpolationColors;
			if (interpolationColors != null)
			{
				ColorBlend colorBlend = new ColorBlend();
				colorBlend.Colors = (Color[])interpolationColors.Colors.Clone();
				colorBlend.Positions = (float[])interpolationColors.Positions.Clone();
				((LinearGradientBrush)brush).InterpolationColors = colorBlend;
			}
		}
		return brush;
	}

	/// <summary>
	/// Has no effect in this class; it is virtual so subclasses can react to smoothing changes.
	/// </summary>
	public virtual void ApplySmoothing(SmoothingMode mode, bool value)
	{
	}

	public virtual void ApplyTextHinting(TextRenderingHint hint, bool value)
	{
	}

	public ImageOrPrintOptions GetPrintOptions()
	{
		return Options;
	}

	public AbstractTextRenderer GetContext()
	{
		return Context;
	}
}
