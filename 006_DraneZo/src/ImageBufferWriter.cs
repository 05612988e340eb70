/*
 * Gathers pixel blocks into an in-memory bitmap of a fixed size and, on Dispose, encodes that
 * bitmap as PNG with automatic compression and passes the bytes to the image element given at
 * construction. Callers write through CopyPixels and must dispose once to publish the result.
 */
using System;
using System.Drawing.Imaging;
using Aspose.Rendering.Pdf;
using System.IO;
using System.Drawing;

/// <summary>
/// Collects pixel data in a bitmap and stores it in an image element when disposed.
/// </summary>
internal sealed class ImageBufferWriter : IDisposable
{
	private readonly ImageElement5 image;

	private readonly Bitmap bitmap;

	public ImageBufferWriter(Size size, ImageElement5 frame)
	{
		this.image = frame;
		this.bitmap = new Bitmap(size.Width, size.Height);
	}

	public void CopyPixels(int[] data, Rectangle rect)
	{
		ImageElement5.WritePixels(this.bitmap, data, rect);
	}

	public void Dispose()
	{
		// Encoding has to happen before the bitmap is disposed on the next line, since saving
		// reads the bitmap's pixels.
		this.SaveImage(PdfImageCompressionCore.Auto, ImageFormat.Png);
		this.bitmap.Dispose();
	}

	private void SaveImage(PdfImageCompressionCore compression, ImageFormat format)
	{
		this.image.SetCompression(compression);
		using (MemoryStream memoryStream = new MemoryStream())
		{
			this.bitmap.Save(memoryStream, format);
			this.image.SetBytes(memoryStream.ToArray());
			// Only a BMP encoding is converted further, by rewriting the stored bytes with
			// RasterCanvas.ToDib.
			if (format.Equals(ImageFormat.Bmp))
			{
				this.image.SetBytes(RasterCanvas.ToDib(this.image.GetBytes()));
			}
		}
	}
}
