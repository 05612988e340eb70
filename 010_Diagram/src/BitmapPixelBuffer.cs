/*
 * Copies a locked bitmap's pixel memory into a managed array of stride times height bytes, row
 * padding included, and keeps width, height and stride; GetPixels returns that array itself, not a
 * copy.
 */
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security;

internal sealed class BitmapPixelBuffer
{
	private readonly byte[] pixels;

	private readonly int height;

	private readonly int stride;

	private readonly int width;

	[SecuritySafeCritical]
	public BitmapPixelBuffer(BitmapData bmpData)
	{
		width = bmpData.Width;
		height = bmpData.Height;
		stride = bmpData.Stride;
		int num = bmpData.Stride * bmpData.Height;
		pixels = new byte[num];
		Marshal.Copy(bmpData.Scan0, pixels, 0, num);
	}

	public byte[] GetPixels()
	{
		return pixels;
	}

	public int GetWidth()
	{
		return width;
	}

	public int GetHeight()
	{
		return height;
	}

	public int GetStride()
	{
		return stride;
	}
}
