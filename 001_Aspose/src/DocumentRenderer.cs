/// <summary>
/// Draws a visited shape tree onto a GraphicsTarget whose page unit is pixels at scale 1,
/// converting point coordinates to pixels with the target's horizontal DPI. SetTarget stores the
/// target and lets the drawable call back into the visit methods. BeginPath creates the
/// GraphicsPath that figure, polyline, Bezier and arc visits append to, and EndPath fills and
/// strokes it. PushState and PopState bracket elements by saving graphics state on a stack and
/// applying each element's transform, clip, smoothing and text hint. Text is drawn run by run,
/// either directly or through a Graphics built from the device context handle.
/// </summary>
internal class DocumentRenderer : ShapeVisitor {
	/// <summary>
	/// When set, text is drawn through a Graphics created from the target's handle, with the
	/// target's unit, modes, transform and clip copied onto it.
	/// </summary>
	private bool useHdc;
	/// <summary>
	/// SetTarget sets this, and every visit method draws on it, so none of them can run before
	/// that.
	/// </summary>
	[FieldFlag]
	private GraphicsTarget graphics;
	/// <summary>
	/// Holds the path between BeginPath and EndPath. Figure and segment visits append to it and
	/// would fail on null outside that pair.
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath path;
	/// <summary>
	/// PushState saves graphics states here, and PopState removes them in reverse order.
	/// </summary>
	private readonly System.Collections.Stack stateStack = new System.Collections.Stack();
	/// <summary>
	/// The DPI read at construction. ScaleBrush rescales linear gradients by the target's DPI
	/// divided by this value.
	/// </summary>
	private float baseDpi = DpiHelper.GetDpi();

	internal DocumentRenderer(AbstractTextRenderer renderer) : base(renderer)
	{
	}

	/// <summary>
	/// True when a type named in the string table can be loaded. It makes clipping use bounding
	/// rectangles and makes transforms use explicit matrix multiplication.
	/// </summary>
	private static readonly bool isAlternateRuntime = System.Type.GetType(StringTable.xjd(-301356290)) != null;

