/*
 * Renders one page either into a Graphics supplied by the caller or into a new bitmap target. The
 * constructors only store settings. Render clamps the crop box into the media box and configures a
 * DefaultRenderSettings renderer from the rendering options. It then fills an attribute store with
 * resolution, size, coordinate, placement and pixel-format options, and renders while holding a
 * lock on the owning document. A memory error leads to garbage collection through the image
 * downscaler, whose result decides whether the whole attempt runs again. After a successful
 * render, a check through ResourceLoader7 decides whether DrawOverlayText draws the document label
 * near the lower-left corner of the page.
 */
using System;
using DraneZo;
using DraneZo.Devices;

internal sealed class PageRenderer11
{
	/// <summary>
	/// Forwarded as TargetSize only when both TargetWidth and TargetHeight are non-zero.
	/// </summary>
	public int TargetWidth;

	public int TargetHeight;

	/// <summary>
	/// Forwarded only to Graphics targets, and only when either coordinate is non-zero.
	/// </summary>
	public Point Origin;

	/// <summary>
	/// When null, Render uses 72 on both axes.
	/// </summary>
	public Resolution Resolution;

	private Page page;

	private System.Drawing.Graphics graphics;

	/// <summary>
	/// Forwarded as Extent to Graphics targets only when both extentX and extentY are non-zero.
	/// </summary>
	private int extentX;

	private int extentY;

	private int rotation;

	private System.Drawing.Rectangle bounds;

	private bool flagA;

	private bool flagB;

	private VerticalAlignment verticalAlignment;

	private HorizontalAlignment horizontalAlignment;

	private FormPresentationMode presentationMode;

	/// <summary>
	/// Defaults to 1 and is always forwarded to Graphics targets.
	/// </summary>
	private float scale = 1f;

	private RenderingOptions renderingOptions = new RenderingOptions();

	/// <summary>
	/// CropBox unless an overload that takes a coordinate type sets it. It also selects the box
	/// that DrawOverlayText measures.
	/// </summary>
	private PageCoordinateType coordinateType = PageCoordinateType.CropBox;

	/// <summary>
	/// Full form for drawing into an existing Graphics. Unlike the short form, it does not check
	/// the document producer.
	/// </summary>
	public PageRenderer11(Page page, Point origin, int width, int height, int extentX, int extentY, System.Drawing.Rectangle bounds, float scale, Resolution resolution, int rotation, System.Drawing.Graphics graphics, bool flagA, VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment, bool flagB, FormPresentationMode presentationMode, RenderingOptions renderingOptions)
	{
		Origin = origin;
		this.page = page;
		TargetWidth = width;
		TargetHeight = height;
		Resolution = resolution;
		this.graphics = graphics;
		this.scale = scale;
		this.extentX = extentX;
		this.extentY = extentY;
		this.rotation = rotation;
		this.bounds = bounds;
		this.flagB = flagB;
		this.flagA = flagA;
		this.verticalAlignment = verticalAlignment;
		this.horizontalAlignment = horizontalAlignment;
		this.presentationMode = presentationMode;
		this.renderingOptions = renderingOptions;
	}

	public PageRenderer11(Page page, Point origin, int width, int height, int extentX, int extentY, System.Drawing.Rectangle bounds, float scale, Resolution resolution, int rotation, System.Drawing.Graphics graphics, bool flagA, VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment, bool flagB, FormPresentationMode presentationMode, RenderingOptions renderingOptions, PageCoordinateType coordinateType)
		: this(page, origin, width, height, extentX, extentY, bounds, scale, resolution, rotation, graphics, flagA, verticalAlignment, horizontalAlignment, flagB, presentationMode, renderingOptions)
	{
		this.coordinateType = coordinateType;
	}

	/// <summary>
	/// Short form without a Graphics, so Render uses a BitmapTarget and the placement fields keep
	/// their defaults.
	/// </summary>
	public PageRenderer11(Page page, Point origin, int width, int height, Resolution resolution, FormPresentationMode presentationMode, RenderingOptions renderingOptions)
	{
		Origin = origin;
		this.page = page;
		TargetWidth = width;
		TargetHeight = height;
		Resolution = resolution;
		this.presentationMode = presentationMode;
		this.renderingOptions = renderingOptions;
		// When the producer matches the stored string, font analysis is switched off on the
		// options object that was passed in, so the caller's instance changes too.
		if (page.OwnerDocument.rawDocument.GetDocumentInfo().GetProducer() == StringDecoder2.GetString(1581157861))
		{
			this.renderingOptions.AnalyzeFonts = false;
		}
	}

	public PageRenderer11(Page page, Point origin, int width, int height, Resolution resolution, FormPresentationMode presentationMode, RenderingOptions renderingOptions, PageCoordinateType coordinateType)
		: this(page, origin, width, height, resolution, presentationMode, renderingOptions)
	{
		this.coordinateType = coordinateType;
	}

	public IPageContext2 Render()
	{
		// Discards the low-level renderer that the out overload also reports.
		return Render(out _);
	}

