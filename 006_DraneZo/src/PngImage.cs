/*
 * Keeps an image as PNG-encoded bytes in a memory stream and decodes them on demand. From these it
 * yields the size, a full Bitmap, a cropped Bitmap or a new PNG byte array. Three constructors
 * fill the stream: one saves an Image, one copies bytes from an image element's cache entry, and
 * one builds a 32-bit ARGB bitmap from raw pixel data. The size is read lazily from the stream the
 * first time it is requested, unless the raw-data constructor has already set it. The stream may
 * stay null, and then the bitmap methods return null.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

internal sealed class PngImage : IDisposable
{
	private Stream imageStream;

	private float width;

	private float height;

	/// <summary>
	/// Stays true until width and height hold real values. EnsureSize clears it after the first
	/// decode.
	/// </summary>
	private bool sizePending = true;

	public PngImage(Image image)
	{
		imageStream = new MemoryStream();
		image.Save(imageStream, ImageFormat.Png);
	}

	public PngImage(ImageElement3 element)
	{
		ITextSource2 source = ImageElement3.ImageElementExtensions.GetCacheEntry(element);
		// When this check fails, imageStream stays null and the width and height stay 0.
		if (source.__n78b2ebb9a25b1e3c309afce7())
		{
			imageStream = new MemoryStream(source.GetBytes());
		}
	}

	public PngImage(ImageData data)
	{
		width = data.Width;
		height = data.Height;
		sizePending = false;
		Bitmap bitmap = new Bitmap((int)width, (int)height, PixelFormat.Format32bppArgb);
		try
		{
			BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
			byte[] pixels = new byte[data.Data.Length];
			// Swaps the first and third byte of each 4-byte pixel and keeps the other two. For
			// example, source bytes 10, 20, 30, 40 become 30, 20, 10, 40.
			for (int i = 0; i < pixels.Length; i += 4)
			{
				pixels[i] = data.Data[i + 2];
				pixels[i + 1] = data.Data[i + 1];
				pixels[i + 2] = data.Data[i];
				pixels[i + 3] = data.Data[i + 3];
			}
			Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);
			bitmap.UnlockBits(bitmapData);
			imageStream = new MemoryStream();
			bitmap.Save(imageStream, ImageFormat.Png);
		}
		finally
		{
			bitmap.Dispose();
		}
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
		if (imageStream != null)
		{
			imageStream.Dispose();
		}
	}

	public Bitmap ToBitmap()
	{
		if (imageStream == null)
		{
			return null;
		}
		// Rewinds first, because an earlier save or read leaves the position at the end of the
		// stream.
		imageStream.Position = 0;
		return (Bitmap)Image.FromStream(imageStream);
	}

	public Bitmap CropToBitmap(RectangleF area)
	{
		if (imageStream == null)
		{
			return null;
		}
		Bitmap bitmap = ToBitmap();
		try
		{
			// The target size rounds the area up, so 10.2 by 5.0 becomes 11 by 5. The area, given
			// in pixel units, is then scaled into that target.
			Bitmap cropped = new Bitmap((int)Math.Ceiling(area.Width), (int)Math.Ceiling(area.Height));
			Graphics graphics = Graphics.FromImage(cropped);
			try
			{
				graphics.DrawImage(bitmap, new Rectangle(0, 0, cropped.Width, cropped.Height), area, GraphicsUnit.Pixel);
			}
			finally
			{
				graphics?.Dispose();
			}
			return cropped;
		}
		finally
		{
			// Only the full decoded bitmap is disposed here. The cropped copy is returned, and the
			// caller then owns it.
			bitmap?.Dispose();
		}
	}

	public byte[] ToPngBytes(RectangleF? area)
	{
		Bitmap bitmap = (area.HasValue ? CropToBitmap(area.Value) : ToBitmap());
		try
		{
			MemoryStream memoryStream = new MemoryStream();
			try
			{
				bitmap.Save(memoryStream, ImageFormat.Png);
				return memoryStream.ToArray();
			}
			finally
			{
				memoryStream.Dispose();
			}
		}
		finally
		{
			bitmap?.Dispose();
		}
	}

	private void EnsureSize()
	{
		// Decodes the whole image only to read its size, then disposes it. Later calls reuse the
		// stored values.
		if (imageStream != null && sizePending)
		{
			imageStream.Position = 0;
			Image image = Image.FromStream(imageStream);
			try
			{
				width = image.Width;
				height = image.Height;
			}
			finally
			{
				image?.Dispose();
			}
			sizePending = false;
		}
	}
}
