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
		stride = data.Stride;
		var size = data.Stride * data.Height;
		pixels = new byte[size];
		// Copies stride * height bytes; stride may include row padding and, for bottom-up bitmaps,
		// be negative.
		Marshal.Copy(data.Scan0, pixels, 0, size);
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
