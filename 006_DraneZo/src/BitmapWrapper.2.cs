/*
 * Wraps a System.Drawing.Imaging BitmapData and exposes its size, stride, pixel format and
 * first-scan-line pointer as read/write properties that act directly on that one wrapped object,
 * so changes made through this wrapper are seen by anyone else holding it.
 */
using System.Drawing.Imaging;

internal sealed class BitmapWrapper
{
	private BitmapData bitmapData;

	internal BitmapWrapper(BitmapData a)
	{
		bitmapData = a;
	}

	internal BitmapData GetBitmap()
	{
		return bitmapData;
	}

	public int Width
	{
		get
		{
			return bitmapData.Width;
		}
		set
		{
			bitmapData.Width = value;
		}
	}

	public int Height
	{
		get
		{
			return bitmapData.Height;
		}
		set
		{
			bitmapData.Height = value;
		}
	}

	public int Stride
	{
		get
		{
			return bitmapData.Stride;
		}
		set
		{
			bitmapData.Stride = value;
		}
	}

	/// <summary>
	/// Both directions go through PixelFormatExtensions, so NativePixelFormat values are converted
	/// at each get and set.
	/// </summary>
	public NativePixelFormat PixelFormat
	{
		get
		{
			return PixelFormatExtensions.ToNativePixelFormat(bitmapData.PixelFormat);
		}
		set
		{
			bitmapData.PixelFormat = PixelFormatExtensions.ToPixelFormat(value);
		}
	}

	public nint Scan0
	{
		get
		{
			return bitmapData.Scan0;
		}
		set
		{
			bitmapData.Scan0 = value;
		}
	}
}
