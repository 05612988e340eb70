/*
 * Buffers pixels on an in-memory Bitmap of a fixed size through gmb.bzil. On Dispose it encodes
 * that Bitmap as PNG and passes the bytes to the gmb target given to the constructor.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal sealed class BitmapFrameWriter : System.IDisposable
{
	private readonly gmb bitmap;
	private readonly Bitmap canvas;
	public BitmapFrameWriter(Size size, gmb target)
	{
		bitmap = target;
		canvas = new Bitmap(size.Width, size.Height);
	}

	public void WritePixels(int[] pixels, Rectangle area)
	{
		gmb.bzil(canvas, pixels, area);
	}

	public void Dispose()
	{
		// Commit must run before canvas.Dispose, because Commit saves the canvas.
		Commit(ImageFilter.Auto, ImageFormat.Png);
		canvas.Dispose();
	}

	private void Commit(ImageFilter filter, ImageFormat format)
	{
		bitmap.bzia(filter);
		using MemoryStream memoryStream = new MemoryStream();
		canvas.Save(memoryStream, format);
		bitmap.bzhm(memoryStream.ToArray());
		if (format.Equals(ImageFormat.Bmp))
		{
			bitmap.bzhm(jmx.cuba(bitmap.bzhl()));
		}
	}
}
