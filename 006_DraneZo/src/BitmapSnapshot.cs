using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

internal sealed class BitmapSnapshot
{
	private readonly byte[] pixels;
	private readonly int height;
	private readonly int stride;
	private readonly int width;

	public BitmapSnapshot(BitmapData data)
	{
		width = data.Width;
		height = data.Height;
		stride = Math.Abs(data.Stride);
		var size = stride * data.Height;
		pixels = new byte[size];
		// Copies |stride| * height bytes row by row, top row first; stride may include row padding and,
		// for bottom-up bitmaps, the source stride is negative.
		for (var y = 0; y < height; y++)
			Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), pixels, y * stride, stride);
	}

    /// <summary>
    /// Returns the internal array itself, so callers can change the snapshot.
    /// </summary>
    internal byte[] GetPixels()
	{
		var result = pixels;
		return result;
	}

	internal int GetWidth()
	{
		return width;
	}

	internal int GetHeight()
	{
		return height;
	}

	internal int GetStride()
	{
		return stride;
	}
}
