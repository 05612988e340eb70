/*
 * Holds an image as PNG data in a memory stream and decodes it on demand through the graphics
 * backend. It can produce the whole image, a cropped region, or fresh PNG bytes. Width and height
 * come from the raw-pixel constructor, or are otherwise read from the stream the first time they
 * are asked for. Dispose releases the stream.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class ImageBuffer4 : IDisposable
{
	private readonly Stream stream;

	private float width;

	private float height;

	private readonly IGraphicsContext2 context;

	private bool needsSize = true;

	public ImageBuffer4(IBitmapCanvas canvas, IGraphicsBackend backend)
		: this(backend)
	{
		stream = new MemoryStream();
		// The canvas is saved as PNG at quality 100 and rewound, so later reads start from the
		// beginning.
		canvas.Save(stream, CodecKind.Png, 100);
		stream.Seek(0L, SeekOrigin.Begin);
	}

	public ImageBuffer4(IImageData2 data, IGraphicsBackend backend)
		: this(backend)
	{
		width = data.Width;
		height = data.Height;
		needsSize = false;
		byte[] array = new byte[data.Data.Length];
		// Pixels are taken as four bytes each. Bytes 0 and 2 are swapped, reversing the first
		// three channels, and the fourth byte is kept.
		for (int i = 0; i < array.Length; i += 4)
		{
			array[i] = data.Data[i + 2];
			array[i + 1] = data.Data[i + 1];
			array[i + 2] = data.Data[i];
			array[i + 3] = data.Data[i + 3];
		}
		using IBitmapCanvas canvas = context.DrawBytes(array, (int)width, (int)height);
		stream = new MemoryStream();
		canvas.Save(stream, CodecKind.Png, 100);
		stream.Seek(0L, SeekOrigin.Begin);
	}

	private ImageBuffer4(IGraphicsBackend backend)
	{
		// The backend must also implement IGraphicsContext2, or this cast throws
		// InvalidCastException.
		context = (IGraphicsContext2)backend;
	}

	internal float GetHeight()
	{
		EnsureSize();
		return height;
	}

	internal float GetWidth()
	{
		EnsureSize();
		return width;
	}

	public void Dispose()
	{
		if (stream != null)
		{
			stream.Dispose();
		}
	}

	public IBitmapCanvas Decode()
	{
		if (stream == null)
		{
			return null;
		}
		return context.DrawStream(stream);
	}

	public IBitmapCanvas DecodeRegion(RectangleF region)
	{
		if (stream == null)
		{
			return null;
		}
		using IBitmapCanvas source = Decode();
		// The region size is rounded up while its origin is truncated, so a width of 10.2 at x 3.7
		// copies 11 pixels starting at column 3.
		int num = (int)Math.Ceiling(region.Width);
		int num2 = (int)Math.Ceiling(region.Height);
		IBitmapCanvas canvas = context.DrawLine(num, num2);
		Rectangle destRect = new Rectangle(0, 0, canvas.GetWidth(), canvas.GetHeight());
		Rectangle sourceRect = new Rectangle((int)region.X, (int)region.Y, num, num2);
		canvas.DrawImage(destRect, sourceRect, source);
		return canvas;
	}

	public byte[] ToBytes(RectangleF? region)
	{
		using IBitmapCanvas canvas = ((!region.HasValue) ? Decode() : DecodeRegion(region.Value));
		using MemoryStream memoryStream = new MemoryStream();
		// With no region, the whole image is re-encoded; otherwise only the cropped canvas is.
		canvas.Save(memoryStream, CodecKind.Png, 100);
		return memoryStream.ToArray();
	}

	private void EnsureSize()
	{
		if (stream != null && needsSize)
		{
			// The size is read once from the stream contents and cached through needsSize. The
			// raw-pixel constructor has already cleared that flag, so it never reaches here.
			using (ResourceScope scope = context.CreateBrush(NumberConverter.ReadBytes(stream)))
			{
				width = scope.GetWidth();
				height = scope.GetHeight();
			}
			needsSize = false;
		}
	}
}
