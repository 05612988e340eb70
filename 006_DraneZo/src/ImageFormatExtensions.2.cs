/*
 * Maps between System.Drawing ImageFormat and RasterFormat in both directions for Bmp, Jpeg, Png,
 * Gif, Tiff, Emf and Wmf. Any other value throws an Exception whose message is the format's
 * ToString followed by a looked-up text.
 */
using System;
using System.Drawing.Imaging;

internal static class ImageFormatExtensions
{
	internal static RasterFormat ToImageKind(this ImageFormat format)
	{
		// ImageFormat.Equals compares Guids, so an ImageFormat built with the same Guid as a
		// static format matches it. The checks run in order and stop at the first match.
		if (format.Equals(ImageFormat.Bmp))
		{
			return RasterFormat.Bmp;
		}
		if (format.Equals(ImageFormat.Jpeg))
		{
			return RasterFormat.Jpeg;
		}
		if (format.Equals(ImageFormat.Png))
		{
			return RasterFormat.Png;
		}
		if (format.Equals(ImageFormat.Gif))
		{
			return RasterFormat.Gif;
		}
		if (format.Equals(ImageFormat.Tiff))
		{
			return RasterFormat.Tiff;
		}
		if (format.Equals(ImageFormat.Emf))
		{
			return RasterFormat.Emf;
		}
		if (format.Equals(ImageFormat.Wmf))
		{
			return RasterFormat.Wmf;
		}
		throw new Exception(format.ToString() + StringTable5.Lookup(-845046403));
	}

	internal static ImageFormat ToImageFormat(this RasterFormat format)
	{
		switch (format)
		{
		case RasterFormat.Bmp:
			return ImageFormat.Bmp;
		case RasterFormat.Jpeg:
			return ImageFormat.Jpeg;
		case RasterFormat.Png:
			return ImageFormat.Png;
		case RasterFormat.Gif:
			return ImageFormat.Gif;
		case RasterFormat.Tiff:
			return ImageFormat.Tiff;
		case RasterFormat.Emf:
			return ImageFormat.Emf;
		case RasterFormat.Wmf:
			return ImageFormat.Wmf;
		// This branch is reached for any other RasterFormat value, including integers cast to the
		// enum.
		default:
			throw new Exception(format.ToString() + StringTable5.Lookup(-845046403));
		}
	}
}
