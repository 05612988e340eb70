/*
 * Turns drawn pages and charts into raster images and holds a few small binary helpers.
 * ImageWriter2 is a canvas over a bitmap. On BeginPage it saves that bitmap to a stream in the
 * chosen format; RenderBitmap returns it instead. When a resolution is set and the state source
 * reports hidden, it first re-renders into an in-memory EMF and rasterizes that at the requested
 * DPI. HeaderStreamReader checks a one-byte header before handing out its stream, BitRotation
 * rotates 16-bit values, and RelationshipHasher packs a relationship's four names into a record.
 * ChartTitle builds a chart's default elements and, in Reset, paints background, body, border,
 * layout items, children and watermark in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Runtime.CompilerServices;
using Aspose.Cells.DataModels;
using Aspose.Cells.Rendering;

internal sealed class ImageWriter2 : GraphicsCanvas2
{
	/// <summary>
	/// When non-null, BeginPage resets it after saving, and its IsHidden result switches output to
	/// the metafile path.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private IStateFlags stateSource;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Stream outputStream;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Bitmap targetBitmap;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ImageFormat imageFormat;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ImageOrPrintOptions options;

	/// <summary>
	/// Created only on the hidden-state path; RasterizeMetafile rewinds it, reads the EMF back and
	/// closes it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private MemoryStream metafileStream;

	/// <summary>
	/// The base receives printOptions as given, possibly null, while this class keeps a non-null
	/// options object so later reads of Quality, resolution and hints need no null checks.
	/// </summary>
	internal ImageWriter2(Graphics graphics, Bitmap bitmap, ImageFormat format, ImageOrPrintOptions printOptions, Stream stream, IStateFlags source, AbstractTextRenderer textRenderer)
		: base(graphics, printOptions, textRenderer)
	{
		targetBitmap = bitmap;
		imageFormat = format;
		if (printOptions == null)
		{
			options = new ImageOrPrintOptions();
		}
		else
		{
			options = printOptions;
		}
		outputStream = stream;
		stateSource = source;
	}

	public override ImageOrPrintOptions GetPrintOptions()
	{
		return options;
	}

	/// <summary>
	/// Passes resetState only when a state source exists, because WriteImage calls Reset on it
	/// without a null check.
	/// </summary>
	public override void BeginPage()
	{
		if (stateSource == null)
		{
			WriteImage(resetState: false);
		}
		else
		{
			WriteImage(resetState: true);
		}
	}

	/// <summary>
	/// One-shot: the finally block disposes the bitmap and graphics, so a second call returns at
	/// the first check because the bitmap is gone.
	/// </summary>
	internal void WriteImage(bool resetState)
	{
		if (targetBitmap == null || outputStream == null)
		{
			return;
		}
		// The hints come from the options and are applied before either branch saves the image.
		CurrentGraphics.SmoothingMode = options.SmoothingMode;
		CurrentGraphics.TextRenderingHint = options.TextRenderingHint;
		try
		{
			// The second renderer replays the page into metafileStream at the bitmap's pixel size;
			// SaveBitmap then reaches RasterizeMetafile through ApplyResolution, which redraws
			// that EMF at the requested DPI instead of stretching the bitmap.
			if (options.IsResolutionSet && stateSource != null && stateSource.IsHidden())
			{
				metafileStream = new MemoryStream();
				RenderContext renderer = ImageFactory.CreateRenderer(ImageFactory.ReferenceGraphics, targetBitmap.Width, targetBitmap.Height, ImageFormat.Emf, null, metafileStream, stateSource, GetContext());
				((DisplayGraphics)renderer).IsIntermediate = true;
				renderer.BeginPage();
				SaveBitmap(targetBitmap, outputStream);
			}
			else
			{
				// The current transform is saved before the state is reset, so the saved transform
				// reflects what was drawn.
				SaveTransform(CurrentGraphics.Transform);
				if (resetState)
				{
					stateSource.Reset();
				}
				SaveBitmap(targetBitmap, outputStream);
			}
		}
		finally
		{
			Dispose();
		}
	}

	/// <summary>
	/// Unlike WriteImage, the finally calls EndPage, not Dispose, so on the non-hidden branches the
	/// returned bitmap is targetBitmap itself and the caller takes ownership of it.
	/// </summary>
	public override Bitmap RenderBitmap()
	{
		if (targetBitmap == null)
		{
			return null;
		}
		try
		{
			// The hidden branch returns a new bitmap built from the EMF; ApplyResolution disposes
			// the source bitmap in that case.
			if (options.IsResolutionSet && stateSource != null && stateSource.IsHidden())
			{
				metafileStream = new MemoryStream();
				RenderContext renderer = ImageFactory.CreateRenderer(ImageFactory.ReferenceGraphics, targetBitmap.Width, targetBitmap.Height, ImageFormat.Emf, null, metafileStream, stateSource, GetContext());
				((DisplayGraphics)renderer).IsIntermediate = true;
				renderer.BeginPage();
				return ApplyResolution(targetBitmap);
			}
			if (options.IsResolutionSet)
			{
				SaveTransform(CurrentGraphics.Transform);
				if (stateSource != null)
				{
					stateSource.Reset();
				}
				return ApplyResolution(targetBitmap);
			}
			SaveTransform(CurrentGraphics.Transform);
			if (stateSource != null)
			{
				stateSource.Reset();
			}
			return targetBitmap;
		}
		finally
		{
			EndPage();
		}
	}

	/// <summary>
	/// Releases only the graphics object and clears the active settings; the bitmap stays alive,
	/// which RenderBitmap relies on.
	/// </summary>
	public override void EndPage()
	{
		if (CurrentGraphics != null)
		{
			CurrentGraphics.Dispose();
			CurrentGraphics = null;
		}
		ActiveSettings(null);
	}

	public override void Dispose()
	{
		if (targetBitmap != null)
		{
			targetBitmap.Dispose();
			targetBitmap = null;
		}
		EndPage();
	}

	/// <summary>
	/// An explicitly set SmoothingMode option wins unless the caller forces the change; the same
	/// rule holds for text hints below.
	/// </summary>
	public override void ApplySmoothing(SmoothingMode mode, bool force)
	{
		if (force || !options.IsSmoothingModeSet)
		{
			SmoothingMode(mode);
		}
	}

	public override void ApplyTextHinting(TextRenderingHint hint, bool force)
	{
		if (force || !options.IsTextRenderingHintSet)
		{
			TextRenderingHint(hint);
		}
	}

	/// <summary>
	/// JPEG and TIFF need encoder-specific handling; every other format goes through Image.Save
	/// with the format object. The bitmap from ApplyResolution may be the source itself, so the
	/// Dispose here can release the source.
	/// </summary>
	private void SaveBitmap(Bitmap source, Stream stream)
	{
		if (imageFormat == ImageFormat.Jpeg)
		{
			SaveJpeg(source, stream);
			return;
		}
		if (imageFormat == ImageFormat.Tiff)
		{
			SaveTiff(source, stream);
			return;
		}
		Bitmap bitmap = ApplyResolution(source);
		bitmap.Save(stream, imageFormat);
		bitmap.Dispose();
	}

	private void SaveJpeg(Bitmap source, Stream stream)
	{
		ImageOrPrintOptions imageOrPrintOptions = options;
		// Quality is the JPEG encoder's 0–100 scale; anything outside it throws before any
		// encoding work starts.
		if (imageOrPrintOptions.Quality < 0 || imageOrPrintOptions.Quality > 100)
		{
			throw new ArgumentOutOfRangeException(StringTable.GetString(-301181990));
		}
		using (Bitmap bitmap = ApplyResolution(source))
		{
			EncoderParameter encoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, imageOrPrintOptions.Quality);
			// Looks up the encoder by the MIME type from the string table; GetEncoder yields null
			// when no installed encoder matches.
			ImageCodecInfo encoderInfo = GetEncoder(StringTable.GetString(-301380750));
			EncoderParameters encoderParameters = new EncoderParameters(1);
			encoderParameters.Param[0] = encoderParameter;
			bitmap.Save(stream, encoderInfo, encoderParameters);
		}
	}

	private void SaveTiff(Bitmap source, Stream stream)
	{
		// The page writer and the resolved bitmap are both released in the finally, even when
		// writing fails.
		PageWriter pageWriter = PageWriter.Create(options, 0, false, stream);
		Bitmap bitmap = null;
		try
		{
			bitmap = ApplyResolution(source);
			pageWriter.WriteBitmap(bitmap);
		}
		finally
		{
			pageWriter.Dispose();
			if (bitmap != null)
			{
				bitmap.Dispose();
			}
		}
	}

	/// <summary>
	/// The hidden state takes priority: the bitmap is replaced by a metafile rasterization.
	/// Otherwise only the DPI tag is changed and the same bitmap is returned.
	/// </summary>
	internal Bitmap ApplyResolution(Bitmap source)
	{
		if (stateSource != null && stateSource.IsHidden())
		{
			return RasterizeMetafile(source);
		}
		if (options != null && options.IsResolutionSet)
		{
			source.SetResolution(options.HorizontalResolution, options.VerticalResolution);
		}
		return source;
	}

	/// <summary>
	/// If no resolution is set or no metafile was recorded, the source comes back untouched.
	/// Otherwise the EMF is scaled by target DPI over screen DPI: an 800-pixel-wide EMF at DpiX 96
	/// with HorizontalResolution 300 gives 800*300/96 + 0.5 = 2500.5, truncated to 2500.
	/// </summary>
	internal Bitmap RasterizeMetafile(Bitmap source)
	{
		ImageOrPrintOptions imageOrPrintOptions = options;
		if (imageOrPrintOptions.IsResolutionSet)
		{
			Stream stream = metafileStream;
			if (stream != null)
			{
				stream.Seek(0L, SeekOrigin.Begin);
				System.Drawing.Image image = System.Drawing.Image.FromStream(stream);
				// CurrentGraphics must still be alive here, which is why callers only end the page
				// in their finally blocks after this returns.
				int num = (int)((float)image.Width * imageOrPrintOptions.HorizontalResolution / CurrentGraphics.DpiX + 0.5f);
				int num2 = (int)((float)image.Height * imageOrPrintOptions.VerticalResolution / CurrentGraphics.DpiY + 0.5f);
				Bitmap bitmap = new Bitmap(num, num2, PixelFormat.Format32bppArgb);
				bitmap.SetResolution(imageOrPrintOptions.HorizontalResolution, imageOrPrintOptions.VerticalResolution);
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					int num3 = 0;
					Rectangle destRect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
					Rectangle srcRect = new Rectangle(0, 0, image.Width + num3, image.Height + num3);
					// The whole EMF is stretched onto the whole new bitmap, so the DPI scaling
					// above fixes the output pixel size.
					graphics.DrawImage(image, destRect, srcRect, GraphicsUnit.Pixel);
				}
				image.Dispose();
				stream.Close();
				// The source is disposed because the caller receives a different bitmap in its
				// place.
				if (source != null)
				{
					source.Dispose();
				}
				return bitmap;
			}
		}
		return source;
	}

	private ImageCodecInfo GetEncoder(string mimeType)
	{
		ImageCodecInfo[] imageEncoders = ImageCodecInfo.GetImageEncoders();
		for (int i = 0; i < imageEncoders.Length; i++)
		{
			if (imageEncoders[i].MimeType == mimeType)
			{
				return imageEncoders[i];
			}
		}
		return null;
	}
}
/// <summary>
/// Exposes a byte source as a stream after reading a one-byte header; Length reports that header
/// byte, which is 0 until one of the open methods has run.
/// </summary>
internal sealed class HeaderStreamReader : IStreamPair, IStreamBase
{
	private readonly ByteSource2 source;

	private int headerFlag;

	internal HeaderStreamReader(ByteSource2 byteSource)
	{
		source = byteSource;
	}

	public Stream OpenRead()
	{
		return ReadHeader(forWriting: false);
	}

	public Stream OpenWrite()
	{
		return ReadHeader(forWriting: true);
	}

	[SpecialName]
	public int Length()
	{
		return headerFlag;
	}

	/// <summary>
	/// Reads the whole remaining source into a buffer and wraps it, turning I/O failures into
	/// DataStateException with the original as inner exception.
	/// </summary>
	public BinaryObject Open()
	{
		try
		{
			return ByteBuffer4.Wrap(source.ReadToEnd());
		}
		catch (IOException ex)
		{
			throw new DataStateException(StringTable.GetString(-301976049), ex);
		}
	}

	/// <summary>
	/// Consumes one byte on each call, so the returned stream is positioned after the header. A
	/// zero header needs only that byte. A header of 1 to 7 needs at least two bytes available and
	/// is refused for writing; values above 7 are rejected.
	/// </summary>
	private Stream ReadHeader(bool forWriting)
	{
		int num = source.Remaining();
		if (num < 1)
		{
			throw new InvalidOperationException(StringTable.GetString(-301964582));
		}
		headerFlag = source.ReadByte();
		if (headerFlag > 0)
		{
			if (num < 2)
			{
				throw new InvalidOperationException(StringTable.GetString(-301964739));
			}
			if (headerFlag > 7)
			{
				throw new InvalidOperationException(StringTable.GetString(-301964785));
			}
			if (forWriting)
			{
				throw new IOException(StringTable.GetString(-301987878) + headerFlag);
			}
		}
		return source;
	}
}
/// <summary>
/// Rotates 16 bits through ushort, so the sign of a short is just another bit. The one-argument
/// overloads rotate by 8, which swaps the two bytes: 0x1234 becomes 0x3412.
/// </summary>
internal static class BitRotation
{
	public static short RotateLeft(short value)
	{
		return RotateLeft(value, 8);
	}

	[CLSCompliant(false)]
	public static ushort RotateLeft(ushort value)
	{
		return RotateLeft(value, 8);
	}

	public static short RotateLeft(short value, int shift)
	{
		return (short)RotateLeft((ushort)value, shift);
	}

	[CLSCompliant(false)]
	public static ushort RotateLeft(ushort value, int shift)
	{
		// Shift is expected in 0–16; with 0 the right shift by 16 of a 16-bit value contributes
		// nothing, so the value comes back unchanged.
		return (ushort)((uint)(value << shift) | (uint)(value >> 16 - shift));
	}

	public static short RotateRight(short value, int shift)
	{
		return (short)RotateRight((ushort)value, shift);
	}

	[CLSCompliant(false)]
	public static ushort RotateRight(ushort value, int shift)
	{
		return (ushort)((uint)(value >> shift) | (uint)(value << 16 - shift));
	}
}
/// <summary>
/// Builds a record whose payload holds the relationship's source table, source column, target table
/// and target column, in that order.
/// </summary>
internal sealed class RelationshipHasher : RecordBase
{
	internal RelationshipHasher(DataModelRelationship relationship)
	{
		RecordType = 2128;
		// Two bytes per character of each name plus a fixed 20: names of one character each give
		// 20 + 8 = 28 bytes. Writing starts at offset 4, and each call returns the offset for the
		// next string.
		int num = 20 + relationship.SourceTable.Length * 2 + relationship.SourceColumn.Length * 2 + relationship.TargetTable.Length * 2 + relationship.TargetColumn.Length * 2;
		int num2 = 4;
		Data = new byte[num];
		num2 = BinaryRecordCodec.WriteEmptyableString(Data, num2, relationship.SourceTable);
		num2 = BinaryRecordCodec.WriteEmptyableString(Data, num2, relationship.SourceColumn);
		num2 = BinaryRecordCodec.WriteEmptyableString(Data, num2, relationship.TargetTable);
		num2 = BinaryRecordCodec.WriteEmptyableString(Data, num2, relationship.TargetColumn);
	}
}
internal sealed class ChartTitle : ChartElement
{
	/// <summary>
	/// Read by GetSeriesCount and written by SetIndex; Initialize starts it at 2.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int seriesCount;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private SessionHolder session;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool isPrepared;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal FormatConditionList formatConditions;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ColumnBinning binning;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Color[] palette;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private DrawableCollection2 layoutOptions;

	public ChartTitle(Font font, Color color)
	{
		Initialize(font, color);
	}

	public ChartTitle()
	{
		Initialize(null, Color.Empty);
	}

	/// <summary>
	/// Sets the chart's defaults: a 480 by 288 chart area with a 1.0-weight border and optional
	/// colour. It creates five axis scales, of which only Title and Caption start visible, plus the
	/// label, plot-area, title and layout members. The chart starts as a column chart with a title
	/// and data labels and no legend.
	/// </summary>
	private void Initialize(Font font, Color color)
	{
		seriesCount = 2;
		session = new SessionHolder(this);
		TextFormat = new ChartLabelElement(this, this, ElementKind2.ChartArea, BrushKind.ChartArea);
		TextFormat.SetWidth(480);
		TextFormat.SetHeight(288);
		TextFormat.GetBorder().GetFormat().SetWeight(1.0);
		TextFormat.Color();
		TextFormat.SetDefaultFont(font);
		// An empty colour means the ChartLabelElement keeps the colour set by the argument-less
		// Color call above.
		if (!color.IsEmpty)
		{
			TextFormat.Color(color);
		}
		Title = new ChartAxisScale(this, AxisKind5.Category, BrushKind.Axis);
		Subtitle = new ChartAxisScale(this, AxisKind5.Value, BrushKind.Axis);
		Subtitle.SetVisible(false);
		Caption = new ChartAxisScale(this, AxisKind5.SecondaryCategory, BrushKind.SecondaryAxis);
		Footnote = new ChartAxisScale(this, AxisKind5.SecondaryValue, BrushKind.SecondaryAxis);
		Footnote.SetVisible(false);
		Header = new ChartAxisScale(this, AxisKind5.Series, BrushKind.SeriesAxis);
		Header.SetVisible(false);
		Axes = new FontColorStyle(this);
		HasLegend = false;
		HasTitle = true;
		HasDataLabels = true;
		Fill = new TextCellLayout(this, this, ElementKind2.DataTable);
		Points = new FormatConditionList(this);
		DefaultTextFormat = new ChartLabelElement(this, this, ElementKind2.PlotArea, BrushKind.PlotArea);
		Legend = new RotatedTextRenderer(this, this, ElementKind2.Title, BrushKind.Title);
		ChartKind = ChartType2.Column;
		MinWidth = 100;
		PaddingLeft = 150;
		PaddingTop = 150;
		Spacing = 100;
		Gap = 15;
		Rotation = 20;
		Layout = new AxisDimensions(this);
		SecondaryLayout = new AxisDimensions(this);
		TertiaryLayout = new AxisDimensions(this);
		Border = new StyleSet(this);
		layoutOptions = new DrawableCollection2(this);
		IsEnabled2 = false;
		IsSmooth = true;
		IsHidden2 = true;
		IsAutoSized = false;
		Children = new List<ChartElement>();
		PrintSettings = new ChartFormat();
	}

	internal ChartAxisScale GetPrimaryAxis()
	{
		return Title;
	}

	internal ChartAxisScale GetSecondaryAxis()
	{
		return Subtitle;
	}

	internal ChartLabelElement GetPlotArea()
	{
		return TextFormat;
	}

	internal FontColorStyle GetLabelCollection()
	{
		return Axes;
	}

	internal StyleSet GetLegendElement()
	{
		return Border;
	}

	internal TextCellLayout GetOverlay()
	{
		return Fill;
	}

	internal FormatConditionList GetCanvas()
	{
		return Points;
	}

	internal ChartLabelElement GetSecondaryPlotArea()
	{
		return DefaultTextFormat;
	}

	internal ChartAxisScale GetTitleAxis()
	{
		return Caption;
	}

	internal ChartAxisScale GetValueAxis()
	{
		return Footnote;
	}

	internal ChartAxisScale GetCategoryAxis()
	{
		return Header;
	}

	internal RotatedTextRenderer GetTitleElement()
	{
		return Legend;
	}

	internal AxisDimensions GetHeaderText()
	{
		return Layout;
	}

	internal AxisDimensions GetFooterText()
	{
		return SecondaryLayout;
	}

	[SpecialName]
	internal override ChartLayout CreateLayout()
	{
		return SecondaryLayout;
	}

	internal AxisDimensions GetNoteText()
	{
		return TertiaryLayout;
	}

	[SpecialName]
	internal override ChartLayout CreateSecondaryLayout()
	{
		return TertiaryLayout;
	}

	[SpecialName]
	internal override int GetSeriesCount()
	{
		return seriesCount;
	}

	[SpecialName]
	internal override void SetIndex(int value)
	{
		seriesCount = value;
	}

	internal SessionHolder GetShapeRenderer()
	{
		return session;
	}

	/// <summary>
	/// Delegates to the session's current object, so colours are rendered by whatever session the
	/// holder returns at call time.
	/// </summary>
	internal override void RenderColors(Color[] colors, ChartRenderContext context, int startIndex, IList items)
	{
		session.GetSession().RenderColors(colors, context, startIndex, items);
	}

	/// <summary>
	/// Grows the base size by the plot area's border width when that border is visible. A width
	/// strictly between 0 and 1 still adds one pixel; other widths go through
	/// DrawingUtils.CeilingToInt.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal override Size PreferredSize
	{
		get
		{
			GetPlotArea().GetLayout().EnsureLoaded();
			if (GetPlotArea().GetLayout().IsVisible())
			{
				double num = GetPlotArea().GetLayout().GetWidth();
				int num2 = 0;
				num2 = ((!(num > 0.0) || !(num < 1.0)) ? DrawingUtils.CeilingToInt(num) : 1);
				return new Size(base.Width + num2, base.Height + num2);
			}
			return new Size(base.Width, base.Height);
		}
	}

	internal DrawableCollection2 GetLayoutOptions()
	{
		return layoutOptions;
	}

	internal void SetLayoutOptions(DrawableCollection2 options)
	{
		layoutOptions = options;
	}

	/// <summary>
	/// Runs only when IsStackedFlag is set; the note, legend, footer and category-axis parts are
	/// cleared only for the special chart type that uses them.
	/// </summary>
	private void ResetElements()
	{
		if (IsStackedFlag())
		{
			GetTitleElement().Reset();
			GetPlotArea().ResetState();
			GetSecondaryPlotArea().ResetState();
			Title.Reset();
			Caption.Reset();
			Subtitle.Reset();
			Footnote.Reset();
			GetOverlay().Reset();
			GetLabelCollection().Reset();
			GetCanvas().RefreshAll();
			if (IsSpecialType())
			{
				GetNoteText().GetContent().Clear();
				GetNoteText().GetFrame().Reset();
				GetLegendElement().GetResource().Clear();
				GetLegendElement().GetHeader().Reset();
				GetFooterText().GetContent().Clear();
				GetFooterText().GetFrame().Reset();
				GetCategoryAxis().Reset();
			}
		}
	}

	private void CreateSurface()
	{
		Workbook = new SurfaceHolder(GetBounds2(), this);
	}

	/// <summary>
	/// Expresses the stored row/column position and spans as fractions of the chart size: RowIndex
	/// 48 with Width 480 gives 0.1.
	/// </summary>
	internal RectangleF GetRelativeBounds()
	{
		return new RectangleF((float)RowIndex / (float)base.Width, (float)ColumnIndex / (float)base.Height, (float)RowSpan / (float)base.Width, (float)ColumnSpan / (float)base.Height);
	}

	internal void SetRelativeBounds(int rowIndex, int columnIndex, int rowSpan, int columnSpan)
	{
		RowIndex = rowIndex;
		ColumnIndex = columnIndex;
		RowSpan = rowSpan;
		ColumnSpan = columnSpan;
	}

	/// <summary>
	/// The origin is half the plot border width, truncated after the cast: a width of 3.7 becomes
	/// 3, then 3 / 2 = 1, which keeps a centred border stroke inside the bitmap.
	/// </summary>
	internal Rectangle GetBounds2()
	{
		GetPlotArea().GetLayout().EnsureLoaded();
		int offset = (int)GetPlotArea().GetLayout().GetWidth() / 2;
		int offset2 = offset;
		return new Rectangle(offset, offset2, GetWidthUnits(), GetHeightUnits());
	}

	internal bool IsOutsideBounds(Rectangle bounds)
	{
		RectangleF rect = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		return IsOutsideBounds(rect);
	}

	/// <summary>
	/// Touching an edge counts as outside: a rectangle whose Bottom is exactly 0, or whose X equals
	/// Width, returns true.
	/// </summary>
	internal bool IsOutsideBounds(RectangleF bounds)
	{
		if ((double)bounds.Bottom <= 0.0 || (double)bounds.Right <= 0.0)
		{
			return true;
		}
		if ((double)bounds.X >= (double)base.Width || (double)bounds.Y >= (double)base.Height)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Mirrors Reset's prepare and draw steps, but IsClipped is set only around drawing and
	/// ApplyLayouts, and background, border and watermark are not painted.
	/// </summary>
	internal override void SetSelected(bool selected)
	{
		CreateSurface();
		if (!IsScaled)
		{
			if (IsSpecialType())
			{
				ChartLayoutEngine.PrepareChart(this);
			}
			else
			{
				AxisTickCalculator.PrepareChart(this);
			}
		}
		GetPlotArea().GetLayout().EnsureLoaded();
		GetPlotArea().GetRenderer().Prepare();
		IsClipped = true;
		if (IsSpecialType())
		{
			ChartLayoutEngine.DrawChart(this);
		}
		else
		{
			AxisTickCalculator.PaintChart(this, selected);
		}
		ApplyLayouts();
		IsClipped = false;
	}

	internal float GetWidthScale()
	{
		if (HasCustomWidth)
		{
			return (float)base.Width / (float)base.EffectiveWidth;
		}
		return 1f;
	}

	internal float GetHeightScale()
	{
		if (HasCustomHeight)
		{
			return (float)base.Height / (float)base.EffectiveHeight;
		}
		return 1f;
	}

	/// <summary>
	/// Fits the tag text between 55% and 80% of the chart width, growing or shrinking from size 10.
	/// For a 400-pixel-wide chart the text must measure 220 to 320 pixels. The loop stops once it
	/// has moved both ways or the size falls to 1, so a text that never fits ends at the last size
	/// tried.
	/// </summary>
	private void DrawWatermark(int alpha)
	{
		string text = GetTag();
		if (text == null || text == string.Empty)
		{
			return;
		}
		Rectangle rectangle = GetBounds2();
		int num = 10;
		string familyName = StringTable.GetString(-301358822);
		Font font = null;
		bool flag = false;
		bool flag2 = false;
		// Red at the given alpha; Reset passes 150, leaving the chart partly visible through the
		// text.
		SolidBrush solidBrush = new SolidBrush(Color.FromArgb(alpha, 255, 0, 0));
		try
		{
			SizeF sizeF;
			do
			{
				if (font != null)
				{
					font.Dispose();
				}
				font = DrawingUtils.CreateFontSafe(familyName, num, FontStyle.Regular);
				sizeF = Graphics.MeasureString8(text, font);
				if (sizeF.Width < rectangle.Width * 0.55)
				{
					num++;
					flag = true;
					continue;
				}
				if (!(sizeF.Width > rectangle.Width * 0.8))
				{
					break;
				}
				num--;
				flag2 = true;
			}
			while (num > 1 && (!flag || !flag2));
			float x = (float)rectangle.Left + ((float)rectangle.Width - sizeF.Width) / 2f;
			float y = (float)rectangle.Top + ((float)rectangle.Height - sizeF.Height) / 2f;
			RectangleF layoutRectangle = new RectangleF(x, y, sizeF.Width, sizeF.Height);
			System.Drawing.Drawing2D.GraphicsState graphicsState = null;
			bool flag3 = false;
			// Anti-aliased text is switched on only for this string and the previous state
			// restored, so the watermark does not change hints for later drawing.
			if (GetPlotArea().GetRenderer().UseAntiAlias() && Graphics.TextHint() != TextRenderingHint.AntiAlias)
			{
				graphicsState = Graphics.Save();
				flag3 = true;
				Graphics.ApplyTextHinting(TextRenderingHint.AntiAlias, false);
			}
			Graphics.DrawString(text, font, solidBrush, layoutRectangle);
			if (flag3)
			{
				Graphics.RestoreState(graphicsState);
			}
			if (font != null)
			{
				font.Dispose();
			}
		}
		finally
		{
			if (solidBrush != null)
			{
				solidBrush.Dispose();
			}
		}
	}

	/// <summary>
	/// The order is painter's order: background first, then chart body, border, layout items, child
	/// elements and finally the watermark on top.
	/// </summary>
	public override void Reset()
	{
		// The surface is rebuilt from GetBounds2 on every reset, so changes to the border width
		// are picked up before drawing.
		CreateSurface();
		if (!IsScaled)
		{
			if (IsSpecialType())
			{
				ChartLayoutEngine.PrepareChart(this);
			}
			else
			{
				AxisTickCalculator.PrepareChart(this);
			}
		}
		ResetElements();
		DrawBackground();
		if (IsSpecialType())
		{
			ChartLayoutEngine.DrawChart(this);
		}
		else
		{
			AxisTickCalculator.PaintChart(this, false);
		}
		DrawBorder();
		GetLayoutOptions().DrawItems(Mode());
		RenderChildren();
		DrawWatermark(150);
	}

	/// <summary>
	/// Both type checks are inclusive ranges over the ChartType2 values between the First and Last
	/// markers.
	/// </summary>
	internal bool IsStackedType()
	{
		ChartType2 kind = ChartKind;
		if (kind >= ChartType2.StackedFirst && kind <= ChartType2.StackedLast)
		{
			return true;
		}
		return false;
	}

	internal bool IsLineType()
	{
		ChartType2 kind = ChartKind;
		if (kind >= ChartType2.LineFirst && kind <= ChartType2.LineLast)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A positive shadow size inflates the rectangle and fills the shadow first; the main fill then
	/// uses that same inflated rectangle. Without the data-labels flag the fill has corners of
	/// radius 13, matching DrawBorder.
	/// </summary>
	private void DrawBackground()
	{
		GetPlotArea().GetLayout().EnsureLoaded();
		GetPlotArea().GetRenderer().Prepare();
		RectangleF rectangleF = DrawingUtils.ComputeLineRect(this, PreferredSize, (float)GetPlotArea().GetLayout().GetWidth(), GetPlotArea().GetLayout().IsVisible());
		double num = GetPlotArea().GetShadowSize();
		if (num > 0.0)
		{
			rectangleF = InflateBounds(rectangleF, (float)num);
			GetPlotArea().GetRenderer().Fill(rectangleF, (float)num);
		}
		if (HasDataLabelsFlag())
		{
			GetPlotArea().GetRenderer().Fill(rectangleF);
		}
		else
		{
			FillRoundedRectangle(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height, 13f);
		}
	}

	/// <summary>
	/// Recomputes the same rectangle as DrawBackground, without the shadow inflation, and uses the
	/// same square or rounded choice so the outline follows the fill.
	/// </summary>
	private void DrawBorder()
	{
		GetPlotArea().GetLayout().EnsureLoaded();
		GetPlotArea().GetRenderer().Prepare();
		RectangleF rectangleF = DrawingUtils.ComputeLineRect(this, PreferredSize, (float)GetPlotArea().GetLayout().GetWidth(), GetPlotArea().GetLayout().IsVisible());
		if (HasDataLabelsFlag())
		{
			GetPlotArea().GetLayout().Draw(rectangleF);
		}
		else
		{
			DrawRoundedRectangle(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height, 13f);
		}
	}

	/// <summary>
	/// Traces the outline clockwise from the top edge, with four 90-degree arcs each 2*radius wide,
	/// one per corner. Anti-aliasing is forced for the fill and the saved graphics state is
	/// restored afterwards.
	/// </summary>
	private void FillRoundedRectangle(float x, float y, float width, float height, float radius)
	{
		System.Drawing.Drawing2D.GraphicsState graphicsState = Graphics.Save();
		Graphics.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddLine(x + radius, y, x + width - radius * 2f, y);
		graphicsPath.AddArc(x + width - radius * 2f, y, radius * 2f, radius * 2f, 270f, 90f);
		graphicsPath.AddLine(x + width, y + radius, x + width, y + height - radius * 2f);
		graphicsPath.AddArc(x + width - radius * 2f, y + height - radius * 2f, radius * 2f, radius * 2f, 0f, 90f);
		graphicsPath.AddLine(x + width - radius * 2f, y + height, x + radius, y + height);
		graphicsPath.AddArc(x, y + height - radius * 2f, radius * 2f, radius * 2f, 90f, 90f);
		graphicsPath.AddLine(x, y + height - radius * 2f, x, y + radius);
		graphicsPath.AddArc(x, y, radius * 2f, radius * 2f, 180f, 90f);
		graphicsPath.CloseFigure();
		GetPlotArea().GetRenderer().Fill(graphicsPath);
		graphicsPath.Dispose();
		Graphics.RestoreState(graphicsState);
	}

	/// <summary>
	/// Same path as FillRoundedRectangle, stroked with the plot area's border layout instead of
	/// filled.
	/// </summary>
	private void DrawRoundedRectangle(float x, float y, float width, float height, float radius)
	{
		System.Drawing.Drawing2D.GraphicsState graphicsState = Graphics.Save();
		Graphics.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddLine(x + radius, y, x + width - radius * 2f, y);
		graphicsPath.AddArc(x + width - radius * 2f, y, radius * 2f, radius * 2f, 270f, 90f);
		graphicsPath.AddLine(x + width, y + radius, x + width, y + height - radius * 2f);
		graphicsPath.AddArc(x + width - radius * 2f, y + height - radius * 2f, radius * 2f, radius * 2f, 0f, 90f);
		graphicsPath.AddLine(x + width - radius * 2f, y + height, x + radius, y + height);
		graphicsPath.AddArc(x, y + height - radius * 2f, radius * 2f, radius * 2f, 90f, 90f);
		graphicsPath.AddLine(x, y + height - radius * 2f, x, y + radius);
		graphicsPath.AddArc(x, y, radius * 2f, radius * 2f, 180f, 90f);
		graphicsPath.CloseFigure();
		GetPlotArea().GetLayout().Draw(graphicsPath);
		graphicsPath.Dispose();
		Graphics.RestoreState(graphicsState);
	}
}
