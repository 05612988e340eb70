/*
 * Wraps a GDI+ pixel format, accepting only 32-bit ARGB or 24-bit RGB and rejecting any other
 * value with an ArgumentException.
 */
using System;
using System.Text;
using System.Drawing.Imaging;


internal sealed class RgbPixelFormat : ImageFormatBase
{
	private readonly PixelFormat _pixelFormat;

	public RgbPixelFormat(PixelFormat value)
	{
		if (value != PixelFormat.Format32bppArgb && value != PixelFormat.Format24bppRgb)
			throw new ArgumentException(StringTable2.GetString(734379817));
		_pixelFormat = value;
	}

	public PixelFormat GetPixelFormat()
	{
		return _pixelFormat;
	}
}
