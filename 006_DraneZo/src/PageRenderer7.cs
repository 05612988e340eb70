/*
 * Adapts a VectorCanvas to the GraphicsElement drawing interface and turns the pages it records
 * into encoded output bytes. Nearly every member forwards straight to the canvas. The renderer
 * itself keeps only the output format, an optional target pixel size, the multi-page switch and
 * the produced byte chunks. Construction copies a static table of default options into the canvas,
 * with the background entries adjusted for formats other than PNG. SaveAndClose turns the canvas's
 * item list into one combined stream through RenderMultiPage or one encoded image per page through
 * RenderPage, and stores the result for GetOutput and GetOutputLength, so SetMultiPage has to be
 * called before it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;

/// <summary>
/// Implements IState by passing validation, counting, commit and merge through to the wrapped
/// canvas.
/// </summary>
internal sealed class PageRenderer7 : GraphicsElement, IState
{
	/// <summary>
	/// Used as a prefix for two option keys, so those keys carry the canvas type's full name in
	/// front of their suffix.
	/// </summary>
	private	static readonly string	CanvasTypeName;

	public static readonly string		OptionTransparent;

	public static readonly string		OptionOpaque;

	public static readonly string		OptionBackgroundColor;

	public static readonly string		OptionHeader;

	public static readonly string		OptionMargins;

	public static readonly string		OptionTitle;

	public static readonly string		OptionEmbedFonts;

	public static readonly string		OptionSmoothing;

	public static readonly string		OptionPrefixedNames;

	public static readonly string		OptionPrefixedFlags;

	public static readonly string		OptionExtra;

	/// <summary>
	/// A shared template of option values that ApplyDefaults copies into each new canvas; its
	/// background entries are changed only while that copy is made.
	/// </summary>
	private	static readonly LayeredDictionary	DefaultOptions;

	private VectorCanvas canvas;

	private readonly ImageFormat imageFormat = ImageFormat.Png;

	/// <summary>
	/// Stays empty unless a constructor receives a size; when set, RenderPage may use it instead of
	/// each page's own pixel size.
	/// </summary>
	private System.Drawing.Size targetSize;

	/// <summary>
	/// Holds the result of the last SaveAndClose that found items: one array per page, or a single
	/// array in multi-page mode.
	/// </summary>
	private ByteChunks output = new ByteChunks();

	private bool multiPage = false;

	/// <summary>
	/// The key strings are assigned before the defaults are filled because every SetBool, SetColor,
	/// SetText and SetQuad call below uses them as keys.
	/// </summary>
	static PageRenderer7()
	{
		PageRenderer7.CanvasTypeName = typeof(VectorCanvas).FullName;
		PageRenderer7.OptionTransparent = StringDecoder2.DecodeString(1580218992);
		PageRenderer7.OptionOpaque = StringDecoder2.DecodeString(1580723001);
		PageRenderer7.OptionBackgroundColor = StringDecoder2.DecodeString(1580218882);
		PageRenderer7.OptionHeader = StringDecoder2.DecodeString(1580218920);
		PageRenderer7.OptionMargins = StringDecoder2.DecodeString(1580218937);
		PageRenderer7.OptionTitle = StringDecoder2.DecodeString(1580219083);
		PageRenderer7.OptionEmbedFonts = StringDecoder2.DecodeString(1580219093);
		PageRenderer7.OptionSmoothing = StringDecoder2.DecodeString(1580219109);
		PageRenderer7.OptionPrefixedNames = PageRenderer7.CanvasTypeName + StringDecoder2.DecodeString(1580219124);
		PageRenderer7.OptionPrefixedFlags = PageRenderer7.CanvasTypeName + StringDecoder2.DecodeString(1580219011);
		PageRenderer7.OptionExtra = StringDecoder2.DecodeString(1580219052);
		PageRenderer7.DefaultOptions = new LayeredDictionary();
		PageRenderer7.DefaultOptions.SetBool(PageRenderer7.OptionTransparent, true);
		PageRenderer7.DefaultOptions.SetBool(PageRenderer7.OptionOpaque, false);
		PageRenderer7.DefaultOptions.SetColor(PageRenderer7.OptionBackgroundColor, Color.Gray);
		PageRenderer7.DefaultOptions.SetText(PageRenderer7.OptionHeader, StringDecoder2.DecodeString(1580205556));
		PageRenderer7.DefaultOptions.SetQuad(PageRenderer7.OptionMargins, PaperSizes2.GetMargins(StringDecoder2.DecodeString(1580205455)));
		PageRenderer7.DefaultOptions.SetText(PageRenderer7.OptionTitle, StringDecoder2.DecodeString(1580205440));
		PageRenderer7.DefaultOptions.SetBool(PageRenderer7.OptionEmbedFonts, true);
		PageRenderer7.DefaultOptions.SetBool(PageRenderer7.OptionSmoothing, true);
		PageRenderer7.DefaultOptions.SetBool(PageRenderer7.OptionPrefixedNames, true);
		PageRenderer7.DefaultOptions.SetBool(PageRenderer7.OptionPrefixedFlags, true);
	}

	public PageRenderer7()
	{
		this.canvas = new VectorCanvas();
		this.ApplyDefaults();
	}

	public PageRenderer7(Size size)
	{
		this.canvas = new VectorCanvas(pageSize);
		this.targetSize = size;
		this.ApplyDefaults();
	}

	public PageRenderer7(ImageFormat format)
	{
		this.canvas = new VectorCanvas(pageSize);
		this.imageFormat = format;
		this.ApplyDefaults();
	}

	public PageRenderer7(Size size, ImageFormat format)
	{
		this.canvas = new VectorCanvas(pageSize);
		this.imageFormat = format;
		this.targetSize = size;
		this.ApplyDefaults();
	}

	/// <summary>
	/// Copies the source's canvas, format, target size and mode without calling ApplyDefaults, so
	/// the option values come from the copied canvas instead of the static template.
	/// </summary>
	internal PageRenderer7(PageRenderer7 source, bool clone)
	{
		this.canvas = new VectorCanvas(source.canvas, true);
		this.output = source.output;
		this.imageFormat = source.imageFormat;
		this.targetSize = source.targetSize;
		this.multiPage = source.multiPage;
	}

	/// <summary>
	/// For any format other than PNG, such as JPEG, the canvas starts non-transparent, opaque and
	/// on white; for PNG it keeps the transparent, gray defaults.
	/// </summary>
	private void ApplyDefaults()
	{
		if (!this.imageFormat.Equals(ImageFormat.Png))
		{
			// These writes go to the shared static DefaultOptions, so they are undone once the
			// canvas has its copy.
			PageRenderer7.DefaultOptions.SetBool(PageRenderer7.OptionTransparent, false);
			PageRenderer7.DefaultOptions.SetBool(PageRenderer7.OptionOpaque, true);
			PageRenderer7.DefaultOptions.SetColor(PageRenderer7.OptionBackgroundColor, Color.White);
		}
		// The canvas has to take its copy between the temporary writes above and the restore
		// below, or it would get the wrong background settings.
		this.canvas.SetProperties(PageRenderer7.DefaultOptions);
		// Restoring the PNG values means the next renderer starts from the same template whatever
		// format this one used.
		PageRenderer7.DefaultOptions.SetBool(PageRenderer7.OptionTransparent, true);
		PageRenderer7.DefaultOptions.SetBool(PageRenderer7.OptionOpaque, false);
		PageRenderer7.DefaultOptions.SetColor(PageRenderer7.OptionBackgroundColor, Color.Gray);
	}

	internal override void Flush3()
	{
		this.canvas.Flush3();
	}

	internal ImageFormat GetFormat()
	{
		return this.imageFormat;
	}

	internal override void Context(ConversionSettings settings)
	{
		this.canvas.Context(settings);
	}

	/// <summary>
	/// A null dictionary is ignored and leaves the canvas's current metadata as it is.
	/// </summary>
	internal override void Metadata(Dictionary<string, object> metadata)
	{
		if (metadata == null)
		{
			return;
		}
		this.canvas.Metadata(metadata);
	}

	internal override Dictionary<string, object> Metadata()
	{
		return this.canvas.Metadata();
	}

	internal string ReadText(string key)
	{
		return this.canvas.GetStringProperty(key);
	}

	internal Color ReadColor(string key)
	{
		return this.canvas.GetColorProperty(key);
	}

	internal RectangleF ReadRectangle(string key)
	{
		return this.canvas.GetRectangleProperty(key);
	}

	internal IntQuad ReadItem(string key)
	{
		return this.canvas.GetPointProperty(key);
	}

	internal Size ReadSize(string key)
	{
		return this.canvas.GetSizeProperty(key);
	}

	internal int ReadInt(string key)
	{
		return this.canvas.GetIntProperty(key);
	}

	internal double ReadDouble(string key)
	{
		return this.canvas.GetDoubleProperty(key);
	}

	internal bool ReadBool(string key)
	{
		return this.canvas.GetBoolProperty(key);
	}

	internal string ReadName()
	{
		return this.canvas.GetLabel();
	}

	/// <summary>
	/// A null name leaves the existing label unchanged.
	/// </summary>
	internal void WriteName(string name)
	{
		if (name != null)
		{
			this.canvas.SetLabel(name);
		}
	}

	internal override Size GetPageSize()
	{
		return this.canvas.GetPageSize();
	}

	internal override void SetPageSize(Size size)
	{
		this.canvas.SetPageSize(size);
	}

	internal override Color GetStrokeColor()
	{
		return this.canvas.GetStrokeColor();
	}

	internal override void SetStrokeColor(Color color)
	{
		this.canvas.SetStrokeColor(color);
	}

	internal override float GetLineWidth()
	{
		return this.canvas.GetLineWidth();
	}

	internal override void SetLineWidth(float width)
	{
		this.canvas.SetLineWidth(width);
	}

	internal override Pen GetOutlinePen()
	{
		return this.canvas.GetOutlinePen();
	}

	internal override void SetOutlinePen(Pen pen)
	{
		this.canvas.SetOutlinePen(pen);
	}

	internal override Brush GetDefaultBrush()
	{
		return this.canvas.GetDefaultBrush();
	}

	internal override void SetFillBrush(Brush brush)
	{
		this.canvas.SetFillBrush(brush);
	}

	internal override FontBase3 GetTransformState()
	{
		return this.canvas.GetTransformState();
	}

	internal override void SetTransformState(FontBase3 state)
	{
		this.canvas.SetTransformState(state);
	}

	internal override Matrix GetMatrix()
	{
		return this.canvas.GetMatrix();
	}

	internal override void SetMatrix(Matrix matrix)
	{
		this.canvas.SetMatrix(matrix);
	}

	internal override FillMode3 GetFillMode()
	{
		return this.canvas.GetFillMode();
	}

	internal override void SetFillMode(FillMode3 mode)
	{
		this.canvas.SetFillMode(mode);
	}

	internal override float GetOpacity()
	{
		return this.canvas.GetOpacity();
	}

	internal override void SetOpacity(float opacity)
	{
		this.canvas.SetOpacity(opacity);
	}

	internal override void FillBackground()
	{
		this.canvas.FillBackground();
	}

	/// <summary>
	/// The canvas has to finish its own save first so that its item list is complete before the
	/// pages are encoded.
	/// </summary>
	internal override void SaveAndClose()
	{
		this.canvas.SaveAndClose();
		// When there are no items, output keeps its previous value, which is null for a renderer
		// that has never produced output.
		if (this.canvas.GetItems() != null && this.canvas.GetItems().Count > 0)
		{
			if (this.multiPage)
			{
				this.output.Chunks = this.RenderMultiPage(this.canvas.GetItems());
				return;
			}
			// The image format is mapped to an ImageKind2 so that RenderPage can choose between
			// the SVG, JPEG and other raster paths.
			ImageKind2 imageFileType = ManagedImage.ToImageKind(this.imageFormat);
			this.output.Chunks = this.RenderPages(this.canvas.GetItems(), imageFileType);
		}
	}

	internal override void Release()
	{
		this.canvas.Release();
	}

	internal void SetMultiPage(bool value)
	{
		this.multiPage = value;
	}

	internal override bool IsRenderable()
	{
		return this.canvas.IsRenderable();
	}

	internal override void Save2()
	{
		this.canvas.Save2();
	}

	internal override void Reset4()
	{
		this.canvas.Reset4();
	}

	internal override void ResetWithFlag(bool flag)
	{
		this.canvas.ResetWithFlag(flag);
	}

	/// <summary>
	/// Does nothing, so the canvas state survives; Reset4 or ResetWithFlag reset the canvas itself.
	/// </summary>
	public void Reset()
	{
	}

	public bool Validate(string value)
	{
		return this.canvas.Validate(value);
	}

	public bool Validate(float first, float second)
	{
		return this.canvas.Validate(first, second);
	}

	public void Commit()
	{
		this.canvas.Commit();
	}

	internal void Rewind()
	{
		this.canvas.SaveMatrix();
	}

	public int Count()
	{
		return this.canvas.Count();
	}

	/// <summary>
	/// The argument is cast to PageRenderer7, so any other IState implementation throws
	/// InvalidCastException here.
	/// </summary>
	public void Merge(IState state)
	{
		this.canvas.Merge(((PageRenderer7)state).canvas);
	}

	/// <summary>
	/// The copy is made before PushLayer, so the new layer is opened on this renderer's canvas
	/// after its state has been copied.
	/// </summary>
	internal override GraphicsElement Clone4()
	{
		PageRenderer7 result = new PageRenderer7(this, true);
		this.canvas.PushLayer();
		return result;
	}

	internal override void Commit2()
	{
		this.canvas.Commit2();
	}

	internal override void DrawOutline(GraphicsPath path)
	{
		this.canvas.DrawOutline(path);
	}

	internal override void FillOutline(GraphicsPath path)
	{
		this.canvas.FillOutline(path);
	}

	internal override void DrawImage(Bitmap bitmap, Matrix matrix, Color color)
	{
		this.canvas.DrawImage(bitmap, matrix, color);
	}

	internal override void DrawObject(object item, string name, Bitmap bitmap, Matrix matrix)
	{
		this.canvas.DrawObject(item, name, bitmap, matrix);
	}

	internal override void DrawText(string text, double x, double y)
	{
		this.canvas.DrawText(text, x, y);
	}

	internal override Matrix GetTransform()
	{
		return this.canvas.GetTransform();
	}

	internal override void SetTransform(Matrix matrix)
	{
		this.canvas.SetTransform(matrix);
	}

	internal override void MultiplyTransform(Matrix matrix)
	{
		this.canvas.MultiplyTransform(matrix);
	}

	internal override void Translate(double dx, double dy)
	{
		this.canvas.Translate(dx, dy);
	}

	internal override void Rotate(double angle)
	{
		this.canvas.Rotate(angle);
	}

	internal override void Scale(double sx, double sy)
	{
		this.canvas.Scale(sx, sy);
	}

	internal override void Shear(double shx, double shy)
	{
		this.canvas.Shear(shx, shy);
	}

	internal override void SetClip(GraphicsPath path)
	{
		this.canvas.SetClip(path);
	}

	internal override void SetWidthChanged(float width)
	{
		this.canvas.SetWidthChanged(width);
	}

	internal override void SetLineCap(LineCap cap)
	{
		this.canvas.SetLineCap(cap);
	}

	internal override void SetLineJoin(LineJoin join)
	{
		this.canvas.SetLineJoin(join);
	}

	internal override void SetMiterLimit(float limit)
	{
		this.canvas.SetMiterLimit(limit);
	}

	internal override void ApplyDashStyle(double[] pattern, double offset, DashCap cap, float width)
	{
		this.canvas.ApplyDashStyle(pattern, offset, cap, width);
	}

	internal override void ApplySolidBrush(SolidBrush brush)
	{
		this.canvas.ApplySolidBrush(brush);
	}

	internal override void SetBrush(LinearGradientBrush brush)
	{
		this.canvas.SetBrush(brush);
	}

	internal override void SetBrush(TextureBrush brush)
	{
		this.canvas.SetBrush(brush);
	}

	internal override void ApplyBrush(Brush brush)
	{
		this.canvas.ApplyBrush(brush);
	}

	internal override void SetFontFamily(string family)
	{
		this.canvas.SetFontFamily(family);
	}

	public override string ToString()
	{
		return StringDecoder2.DecodeString(1580205457);
	}

	internal override void ReportMessage(string message)
	{
		this.canvas.ReportMessage(message);
	}

	internal override void ApplyTransformNamed(FontBase3 state, string name)
	{
		this.canvas.ApplyTransformNamed(state, name);
	}

	public byte[][] GetOutput()
	{
		return this.output.Chunks;
	}

	/// <summary>
	/// Sums the byte lengths of all chunks, so chunks of 3 and 5 bytes give 8; a null or empty
	/// chunk array gives 0.
	/// </summary>
	internal override long GetOutputLength()
	{
		long result;
		if (this.output.Chunks != null && this.output.Chunks.Length != 0)
		{
			long num = 0L;
			for (int i = 0; i < this.output.Chunks.Length; i++)
			{
				num += (long)this.output.Chunks[i].Length;
			}
			result = num;
		}
		else
		{
			result = 0L;
		}
		return result;
	}

	/// <summary>
	/// Writes every page, in list order, into one memory stream and returns it as a one-element
	/// array.
	/// </summary>
	private byte[][] RenderMultiPage(List<SizedItem> pages)
	{
		byte[][] array = new byte[1][];
		TiffEncoderOptions format = this.CreateEncoderOptions();
		using (MemoryStream memoryStream = new MemoryStream())
		{
			// The writer is given the page count up front together with the fixed encoder options.
			PdfSigner devicePdf = new PdfSigner(memoryStream, format, pages.Count);
			devicePdf.GetDocumentInfo().SetCreator(StringDecoder2.DecodeString(1580205475));
			// The creation date is the local time at which the output is rendered.
			devicePdf.GetDocumentInfo().SetCreationDate(DateTime.Now);
			using (ForwardingRenderer pdfOutputPage = new ForwardingRenderer(devicePdf))
			{
				foreach (SizedItem pageDoc in pages)
				{
					// Each page is dispatched through the forwarding renderer, which writes to the
					// writer it wraps.
					pdfOutputPage.Dispatch(pageDoc);
				}
				// Flush and the end of the using block come before ToArray, so all page content is
				// in the stream when it is read.
				pdfOutputPage.Flush();
			}
			array[0] = memoryStream.ToArray();
		}
		return array;
	}

	/// <summary>
	/// Builds a fixed set of encoder options with no stream filter, quality 75 and a threshold of
	/// 0.
	/// </summary>
	private TiffEncoderOptions CreateEncoderOptions()
	{
		TiffEncoderOptions options = new TiffEncoderOptions();
		options.Compression(StreamFilterKind.None);
		options.Predictor(ImageCompression.Jpeg);
		options.Quality(75);
		options.Photometric(ColorModel.Pdf15);
		options.ImageInfo(new ImageHeader4());
		options.Threshold(0u);
		options.UseExtendedHeader(true);
		return options;
	}

	/// <summary>
	/// Pages are numbered from 1 for RenderPage, and the encoded results keep the list's order.
	/// </summary>
	private byte[][] RenderPages(List<SizedItem> pages, ImageKind2 imageFileType)
	{
		byte[][] array = new byte[pages.Count][];
		for (int i = 0; i < pages.Count; i++)
		{
			SizedItem pageDoc = pages[i];
			byte[] array2 = this.RenderPage(pageDoc, i + 1, imageFileType);
			array[i] = array2;
		}
		return array;
	}

	/// <summary>
	/// SVG and SVGZ pages are written as vector output and ignore resolution and target size; every
	/// other kind is drawn into a bitmap first.
	/// </summary>
	private byte[] RenderPage(SizedItem page, int pageNumber, ImageKind2 imageFileType)
	{
		byte[] array;
		if (imageFileType == ImageKind2.SVG || imageFileType == ImageKind2.SVGZ)
		{
			SvgOutputMode mode = SvgOutputMode.Plain;
			if (imageFileType == ImageKind2.SVGZ)
			{
				// SVGZ differs from SVG only in the compressed output mode passed to the
				// converter.
				mode = SvgOutputMode.Compressed;
			}
			MetafileConverter converter = new MetafileConverter();
			using (MemoryStream memoryStream = new MemoryStream())
			{
				converter.WriteMetafile(page, memoryStream, mode);
				array = memoryStream.ToArray();
			}
		}
		else
		{
			// The canvas style is cast to ImageExportOptions2, so any other style type throws
			// here.
			float num = ((ImageExportOptions2)this.canvas.GetStyle()).GetResolution();
			// A resolution of zero falls back to 96, which also makes the 96 / resolution factor
			// in the scale below equal 1.
			if (!(num != 0f))
			{
				num = 96f;
			}
			int num2 = page.GetRoundedWidth();
			int num3 = page.GetRoundedHeight();
			// The target size replaces the page's rounded size only when it is set and its width
			// or height differs from the page's.
			if (!this.targetSize.IsEmpty && (this.targetSize.Width != page.GetWidth() || this.targetSize.Height != page.GetHeight()))
			{
				num2 = this.targetSize.Width;
				num3 = this.targetSize.Height;
			}
			// The bitmap gets the chosen pixel size and the same resolution on both axes.
			using (ManagedImage image = new ManagedImage(num2, num3, num, num))
			{
				using (GraphicsContext2 context = new GraphicsContext2(image))
				{
					context.InitializeTextQuality();
					ImageExportOptions2 documentComposingConfig = (ImageExportOptions2)this.canvas.GetStyle();
					ViewFlags documentComposingConfig2 = new ViewFlags();
					// Transparency in the canvas style is passed to the element renderer by
					// setting the dirty flag on its view flags.
					if (documentComposingConfig.GetUseTransparency())
					{
						documentComposingConfig2.SetIsDirty(true);
					}
					ElementRenderer4 renderer = new ElementRenderer4(documentComposingConfig2);
					context.GetGraphics().InterpolationMode = InterpolationMode.HighQualityBicubic;
					context.GetGraphics().TextRenderingHint = TextRenderingHint.AntiAlias;
					// A clip region value, when present, sets the smoothing mode; otherwise
					// HighQuality is used.
					if (documentComposingConfig.GetClipRegion() != null)
					{
						context.GetGraphics().SmoothingMode = RenderQualityExtensions.ToSmoothingMode(documentComposingConfig.GetClipRegion().Value);
					}
					else
					{
						context.GetGraphics().SmoothingMode = SmoothingMode.HighQuality;
					}
					// Maps page units onto the bitmap: for a page 800 wide, a target width of 400
					// and resolution 192, the x scale is 400 / 800 * 96 / 192 = 0.25; with no
					// target size and resolution 96 it is 1.
					context.GetGraphics().ScaleTransform((float)num2 / (float)page.GetRoundedWidth() * (96f / num), (float)num3 / (float)page.GetRoundedHeight() * (96f / num));
					renderer.Render(page, context.GetGraphics(), null);
					using (MemoryStream memoryStream2 = new MemoryStream())
					{
						// JPEG is saved through SaveJpeg with the style's GetMaxErrors value as
						// its second argument; every other kind goes through Save7 with the kind
						// itself.
						if (imageFileType.Equals(ImageKind2.JPEG))
						{
							image.SaveJpeg(memoryStream2, documentComposingConfig.GetMaxErrors());
						}
						else
						{
							image.Save7(memoryStream2, imageFileType);
						}
						array = memoryStream2.ToArray();
					}
				}
			}
		}
		return array;
	}

	internal VectorCanvas InternalDevice
	{
		get
		{
			return this.canvas;
		}
	}

	/// <summary>
	/// Passes this renderer and the entry, in that order, to the invoker together with the loader's
	/// stream and a fixed key string.
	/// </summary>
	internal override void Notify(ScopeEntry entry)
	{
		object[] args = new object[] { this, entry };
		ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
		Stream stream = ResourceLoader7.GetStream();
		invoker.Invoke(stream, "h/6tCCi+')", args);
	}

	/// <summary>
	/// Works like Notify, but passes this renderer and the execution mode under a different key.
	/// </summary>
	internal override void NotifyOwner(ExecutionMode mode)
	{
		object[] args = new object[] { this, mode };
		ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
		Stream stream = ResourceLoader7.GetStream();
		invoker.Invoke(stream, "95\\K[Ci+'(", args);
	}

	internal override ScopeEntry ResolveTarget()
	{
		object[] args = new object[] { this };
		// The invoker's result is cast to ScopeEntry, so a result of any other type throws
		// InvalidCastException.
		return (ScopeEntry)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetStream(), "j_egKCi+'(", args);
	}
}
