/*
 * Holds an image as PNG bytes in a memory stream and decodes it on demand through the factory,
 * which is cast to IGraphicsContext. A bitmap is saved straight to PNG. Raw image data is first
 * byte-reordered and built into a bitmap, which fixes the size up front. Otherwise the size is
 * read lazily, once. Encode returns the whole bitmap or a cropped copy, and ToBytes saves that
 * result as PNG again.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class ImageWrapper : IDisposable
{
	private Stream stream;

	private float width;

	private float height;

	private IGraphicsContext graphics;

	private bool sizePending = true;

	public ImageWrapper(IBitmapContext bitmap, IGraphicsFactory factory)
		: this(factory)
	{
		stream = new MemoryStream();
		bitmap.Save(stream, ImageFormat3.Png, 100);
		// Rewinding leaves the stream positioned for the first read.
		stream.Seek(0L, SeekOrigin.Begin);
	}

	public ImageWrapper(IImageData image, IGraphicsFactory factory)
		: this(factory)
	{
		width = (float)image.Width;
		height = (float)image.Height;
		sizePending = false;
		byte[] pixels = new byte[image.Data.Length];
		// Swaps bytes 0 and 2 of every 4-byte pixel and keeps bytes 1 and 3, so 10,20,30,40
		// becomes 30,20,10,40.
		for (int i = 0; i < pixels.Length; i += 4)
		{
			pixels[i] = image.Data[i + 2];
			pixels[i + 1] = image.Data[i + 1];
			pixels[i + 2] = image.Data[i];
			pixels[i + 3] = image.Data[i + 3];
		}
		using (IBitmapContext bitmap = graphics.CreateBitmap(pixels, (int)width, (int)height))
		{
			stream = new MemoryStream();
			bitmap.Save(stream, ImageFormat3.Png, 100);
			stream.Seek(0L, SeekOrigin.Begin);
		}
	}

	private ImageWrapper(IGraphicsFactory factory)
	{
		graphics = (IGraphicsContext)factory;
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

	public IBitmapContext Encode()
	{
		if (stream == null)
		{
			return null;
		}
		// Rewinding before each load lets Encode be called any number of times on the same stream.
		stream.Seek(0L, SeekOrigin.Begin);
		return graphics.LoadBitmap(stream);
	}

	public IBitmapContext Encode(RectangleF region)
	{
		if (stream == null)
		{
			return null;
		}
		using (IBitmapContext source = Encode())
		{
			// Sizes are rounded up so a fractional region is fully covered: a 10.2 by 5.5 region
			// gives an 11 by 6 bitmap, while the origin is truncated.
			int regionWidth = (int)Math.Ceiling((double)region.Width);
			int regionHeight = (int)Math.Ceiling((double)region.Height);
			IBitmapContext target = graphics.CreateEmptyBitmap(regionWidth, regionHeight);
			Rectangle sourceRect = new Rectangle((int)region.X, (int)region.Y, regionWidth, regionHeight);
			Rectangle targetRect = new Rectangle(0, 0, target.GetWidth(), target.GetHeight());
			target.DrawBitmap(sourceRect, targetRect, source);
			return target;
		}
	}

	public byte[] ToBytes(RectangleF? region)
	{
		using (IBitmapContext bitmap = !region.HasValue ? Encode() : Encode(region.Value))
		{
			using (MemoryStream output = new MemoryStream())
			{
				bitmap.Save(output, ImageFormat3.Png, 100);
				return output.ToArray();
			}
		}
	}

	private void EnsureSize()
	{
		// Size is decoded at most once, and never when there is no stream.
		if (stream == null || !sizePending)
		{
			return;
		}
		using (IImageDecoder2 decoder = graphics.CreateDecoder(DataHelpers.ReadAllBytes(stream)))
		{
			width = decoder.GetRowCount();
			height = decoder.GetColumnCount();
		}
		sizePending = false;
	}
}