	/// <summary>
	/// The page unit must be Pixel and the scale 1, because this class converts every coordinate to
	/// pixels itself; anything else throws ArgumentException. The drawable's WriteTo then calls
	/// back into this visitor.
	/// </summary>
	public void SetTarget(IDrawable2 drawable, GraphicsTarget target)
	{
		if (drawable == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301238840));
		}
		if (target == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301238843));
		}
		if (target.PageUnit() != System.Drawing.GraphicsUnit.Pixel)
		{
			throw new System.ArgumentException(StringTable.xjd(-301238990), StringTable.xjd(-301239035));
		}
		if (target.PageScale() != 1f)
		{
			throw new System.ArgumentException(StringTable.xjd(-301238926), StringTable.xjd(-301238976));
		}
		graphics = target;
		drawable.WriteTo(this);
	}

	public void SetTarget(IDrawable2 drawable, System.Drawing.Graphics target)
	{
		SetTarget(drawable, new GraphicsWrapper(target));
	}

	/// <summary>
	/// Skips null or empty text. ReverseIfMatch and the character remapping below both change the
	/// decoration's text in place, so those changes outlive this call.
	/// </summary>
	public override void VisitText(TextDecoration decoration)
	{
		if (string.IsNullOrEmpty(decoration.GetText()))
		{
			return;
		}
		PushState(decoration);
		System.Drawing.Font font = decoration.GetFont().GetFont();
		if (!decoration.GetFont().NeedsSyntheticBold() && !GetUseHdc())
		{
			decoration.SetText(TextHelpers.ReverseIfMatch(decoration.GetText()));
		}
		// Sets the default origin half a unit right of the location, raised by the ascent and by
		// half the gap between line height and font size.
		System.Drawing.PointF v = decoration.GetLocation();
		float num = v.X + 0.5f;
		v = decoration.GetLocation();
		System.Drawing.PointF pointF = new System.Drawing.PointF(num, v.Y - decoration.GetFont().GetAscent() - (decoration.GetFont().GetLineHeight() - decoration.GetFont().GetSize()) / 2f);
		// With italic set, the origin moves down by the measured height divided by 1.5; with only
		// bold set, it moves up by the same amount. A measured height of 15 shifts it by 10.
		if (decoration.IsItalicSet() || decoration.IsBoldSet())
		{
			if (decoration.IsItalicSet())
			{
				float num2 = pointF.Y;
				System.Drawing.SizeF sizeF = decoration.MeasureSize();
				pointF.Y = num2 + (sizeF.Height / 1.5f);
			}
			else
			{
				float num3 = pointF.Y;
				System.Drawing.SizeF sizeF = decoration.MeasureSize();
				pointF.Y = num3 - (sizeF.Height / 1.5f);
			}
		}
		else
		{
			// Otherwise the origin is recomputed from the family's cell ascent as a share of its
			// em height. At 12 pt, an ascent of 1854 out of 2048 units puts the top about 10.9
			// points above the location.
			System.Drawing.FontFamily fontFamily = font.FontFamily;
			float emHeight = (float)fontFamily.GetEmHeight(font.Style);
			float cellAscent = (float)fontFamily.GetCellAscent(font.Style);
			System.Drawing.PointF v2 = decoration.GetLocation();
			float num4 = v2.X + 0.5f;
			v2 = decoration.GetLocation();
			pointF = new System.Drawing.PointF(num4, v2.Y - font.SizeInPoints * cellAscent / emHeight);
		}
		// Saved before the translate and scale, so Restore at the end undoes both.
		System.Drawing.Drawing2D.GraphicsState savedState = graphics.SaveState();
		// Both coordinates are converted with DpiX. After the translation, drawing starts at the
		// origin.
		System.Drawing.PointF pointF2 = new System.Drawing.PointF(ToPixels(pointF.X, graphics.DpiX()), ToPixels(pointF.Y, graphics.DpiX()));
		graphics.TranslateTransform(pointF2.X, pointF2.Y);
		// A nonzero font size from the decoration is applied as a horizontal-only scale factor.
		if (decoration.GetFontSize() != 0f)
		{
			graphics.ScaleTransform(decoration.GetFontSize(), 1f);
		}
		decoration.GetFont().GetText();
		// When the metrics flag is set, each character goes through
		// FormatIndexHelper.ToPrivateUseChar, and the result replaces the decoration's text.
		if (decoration.GetFont().GetMetrics().awvf())
		{
			string mapped = string.Empty;
			string text = decoration.GetText();
			int i = 0;
			while (i < text.Length)
			{
				char c2 = text[i];
				string text2 = mapped;
				char c3 = (char)FormatIndexHelper.ToPrivateUseChar((int)c2);
				mapped = text2 + c3.ToString();
				i++;
			}
			decoration.SetText(mapped);
		}
		GraphicsTarget target = graphics;
		System.IntPtr handle = System.IntPtr.Zero;
		// Copying the unit, smoothing, hint, transform and clip onto the handle-based Graphics
		// makes it draw like the original.
		if (useHdc)
		{
			System.Drawing.GraphicsUnit graphicsUnit = graphics.PageUnit();
			System.Drawing.Drawing2D.SmoothingMode smoothingMode = graphics.SmoothingMode();
			System.Drawing.Text.TextRenderingHint textRenderingHint = graphics.TextRenderingHint();
			System.Drawing.Drawing2D.Matrix matrix = graphics.Transform();
			System.Drawing.Region region = graphics.Clip();
			handle = graphics.Handle();
			target = new GraphicsWrapper(System.Drawing.Graphics.FromHdc(handle));
			target.PageUnit(graphicsUnit);
			target.SmoothingMode(smoothingMode);
			target.TextRenderingHint(textRenderingHint);
			target.Transform(matrix);
			target.Clip(region);
		}
		// Text is drawn only when its color is not empty. Each run starts where the previous one
		// ended, with run widths converted at the target's DpiX.
		if (!ColorHelper2.IsEmptyColor(decoration.GetColor()))
		{
			System.Drawing.Brush brush = new System.Drawing.SolidBrush(decoration.GetColor());
			System.Drawing.Font underlineFont = null;
			// A single underline, unless bsnh() is set, swaps in an underlined copy of the font,
			// which is disposed after the runs.
			if (decoration.GetUnderlineType() == Aspose.Cells.FontUnderlineType.Single && !bsnh())
			{
				underlineFont = new System.Drawing.Font(font, font.Style | System.Drawing.FontStyle.Underline);
				font = underlineFont;
			}
			ehm[] array = decoration.GetTextRuns();
			float num5 = 0f;
			ehm[] array2 = array;
			for (int j = 0; j < array2.Length; j++)
			{
				ehm run = array2[j];
				string runText = run.areh();
				if (decoration.GetUnderlineType() == Aspose.Cells.FontUnderlineType.Single && !bsnh())
				{
					// With that underline, a run that starts or ends with either of two
					// string-table strings gets a third string added at that end.
					if (runText.StartsWith(StringTable.xjd(-301352415)) || runText.StartsWith(StringTable.xjd(-301249859)))
					{
						runText = StringTable.xjd(-301214449) + runText;
					}
					if (runText.EndsWith(StringTable.xjd(-301352415)) || runText.EndsWith(StringTable.xjd(-301249859)))
					{
						runText += StringTable.xjd(-301214449);
					}
				}
				// GenericTypographic leaves out the default format's extra padding, so run
				// positions add up from the measured widths alone.
				target.DrawString(runText, font, brush, new System.Drawing.PointF(num5, 0f), System.Drawing.StringFormat.GenericTypographic);
				num5 += ToPixels(run.arei(), target.DpiX());
			}
			brush.Dispose();
			if (underlineFont != null)
			{
				underlineFont.Dispose();
			}
		}
		// A non-empty shadow color strokes the outline of the whole text from the origin, not run
		// by run.
		if (!ColorHelper2.IsEmptyColor(decoration.GetShadowColor()))
		{
			System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.Font font2 = decoration.GetFont().GetFont();
			// AddString takes an em size in drawing units, so points become pixels as size * DpiX
			// / 72; 12 pt at 96 DPI gives 16.
			graphicsPath.AddString(decoration.GetText(), font2.FontFamily, (int)font2.Style, font2.SizeInPoints * target.DpiX() / 72f, new System.Drawing.PointF(0f, 0f), MeasuredFont.GetStringFormat());
			LinePen linePen = new LinePen(decoration.GetShadowColor());
			target.DrawPath(linePen.GetPen(), graphicsPath);
			linePen.Dispose();
			graphicsPath.Dispose();
		}
		// The wrapper is disposed before ReleaseHdc returns the handle.
		if (useHdc)
		{
			target.Dispose();
			graphics.ReleaseHdc(handle);
		}
		// Restore undoes this call's translate and scale first, then PopState undoes PushState.
		graphics.Restore(savedState);
		PopState(decoration);
	}

	private static bool MatchesReservedName(string value)
	{
		return StringTable.xjd(-301249868).Equals(value);
	}
	public override void VisitGroupStart(SizedElement element)
	{
	}
	public override void VisitGroupEnd(SizedElement element)
	{
	}
	public override void BeginState(DrawingElement element)
	{
		PushState(element);
	}
	public override void EndState(DrawingElement element)
	{
		PopState(element);
	}
	/// <summary>
	/// Pushes state, then creates the path with the shape's fill mode. EndPath pops that state, so
	/// the two calls must pair.
	/// </summary>
	public override void BeginPath(FilledShape shape)
	{
		PushState(shape);
		path = new System.Drawing.Drawing2D.GraphicsPath(shape.GetFillMode());
	}
	/// <summary>
	/// Fills first and strokes second, so the outline lies over the fill. A fill brush that is an
	/// IBrushFactory is replaced by the brush it creates.
	/// </summary>
	public override void EndPath(FilledShape shape)
	{
		if (shape.GetFillBrush() != null)
		{
			System.Drawing.Brush brush = shape.GetFillBrush();
			if (brush is IBrushFactory)
			{
				brush = ((IBrushFactory)brush).CreateBrush();
			}
			// ScaleBrush may return a new brush. Only that new brush is disposed here, not the
			// brush in use before scaling.
			System.Drawing.Brush scaledBrush = ScaleBrush(brush);
			graphics.FillPath(scaledBrush, path);
			if (scaledBrush != brush)
			{
				scaledBrush.Dispose();
			}
		}
		// The pen is built for the target's DPI and disposed after drawing.
		if (shape.GetPaintSource() != null)
		{
			using (LinePen linePen = StrokePen.bgds(shape.GetPaintSource(), graphics.DpiX()))
			{
				graphics.DrawPath(linePen.GetPen(), path);
			}
		}
		PopState(shape);
	}
	public override void BeginFigure(ShapePath2 figure)
	{
		path.StartFigure();
	}
	public override void EndFigure(ShapePath2 figure)
	{
		if (figure.Closed())
		{
			path.CloseFigure();
		}
	}
	/// <summary>
	/// An empty point list adds nothing. Otherwise the points are converted to pixels and joined as
	/// lines in the current figure.
	/// </summary>
	public override void VisitPolyline(BoundsGeometry geometry)
	{
		if (geometry.GetPoints().Count == 0)
		{
			return;
		}
		System.Drawing.PointF[] array = ToArray(geometry.GetPoints());
		System.Drawing.PointF[] array2 = new System.Drawing.PointF[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array2[i] = ToPixels(array[i]);
		}
		path.AddLines(array2);
	}
	/// <summary>
	/// The shape's four corners serve as start point, first control point, second control point and
	/// end point, in that order.
	/// </summary>
	public override void VisitBezier(BezierSegment2 segment)
	{
		path.AddBezier(ToPixels(segment.Shape().TopLeft()), ToPixels(segment.Shape().TopRight()), ToPixels(segment.Shape().BottomLeft()), ToPixels(segment.Shape().BottomRight()));
	}
	/// <summary>
	/// The arc's bounds are converted to pixels, while bxer() and bxes() are passed unchanged as
	/// the start and sweep angles.
	/// </summary>
	public override void VisitArc(ArcData arc)
	{
		path.AddArc(ToPixels(arc.bxep().X), ToPixels(arc.bxep().Y), ToPixels(arc.bxeq().Width), ToPixels(arc.bxeq().Height), arc.bxer(), arc.bxes());
	}
	/// <summary>
	/// The image bytes are wrapped in a stream that the finally block disposes, even on the
	/// metafile early return.
	/// </summary>
	public override void VisitImage(RenderRequest request)
	{
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(request.azqk());
		try
		{
			Aspose.Cells.Drawing.ImageType imageType = request.azql();
			// An EMF or WMF image with azqq() set is rendered by PageRenderer2 and visited again
			// as shapes through this renderer, instead of being drawn as a bitmap.
			if ((imageType == Aspose.Cells.Drawing.ImageType.Emf || imageType == Aspose.Cells.Drawing.ImageType.Wmf) && request.azqq())
			{
				PageRenderer2 pageRenderer = new PageRenderer2(bsne());
				pageRenderer.Render(request, bsnf()).WriteTo(this);
				return;
			}
			// Image.FromStream needs its stream open while the image lives. The using block
			// disposes the image before the stream is closed.
			using (System.Drawing.Image image = System.Drawing.Image.FromStream(memoryStream))
			{
				graphics.DrawImage(image, ToPixels(request.azqi().X), ToPixels(request.azqi().Y), ToPixels(request.azqj().Width), ToPixels(request.azqj().Height));
			}
		}
		finally
		{
			memoryStream.Dispose();
		}
	}
	/// <summary>
	/// Skips a null line or a line without a style; the endpoints are converted to pixels.
	/// </summary>
	public override void VisitPicture(LineShape2 line)
	{
		if (line == null || line.Style() == null)
		{
			return;
		}
		using (LinePen linePen = StrokePen.bgds(line.Style(), graphics.DpiX()))
		{
			graphics.DrawLine(linePen.GetPen(), ToPixels(line.StartPoint()), ToPixels(line.EndPoint()));
		}
	}
	/// <summary>
	/// Acts only when TransformRules.nbd accepts the element, the same test PopState uses. Pushes
	/// and pops therefore balance as long as nbd answers the same both times.
	/// </summary>
	private void PushState(Transformable element)
	{
		if (TransformRules.nbd(element))
		{
			stateStack.Push(graphics.SaveState());
			if (TransformRules.nbf(element))
			{
				ApplyTransform(ScaleTranslation(element.GetTransform()));
			}
			// The clip's own matrix is applied before the clip is built and inverted afterwards.
			// The clip is thus placed in its own coordinates while the element keeps its
			// transform.
			if (TransformRules.nbg(element))
			{
				if (TransformRules.nbf(element.GetClip()))
				{
					ApplyTransform(ScaleTranslation(element.GetClip().GetTransformMatrix()));
				}
				ApplyClip(element.GetClip());
				if (TransformRules.nbf(element.GetClip()))
				{
					System.Drawing.Drawing2D.Matrix matrix = ScaleTranslation(element.GetClip().GetTransformMatrix());
					matrix.Invert();
					ApplyTransform(matrix);
				}
			}
			// Smoothing and text hint are read by casting to DrawingElement, so the cast fails for
			// any other element that nbi or nbj accepts.
			if (TransformRules.nbi(element))
			{
				graphics.SmoothingMode(((DrawingElement)element).GetSmoothingMode());
			}
			if (TransformRules.nbj(element))
			{
				graphics.TextRenderingHint(((DrawingElement)element).GetTextRenderingHint());
			}
		}
	}
	private void PopState(Transformable element)
	{
		if (TransformRules.nbd(element))
		{
			graphics.Restore((System.Drawing.Drawing2D.GraphicsState)stateStack.Pop());
		}
	}
	/// <summary>
	/// Rebuilds the clip shape as a pixel path from polylines, arcs (as their Bezier lists) and
	/// Bezier segments, ignoring other children. It then intersects that path with the current
	/// clip.
	/// </summary>
	private void ApplyClip(FilledShape shape)
	{
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		foreach (ShapePath2 figure in shape.GetChildren())
		{
			graphicsPath.StartFigure();
			foreach (IDrawable2 drawable in figure.GetChildren())
			{
				if (drawable is BoundsGeometry)
				{
					System.Collections.Generic.List<System.Drawing.PointF> list = ((BoundsGeometry)drawable).GetPoints();
					System.Drawing.PointF[] array = new System.Drawing.PointF[list.Count];
					for (int i = 0; i < list.Count; i++)
					{
						array[i] = ToPixels(list[i]);
					}
					graphicsPath.AddLines(array);
				}
				else if (drawable is ArcData)
				{
					System.Collections.Generic.List<BezierSegment> list2 = ((ArcData)drawable).bxeo();
					foreach (BezierSegment segment in list2)
					{
						graphicsPath.AddBezier(ToPixels(segment.TopLeft()), ToPixels(segment.TopRight()), ToPixels(segment.BottomLeft()), ToPixels(segment.BottomRight()));
					}
				}
				else if (drawable is BezierSegment2)
				{
					BezierSegment2 bezier = (BezierSegment2)drawable;
					graphicsPath.AddBezier(ToPixels(bezier.Shape().TopLeft()), ToPixels(bezier.Shape().TopRight()), ToPixels(bezier.Shape().BottomLeft()), ToPixels(bezier.Shape().BottomRight()));
				}
			}
			if (figure.Closed())
			{
				graphicsPath.CloseFigure();
			}
		}
		// On the alternate runtime, only the path's bounding rectangle is used as the clip.
		if (isAlternateRuntime)
		{
			graphics.SetClip(graphicsPath.GetBounds(), System.Drawing.Drawing2D.CombineMode.Intersect);
			return;
		}
		graphics.SetClip(graphicsPath, System.Drawing.Drawing2D.CombineMode.Intersect);
	}

	private static System.Drawing.PointF[] ToArray(System.Collections.Generic.List<System.Drawing.PointF> points)
	{
		System.Drawing.PointF[] array = new System.Drawing.PointF[points.Count];
		points.CopyTo(array);
		return array;
	}
	/// <summary>
	/// Converts through UnitConverter2.PointsToPixelsAtDpi at the target's DpiX, which is also used
	/// for vertical values.
	/// </summary>
	private float ToPixels(float value)
	{
		return (float)UnitConverter2.PointsToPixelsAtDpi((double)value, (double)graphics.DpiX());
	}
	private float ToPixels(float value, float dpi)
	{
		return (float)UnitConverter2.PointsToPixelsAtDpi((double)value, (double)dpi);
	}
	/// <summary>
	/// Only the translation elements are converted; the scale, rotation and shear elements have no
	/// units and stay as they are.
	/// </summary>
	private System.Drawing.Drawing2D.Matrix ScaleTranslation(System.Drawing.Drawing2D.Matrix matrix)
	{
		return new System.Drawing.Drawing2D.Matrix(matrix.Elements[0], matrix.Elements[1], matrix.Elements[2], matrix.Elements[3], ToPixels(matrix.Elements[4]), ToPixels(matrix.Elements[5]));
	}
	private System.Drawing.PointF ToPixels(System.Drawing.PointF point)
	{
		return new System.Drawing.PointF(ToPixels(point.X), ToPixels(point.Y));
	}
	/// <summary>
	/// Matrix.Multiply and MultiplyTransform both prepend by default, so both branches give the
	/// same result.
	/// </summary>
	private void ApplyTransform(System.Drawing.Drawing2D.Matrix matrix)
	{
		if (isAlternateRuntime)
		{
			System.Drawing.Drawing2D.Matrix current = graphics.Transform();
			current.Multiply(matrix);
			graphics.Transform(current);
			return;
		}
		graphics.MultiplyTransform(matrix);
	}

	/// <summary>
	/// Scales a linear gradient brush to the target's DPI, building a new brush whose rectangle and
	/// transform offset are multiplied by the target DPI over baseDpi. With a base of 96 and a
	/// target of 192, rectangle (10, 10, 50, 20) becomes (20, 20, 100, 40). Only the first two
	/// linear colors, the wrap mode and any interpolation colors carry over.
	/// </summary>
	private System.Drawing.Brush ScaleBrush(System.Drawing.Brush brush)
	{
		if (baseDpi == graphics.DpiX() || !(brush is System.Drawing.Drawing2D.LinearGradientBrush))
		{
			return brush;
		}
		float num = graphics.DpiX() / baseDpi;
		System.Drawing.Drawing2D.LinearGradientBrush linearGradientBrush = (System.Drawing.Drawing2D.LinearGradientBrush)brush;
		System.Drawing.RectangleF rectangle = linearGradientBrush.Rectangle;
		System.Drawing.RectangleF rectangleF = new System.Drawing.RectangleF(rectangle.X * num, rectangle.Y * num, rectangle.Width * num, rectangle.Height * num);
		System.Drawing.Drawing2D.LinearGradientBrush linearGradientBrush2 = new System.Drawing.Drawing2D.LinearGradientBrush(rectangleF, linearGradientBrush.LinearColors[0], linearGradientBrush.LinearColors[1], 0f);
		linearGradientBrush2.WrapMode = linearGradientBrush.WrapMode;
		System.Drawing.Drawing2D.Matrix transform = linearGradientBrush.Transform;
		linearGradientBrush2.Transform = new System.Drawing.Drawing2D.Matrix(transform.Elements[0], transform.Elements[1], transform.Elements[2], transform.Elements[3], transform.Elements[4] * num, transform.Elements[5] * num);
		System.Drawing.Drawing2D.ColorBlend interpolationColors = null;
		// The getter can throw ArgumentException; in that case no interpolation colors are copied.
		try
		{
			interpolationColors = linearGradientBrush.InterpolationColors;
		}
		catch (System.ArgumentException)
		{
		}
		if (interpolationColors != null)
		{
			System.Drawing.Drawing2D.ColorBlend colorBlend = new System.Drawing.Drawing2D.ColorBlend();
			colorBlend.Colors = (System.Drawing.Color[])interpolationColors.Colors.Clone();
			colorBlend.Positions = (float[])interpolationColors.Positions.Clone();
			linearGradientBrush2.InterpolationColors = colorBlend;
		}
		return linearGradientBrush2;
	}

	private bool HasSupplementaryChars(string value)
	{
		foreach (CharInfo info in CharUtility.GetInstance().Split(value))
		{
			if (info.Primary > 65536)
			{
				return true;
			}
			if (info.Primary >= 55296 && info.Primary <= 57343)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the path being built, or the last one after EndPath.
	/// </summary>
	public System.Drawing.Drawing2D.GraphicsPath GetPath()
	{
		return path;
	}
	public bool GetUseHdc()
	{
		return useHdc;
	}
	public void SetUseHdc(bool value)
	{
		useHdc = value;
	}
}
