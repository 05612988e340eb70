internal sealed class GraphicsRenderer2 : VectorPainterBase, ILayoutFactory
{
	/// <summary>
	/// Dots-per-inch pair read from the Resolution attribute, which defaults to 72 by 72. It sets
	/// the bitmap and image resolutions, is passed to stroke preparation, and gives the fallback
	/// dash unit for zero-width strokes.
	/// </summary>
	private FloatPair3 resolution;

	/// <summary>
	/// Copy of the state's matrix taken at the end of construction, before any drawing changes it.
	/// </summary>
	internal readonly IMatrix BaseTransform;

	/// <summary>
	/// Image returned by CurrentImage. It is built once under syncRoot, and later calls return the
	/// same object.
	/// </summary>
	private IImageSource2 cachedImage;

	/// <summary>
	/// True when the store has a FastMode attribute, whatever value that attribute holds.
	/// </summary>
	private bool fastMode;

	/// <summary>
	/// Starts as a pure y mirror. The constructor then translates it by minus the page height,
	/// after the bitmap's actual height is known.
	/// </summary>
	internal readonly IMatrix FlipTransform = ObjectFactory6.CreateStyleFromBounds(1f, 0f, 0f, -1f, 0f, 0f, RenderFlags2.None);

	/// <summary>
	/// Same mirror matrix as FlipTransform's starting value, but it is never translated here.
	/// </summary>
	internal readonly IMatrix InitialFlipTransform = ObjectFactory6.CreateStyleFromBounds(1f, 0f, 0f, -1f, 0f, 0f, RenderFlags2.None);

	/// <summary>
	/// Lock object for the double-checked creation of cachedImage.
	/// </summary>
	private object syncRoot = new object();

	/// <summary>
	/// Flags from the LineStyle attribute, or all false if it is absent. IsSelected selects bicubic
	/// interpolation, IsFilled turns off antialiasing for fills of empty paths, and IsClosed allows
	/// system-font text in BuildSegment.
	/// </summary>
	private LineStyle8 lineStyle;

	/// <summary>
	/// These static quality settings are shared by all instances. They are read when the owned
	/// bitmap's Graphics is set up in the constructor, and Smoothing, TextHinting and Interpolation
	/// are read again in CurrentImage, so a change affects renderers and images created afterwards.
	/// </summary>
	internal static System.Drawing.Drawing2D.SmoothingMode Smoothing = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

	internal static System.Drawing.Text.TextRenderingHint TextHinting = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

	internal static System.Drawing.Drawing2D.CompositingMode Compositing = System.Drawing.Drawing2D.CompositingMode.SourceOver;

	internal static System.Drawing.Drawing2D.InterpolationMode Interpolation = System.Drawing.Drawing2D.InterpolationMode.Bilinear;

	internal static System.Drawing.Drawing2D.PixelOffsetMode PixelOffset = System.Drawing.Drawing2D.PixelOffsetMode.Default;

	internal static System.Drawing.Drawing2D.CompositingQuality Quality = System.Drawing.Drawing2D.CompositingQuality.Default;

	/// <summary>
	/// Source of every Graphics used for drawing, chosen per blend mode. It also tracks dirty
	/// areas, group layers and the clip region.
	/// </summary>
	private LayerCompositor compositor;

	/// <summary>
	/// Holds the layer for each group event argument from GetGroupLayer until RemoveGroupLayer.
	/// Dispose clears it.
	/// </summary>
	private readonly System.Collections.Generic.Dictionary<IPaintEventArgs, LayerCompositor.GroupLayer> groupLayers;

	/// <summary>
	/// Format of the copy made by CurrentImage. The drawing bitmap itself is always 32bpp ARGB.
	/// </summary>
	private System.Drawing.Imaging.PixelFormat pixelFormat = System.Drawing.Imaging.PixelFormat.Format32bppArgb;

	private PropertyHolder2 properties;

	/// <summary>
	/// Outline cache keyed first by font node, then by glyph. It is created by
	/// ApplyRenderingOptions, so BuildTextPath needs that call to have run first.
	/// </summary>
	private MinimumCountFilter<IDocumentNode3, MinimumCountFilter<GlyphInfo, ShapeContainer>> glyphCache;

	/// <summary>
	/// System fonts shared through the FontCache attribute and keyed by family, size and style.
	/// When the attribute is absent, DrawTextWithFont creates a font per call and disposes it
	/// afterwards.
	/// </summary>
	private readonly ResourceRegistry.BoundedCache<string, System.Drawing.Font> fontCache;

	private DraneZo.RenderingOptions renderingOptions;

	/// <summary>
	/// Returned by CreateLayout. It is null until ApplyRenderingOptions runs.
	/// </summary>
	private TwoLevelIndex layoutIndex;

	/// <summary>
	/// Returns the store given to the constructor, held as a PropertyHolder2.
	/// </summary>
	public override IAttributeStore Device()
	{
		return properties;
	}

	/// <summary>
	/// The store must be a PropertyHolder2, or the cast throws. The order matters here: the
	/// resolution default is written back into the store before it is read, the bitmap is sized
	/// before Width and Height are updated from it, and FlipTransform is translated last so that it
	/// uses the final height.
	/// </summary>
	public GraphicsRenderer2(IAttributeStore store, IMatrix matrix)
		: base(RenderFlags2.None, store, matrix)
	{
		properties = (PropertyHolder2)(object)store;
		// Both stay null when the store is neither a BitmapTarget nor a GraphicsHolder, and the
		// compositor is then built with neither.
		System.Drawing.Bitmap bitmap = null;
		System.Drawing.Graphics graphics = null;
		if (!properties.HasAttribute(OptionKey.Resolution))
		{
			properties.SetAttribute(OptionKey.Resolution, new VectorKey(new FloatPair3(72f, 72f)));
		}
		if (properties.HasAttribute(OptionKey.FastMode))
		{
			fastMode = true;
		}
		if (properties.HasAttribute(OptionKey.LineStyle))
		{
			lineStyle = (LineStyle8)(object)properties.GetAttribute(OptionKey.LineStyle);
		}
		else
		{
			lineStyle = new LineStyle8(false, false, 0f, 0f, false, false);
		}
		if (properties.HasAttribute(OptionKey.FontCache))
		{
			fontCache = ((FontCacheOwner)(object)properties.GetAttribute(OptionKey.FontCache)).Fonts;
		}
		resolution = ((VectorKey)(object)properties.GetAttribute(OptionKey.Resolution)).location;
		// Fill and stroke colors both start as black.
		State().SetFillColor(new ColorValue5((byte)0, (byte)0, (byte)0));
		State().SetStrokeColor(new ColorValue5((byte)0, (byte)0, (byte)0));
		if (store is BitmapTarget target)
		{
			// The PixelFormat attribute does not change this bitmap. It only sets the format used
			// by CurrentImage.
			bitmap = ImageDownscaler.CreateBitmap(Width(), Height(), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			if (target.HasAttribute(OptionKey.PixelFormat))
			{
				pixelFormat = ((PixelFormatHolder)(object)target.GetAttribute(OptionKey.PixelFormat)).GetFormat();
			}
			bitmap.SetResolution(resolution.X, resolution.Y);
			graphics = System.Drawing.Graphics.FromImage(bitmap);
			// Cleared to fully transparent pixels, so later blending starts from an empty canvas.
			graphics.Clear(System.Drawing.Color.FromArgb(0, 255, 255, 255));
			graphics.SmoothingMode = Smoothing;
			graphics.InterpolationMode = (lineStyle.IsSelected ? System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic : Interpolation);
			graphics.CompositingQuality = Quality;
			graphics.CompositingMode = Compositing;
			graphics.TextRenderingHint = TextHinting;
			graphics.PixelOffsetMode = PixelOffset;
			// Width and Height take the bitmap's actual size, which FlipTransform and
			// CreateMaskedBitmap rely on.
			SetHeight(bitmap.Height);
			SetWidth(bitmap.Width);
		}
		else if (store is GraphicsHolder holder)
		{
			graphics = holder.GetGraphics();
		}
		compositor = new LayerCompositor(bitmap, graphics);
		groupLayers = new System.Collections.Generic.Dictionary<IPaintEventArgs, LayerCompositor.GroupLayer>();
		// ConvertToStandardClip is set only when drawing goes to an external Graphics rather than
		// an owned bitmap.
		if (bitmap == null)
		{
			compositor.SetFlags(LayerCompositor.CompositorFlags.ConvertToStandardClip);
		}
		// Cloned before TransformStack is replaced with a new empty stack.
		BaseTransform = State().GetMatrix().Clone();
		TransformStack(new System.Collections.Generic.Stack<IMatrix>());
		FlipTransform.Translate(0f, 0f - Height());
	}

	public FloatPair3 GetResolution()
	{
		return resolution;
	}

	protected void SetResolution(FloatPair3 value)
	{
		resolution = value;
	}

	/// <summary>
	/// Returns the compositor's base Graphics, not the one chosen for the current blend mode.
	/// </summary>
	public System.Drawing.Graphics GetGraphics()
	{
		return compositor.GetBaseGraphics();
	}

	/// <summary>
	/// A null argument becomes default options. Zero sizes become 10 fonts and 100 symbols per
	/// font, and these values are written into the caller's object. Each call replaces both caches,
	/// so any outlines already cached are dropped.
	/// </summary>
	public void ApplyRenderingOptions(DraneZo.RenderingOptions options)
	{
		if (options == null)
		{
			options = new DraneZo.RenderingOptions();
		}
		renderingOptions = options;
		if (options.MaxFontsCacheSize == 0)
		{
			options.MaxFontsCacheSize = 10;
		}
		if (options.MaxSymbolsCacheSize == 0)
		{
			options.MaxSymbolsCacheSize = 100;
		}
		glyphCache = new MinimumCountFilter<IDocumentNode3, MinimumCountFilter<GlyphInfo, ShapeContainer>>(options.MaxFontsCacheSize);
		layoutIndex = new TwoLevelIndex(options.MaxFontsCacheSize, options.MaxSymbolsCacheSize);
	}

	/// <summary>
	/// Returns false for an empty path, or when both the width and the height exceed 1e7. A path
	/// that is 2e7 wide but 5 tall still returns true.
	/// </summary>
	private bool TryGetBounds(System.Drawing.Drawing2D.GraphicsPath path, out System.Drawing.RectangleF bounds)
	{
		bounds = System.Drawing.RectangleF.Empty;
		if (path.PointCount == 0)
		{
			return false;
		}
		bounds = path.GetBounds();
		if ((double)bounds.Width > 10000000.0 && (double)bounds.Height > 10000000.0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Strokes a path. The stroke is prepared at the renderer's resolution, the path is flipped to
	/// device space, and paths with no usable bounds are skipped. A pen is then built and
	/// configured, the bounds are marked dirty, the path is drawn, and the finally block always
	/// disposes the pen and flushes the blend.
	/// </summary>
	protected override void EmitOperation(IFloatSetting operation, IPathBuilder7 path)
	{
		operation.Prepare(path, GetResolution().X, GetResolution().Y);
		path.Transform(FlipTransform);
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = (path as GraphicsPathBuilder2).Produce();
		if (!TryGetBounds(graphicsPath, out var bounds))
		{
			return;
		}
		float lineWidth = (float)MeasureLength(State().LineWidth());
		StrokeStyle2 stroke = (StrokeStyle2)(object)operation;
		System.Drawing.Pen pen;
		// With no solid pen, the fallback pattern renderer creates one sized to the path's bounds
		// and the current width.
		if (stroke.Produce() == null)
		{
			pen = (stroke.Fallback() as PatternRenderer).CreatePen(bounds, lineWidth);
		}
		else
		{
			// The pen is cloned so that the width, dash and cap changes below do not alter the pen
			// owned by the stroke object.
			pen = (System.Drawing.Pen)stroke.Produce().Clone();
		}
		// Example: a horizontal line from (0,10) to (100,10) with width 4 has zero height, so
		// inflating by 2 gives a 104 by 4 dirty area that covers the stroke.
		if (bounds.Width == 0f || bounds.Height == 0f)
		{
			bounds.Inflate(lineWidth / 2f, lineWidth / 2f);
		}
		compositor.AddRectToAllLayers(bounds, true, false, false);
		// An out-of-memory failure while configuring or drawing skips this stroke, and the finally
		// block still disposes the pen and flushes.
		try
		{
			System.Drawing.Drawing2D.LineCap endCap = ToLineCap(State().LineCap());
			// The last dash entry is used as the phase and the others as lengths. Dashing only
			// applies with at least two entries and a second entry above 0.01 in magnitude;
			// otherwise the stroke is solid.
			if (State().DashPattern() != null)
			{
				int num = State().DashPattern().Length;
				if (num > 1 && System.Math.Abs(State().DashPattern()[1]) > 0.01f)
				{
					// A zero width becomes 72 divided by the vertical resolution, so 1 at 72 dpi
					// and 0.5 at 144 dpi. This value is also the pen width set below.
					if ((double)lineWidth == 0.0)
					{
						lineWidth = 72f / GetResolution().Y;
					}
					// GDI+ measures dashes in multiples of the pen width, so the phase is divided
					// by the width and each length by the width clamped to at least 1. Example, if
					// MeasureLength returns its input: pattern [6,3,0] at width 2 gives phase 0
					// and lengths [3,1.5]. Round caps change these to [4,0.5], and the clamp below
					// makes them [4,1].
					pen.DashOffset = (float)MeasureLength(State().DashPattern()[num - 1]) / lineWidth;
					float[] array = new float[num - 1];
					System.Array.Copy(State().DashPattern(), 0, array, 0, num - 1);
					for (int i = 0; i < array.Length; i++)
					{
						array[i] = (float)MeasureLength(array[i]) / System.Math.Max(lineWidth, 1f);
					}
					// Round and square caps extend each dash by half the width at each end, which
					// adds one width per dash. One unit is added to the first entry and one taken
					// from the second to balance this. The step needs at least two entries, so a
					// single entry is left as it is.
					if (endCap != System.Drawing.Drawing2D.LineCap.Flat && array.Length > 1)
					{
						array[0] = array[0] + 1f;
						array[1] = array[1] - 1f;
					}
					// Any entry below one pen width is raised to exactly one.
					for (int j = 0; j < array.Length; j++)
					{
						if ((double)array[j] < 1.0)
						{
							array[j] = 1f;
						}
					}
					pen.DashPattern = array;
					// The dash cap is round only for round line caps and flat otherwise.
					pen.DashCap = ToDashCap(State().LineCap());
				}
			}
			// Start and end caps both use the state's single line cap.
			pen.Width = lineWidth;
			pen.EndCap = endCap;
			pen.LineJoin = ToLineJoin(State().LineJoin());
			pen.MiterLimit = State().MiterLimit();
			pen.StartCap = endCap;
			// With a cap that draws beyond the ends, a figure whose first line segment has zero
			// length is changed so that the cap still has a segment to attach to.
			if ((pen.EndCap != System.Drawing.Drawing2D.LineCap.Flat && pen.EndCap != System.Drawing.Drawing2D.LineCap.NoAnchor) || (pen.StartCap != System.Drawing.Drawing2D.LineCap.Flat && pen.StartCap != System.Drawing.Drawing2D.LineCap.NoAnchor))
			{
				graphicsPath = FixDegenerateSegments(graphicsPath);
			}
			System.Drawing.Graphics graphics = compositor.GetGraphics(GetBlendMode());
			graphics.DrawPath(pen, graphicsPath);
		}
		catch (System.OutOfMemoryException)
		{
		}
		finally
		{
			pen.Dispose();
			// The mask comes from the stroke color space, while the opacity uses the fill alpha.
			LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
			{
				Mask = GetColorKind(State().StrokeColorSpace()),
				Mode = GetBlendMode(),
				Opacity = State().FillAlpha()
			};
			compositor.FlushDirtyBlend(options);
		}
	}

	/// <summary>
	/// Fills a path. The path is flipped to device space, and a non-pattern texture brush gets its
	/// transform rebuilt. Bounds are marked dirty, then either the pattern renderer or FillPath
	/// draws the shape, and the finally block flushes and clears any blend bypass.
	/// </summary>
	protected override void RenderScope(IOperationScope scope, IPathBuilder7 path)
	{
		path.Transform(FlipTransform);
		System.Drawing.Brush brush = (scope as FillBrush).Produce();
		bool isPattern = State().FillColor() is PathEvaluator;
		// The brush's transform is rebuilt through PathEvaluator, then multiplied by a mirror
		// offset by the image height (y becomes height minus y), which turns the texture
		// vertically in the flipped device space.
		if (!isPattern && brush is System.Drawing.TextureBrush)
		{
			System.Drawing.TextureBrush textureBrush = (System.Drawing.TextureBrush)brush;
			IMatrix matrix = PathEvaluator.BuildPathValue(this, new TransformMatrix5(textureBrush.Transform), !isPattern);
			matrix.Multiply(new TransformMatrix5(1f, 0f, 0f, -1f, 0f, textureBrush.Image.Height));
			textureBrush.Transform = (matrix as TransformMatrix5).Produce();
		}
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = (path as GraphicsPathBuilder2).Produce();
		System.Drawing.RectangleF bounds = graphicsPath.GetBounds();
		// While a pending layer exists, this fill bypasses blending. The flag is cleared again in
		// the finally block.
		if (compositor.GetPendingLayer() != null)
		{
			compositor.SetBypassBlend(true);
		}
		compositor.AddRectToAllLayers(bounds, true, false, false);
		try
		{
			bool smoothingChanged = false;
			System.Drawing.Graphics graphics = compositor.GetGraphics(GetBlendMode());
			System.Drawing.Drawing2D.SmoothingMode smoothingMode = graphics.SmoothingMode;
			// With IsFilled set and an empty builder, antialiasing is turned off for this fill,
			// and the earlier mode is put back after drawing.
			if (lineStyle.IsFilled && path.IsEmpty())
			{
				smoothingChanged = true;
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			}
			// A PathEvaluator fill color is drawn by its pattern renderer, bound to the Graphics
			// and path. The brush is not used in that case.
			if (isPattern)
			{
				PatternRenderer pattern = ((FillBrush)(object)scope).GetPattern() as PatternRenderer;
				pattern.Bind(graphics, graphicsPath);
				pattern.Commit();
			}
			else
			{
				graphics.FillPath(brush, graphicsPath);
			}
			if (lineStyle.IsFilled && smoothingChanged)
			{
				graphics.SmoothingMode = smoothingMode;
			}
		}
		finally
		{
			LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
			{
				Mask = GetColorKind(),
				Mode = GetBlendMode(),
				Opacity = State().FillAlpha()
			};
			compositor.FlushDirtyBlend(options);
			if (compositor.GetBypassBlend())
			{
				compositor.SetBypassBlend(false);
			}
		}
	}

	/// <summary>
	/// Only FillText with UseSystemFonts layout and the IsClosed style flag is drawn as system-font
	/// strings; that path returns null. Every other case draws through BuildTextPath, which returns
	/// a clip path only for modes that add to clipping.
	/// </summary>
	protected override IPathBuilder7 BuildSegment(IFontMetrics3 metrics, SelectionBatch batch)
	{
		if (lineStyle.IsClosed && (metrics.Layout() & TextLayoutFlags.UseSystemFonts) != 0 && CurrentMatrix().RenderingMode() == DraneZo.Text.TextRenderingMode.FillText)
		{
			DrawTextWithFont(metrics, batch);
			return null;
		}
		BuildTextPath(metrics, out var path);
		return path;
	}

	/// <summary>
	/// Draws an image into the unit square of the current matrix. The whole clip bounds are marked
	/// dirty rather than the image's own area. Compositor flags are saved because the palette step
	/// may set ApproachHardware, and images with alpha pause compositing until the finally block
	/// resumes it.
	/// </summary>
	public override void DrawImage2(IImageSource2 image)
	{
		System.Drawing.Bitmap bitmap = ((BitmapWrapper)(object)image).ToBitmap();
		// The bitmap takes the renderer's resolution so that GDI+ does not rescale it by DPI.
		bitmap.SetResolution(GetResolution().X, GetResolution().Y);
		System.Drawing.Drawing2D.Matrix matrix = ComputeImageMatrix(bitmap.Width, bitmap.Height);
		System.Drawing.RectangleF clipBounds = compositor.GetGraphics(GetBlendMode()).ClipBounds;
		LayerCompositor.CompositorFlags flags = compositor.GetFlags();
		ApplyPaletteTransparency(bitmap, GetBlendMode());
		compositor.AddRectToAllLayers(clipBounds, true, false, false);
		if (image.HasAlpha())
		{
			compositor.PauseCompositing();
		}
		ApplyImageTransform(matrix, bitmap, out var oldSmoothingMode, out var oldInterpolationMode);
		try
		{
			System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
			if (!(properties is GraphicsHolder))
			{
				// TileFlipXY stops GDI+ from blending edge pixels with the empty area outside the
				// image when scaling. It is skipped when drawing to an external Graphics.
				imageAttributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
			}
			try
			{
				compositor.GetGraphics(GetBlendMode()).DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel, imageAttributes);
			}
			catch (System.OutOfMemoryException exception)
			{
				// Out-of-memory is rethrown as RenderOutOfMemoryException. The finally block still
				// restores the Graphics state and flags.
				ThrowOutOfMemory(exception);
			}
		}
		finally
		{
			RestoreImageTransform(oldSmoothingMode, oldInterpolationMode);
			LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
			{
				Mask = GetColorKind(State().FillColorSpace()),
				Mode = GetBlendMode(),
				Opacity = State().FillAlpha()
			};
			compositor.FlushDirtyBlend(options);
			compositor.SetFlags(flags);
			if (image.HasAlpha())
			{
				compositor.ResumeCompositing();
			}
		}
	}

	/// <summary>
	/// Draws an image used as a mask for the current fill. CreateMaskedBitmap returns a
	/// device-space bitmap cropped to the image's bounds, so it is drawn with only a translation to
	/// those bounds. The original bitmap is passed to ApplyImageTransform only for its size check.
	/// </summary>
	public override void DrawImageStyled(IImageSource2 image, IByteCursor fill)
	{
		System.Drawing.Bitmap bitmap = ((BitmapWrapper)(object)image).ToBitmap();
		bitmap.SetResolution(GetResolution().X, GetResolution().Y);
		System.Drawing.Drawing2D.Matrix matrix = ComputeImageMatrix(bitmap.Width, bitmap.Height);
		System.Drawing.RectangleF clipBounds = compositor.GetGraphics(GetBlendMode()).ClipBounds;
		System.Drawing.Bitmap masked = CreateMaskedBitmap(bitmap, matrix, fill, out var bounds);
		compositor.AddRectToAllLayers(clipBounds, true, false, false);
		ApplyImageTransform(new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, 1f, bounds.X, bounds.Y), bitmap, out var oldSmoothingMode, out var oldInterpolationMode);
		try
		{
			System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
			if (!(properties is GraphicsHolder))
			{
				imageAttributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
			}
			try
			{
				compositor.GetGraphics(GetBlendMode()).DrawImage(masked, new System.Drawing.Rectangle(0, 0, masked.Width, masked.Height), 0, 0, masked.Width, masked.Height, System.Drawing.GraphicsUnit.Pixel, imageAttributes);
			}
			catch (System.OutOfMemoryException exception)
			{
				ThrowOutOfMemory(exception);
			}
		}
		finally
		{
			RestoreImageTransform(oldSmoothingMode, oldInterpolationMode);
			LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
			{
				Mask = GetColorKind(State().FillColorSpace()),
				Mode = GetBlendMode(),
				Opacity = State().FillAlpha()
			};
			compositor.FlushDirtyBlend(options);
			// The masked bitmap is owned here and disposed after the flush.
			masked?.Dispose();
		}
	}

	/// <summary>
	/// Paints the fill onto a canvas-sized background, draws the transformed image into a bitmap
	/// cropped to its device bounds, and then keeps the image's alpha while taking the fill's
	/// color. Left and top are clamped to 0, and width and height are clamped to what remains of
	/// the canvas. The caller owns the returned bitmap.
	/// </summary>
	private System.Drawing.Bitmap CreateMaskedBitmap(System.Drawing.Bitmap image, System.Drawing.Drawing2D.Matrix matrix, IByteCursor fill, out System.Drawing.RectangleF bounds)
	{
		System.Drawing.Drawing2D.GraphicsPath outline = new System.Drawing.Drawing2D.GraphicsPath();
		outline.AddRectangle(new System.Drawing.Rectangle(0, 0, image.Width, image.Height));
		outline.Transform(matrix);
		bounds = outline.GetBounds();
		int left = System.Math.Max((int)System.Math.Round(bounds.X), 0);
		int top = System.Math.Max((int)System.Math.Round(bounds.Y), 0);
		int height = System.Math.Min((int)System.Math.Round(bounds.Height), Height() - top);
		int width = System.Math.Min((int)System.Math.Round(bounds.Width), Width() - left);
		System.Drawing.Rectangle area = new System.Drawing.Rectangle(left, top, width, height);
		System.Drawing.Bitmap background = new System.Drawing.Bitmap(Width(), Height(), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		System.Drawing.Bitmap result = null;
		System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(background);
		try
		{
			// A texture fill is painted only inside the image's outline. A pattern fill is painted
			// over the whole canvas.
			if (fill is ImageResource)
			{
				ImageResource resource = fill as ImageResource;
				System.Drawing.TextureBrush textureBrush = new System.Drawing.TextureBrush((System.Drawing.Image)resource.Produce());
				IMatrix brushMatrix = PathEvaluator.BuildPathValue(this, resource.GetRenderOptions(), true);
				brushMatrix.Multiply(new TransformMatrix5(1f, 0f, 0f, -1f, 0f, textureBrush.Image.Height));
				textureBrush.Transform = (brushMatrix as TransformMatrix5).Produce();
				graphics.FillPath(textureBrush, outline);
				textureBrush.Dispose();
			}
			else if (fill is PathEvaluator)
			{
				System.Drawing.Drawing2D.GraphicsPath fullArea = new System.Drawing.Drawing2D.GraphicsPath();
				PatternRenderer pattern = ((PathEvaluator)fill).Evaluate(this, State().FillAlpha(), false, default(RenderFlags2?)) as PatternRenderer;
				fullArea.AddRectangle(new System.Drawing.Rectangle(0, 0, background.Width, background.Height));
				pattern.Bind(graphics, fullArea);
				pattern.Commit();
			}
			result = new System.Drawing.Bitmap(area.Width, area.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			System.Drawing.Graphics resultGraphics = System.Drawing.Graphics.FromImage(result);
			try
			{
				System.Drawing.Drawing2D.Matrix imageMatrix = matrix.Clone();
				// Appending the negative bounds offset moves the image's device top-left to (0,0)
				// of the cropped result.
				imageMatrix.Translate(0f - bounds.X, 0f - bounds.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
				resultGraphics.Transform = imageMatrix;
				System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
				imageAttributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
				resultGraphics.DrawImage(image, new System.Drawing.Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, System.Drawing.GraphicsUnit.Pixel, imageAttributes);
			}
			finally
			{
				((System.IDisposable)resultGraphics)?.Dispose();
			}
			System.Drawing.Imaging.BitmapData backgroundData = background.LockBits(area, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			System.Drawing.Imaging.BitmapData resultData = result.LockBits(new System.Drawing.Rectangle(0, 0, result.Width, result.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			// This reads exactly up to the last pixel of the last row without going past the
			// locked rows. Example: an 800-pixel canvas (stride 3200) and a 10-row, 50-pixel area
			// need 3200×9+200 = 29000 bytes.
			int length = backgroundData.Stride * (backgroundData.Height - 1) + resultData.Width * 4;
			byte[] backgroundBytes = new byte[length];
			System.Runtime.InteropServices.Marshal.Copy(backgroundData.Scan0, backgroundBytes, 0, length);
			byte[] resultBytes = new byte[resultData.Stride * resultData.Height];
			System.Runtime.InteropServices.Marshal.Copy(resultData.Scan0, resultBytes, 0, resultData.Stride * resultData.Height);
			// In 32bpp ARGB the memory order is blue, green, red, alpha, so each index starts on
			// alpha and steps back for the color bytes. Where both alpha values are nonzero, the
			// fill's color replaces the image's. Example: an image pixel with alpha 200 over a
			// pure red fill becomes red with alpha 200.
			for (int row = 0; row < backgroundData.Height; row++)
			{
				int backgroundIndex = row * backgroundData.Stride + 3;
				int resultIndex = row * resultData.Stride + 3;
				for (int column = 0; column < resultData.Width; column++)
				{
					if (resultBytes[resultIndex] != 0 && backgroundBytes[backgroundIndex] != 0)
					{
						resultBytes[resultIndex - 1] = backgroundBytes[backgroundIndex - 1];
						resultBytes[resultIndex - 2] = backgroundBytes[backgroundIndex - 2];
						resultBytes[resultIndex - 3] = backgroundBytes[backgroundIndex - 3];
					}
					backgroundIndex += 4;
					resultIndex += 4;
				}
			}
			System.Runtime.InteropServices.Marshal.Copy(resultBytes, 0, resultData.Scan0, resultData.Stride * resultData.Height);
			background.UnlockBits(backgroundData);
			result.UnlockBits(resultData);
		}
		finally
		{
			((System.IDisposable)graphics)?.Dispose();
			// The background and its Graphics are always disposed here.
			background.Dispose();
		}
		return result;
	}

	/// <summary>
	/// Maps pixel coordinates onto the current matrix's unit square and then into device space.
	/// System.Drawing's Multiply prepends by default, so the (1/w, -1/h, +1) scale acts first: for
	/// a 200×100 image, pixel (0,0) goes to (0,1) and pixel (200,100) goes to (1,0). Appending
	/// FlipTransform then gives device coordinates.
	/// </summary>
	private System.Drawing.Drawing2D.Matrix ComputeImageMatrix(int width, int height)
	{
		System.Drawing.Drawing2D.Matrix matrix = (State().GetMatrix() as TransformMatrix5).Produce().Clone();
		matrix.Multiply(new System.Drawing.Drawing2D.Matrix(1f / (float)width, 0f, 0f, -1f / (float)height, 0f, 1f));
		matrix.Multiply((FlipTransform as TransformMatrix5).Produce(), System.Drawing.Drawing2D.MatrixOrder.Append);
		return matrix;
	}

	/// <summary>
	/// Sets the image transform and returns the earlier modes for RestoreImageTransform. Smoothing
	/// is always set to HighSpeed. Nearest-neighbour interpolation is chosen only when both sides
	/// are under 30 pixels and a column of the matrix has length 4 or more; for example, a 10-pixel
	/// image drawn 40 pixels wide gives 4.
	/// </summary>
	private void ApplyImageTransform(System.Drawing.Drawing2D.Matrix matrix, System.Drawing.Bitmap image, out System.Drawing.Drawing2D.SmoothingMode oldSmoothingMode, out System.Drawing.Drawing2D.InterpolationMode oldInterpolationMode)
	{
		System.Drawing.Graphics graphics = compositor.GetGraphics(GetBlendMode());
		graphics.Transform = matrix;
		oldInterpolationMode = graphics.InterpolationMode;
		oldSmoothingMode = graphics.SmoothingMode;
		graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
		if (image.Width >= 30 || image.Height >= 30)
		{
			return;
		}
		if (System.Math.Sqrt(System.Math.Pow(matrix.Elements[0], 2.0) + System.Math.Pow(matrix.Elements[1], 2.0)) >= 4.0)
		{
			graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
		}
		else if (System.Math.Sqrt(System.Math.Pow(matrix.Elements[2], 2.0) + System.Math.Pow(matrix.Elements[3], 2.0)) >= 4.0)
		{
			graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
		}
	}

	/// <summary>
	/// Applies only to 1bpp indexed images under a non-normal blend mode whose palette is exactly
	/// white and black, in either order. The palette getter returns a copy, so the change must be
	/// assigned back. The ApproachHardware flag set here is undone when DrawImage2 restores the
	/// saved flags.
	/// </summary>
	private void ApplyPaletteTransparency(System.Drawing.Bitmap image, LayerCompositor.BlendMode2 mode)
	{
		if (image.PixelFormat != System.Drawing.Imaging.PixelFormat.Format1bppIndexed || mode == LayerCompositor.BlendMode2.Normal)
		{
			return;
		}
		System.Drawing.Imaging.ColorPalette palette = image.Palette;
		System.Drawing.Color black = System.Drawing.Color.FromArgb(0, 0, 0);
		System.Drawing.Color white = System.Drawing.Color.FromArgb(255, 255, 255);
		int index = -1;
		if (palette.Entries[0] == white && palette.Entries[1] == black)
		{
			index = GetTransparentIndex(mode, false);
		}
		else if (palette.Entries[1] == white && palette.Entries[0] == black)
		{
			index = GetTransparentIndex(mode, true);
		}
		if (index != -1)
		{
			palette.Entries[index] = System.Drawing.Color.Transparent;
			image.Palette = palette;
			compositor.SetFlags(LayerCompositor.CompositorFlags.ApproachHardware);
		}
	}

	/// <summary>
	/// Chooses the palette entry that has no effect under the blend mode. White is neutral for
	/// Multiply and Darken, and black is neutral for Screen and Lighten. Example: entries [white,
	/// black] under Multiply return 0. Overlay and any other mode return -1, which leaves the
	/// palette unchanged.
	/// </summary>
	private int GetTransparentIndex(LayerCompositor.BlendMode2 mode, bool blackFirst)
	{
		switch (mode)
		{
		case LayerCompositor.BlendMode2.Multiply:
		case LayerCompositor.BlendMode2.Darken:
			if (!blackFirst)
			{
				return 0;
			}
			return 1;
		case LayerCompositor.BlendMode2.Screen:
		case LayerCompositor.BlendMode2.Lighten:
			if (blackFirst)
			{
				return 0;
			}
			return 1;
		case LayerCompositor.BlendMode2.Overlay:
		default:
			return -1;
		}
	}

	/// <summary>
	/// The transform is reset to identity, not to the value it had before drawing. The
	/// interpolation and smoothing modes are put back to their saved values.
	/// </summary>
	private void RestoreImageTransform(System.Drawing.Drawing2D.SmoothingMode smoothingMode, System.Drawing.Drawing2D.InterpolationMode interpolationMode)
	{
		compositor.GetGraphics(GetBlendMode()).Transform = new System.Drawing.Drawing2D.Matrix();
		compositor.GetGraphics(GetBlendMode()).InterpolationMode = interpolationMode;
		compositor.GetGraphics(GetBlendMode()).SmoothingMode = smoothingMode;
	}

	/// <summary>
	/// Only a path whose IsClosed returns false is used. It is cloned so the caller's builder stays
	/// untouched, moved through the current matrix and the flip into device space, and then
	/// intersected into the clip.
	/// </summary>
	protected override void PaintSegmentCore(IPathBuilder7 path, FillRule5 rule)
	{
		if (!path.IsClosed())
		{
			path = path.Clone();
			path.Transform(State().GetMatrix());
			path.Transform(FlipTransform);
			ApplyClip(path, rule);
		}
	}

	/// <summary>
	/// The state's clip is intersected in place and then pushed to the compositor. On non-Windows
	/// systems, an out-of-memory failure during the intersection leaves the clip unchanged.
	/// </summary>
	private void ApplyClip(IPathBuilder7 path, FillRule5 rule)
	{
		path.SetBounds(rule);
		IRelativeLocation clip = State().Clip();
		if (CommonHelpers.IsNotWindows())
		{
			try
			{
				clip.IntersectWith(path);
			}
			catch (System.OutOfMemoryException)
			{
			}
		}
		else
		{
			clip.IntersectWith(path);
		}
		compositor.SetClipRegion((clip as RegionShape).Produce());
	}

	public override void SaveState()
	{
		base.SaveState();
	}

	/// <summary>
	/// After the base restore, the restored clip is given to the compositor again, the parent
	/// group's layer becomes pending, and that group's entry is removed. A null state skips all of
	/// this.
	/// </summary>
	public override void RestoreState()
	{
		base.RestoreState();
		if (State() != null)
		{
			compositor.SetClipRegion((State().Clip() as RegionShape).Produce());
			IPaintEventArgs group = State().Parent();
			LayerCompositor.GroupLayer layer = GetGroupLayer(group);
			compositor.SetPendingLayerFrom(layer, false);
			RemoveGroupLayer(group);
		}
	}

	/// <summary>
	/// Starts a group layer for the event. The layer is null when the event is not a BitmapElement.
	/// </summary>
	public override void OnBeforePaint(IPaintEventArgs args)
	{
		LayerCompositor.GroupLayer layer = GetGroupLayer(args);
		compositor.BeginGroup(layer, false);
	}

	/// <summary>
	/// Ends the group, blends it using the event's color kind and the current state, and then
	/// forgets its layer.
	/// </summary>
	public override void OnAfterPaint(IPaintEventArgs args)
	{
		LayerCompositor.GroupLayer layer = GetGroupLayer(args);
		LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
		{
			Mask = GetColorKind(args),
			Mode = GetBlendMode(),
			Opacity = State().FillAlpha()
		};
		compositor.EndGroup(layer, options);
		RemoveGroupLayer(args);
	}

	/// <summary>
	/// The group starts cleared to the backdrop color. A null backdrop, or one whose red, green and
	/// blue are all zero, clears to transparent instead.
	/// </summary>
	public override void OnPaintStyled(IPaintEventArgs args, IByteCursor backdrop)
	{
		LayerCompositor.GroupLayer layer = GetGroupLayer(args);
		if (backdrop != null)
		{
			System.Drawing.Color color = (backdrop as ColorValue5).Produce();
			if (color.R == 0 && color.G == 0 && color.B == 0)
			{
				compositor.BeginClearedGroup(layer, System.Drawing.Color.Transparent);
			}
			else
			{
				compositor.BeginClearedGroup(layer, color);
			}
		}
		else
		{
			compositor.BeginClearedGroup(layer, System.Drawing.Color.Transparent);
		}
	}

	/// <summary>
	/// The last argument tells EndGroupWithBlend whether the state's parent has this event's group
	/// id. After blending, the layer's bitmap is stored on the element, this event becomes the
	/// active group, and its layer entry is removed.
	/// </summary>
	public override void OnPaint(IPaintEventArgs args)
	{
		LayerCompositor.GroupLayer layer = GetGroupLayer(args);
		LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
		{
			Mask = GetColorKind(args),
			Mode = GetBlendMode(),
			Opacity = State().FillAlpha()
		};
		compositor.EndGroupWithBlend(layer, options, IsSameGroup(State().Parent(), args));
		StoreGroupImage(layer, args);
		State().SetActiveGroup(args);
		RemoveGroupLayer(args);
	}

	/// <summary>
	/// Returns false when the other event is null or has no group id.
	/// </summary>
	private bool IsSameGroup(IPaintEventArgs current, IPaintEventArgs other)
	{
		if (other != null)
		{
			int? groupId = other.GroupId();
			if (groupId.HasValue)
			{
				return IsSameGroup(current, other.GroupId().Value);
			}
		}
		return false;
	}

	private bool IsSameGroup(IPaintEventArgs current, int groupId)
	{
		// A null current event gives false, because null never equals an int.
		return current?.GroupId() == groupId;
	}

	public override void OnBegin()
	{
		// Clears the pending layer, comparing the parent's group id with PeekGroupId, and then
		// clears the active group.
		compositor.SetPendingLayerFrom(null, IsSameGroup(State().Parent(), PeekGroupId()));
		State().SetActiveGroup(null);
	}

	/// <summary>
	/// The state is reset only when IsClipped returns false. The compositor is disposed and the
	/// group map is emptied.
	/// </summary>
	public override void Dispose()
	{
		if (!IsClipped())
		{
			State().Reset();
		}
		if (compositor != null)
		{
			compositor.Dispose();
		}
		groupLayers.Clear();
	}

	public IImageSource2 CreateSnapshot()
	{
		// Wraps the compositor's source bitmap as it is, with no white background and no scaling.
		return new BitmapWrapper(compositor.GetSourceBitmap());
	}

	/// <summary>
	/// Uses double-checked locking, so concurrent callers build the image once. Each attempt
	/// computes a possibly reduced size, scales the DPI by the same factor so the physical size
	/// stays the same, fills white so transparent pixels come out white, and stretches the source
	/// onto it. After a memory error, the partial bitmap is disposed and garbage collection is
	/// requested. GiveUp rethrows, and any result other than Done repeats the attempt.
	/// </summary>
	public override IImageSource2 CurrentImage()
	{
		if (cachedImage == null)
		{
			lock (syncRoot)
			{
				if (cachedImage == null)
				{
					ImageDownscaler downscaler = ImageDownscaler.FromContext(new PropertyBag3());
					downscaler.BeginScope();
					try
					{
						ImageDownscaler.GcResult result;
						do
						{
							result = ImageDownscaler.GcResult.Done;
							System.Drawing.Bitmap bitmap = null;
							try
							{
								downscaler.ComputeScale(compositor.GetSourceBitmap().Width, compositor.GetSourceBitmap().Height, 3, out var width, out var height, out var scale);
								bitmap = ImageDownscaler.CreateBitmap(width, height, pixelFormat);
								if (scale != 1f)
								{
									// Example: a 144 dpi source at scale 0.5 gives a 72 dpi copy
									// with half the pixels and the same size in inches.
									bitmap.SetResolution(compositor.GetSourceBitmap().HorizontalResolution * scale, compositor.GetSourceBitmap().VerticalResolution * scale);
								}
								else
								{
									bitmap.SetResolution(compositor.GetSourceBitmap().HorizontalResolution, compositor.GetSourceBitmap().VerticalResolution);
								}
								using System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
								graphics.FillRectangle(System.Drawing.Brushes.White, 0, 0, width, height);
								graphics.SmoothingMode = Smoothing;
								graphics.InterpolationMode = (lineStyle.IsSelected ? System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic : Interpolation);
								graphics.TextRenderingHint = TextHinting;
								graphics.DrawImage(compositor.GetSourceBitmap(), 0, 0, bitmap.Width, bitmap.Height);
								cachedImage = new BitmapWrapper(bitmap);
							}
							catch (System.Exception exception) when (ImageDownscaler.IsMemoryError(exception))
							{
								bitmap?.Dispose();
								result = downscaler.CollectGarbage();
								if (result == ImageDownscaler.GcResult.GiveUp)
								{
									throw;
								}
							}
						}
						while (result != ImageDownscaler.GcResult.Done);
					}
					finally
					{
						// EndScope always pairs with BeginScope, even when an exception is thrown.
						downscaler.EndScope();
					}
				}
			}
		}
		return cachedImage;
	}

	/// <summary>
	/// Fills one device pixel with the current fill. The coordinates are used as given, without
	/// FlipTransform.
	/// </summary>
	public override void FillPixel(float x, float y)
	{
		System.Drawing.Brush brush = ((object)ObjectFactory6.CreateGradient(State().FillColor(), State().FillAlpha(), Resources()) as FillBrush).Produce();
		compositor.GetGraphics(GetBlendMode()).FillRectangle(brush, new System.Drawing.RectangleF(x, y, 1f, 1f));
	}

	public TwoLevelIndex CreateLayout()
	{
		return layoutIndex;
	}

	/// <summary>
	/// Keeps the text after the last plus sign. For example, "ABCDEF+Serif" becomes "Serif", a name
	/// without a plus sign is returned whole, and null or empty is returned unchanged.
	/// </summary>
	private string StripSubsetPrefix(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return name;
		}
		return name.Split('+')[^1];
	}

	/// <summary>
	/// Draws each glyph as a one-character system-font string. The font size is the ascent in
	/// pixels, and the font is taken from the cache or created and disposed here. Each glyph is
	/// placed at the pen position before its own advance. With shaping on, the pen moves right by
	/// the advance plus GetScale; otherwise it moves down by the vertical advance. Example: with
	/// zero origins and zero GetScale, advances 10 and 12 put the glyphs at x 0 and 10. The
	/// Graphics transform is set per glyph and then put back.
	/// </summary>
	private void DrawTextWithFont(IFontMetrics3 metrics, SelectionBatch batch)
	{
		System.Drawing.Brush brush = ((object)ObjectFactory6.CreateGradient(State().FillColor(), State().FillAlpha(), Resources()) as FillBrush).Produce();
		_ = ((object)ObjectFactory6.CreateTransform(State().StrokeColor(), State().StrokeAlpha(), Resources(), this) as StrokeStyle2).Produce();
		_ = ((object)ObjectFactory6.CreateBorder(Resources()) as GraphicsPathBuilder2).Produce();
		string familyName = StripSubsetPrefix(metrics.Format().Subject());
		System.Drawing.FontStyle fontStyle = GetFontStyle(metrics.Format());
		System.Drawing.Font font;
		if (fontCache != null)
		{
			string key = string.Format(StringDecoder2.GetString(1581116269), familyName, CurrentMatrix().Ascent(), fontStyle);
			if (!fontCache.TryGetValue(key, out font))
			{
				font = new System.Drawing.Font(familyName, (float)CurrentMatrix().Ascent(), fontStyle, System.Drawing.GraphicsUnit.Pixel);
				fontCache.Add(key, font);
			}
		}
		else
		{
			font = new System.Drawing.Font(familyName, (float)CurrentMatrix().Ascent(), fontStyle, System.Drawing.GraphicsUnit.Pixel);
		}
		double x = 0.0;
		double y = 0.0;
		if (batch != null)
		{
			batch.AddToBatch(metrics.Format());
		}
		foreach (IColorSpace item in metrics.Segment().Glyphs())
		{
			metrics.Format().GlyphProvider().GetOutline(item.Glyph());
			IScalePair position = ObjectFactory6.CreatePadding(Resources(), (float)(x - item.Fill().OriginX), (float)(y - item.Fill().OriginY));
			if (metrics.ApplyShaping())
			{
				x += item.Fill().AdvanceX + item.GetScale();
			}
			else
			{
				y += item.Fill().AdvanceY;
			}
			// When SkipEmptyGlyphs is set, the shared empty glyph instances still advance the pen
			// but are not drawn.
			if ((metrics.Layout() & TextLayoutFlags.SkipEmptyGlyphs) != 0 && ((item.Glyph() is SymbolKey && item.Glyph() == (object)SymbolKey.GetEmpty()) || (item.Glyph() is LabelValue2 && item.Glyph() == (object)LabelValue2.GetEmptyInstance())))
			{
				continue;
			}
			System.Drawing.Drawing2D.Matrix transform = compositor.GetGraphics(GetBlendMode()).Transform;
			System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
			// The current matrix is combined with the text matrix (StartStyle) before conversion
			// to device space.
			matrix.Multiply((State().GetMatrix() as TransformMatrix5).Produce());
			matrix.Multiply(new System.Drawing.Drawing2D.Matrix(CurrentMatrix().StartStyle().GetM11(), CurrentMatrix().StartStyle().GetM12(), CurrentMatrix().StartStyle().GetM21(), CurrentMatrix().StartStyle().GetM22(), CurrentMatrix().StartStyle().GetOffsetX(), CurrentMatrix().StartStyle().GetOffsetY()));
			// The conversion to y-down negates the two shear terms and maps the y offset to the
			// height minus the offset. Example: a height of 800 and an offset of 100 give 700.
			compositor.GetGraphics(GetBlendMode()).Transform = new System.Drawing.Drawing2D.Matrix(matrix.Elements[0], -1f * matrix.Elements[1], -1f * matrix.Elements[2], matrix.Elements[3], matrix.Elements[4], (float)Height() - matrix.Elements[5]);
			string text = item.GetComponentChar().ToString();
			DrawGlyphString(text, position, font, metrics.Format().FontSet(), brush);
			compositor.GetGraphics(GetBlendMode()).Transform = transform;
		}
		// Only a font created for this call is disposed. A cached font stays alive in the shared
		// cache.
		if (fontCache == null)
		{
			font.Dispose();
		}
	}

	/// <summary>
	/// Only FillText draws, and it is the only mode that reaches this method from BuildSegment. The
	/// point is raised by the ascent times the ratio of the font set's GetX to GetZOrder. The other
	/// listed modes draw nothing, and any unlisted mode throws.
	/// </summary>
	private void DrawGlyphString(string text, IScalePair position, System.Drawing.Font font, IShapeStyle style, System.Drawing.Brush brush)
	{
		switch (CurrentMatrix().RenderingMode())
		{
		case DraneZo.Text.TextRenderingMode.FillText:
		{
			System.Drawing.PointF point = new System.Drawing.PointF(position.GetScaleX(), position.GetScaleY() - (float)(style.GetX() / style.GetZOrder() * CurrentMatrix().Ascent()));
			compositor.GetGraphics(GetBlendMode()).DrawString(text, font, brush, point, System.Drawing.StringFormat.GenericTypographic);
			break;
		}
		case DraneZo.Text.TextRenderingMode.StrokeText:
		case DraneZo.Text.TextRenderingMode.FillThenStrokeText:
		case DraneZo.Text.TextRenderingMode.Invisible:
		case DraneZo.Text.TextRenderingMode.FillTextAndAddPathToClipping:
		case DraneZo.Text.TextRenderingMode.StrokeTextAndAddPathToClipping:
			break;
		default:
			throw new System.ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// Draws text as filled or stroked glyph outlines, one glyph at a time, marking the bounds
	/// dirty and flushing after each glyph. When the rendering mode's value is at or above
	/// FillTextAndAddPathToClipping, it also collects the glyphs in text space into the returned
	/// clip path; otherwise that path is null. A font without a format throws ArgumentException.
	/// </summary>
	public void BuildTextPath(IFontMetrics3 metrics, out IPathBuilder7 clipPath)
	{
		clipPath = null;
		if (metrics.Format() == null)
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1581115822));
		}
		IDocumentNode3 substitute = null;
		double x = 0.0;
		double y = 0.0;
		// For a ValueNode2 font, a substitute font is loaded from the resolver's path, and its
		// glyphs are looked up by the character at each item's line index.
		if (metrics.Format() is ValueNode2)
		{
			substitute = PdfObjectFactory.LoadFontFromFile(FontResolver8.GetFontSubstitution(metrics.Format().Author(), false).GetFontPath());
		}
		bool addToClip = CurrentMatrix().RenderingMode() >= DraneZo.Text.TextRenderingMode.FillTextAndAddPathToClipping;
		if (addToClip)
		{
			clipPath = ObjectFactory6.CreateBorder(Resources());
		}
		FillBrush fill = new FillBrush(State().FillColor(), State().FillAlpha(), this);
		try
		{
			System.Drawing.Brush brush = fill.Produce();
			StrokeStyle2 stroke = new StrokeStyle2(State().StrokeColor(), State().StrokeAlpha(), this);
			System.Drawing.Pen pen = stroke.Produce();
			// A font seen for the first time gets its own glyph cache, sized by
			// MaxSymbolsCacheSize.
			if (!glyphCache.GetEntries().ContainsKey(metrics.Format()))
			{
				glyphCache.Add(metrics.Format(), new MinimumCountFilter<GlyphInfo, ShapeContainer>(renderingOptions.MaxSymbolsCacheSize));
			}
			LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
			{
				Mask = GetColorKind(),
				Mode = GetBlendMode(),
				Opacity = State().FillAlpha()
			};
			// Glyph space is scaled to text size: x by the ascent times the horizontal scaling
			// over 100, y by the ascent. Example: ascent 12 and 50% scaling give 6 and 12. Only
			// the translation changes for each glyph.
			AffineMatrix6 glyphMatrix = new AffineMatrix6(CurrentMatrix().Ascent() * CurrentMatrix().HorizontalScaling() / 100.0, 0.0, 0.0, CurrentMatrix().Ascent(), 0.0, 0.0);
			foreach (IColorSpace item in metrics.Segment().Glyphs())
			{
				GraphicsPathBuilder2 builder = new GraphicsPathBuilder2();
				System.Drawing.Drawing2D.GraphicsPath glyphPath = builder.Produce();
				GlyphInfo glyph = item.Glyph();
				glyphMatrix.SetE((float)(x - item.Fill().OriginX));
				glyphMatrix.SetF((float)(y - item.Fill().OriginY));
				if (metrics.ApplyShaping())
				{
					x += item.Fill().AdvanceX + item.GetScale();
				}
				else
				{
					y += item.Fill().AdvanceY;
				}
				if ((metrics.Layout() & TextLayoutFlags.SkipEmptyGlyphs) != 0 && ((item.Glyph() is SymbolKey && item.Glyph() == (object)SymbolKey.GetEmpty()) || (item.Glyph() is LabelValue2 && item.Glyph() == (object)LabelValue2.GetEmptyInstance())))
				{
					continue;
				}
				IDrawingOperator drawer = new EffectApplier(new RenderAdapter(builder));
				if (substitute == null)
				{
					// A non-null glyph's outline is fetched once per font and glyph, then reused
					// from the cache. A null glyph, or any glyph of a substitute font, is drawn
					// without caching.
					if ((object)glyph != null)
					{
						MinimumCountFilter<GlyphInfo, ShapeContainer> outlines = glyphCache.GetEntries()[metrics.Format()];
						ShapeContainer outline;
						if (!outlines.GetEntries().ContainsKey(glyph))
						{
							outline = metrics.Format().GlyphProvider().GetOutline(glyph);
							outlines.Add(glyph, outline);
						}
						else
						{
							outline = outlines.GetEntries()[glyph];
						}
						drawer.ApplyCached(metrics.Format(), glyph, outline, glyphMatrix);
					}
					else
					{
						drawer.Apply(metrics.Format(), glyph, glyphMatrix);
					}
				}
				else
				{
					glyph = substitute.Encoding().GetGlyph(metrics.Text()[item.LineIndex()]);
					drawer.Apply(substitute, glyph, glyphMatrix);
				}
				builder.Transform(CurrentMatrix().StartStyle());
				if (addToClip)
				{
					// The clip path receives each glyph after the text matrix but before the
					// current matrix and the flip.
					clipPath.AddPath(builder.Clone());
				}
				builder.Transform(State().GetMatrix());
				builder.Transform(FlipTransform);
				System.Drawing.Drawing2D.GraphicsPath transformedPath = builder.Produce();
				// Winding fill makes overlapping contours inside a glyph fill solid.
				transformedPath.FillMode = System.Drawing.Drawing2D.FillMode.Winding;
				System.Drawing.RectangleF bounds = transformedPath.GetBounds();
				compositor.AddRectToAllLayers(bounds, true, false, false);
				try
				{
					switch (CurrentMatrix().RenderingMode())
					{
					case DraneZo.Text.TextRenderingMode.FillText:
						if (State().FillColor() is PathEvaluator)
						{
							PatternRenderer pattern = fill.GetPattern() as PatternRenderer;
							pattern.Bind(compositor.GetGraphics(GetBlendMode()), transformedPath);
							pattern.Commit();
						}
						else
						{
							compositor.GetGraphics(GetBlendMode()).FillPath(brush, glyphPath);
						}
						break;
					case DraneZo.Text.TextRenderingMode.StrokeText:
						compositor.GetGraphics(GetBlendMode()).DrawPath(pen, glyphPath);
						break;
					case DraneZo.Text.TextRenderingMode.FillThenStrokeText:
						compositor.GetGraphics(GetBlendMode()).FillPath(brush, glyphPath);
						compositor.GetGraphics(GetBlendMode()).DrawPath(pen, glyphPath);
						break;
					case DraneZo.Text.TextRenderingMode.FillTextAndAddPathToClipping:
						compositor.GetGraphics(GetBlendMode()).FillPath(brush, glyphPath);
						break;
					case DraneZo.Text.TextRenderingMode.StrokeTextAndAddPathToClipping:
						compositor.GetGraphics(GetBlendMode()).DrawPath(pen, glyphPath);
						break;
					case DraneZo.Text.TextRenderingMode.FillThenStrokeTextAndAddPathToClipping:
						compositor.GetGraphics(GetBlendMode()).FillPath(brush, glyphPath);
						compositor.GetGraphics(GetBlendMode()).DrawPath(pen, glyphPath);
						break;
					case DraneZo.Text.TextRenderingMode.Invisible:
					case DraneZo.Text.TextRenderingMode.AddPathToClipping:
						break;
					default:
						throw new System.ArgumentOutOfRangeException();
					}
				}
				finally
				{
					compositor.FlushDirtyBlend(options);
				}
			}
		}
		finally
		{
			((System.IDisposable)fill)?.Dispose();
		}
	}

	/// <summary>
	/// Builds the whole run into one path and draws it once. The returned path holds the glyphs in
	/// glyph space with their offsets only; the text matrix, current matrix and flip are applied to
	/// a clone, whose bounds are marked dirty. The Graphics transform is set to identity while
	/// drawing and put back in the finally block, followed by a single flush.
	/// </summary>
	public void BuildTextGroup(IFontMetrics3 metrics, out IPathBuilder7 textPath)
	{
		textPath = null;
		if (metrics.Format() == null)
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1581115822));
		}
		IDocumentNode3 substitute = null;
		double x = 0.0;
		double y = 0.0;
		if (metrics.Format() is ValueNode2)
		{
			substitute = PdfObjectFactory.LoadFontFromFile(FontResolver8.GetFontSubstitution(metrics.Format().Author(), false).GetFontPath());
		}
		IOperationScope scope = ObjectFactory6.CreateGradientWithStops(State().FillColor(), State().FillAlpha(), Resources(), this);
		try
		{
			System.Drawing.Brush brush = ((object)scope as FillBrush).Produce();
			System.Drawing.Pen pen = ((object)ObjectFactory6.CreateTransform(State().StrokeColor(), State().StrokeAlpha(), Resources(), this) as StrokeStyle2).Produce();
			textPath = ObjectFactory6.CreateBorder(Resources());
			foreach (IColorSpace item in metrics.Segment().Glyphs())
			{
				IPathBuilder7 glyphPath = ObjectFactory6.CreateBorder(Resources());
				GlyphInfo glyph = item.Glyph();
				IScalePair offset = ObjectFactory6.CreatePadding(Resources(), (float)(x - item.Fill().OriginX), (float)(y - item.Fill().OriginY));
				if (metrics.ApplyShaping())
				{
					x += item.Fill().AdvanceX + item.GetScale();
				}
				else
				{
					y += item.Fill().AdvanceY;
				}
				if ((metrics.Layout() & TextLayoutFlags.SkipEmptyGlyphs) != 0 && ((item.Glyph() is SymbolKey && item.Glyph() == (object)SymbolKey.GetEmpty()) || (item.Glyph() is LabelValue2 && item.Glyph() == (object)LabelValue2.GetEmptyInstance())))
				{
					continue;
				}
				// The glyph matrix uses the offset computed before this glyph's advance, with the
				// same scaling as BuildTextPath.
				AffineMatrix6 glyphMatrix = new AffineMatrix6(CurrentMatrix().Ascent() * CurrentMatrix().HorizontalScaling() / 100.0, 0.0, 0.0, CurrentMatrix().Ascent(), offset.GetScaleX(), offset.GetScaleY());
				IDrawingOperator drawer = new EffectApplier(new RenderAdapter(glyphPath));
				if (substitute == null)
				{
					drawer.Apply(metrics.Format(), glyph, glyphMatrix);
				}
				else
				{
					glyph = substitute.Encoding().GetGlyph(metrics.Text()[item.LineIndex()]);
					drawer.Apply(substitute, glyph, glyphMatrix);
				}
				textPath.AddPath(glyphPath.Clone());
			}
			IPathBuilder7 transformed = textPath.Clone();
			System.Drawing.Drawing2D.GraphicsPath graphicsPath = (transformed as GraphicsPathBuilder2).Produce();
			transformed.Transform(CurrentMatrix().StartStyle());
			transformed.Transform(State().GetMatrix());
			transformed.Transform(FlipTransform);
			System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
			System.Drawing.Drawing2D.GraphicsPath transformedPath = (transformed as GraphicsPathBuilder2).Produce();
			System.Drawing.RectangleF bounds = transformedPath.GetBounds();
			compositor.AddRectToAllLayers(bounds, true, false, false);
			System.Drawing.Drawing2D.Matrix transform = compositor.GetGraphics(GetBlendMode()).Transform;
			try
			{
				compositor.GetGraphics(GetBlendMode()).Transform = matrix;
				switch (CurrentMatrix().RenderingMode())
				{
				case DraneZo.Text.TextRenderingMode.FillText:
					if (State().FillColor() is PathEvaluator)
					{
						PatternRenderer pattern = ((FillBrush)(object)scope).GetPattern() as PatternRenderer;
						pattern.Bind(compositor.GetGraphics(GetBlendMode()), transformedPath);
						pattern.Commit();
						break;
					}
					compositor.GetGraphics(GetBlendMode()).FillPath(brush, graphicsPath);
					break;
				case DraneZo.Text.TextRenderingMode.StrokeText:
					compositor.GetGraphics(GetBlendMode()).DrawPath(pen, graphicsPath);
					break;
				case DraneZo.Text.TextRenderingMode.FillThenStrokeText:
					compositor.GetGraphics(GetBlendMode()).FillPath(brush, graphicsPath);
					compositor.GetGraphics(GetBlendMode()).DrawPath(pen, graphicsPath);
					break;
				case DraneZo.Text.TextRenderingMode.FillTextAndAddPathToClipping:
					compositor.GetGraphics(GetBlendMode()).FillPath(brush, graphicsPath);
					break;
				case DraneZo.Text.TextRenderingMode.StrokeTextAndAddPathToClipping:
					compositor.GetGraphics(GetBlendMode()).DrawPath(pen, graphicsPath);
					break;
				case DraneZo.Text.TextRenderingMode.FillThenStrokeTextAndAddPathToClipping:
					compositor.GetGraphics(GetBlendMode()).FillPath(brush, graphicsPath);
					compositor.GetGraphics(GetBlendMode()).DrawPath(pen, graphicsPath);
					break;
				case DraneZo.Text.TextRenderingMode.Invisible:
				case DraneZo.Text.TextRenderingMode.AddPathToClipping:
					break;
				default:
					throw new System.ArgumentOutOfRangeException();
				}
			}
			finally
			{
				compositor.GetGraphics(GetBlendMode()).Transform = transform;
				LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
				{
					Mask = GetColorKind(),
					Mode = GetBlendMode(),
					Opacity = State().FillAlpha()
				};
				compositor.FlushDirtyBlend(options);
			}
		}
		finally
		{
			scope?.Dispose();
		}
	}

	/// <summary>
	/// Maps the Bold and Italic bits of the font kind onto GDI+ style flags. Neither bit gives
	/// Regular.
	/// </summary>
	private System.Drawing.FontStyle GetFontStyle(IDocumentNode3 font)
	{
		System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
		if ((font.Kind() & ElementKind6.Bold) == ElementKind6.Bold)
		{
			fontStyle |= System.Drawing.FontStyle.Bold;
		}
		if ((font.Kind() & ElementKind6.Italic) == ElementKind6.Italic)
		{
			fontStyle |= System.Drawing.FontStyle.Italic;
		}
		return fontStyle;
	}

	/// <summary>
	/// Any cap kind other than Butt, Round or Square becomes Square.
	/// </summary>
	internal static System.Drawing.Drawing2D.LineCap ToLineCap(LineCapKind2 cap)
	{
		return cap switch
		{
			LineCapKind2.Butt => System.Drawing.Drawing2D.LineCap.Flat, 
			LineCapKind2.Round => System.Drawing.Drawing2D.LineCap.Round, 
			LineCapKind2.Square => System.Drawing.Drawing2D.LineCap.Square, 
			_ => System.Drawing.Drawing2D.LineCap.Square, 
		};
	}

	/// <summary>
	/// Any join kind other than Bevel, Miter or Round becomes Miter.
	/// </summary>
	internal static System.Drawing.Drawing2D.LineJoin ToLineJoin(BrushInfo join)
	{
		return join switch
		{
			BrushInfo.Bevel => System.Drawing.Drawing2D.LineJoin.Bevel, 
			BrushInfo.Miter => System.Drawing.Drawing2D.LineJoin.Miter, 
			BrushInfo.Round => System.Drawing.Drawing2D.LineJoin.Round, 
			_ => System.Drawing.Drawing2D.LineJoin.Miter, 
		};
	}

	/// <summary>
	/// GDI+ dash caps have no square form, so Square and unknown kinds become Flat, and only Round
	/// stays round.
	/// </summary>
	internal static System.Drawing.Drawing2D.DashCap ToDashCap(LineCapKind2 cap)
	{
		return cap switch
		{
			LineCapKind2.Butt => System.Drawing.Drawing2D.DashCap.Flat, 
			LineCapKind2.Round => System.Drawing.Drawing2D.DashCap.Round, 
			LineCapKind2.Square => System.Drawing.Drawing2D.DashCap.Flat, 
			_ => System.Drawing.Drawing2D.DashCap.Flat, 
		};
	}

	/// <summary>
	/// Each figure start (type 0) is remembered. If the very next point is a plain line point (type
	/// 1) at exactly the same position, it moves by 0.05 in x and y. Example: start (5,5) followed
	/// by line (5,5) becomes a line to (5.05,5.05). A line point that also carries the close flag
	/// has a different type byte and is left as it is. A new path is built only when something
	/// changed.
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath FixDegenerateSegments(System.Drawing.Drawing2D.GraphicsPath path)
	{
		if (path.PathData.Points.Length != 0)
		{
			System.Drawing.PointF[] pathPoints = path.PathPoints;
			byte[] pathTypes = path.PathTypes;
			bool changed = false;
			System.Drawing.PointF start = new System.Drawing.PointF(0f, 0f);
			int startIndex = -1;
			for (int i = 0; i < pathTypes.Length; i++)
			{
				switch (pathTypes[i])
				{
				case 0:
					startIndex = i;
					start = pathPoints[i];
					break;
				case 1:
					if (i == startIndex + 1 && pathPoints[i].X == start.X && pathPoints[i].Y == start.Y)
					{
						pathPoints[i] = new System.Drawing.PointF((float)((double)pathPoints[i].X + 0.05), (float)((double)pathPoints[i].Y + 0.05));
						changed = true;
					}
					break;
				}
			}
			if (changed)
			{
				path = new System.Drawing.Drawing2D.GraphicsPath(pathPoints, pathTypes);
			}
		}
		return path;
	}

	/// <summary>
	/// Wraps the GDI+ failure so callers can catch a render-specific exception type.
	/// </summary>
	private static void ThrowOutOfMemory(System.OutOfMemoryException exception)
	{
		throw new RenderOutOfMemoryException(exception);
	}

	/// <summary>
	/// After the base call, one transform is popped when the stack is not empty. An empty stack is
	/// left alone.
	/// </summary>
	public override void EndGroup()
	{
		base.EndGroup();
		if (TransformStack().Count > 0)
		{
			TransformStack().Pop();
		}
	}

	private LayerCompositor.BlendMode2 GetBlendMode()
	{
		// The state's blend mode value is used directly as the compositor's blend mode.
		return (LayerCompositor.BlendMode2)State().BlendMode();
	}

	/// <summary>
	/// Hands the finished layer's bitmap to the element. A null layer, or an event that is not a
	/// BitmapElement, is ignored.
	/// </summary>
	private void StoreGroupImage(LayerCompositor.GroupLayer layer, IPaintEventArgs args)
	{
		if (layer == null)
		{
			return;
		}
		BitmapElement element = args as BitmapElement;
		if (element == null)
		{
			return;
		}
		element.SetImage(layer.GetBitmap());
	}

	/// <summary>
	/// With no state it returns Default; otherwise the result depends on the fill color space.
	/// </summary>
	private LayerCompositor.ColorKind GetColorKind()
	{
		if (State() == null)
		{
			return LayerCompositor.ColorKind.Default;
		}
		return GetColorKind(State().FillColorSpace());
	}

	/// <summary>
	/// Returns Cmyk when the processor is a CmykToRgbConverter, or describes one; anything else,
	/// null included, gives Default.
	/// </summary>
	private LayerCompositor.ColorKind GetColorKind(IImageProcessor processor)
	{
		LayerCompositor.ColorKind result = LayerCompositor.ColorKind.Default;
		if (processor is CmykToRgbConverter)
		{
			result = LayerCompositor.ColorKind.Cmyk;
		}
		else if (processor is IDescriptorSource source && source.GetDescriptor() is CmykToRgbConverter)
		{
			result = LayerCompositor.ColorKind.Cmyk;
		}
		return result;
	}

	/// <summary>
	/// Returns the stored layer, or creates one from a BitmapElement's image, knockout and
	/// isolation settings and its parent's fill options, and stores it. A null event or one that is
	/// not a BitmapElement returns null and stores nothing.
	/// </summary>
	private LayerCompositor.GroupLayer GetGroupLayer(IPaintEventArgs args)
	{
		if (args == null)
		{
			return null;
		}
		if (groupLayers.ContainsKey(args))
		{
			return groupLayers[args];
		}
		BitmapElement element = args as BitmapElement;
		if (element == null)
		{
			return null;
		}
		LayerCompositor.GroupLayer layer = new LayerCompositor.GroupLayer(element.GetImage(), element.IsKnockout(), element.IsIsolated(), ReadFillOptions(element.Parent()));
		groupLayers.Add(args, layer);
		return layer;
	}

	/// <summary>
	/// Removing a null event, or one with no entry, has no effect.
	/// </summary>
	private void RemoveGroupLayer(IPaintEventArgs args)
	{
		if (args != null && groupLayers.ContainsKey(args))
		{
			groupLayers.Remove(args);
		}
	}

	/// <summary>
	/// Returns Cmyk only when the event is a BitmapElement whose source is a CmykToRgbConverter.
	/// </summary>
	private LayerCompositor.ColorKind GetColorKind(IPaintEventArgs args)
	{
		if ((args as BitmapElement)?.GetSource() is CmykToRgbConverter)
		{
			return LayerCompositor.ColorKind.Cmyk;
		}
		return LayerCompositor.ColorKind.Default;
	}
}
