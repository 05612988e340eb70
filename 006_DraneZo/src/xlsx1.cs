/*
 * Renders queued pages to encoded images and draws text blocks as filled and stroked outlines.
 * Refresh checks that both pool objects are set, takes a slot via TryAcquire, then drains the
 * queue until it yields key -1 or a null page. With BooleanOption settings every page becomes a
 * frame of one LZW multi-frame TIFF stored as a single group; otherwise each page is encoded alone
 * by the settings renderer and grouped by a resource key. Errors go to entries.OnError, and
 * entries.Close runs once the slot is taken.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;

internal sealed partial class PageRenderer9 : ElementRenderer4, ICollectionHolder<SizedItem>, IBufferPool<SizedItem>
{
	private volatile int activeCount;

	private object syncRoot;

	private QueuedPool<SizedItem> queue;

	private BoundedCache<SizedItem> entries;

	private readonly DashedRenderBase settings;

	/// <summary>
	/// Outer list is one group; the inner list holds each encoded page's bytes in queue order.
	/// </summary>
	private List<List<byte[]>> pageBuffers;

	private long byteCount;

	public PageRenderer9(DashedRenderBase settings)
		: this()
	{
		this.settings = settings;
	}

	/// <summary>
	/// Copies the list structure into new jagged arrays; the byte arrays themselves are shared, not
	/// cloned.
	/// </summary>
	internal byte[][][] GetPageBuffers()
	{
		byte[][][] array = new byte[pageBuffers.Count][][];
		for (int i = 0; i < pageBuffers.Count; i++)
		{
			array[i] = new byte[pageBuffers[i].Count][];
			for (int j = 0; j < pageBuffers[i].Count; j++)
			{
				array[i][j] = pageBuffers[i][j];
			}
		}
		return array;
	}

	internal long GetByteCount()
	{
		long result = byteCount;
		return result;
	}

	public QueuedPool<SizedItem> GetCollection()
	{
		QueuedPool<SizedItem> result = queue;
		return result;
	}

	public void SetCollection(QueuedPool<SizedItem> value)
	{
		queue = value;
	}

	public BoundedCache<SizedItem> GetEntries()
	{
		BoundedCache<SizedItem> result = entries;
		return result;
	}

	public void SetEntries(BoundedCache<SizedItem> value)
	{
		entries = value;
	}

	public int Order()
	{
		return int.MaxValue;
	}

	public void OnPageSaved(int pageNumber)
	{
	}

	public void Refresh()
	{
		BooleanOption renderer = default(BooleanOption);
		if (queue == null)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581224717));
		}
		if (entries == null)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581224749));
		}
		// This return sits before the try, so entries.Close is not called on this path.
		if (!TryAcquire())
		{
			TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
			return;
		}
		try
		{
			TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), this);
			// Only the byte total is reset; pageBuffers keeps groups from earlier calls and new
			// groups are appended after them.
			byteCount = 0L;
			renderer = settings as BooleanOption;
			SizedItem page;
			MemoryStream memoryStream;
			Bitmap bitmap = null;
			string previousKey;
			string pageKey;
			byte[] data;
			KeyValuePair<int, SizedItem> entry;
			if (renderer == null)
			{
				previousKey = string.Empty;
				bool firstPage = true;
				while (true)
				{
					entry = queue.TakeNext();
					if (entry.Key == -1 || entry.Value == null)
					{
						break;
					}
					page = entry.Value;
					// The grouping key is read and then removed from the page resources. A new
					// inner list starts at the first page and whenever the key differs from the
					// previous page's key, so consecutive pages that share a key end up in one
					// group.
					pageKey = page.GetResources()[StringDecoder2.GetString(1581224314)];
					page.GetResources().Remove(StringDecoder2.GetString(1581224314));
					if (firstPage || previousKey != pageKey)
					{
						pageBuffers.Add(new List<byte[]>());
					}
					data = EncodeImage(page);
					pageBuffers[pageBuffers.Count - 1].Add(data);
					byteCount += data.Length;
					previousKey = pageKey;
					firstPage = false;
					TraceLog.WriteEntry(string.Format(StringDecoder2.GetString(1581224908), entry.Key), this);
				}
			}
			else
			{
				// The first page creates the TIFF in memoryStream, and its bitmap stays open as
				// the target that later frames are added to; with an empty queue the bitmap stays
				// null and no group is added.
				memoryStream = new MemoryStream();
				try
				{
					bitmap = null;
					entry = queue.TakeNext();
					if (entry.Key != -1 && entry.Value != null)
					{
						bitmap = SaveFirstPage(entry.Value, memoryStream);
					}
					while (bitmap != null)
					{
						entry = queue.TakeNext();
						if (entry.Key == -1 || entry.Value == null)
						{
							break;
						}
						AppendPage(entry.Value, bitmap);
					}
					if (bitmap != null)
					{
						// The LastFrame flag completes the file; only after that is memoryStream
						// read, and the whole document becomes one group holding one byte array.
						FinishMultiFrame(bitmap);
						pageBuffers.Add(new List<byte[]>());
						pageBuffers[pageBuffers.Count - 1].Add(memoryStream.ToArray());
						byteCount += memoryStream.Length;
					}
				}
				finally
				{
					if (bitmap != null)
					{
						bitmap.Dispose();
					}
					if (memoryStream != null)
					{
						((IDisposable)memoryStream).Dispose();
					}
				}
			}
		}
		catch (Exception ex)
		{
			entries.OnError(ex);
		}
		finally
		{
			entries.Close();
			TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
		}
	}

	/// <summary>
	/// Checks the count without the lock, then again under Monitor on syncRoot before incrementing
	/// it; if the waiting thread is interrupted, the exception is swallowed and the loop tries
	/// again.
	/// </summary>
	private bool TryAcquire()
	{
		object lockObject;
		if (activeCount > Order())
		{
			return false;
		}
		while (true)
		{
			try
			{
				lockObject = syncRoot;
				bool lockTaken = false;
				try
				{
					Monitor.Enter(lockObject, ref lockTaken);
					if (activeCount > Order())
					{
						return false;
					}
					activeCount++;
					return true;
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(lockObject);
					}
				}
			}
			catch (ThreadInterruptedException)
			{
			}
		}
	}

	public override void Blend(TextBlock2 textBlock)
	{
		Pen pen;
		Brush brush;
		if (textBlock.GetFont().GetSize() < 0.1f)
		{
			return;
		}
		BeginElement(textBlock);
		brush = (HasPaint(textBlock.GetStyleSource()) ? BrushFactory.CreateBrush(textBlock.GetStyleSource(), true) : null);
		pen = ((textBlock.GetTextRun() == null || !HasPaint(textBlock.GetTextRun().GetPaint())) ? null : PenFactory.CreatePen(textBlock.GetTextRun(), null));
		// When the lowest style bit is set, strokes are thickened: a brush-only block gets a pen
		// of width 0.4 plus 0.01 times size (size 12 gives 0.52), while an existing pen widens by
		// 0.01 times size.
		if (((int)textBlock.GetFont().GetStyle() & 1) == 1 && (pen != null || brush != null))
		{
			if (pen == null && brush != null)
			{
				pen = ((brush != null) ? new Pen(brush, 0.4f + 0.01f * textBlock.GetFont().GetSize()) : null);
			}
			else if (pen != null)
			{
				pen.Width += 0.01f * textBlock.GetFont().GetSize();
			}
		}
		GraphicsPath2 path = textBlock.CreateFrame(true);
		PathRecorder3 recorder = new PathRecorder3();
		// The finally disposes recorder, pen and brush even if drawing throws, and the fill runs
		// before the stroke so the outline lands on top; EndElement runs only after a normal exit.
		try
		{
			path.Accept(recorder);
			if (brush != null)
			{
				FillPath(brush, recorder.GetPath());
			}
			if (pen != null)
			{
				DrawPath(pen, recorder.GetPath());
			}
		}
		finally
		{
			((IDisposable)recorder).Dispose();
			if (pen != null)
			{
				pen.Dispose();
			}
			if (brush != null)
			{
				brush.Dispose();
			}
		}
		EndElement(textBlock);
	}

	/// <summary>
	/// Saves the first frame with LZW compression and the MultiFrame flag and returns the bitmap
	/// still open, since later frames are added through it.
	/// </summary>
	private Bitmap SaveFirstPage(SizedItem page, Stream stream)
	{
		Bitmap bitmap = RenderPage(page).GetBitmap();
		ImageCodecInfo encoder = CodecLocator.FindImageCodec(ImageFormat.Tiff);
		EncoderParameters encoderParameters = new EncoderParameters(2);
		encoderParameters.Param[0] = new EncoderParameter(Encoder.Compression, (long)EncoderValue.CompressionLZW);
		encoderParameters.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
		bitmap.Save(stream, encoder, encoderParameters);
		return bitmap;
	}

	/// <summary>
	/// Added frames use no compression and the page frame dimension; each rendered image is
	/// disposed right after SaveAdd.
	/// </summary>
	private void AppendPage(SizedItem page, Bitmap target)
	{
		EncoderParameters encoderParams = new EncoderParameters(2);
		encoderParams.Param[0] = new EncoderParameter(Encoder.Compression, (long)EncoderValue.CompressionNone);
		encoderParams.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
		using ManagedImage image = RenderPage(page);
		target.SaveAdd(image.GetBitmap(), encoderParams);
	}

	/// <summary>
	/// Must run once after the last AppendPage and before the stream is read, to close the
	/// multi-frame file.
	/// </summary>
	private void FinishMultiFrame(Bitmap target)
	{
		EncoderParameters encoderParams = new EncoderParameters(1);
		encoderParams.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.LastFrame);
		((Image)target).SaveAdd(encoderParams);
	}

	internal byte[] EncodeImage(SizedItem page)
	{
		using MemoryStream memoryStream = RenderToStream(page);
		return memoryStream.ToArray();
	}

	/// <summary>
	/// The caller owns the returned stream; the rendered image is disposed once it has been
	/// written.
	/// </summary>
	private MemoryStream RenderToStream(SizedItem page)
	{
		using ManagedImage image = RenderPage(page);
		MemoryStream memoryStream = new MemoryStream();
		image.Save7(memoryStream, settings.CreateRenderer());
		return memoryStream;
	}

	private ManagedImage RenderPage(SizedItem page)
	{
		float resolution = settings.Resolution();
		// Page sizes are taken as 1/72 inch, so 612 wide at 150 dpi becomes 612 × 150 / 72 = 1275
		// pixels.
		int scaledWidth = (int)((float)page.GetWidth() * resolution / 72f);
		int scaledHeight = (int)((float)page.GetHeight() * resolution / 72f);
		Size size = settings.PageSize();
		int width;
		if (!size.IsEmpty)
		{
			size = settings.PageSize();
			width = size.Width;
		}
		else
		{
			width = scaledWidth;
		}
		int imageWidth = width;
		size = settings.PageSize();
		int height;
		if (!size.IsEmpty)
		{
			size = settings.PageSize();
			height = size.Height;
		}
		else
		{
			height = scaledHeight;
		}
		int imageHeight = height;
		ManagedImage image = new ManagedImage(imageWidth, imageHeight, resolution, resolution);
		GraphicsContext2 context = new GraphicsContext2(image);
		try
		{
			context.GetGraphics().SmoothingMode = settings.SmoothingMode();
			context.GetGraphics().TextRenderingHint = settings.TextRendering();
			context.GetGraphics().InterpolationMode = settings.Interpolation();
			size = settings.PageSize();
			// With a non-empty page size, that size replaces both dimensions and the drawing is
			// scaled to fit it: 800 wide against 1275 computed gives an x scale of about 0.63.
			if (!size.IsEmpty)
			{
				Graphics graphics = context.GetGraphics();
				size = settings.PageSize();
				float scaleX = (float)size.Width / (float)scaledWidth;
				size = settings.PageSize();
				graphics.ScaleTransform(scaleX, (float)size.Height / (float)scaledHeight);
			}
			Render(page, context.GetGraphics(), null);
			// The image is returned undisposed for the caller to release; only the graphics
			// context is disposed here.
			return image;
		}
		finally
		{
			((IDisposable)context).Dispose();
		}
	}

	public override void Dispose()
	{
		base.Dispose();
		pageBuffers.Clear();
	}
}
/// <summary>
/// Pairs a name with a byte array, both stored as given.
/// </summary>
internal sealed class NamedBlob2
{
	private readonly byte[] bytes;

	private readonly string name;

	internal NamedBlob2(string name, byte[] bytes)
	{
		this.bytes = bytes;
		this.name = name;
	}

	internal byte[] GetBytes()
	{
		byte[] result = bytes;
		return result;
	}

	internal string GetName()
	{
		string result = name;
		return result;
	}
}
