/*
 * Converts between flat row-major pixel indexes and bitmap coordinates and packs colors into
 * integers; GetPixelInts walks every pixel, reads it through GetPixelAt and packs it with
 * ColorToRgbInt.
 */
using System;
using System.Drawing;

internal sealed class BitmapPixels
{
	internal static Color GetPixelAt(Bitmap bitmap, long index)
	{
		// For example, width 10 and index 23 give x 3 and y 2; an index past the last row gives y
		// at or beyond Height, and gray is returned.
		int x = Convert.ToInt32(index % bitmap.Width);
		int y = Convert.ToInt32(index / bitmap.Width);
		if (x >= bitmap.Width || y >= bitmap.Height)
		{
			return Color.Gray;
		}

		return bitmap.GetPixel(x, y);
	}

	internal static void SetPixelAt(
		ref Bitmap bitmap,
		long index,
		Color color)
	{
		int x = Convert.ToInt32(index % bitmap.Width);
		int y = Convert.ToInt32(index / bitmap.Width);
		if (x < bitmap.Width)
		{
			if (y < bitmap.Height)
			{
				bitmap.SetPixel(x, y, color);
			}
		}
	}

	internal static int ColorToRgbInt(Color color)
	{
		// All three channels use the same looked-up format, and the joined text is parsed as
		// hexadecimal, so R takes the highest digits and B the lowest.
		string hex = string.Format(StringTable5.Lookup(-844775943), color.R)
			+ string.Format(StringTable5.Lookup(-844775943), color.G)
			+ string.Format(StringTable5.Lookup(-844775943), color.B);
		return int.Parse(
			hex,
			System.Globalization.NumberStyles.HexNumber);
	}

	internal static int[] GetPixelInts(Bitmap bitmap)
	{
		int[] pixels = new int[bitmap.Width * bitmap.Height];
		for (int row = 0; row < bitmap.Height; ++row)
		{
			for (int column = 0; column < bitmap.Width; ++column)
			{
				long index =
					(long)row * (long)bitmap.Width + (long)column;
				pixels[index] = ColorToRgbInt(
					GetPixelAt(
						bitmap,
						index));
			}
		}

		return pixels;
	}
}