	public IPageContext2 Render(out PageRenderer2 renderer)
	{
		IPageRenderer3 pageRenderer = new DefaultRenderSettings();
		IPageContext2 result = null;
		// Clamps the crop box in place, edge by edge, to the media box, so later reads (including
		// those in DrawOverlayText) see the clamped values. For example, a crop left of 0 with a
		// media left of 10 becomes 10.
		IAxisRange cropBox = page.RawPage.GetPageBoxes().GetCropBox();
		if (cropBox != null)
		{
			IAxisRange mediaBox = page.RawPage.GetPageBoxes().GetMediaBox();
			if (cropBox.GetLeft() < mediaBox.GetLeft())
			{
				cropBox.SetLeft(mediaBox.GetLeft());
			}
			if (cropBox.GetTop() < mediaBox.GetTop())
			{
				cropBox.SetTop(mediaBox.GetTop());
			}
			if (cropBox.GetRight() > mediaBox.GetRight())
			{
				cropBox.SetRight(mediaBox.GetRight());
			}
			if (cropBox.GetBottom() > mediaBox.GetBottom())
			{
				cropBox.SetBottom(mediaBox.GetBottom());
			}
		}
		// Created once before the loop. Its CollectGarbage result controls the retries.
		ImageDownscaler downscaler = ImageDownscaler.FromContext(page.OwnerDocument.rawDocument.GetRenderContext().GetMemoryContext());
		pageRenderer.SetCached(renderingOptions?.UseFontHinting == true);
		pageRenderer.SetEnabled(renderingOptions?.ConvertFontsToUnicodeTTF == true);
		pageRenderer.SetOptions(renderingOptions);
		renderer = null;
		ImageDownscaler.GcResult gcResult;
		do
		{
			// Each attempt starts as NoRetry, and only the memory-error path below can change
			// that.
			gcResult = ImageDownscaler.GcResult.NoRetry;
			try
			{
				// A new target is built for each attempt, so attributes set during a failed try
				// are not carried over.
				IAttributeStore target = ((graphics != null) ? ((IAttributeStore)new GraphicsHolder(graphics)) : ((IAttributeStore)new BitmapTarget()));
				if (renderingOptions != null)
				{
					target.SetAttribute(OptionKey.BarcodeOptimization, new LineStyle8(renderingOptions.BarcodeOptimization, renderingOptions.SystemFontsNativeRendering, renderingOptions.WidthExtraUnits, renderingOptions.HeightExtraUnits, renderingOptions.InterpolationHighQuality, renderingOptions.OptimizeDimensions));
					if (renderingOptions.GetFontCache() != null)
					{
						target.SetAttribute(OptionKey.FontCache, new FontCacheOwner(renderingOptions.GetFontCache()));
					}
				}
				float resolutionX = ((Resolution != null) ? Resolution.X : 72);
				float resolutionY = ((Resolution != null) ? Resolution.Y : 72);
				target.SetAttribute(OptionKey.Resolution, new VectorKey(new FloatPair3(resolutionX, resolutionY)));
				if (TargetWidth != 0 && TargetHeight != 0)
				{
					target.SetAttribute(OptionKey.TargetSize, new IntPoint2(TargetWidth, TargetHeight));
				}
				target.SetAttribute(OptionKey.PageCoordinateType, new CoordinateHolder(coordinateType));
				// Placement attributes apply only when drawing into the caller's Graphics. Bitmap
				// targets receive only the common attributes.
				if (target is GraphicsHolder)
				{
					target.SetAttribute(OptionKey.Rectangle, new FloatRect2(bounds.Left, bounds.Top, bounds.Bottom, bounds.Right));
					if (Origin.X != 0.0 || Origin.Y != 0.0)
					{
						target.SetAttribute(OptionKey.Origin, new Point2(Origin.X, Origin.Y));
					}
					if (extentX != 0 && extentY != 0)
					{
						target.SetAttribute(OptionKey.Extent, new PairKey(extentX, extentY));
					}
					if (flagA)
					{
						target.SetAttribute(OptionKey.FlagA, new FlagOptionA());
					}
					if (flagB)
					{
						target.SetAttribute(OptionKey.FlagB, new FlagOptionB());
					}
					// A zero value is skipped. Center and Bottom map to themselves, and any other
					// value maps to Top.
					if (verticalAlignment != 0)
					{
						target.SetAttribute(OptionKey.VerticalAlignment, verticalAlignment switch
						{
							VerticalAlignment.Center => new VerticalAlignOption(VerticalAlignment.Center), 
							VerticalAlignment.Bottom => new VerticalAlignOption(VerticalAlignment.Bottom), 
							_ => new VerticalAlignOption(VerticalAlignment.Top), 
						});
					}
					// Same pattern as above: zero is skipped, Center and Right map to themselves,
					// and any other value maps to Left.
					if (horizontalAlignment != 0)
					{
						target.SetAttribute(OptionKey.HorizontalAlignment, horizontalAlignment switch
						{
							HorizontalAlignment.Center => new AlignmentWrapper(HorizontalAlignment.Center), 
							HorizontalAlignment.Right => new AlignmentWrapper(HorizontalAlignment.Right), 
							_ => new AlignmentWrapper(HorizontalAlignment.Left), 
						});
					}
					target.SetAttribute(OptionKey.Scale, new FloatValue2(scale));
					if (rotation != 0)
					{
						target.SetAttribute(OptionKey.Rotation, new LevelHolder(rotation));
					}
				}
				// Passes true only for Production mode.
				target.SetAttribute(OptionKey.PresentationMode, new FlagOperand(presentationMode == FormPresentationMode.Production));
				// Opaque options give 24-bit RGB with no alpha. Otherwise, including when the
				// options are null, the format is 32-bit ARGB.
				target.SetAttribute(OptionKey.PixelFormat, new PixelFormatHolder((renderingOptions?.IsOpaque() == true) ? System.Drawing.Imaging.PixelFormat.Format24bppRgb : System.Drawing.Imaging.PixelFormat.Format32bppArgb));
				// Locks on the owning document, so render calls through this path for pages of the
				// same document never run at the same time.
				lock (page.OwnerDocument)
				{
					result = pageRenderer.Render(page.OwnerDocument.rawDocument, page.RawPage, target, out renderer);
				}
				if (result != null)
				{
					Document document = page.OwnerDocument;
					object[] args = new object[1] { document };
					// The overlay is drawn only when this reflective call on the document returns
					// false.
					if (!(bool)ResourceLoader7.GetInstance().Invoke(ResourceLoader7.GetTarget(), "?>+(hCi+''", args))
					{
						DrawOverlayText(result);
					}
				}
			}
			catch (Exception ex)
			{
				// On a memory error the downscaler collects garbage. A Failed result rethrows. Any
				// other result goes to the loop test, which repeats the attempt unless the result
				// is NoRetry. Every other exception is rethrown at once.
				if (ImageDownscaler.IsMemoryError(ex))
				{
					gcResult = downscaler.CollectGarbage();
					if (gcResult == ImageDownscaler.GcResult.Failed)
					{
						throw;
					}
					continue;
				}
				throw;
			}
		}
		while (gcResult != ImageDownscaler.GcResult.NoRetry);
		// Null when the renderer produced no context.
		return result;
	}

