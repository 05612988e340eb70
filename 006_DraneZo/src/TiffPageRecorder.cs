/*
 * Records drawing calls through a RecordingGraphics instance and, once the document is saved,
 * turns the recorded pages into encoded image bytes. Almost every drawing and state member
 * forwards to the recorder. SaveAndClose hands the recorded page groups to EncodePages, together
 * with the style settings and the page size. Encoding either writes one image per recorded item
 * or, when the style is an enabled BooleanOption, packs every item into one multipage TIFF.
 * Results are kept as groups of byte arrays and read back through GetPages and GetDataSize.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class TiffPageRecorder : GraphicsElement, ICanvas, IState
{
	private RecordingGraphics recorder;

	/// <summary>
	/// Each inner list holds the encoded bytes of one page group. In multipage TIFF mode there is a
	/// single group holding a single array.
	/// </summary>
	private List<List<byte[]>> encodedPages = new List<List<byte[]>>();

	public TiffPageRecorder()
	{
		recorder = new RecordingGraphics();
		// An empty size makes RenderPage size each image from the page's own dimensions and the
		// resolution, instead of using a fixed pixel size.
		pageSize = Size.Empty;
		recorder.SetPageSize(pageSize);
	}

	public TiffPageRecorder(Size ata)
	{
		recorder = new RecordingGraphics();
		pageSize = ata;
		recorder.SetPageSize(pageSize);
	}

	internal TiffPageRecorder(TiffPageRecorder other)
		: base(other)
	{
		recorder = new RecordingGraphics(other.recorder);
		// The list is shared by reference, not copied. EncodePages clears it before filling it, so
		// encoding done by either instance replaces the results seen by both.
		encodedPages = other.encodedPages;
	}

	internal override void Flush3()
	{
		recorder.Flush3();
	}

	internal override void Context(ConversionSettings settings)
	{
		base.Context(settings);
		recorder.Context(settings);
	}

	internal override Size GetPageSize()
	{
		return recorder.GetPageSize();
	}

	internal override void SetPageSize(Size ata)
	{
		// The argument is stored as the page size and passed on to the recorder.
		pageSize = ata;
		recorder.SetPageSize(pageSize);
	}

	internal override Color GetStrokeColor()
	{
		return recorder.GetStrokeColor();
	}

	internal override void SetStrokeColor(Color value)
	{
		recorder.SetStrokeColor(value);
	}

	internal override float GetLineWidth()
	{
		return recorder.GetLineWidth();
	}

	internal override void SetLineWidth(float value)
	{
		recorder.SetLineWidth(value);
	}

	internal override Pen GetOutlinePen()
	{
		return recorder.GetOutlinePen();
	}

	internal override void SetOutlinePen(Pen value)
	{
		recorder.SetOutlinePen(value);
	}

	internal override Brush GetDefaultBrush()
	{
		return recorder.GetDefaultBrush();
	}

	internal override void SetFillBrush(Brush value)
	{
		recorder.SetFillBrush(value);
	}

	internal override Brush GetFillBrush()
	{
		return recorder.GetFillBrush();
	}

	internal override void SetAltFillBrush(Brush value)
	{
		recorder.SetAltFillBrush(value);
	}

	internal override FontBase3 GetTransformState()
	{
		return recorder.GetTransformState();
	}

	internal override void SetTransformState(FontBase3 value)
	{
		recorder.SetTransformState(value);
	}

	public byte[][][] GetPages()
	{
		// New outer and inner arrays are built, but the byte arrays are the same objects held in
		// encodedPages. Changing their contents therefore changes the stored results.
		byte[][][] array = new byte[encodedPages.Count][][];
		for (int i = 0; i < encodedPages.Count; i++)
		{
			array[i] = new byte[encodedPages[i].Count][];
			for (int j = 0; j < encodedPages[i].Count; j++)
			{
				array[i][j] = encodedPages[i][j];
			}
		}
		return array;
	}

	internal override void FillBackground()
	{
		recorder.FillBackground();
	}

	internal override void SaveAndClose()
	{
		recorder.SaveAndClose();
		// When the recorder returns no pages, encodedPages keeps its earlier contents.
		if (recorder.GetPages() != null)
		{
			List<List<SizedItem>> pages = recorder.GetPages();
			List<List<byte[]>> output = encodedPages;
			// The style field is cast through object, and the cast throws InvalidCastException if
			// it is not a DashedRenderBase.
			DashedRenderBase config = (DashedRenderBase)(object)style;
			Size data = pageSize;
			EncodePages(pages, output, config, data);
		}
	}

	internal override void Reset4()
	{
		recorder.Reset4();
	}

	public void Reset()
	{
		recorder.Reset();
	}

	public bool Validate(string text)
	{
		return recorder.Validate(text);
	}

	public bool Validate(float x, float y)
	{
		return recorder.Validate(x, y);
	}

	public void Commit()
	{
		recorder.Commit();
	}

	public void Merge(IState value)
	{
		// Only another TiffPageRecorder can be merged, since any other IState makes this cast
		// throw InvalidCastException.
		recorder.Merge(((TiffPageRecorder)value).recorder);
	}

	public int Count()
	{
		return recorder.Count();
	}

	public int GetCount()
	{
		return recorder.GetCount();
	}

	public void Clear()
	{
		recorder.Clear();
	}

	public void Flush()
	{
		recorder.Flush();
	}

	internal override GraphicsElement Clone4()
	{
		// The copy is created before PushState is called on this instance's recorder, so the copy
		// is built from the recorder as it stood before the push.
		TiffPageRecorder result = new TiffPageRecorder(this);
		recorder.PushState();
		return result;
	}

	internal override void Release()
	{
		recorder.PopGroup();
	}

	internal override void DrawPath(Matrix matrix, GraphicsPath GraphicsPath)
	{
		recorder.DrawPath(matrix, GraphicsPath);
	}

	internal override Matrix GetTransform()
	{
		return recorder.GetTransform();
	}

	internal override void SetTransform(Matrix matrix)
	{
		recorder.SetTransform(matrix);
	}

	internal override void MultiplyTransform(Matrix matrix)
	{
		recorder.MultiplyTransform(matrix);
	}

	internal override void Translate(double fdx, double fdy)
	{
		recorder.Translate(fdx, fdy);
	}

	internal override void Rotate(double dHorizontalReflection)
	{
		recorder.Rotate(dHorizontalReflection);
	}

	internal override void Scale(double fsx, double fsy)
	{
		recorder.Scale(fsx, fsy);
	}

	internal override void Shear(double dSkewX, double dSkewY)
	{
		recorder.Shear(dSkewX, dSkewY);
	}

	internal override void SetClip(GraphicsPath graphicsPath)
	{
		recorder.SetClip(graphicsPath);
	}

	internal override void SetWidthChanged(float fWidth)
	{
		recorder.SetWidthChanged(fWidth);
	}

	internal override void SetLineCap(LineCap value)
	{
		recorder.SetLineCap(value);
	}

	internal override void SetLineJoin(LineJoin value)
	{
		recorder.SetLineJoin(value);
	}

	internal override void SetMiterLimit(float value)
	{
		recorder.SetMiterLimit(value);
	}

	internal override void ApplyDashStyle(double[] dashArray, double dashOffset, DashCap dashCapMode, float lineCapWidth)
	{
		recorder.ApplyDashStyle(dashArray, dashOffset, dashCapMode, lineCapWidth);
	}

	internal override void ApplySolidBrush(SolidBrush SolidBrush)
	{
		recorder.ApplySolidBrush(SolidBrush);
	}

	internal override void SetBrush(LinearGradientBrush brush)
	{
		recorder.SetBrush(brush);
	}

	internal override void SetBrush(TextureBrush brush)
	{
		recorder.SetBrush(brush);
	}

	internal override void ApplyBrush(Brush br)
	{
		recorder.ApplyBrush(br);
	}

	internal override void DrawOutline(GraphicsPath path)
	{
		recorder.DrawOutline(path);
	}

	internal override void FillOutline(GraphicsPath path)
	{
		recorder.FillOutline(path);
	}

	internal override void DrawText(string text, double x, double y)
	{
		// The width defaults to the text's measured width, taken from the glyph metrics of the
		// current transform state. No shading and no underline are applied.
		DrawText(text, x, y, GetTransformState().GetGlyphMetrics().MeasureWidth(text), null, false);
	}

	internal override void DrawText(string text, double x, double y, double width, ChannelData shading, bool isUnderlined = false)
	{
		recorder.DrawText(text, x, y, width, shading, isUnderlined);
	}

	internal override long GetDataSize()
	{
		if (encodedPages.Count == 0)
		{
			return 0L;
		}
		long num = 0L;
		for (int i = 0; i < encodedPages.Count; i++)
		{
			for (int j = 0; j < encodedPages[i].Count; j++)
			{
				// Sums byte lengths over every group. For example, groups of [1000, 2000] and
				// [500] bytes give 3500.
				num += encodedPages[i][j].Length;
			}
		}
		return num;
	}

	internal static void EncodePages(List<List<SizedItem>> pages, List<List<byte[]>> output, DashedRenderBase config, Size imageSize)
	{
		// Clearing first means each call replaces earlier results rather than appending to them.
		output.Clear();
		// Multipage mode is chosen only when the config is also a BooleanOption whose GetEnabled
		// returns true. Otherwise each item is encoded separately and the group structure of pages
		// is kept.
		if ((object)config is BooleanOption option && option.GetEnabled())
		{
			EncodeMultipageTiff(pages, output, config, imageSize);
			return;
		}
		for (int i = 0; i < pages.Count; i++)
		{
			output.Add(new List<byte[]>());
			for (int j = 0; j < pages[i].Count; j++)
			{
				output[output.Count - 1].Add(EncodePage(pages[i][j], config, imageSize));
			}
		}
	}

	private static void EncodeMultipageTiff(List<List<SizedItem>> pages, List<List<byte[]>> output, DashedRenderBase config, Size imageSize)
	{
		// With no pages the output stays empty. A first group with no items would fail at
		// pages[0][0].
		if (pages.Count == 0)
		{
			return;
		}
		using MemoryStream memoryStream = new MemoryStream();
		using ManagedImage firstImage = RenderPage(pages[0][0], config, imageSize);
		using Bitmap bitmap = firstImage.GetBitmap();
		// The first item starts the TIFF. Saving it with LZW compression and the MultiFrame flag
		// makes this bitmap the multi-frame encoder that later frames are added to.
		ImageCodecInfo imageCodecInfo = CodecLocator.FindImageCodec(ImageFormat.Tiff);
		EncoderParameters encoderParameters = new EncoderParameters(2);
		encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionLZW);
		encoderParameters.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
		bitmap.Save(memoryStream, imageCodecInfo, encoderParameters);
		for (int i = 0; i < pages.Count; i++)
		{
			// The first item of the first group was already written above, so j starts at 1 only
			// when i is 0.
			for (int j = ((i != 0) ? 0 : 1); j < pages[i].Count; j++)
			{
				AddTiffFrame(pages[i][j], config, imageSize, bitmap);
			}
		}
		// The Flush save flag closes the multi-frame file. memoryStream is read only after this,
		// so its bytes hold every frame.
		EncoderParameter param = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.Flush);
		encoderParameters = new EncoderParameters(1);
		encoderParameters.Param[0] = param;
		bitmap.SaveAdd(encoderParameters);
		output.Add(new List<byte[]>());
		// All frames end up in one byte array inside a single group.
		output[output.Count - 1].Add(memoryStream.ToArray());
	}

	private static void AddTiffFrame(SizedItem page, DashedRenderBase config, Size imageSize, Bitmap output)
	{
		EncoderParameters encoderParameters = new EncoderParameters(2);
		EncoderParameter param = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
		// Added frames use no compression, unlike the first frame's LZW. FrameDimensionPage
		// appends each one as a new page of the same file.
		encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionNone);
		encoderParameters.Param[1] = param;
		using ManagedImage image = RenderPage(page, config, imageSize);
		output.SaveAdd(image.GetBitmap(), encoderParameters);
	}

	private static byte[] EncodePage(SizedItem page, DashedRenderBase config, Size scaledSize)
	{
		using MemoryStream memoryStream = EncodeToStream(page, config, scaledSize);
		byte[] result = memoryStream.ToArray();
		return result;
	}

	private static MemoryStream EncodeToStream(SizedItem page, DashedRenderBase config, Size scaledSize)
	{
		using ManagedImage image = RenderPage(page, config, scaledSize);
		MemoryStream result = new MemoryStream();
		// The stream is returned still open. EncodePage reads it with ToArray, which copies the
		// whole content regardless of the stream's position.
		image.Save7(result, config.CreateRenderer());
		return result;
	}

	private static ManagedImage RenderPage(SizedItem page, DashedRenderBase config, Size scaledSize)
	{
		// Page dimensions are treated as points (1/72 inch) and converted to pixels at the
		// configured resolution, with the result truncated. For example, a 612 x 792 page at 150
		// dpi gives 1275 x 1650 pixels.
		float num = config.Resolution();
		int num2 = (int)(page.GetWidth() * num / 72f);
		int num3 = (int)(page.GetHeight() * num / 72f);
		// A non-empty scaledSize overrides the pixel size, while the image still carries the
		// configured resolution on both axes.
		int num4 = (scaledSize.IsEmpty ? num2 : scaledSize.Width);
		int num5 = (scaledSize.IsEmpty ? num3 : scaledSize.Height);
		ManagedImage image = new ManagedImage(num4, num5, num, num);
		using GraphicsContext2 context = new GraphicsContext2(image);
		context.GetGraphics().SmoothingMode = config.SmoothingMode();
		context.GetGraphics().TextRenderingHint = config.TextRendering();
		context.GetGraphics().InterpolationMode = config.Interpolation();
		if (!scaledSize.IsEmpty)
		{
			// Drawing is scaled from the natural pixel size to the fixed size. For example, 1275 x
			// 1650 drawn into 800 x 1000 uses factors of about 0.627 and 0.606.
			context.GetGraphics().ScaleTransform((float)scaledSize.Width / (float)num2, (float)scaledSize.Height / (float)num3);
		}
		new PageRenderer9().Render(page, context.GetGraphics(), null);
		// The graphics context is disposed on return, but the image itself goes back to the
		// caller, which disposes it with a using declaration.
		return image;
	}
}
