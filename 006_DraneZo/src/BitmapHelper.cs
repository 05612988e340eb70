/*
 * Helpers that treat a bitmap as one flat row-major pixel array addressed by a single index, and
 * turn pixels into RGB integers.
 */
using System;
using System.Drawing;
using System.Globalization;

internal sealed class BitmapHelper
{
	internal static Color PixelAt(Bitmap bitmap, long index)
	{
		// The index maps to a column and a row. Example: width 10 and index 23 give column 3, row
		// 2. A row past the bottom returns gray instead of reading a pixel.
		int num = Convert.ToInt32(index % bitmap.Width);
		int num2 = Convert.ToInt32(index / bitmap.Width);
		if (num >= bitmap.Width || num2 >= bitmap.Height)
		{
			return Color.Gray;
		}
		return bitmap.GetPixel(num, num2);
	}

	internal static void SetPixelAt(ref Bitmap bitmap, long index, Color color)
	{
		int num = Convert.ToInt32(index % bitmap.Width);
		int num2 = Convert.ToInt32(index / bitmap.Width);
		if (num < bitmap.Width && num2 < bitmap.Height)
		{
			bitmap.SetPixel(num, num2, color);
		}
	}

	internal static int ColorToRgb(Color color)
	{
		// Formats R, G and B separately, joins them in that order and parses the joined text as a
		// hex number. Alpha is dropped.
		return int.Parse(string.Format(StringDecoder2.GetString(1580473118), color.R) + string.Format(StringDecoder2.GetString(1580473118), color.G) + string.Format(StringDecoder2.GetString(1580473118), color.B), NumberStyles.HexNumber);
	}

	internal static int[] ToPixelArray(Bitmap bitmap)
	{
		int[] array = new int[bitmap.Width * bitmap.Height];
		for (int i = 0; i < bitmap.Height; i++)
		{
			for (int j = 0; j < bitmap.Width; j++)
			{
				long num = i * bitmap.Width + j;
				array[num] = ColorToRgb(PixelAt(bitmap, num));
			}
		}
		return array;
	}
}