	/// <summary>
	/// Draws the document label in a fixed color near the bottom-left of the media box or crop box,
	/// with the font size scaled to the width of that box.
	/// </summary>
	private void DrawOverlayText(IPageContext2 context)
	{
		IAxisRange box = ((coordinateType == PageCoordinateType.MediaBox) ? page.RawPage.GetPageBoxes().GetMediaBox() : page.RawPage.GetPageBoxes().GetCropBox());
		// Width of the chosen box, whatever the order of its edges.
		float max = (float)Math.Max(box.GetRight(), box.GetLeft());
		float min = (float)Math.Min(box.GetLeft(), box.GetRight());
		float extent = max - min;
		FontFile2 fontFile = FontCatalog.GetInstance().FindFont(StringDecoder2.GetString(1581168584));
		if (fontFile == null)
		{
			// A missing font makes the whole render fail.
			throw new Exception(StringDecoder2.GetString(1581168598));
		}
		IDocumentNode3 font = PdfObjectFactory.LoadFontFromCache(fontFile);
		// The size is 8 for every 400 units of box width. For example, a 600-wide box gives ratio
		// 1.5 and size 12.
		double ratio = extent / 400f;
		double fontSize = 8.0 * ratio;
		// State is saved here and restored at the end, so the font, colors and matrix set below do
		// not carry into later drawing.
		context.CloneMatrix();
		context.SaveState();
		context.CurrentMatrix().SetFont(font);
		context.CurrentMatrix().SetFontSize(fontSize);
		context.GetColorState().SetFillColor(new ColorValue5(byte.MaxValue, 0, 100));
		context.GetColorState().SetStrokeColor(new ColorValue5(byte.MaxValue, 0, 100));
		IMatrix matrix = context.CurrentMatrix().StartStyle();
		float m11 = 1f;
		float m12 = 0f;
		float m21 = 0f;
		float m22 = 1f;
		double left = ((coordinateType == PageCoordinateType.MediaBox) ? page.RawPage.GetPageBoxes().GetMediaBox().GetLeft() : page.RawPage.GetPageBoxes().GetCropBox().GetLeft());
		double bottom = ((coordinateType == PageCoordinateType.MediaBox) ? page.RawPage.GetPageBoxes().GetMediaBox().GetBottom() : page.RawPage.GetPageBoxes().GetCropBox().GetBottom());
		// Identity scale, translated 20 units right of the box's left edge and 15×ratio below its
		// bottom. With ratio 1.5 and bottom 0, the text starts at y = -22.5.
		matrix.Assign(ObjectFactory6.CreateStyleFromBounds(m11, m12, m21, m22, (float)left + 20f, (float)(bottom - 15.0 * ratio), RenderFlags2.None));
		IFontMetrics3 text = ObjectFactory6.CreateTextDocument(context, CommonHelpers.GetDocumentLabel(page.OwnerDocument), font, fontSize);
		context.DrawText(text, null);
		context.RefreshMatrix();
		context.RestoreState();
	}
}
