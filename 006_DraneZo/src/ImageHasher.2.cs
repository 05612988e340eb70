/*
 * Computes an integer perceptual hash of a bitmap. The image is shrunk to 32 by 32 and averaged to
 * grey, and the top-left value is cleared. The mean is taken from these grey values before
 * BitmapModel transforms them using a cutoff. Each transformed value is then set to 1 or 0 against
 * that mean. The bits are flattened and folded by an FNV-style hash.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ImageHasher
{
	private static int GetCutoff(int[,] values)
	{
		// Scans rows in order for the first nonzero value and keeps its column. If every value is
		// zero, column stays -1.
		int column = -1;
		for (int row = 0; row < 32; row++)
		{
			for (int col = 0; col < 32; col++)
			{
				if (values[row, col] != 0)
				{
					column = col;
					break;
				}
			}
			if (column > -1)
			{
				break;
			}
		}
		// A column of -1 to 8 gives 8, and column 31 throws. Columns 25 to 30 give 32, and other
		// columns give column + 8, so column 12 gives 20.
		if (column <= 8)
		{
			return 8;
		}
		if (column == 31)
		{
			throw new ArgumentException(StringTable5.Lookup(-844750711));
		}
		if (32 - column < 8)
		{
			return 32;
		}
		return column + 8;
	}

	public static int ComputeHash(Bitmap bitmap)
	{
		Size size = new Size(32, 32);
		Bitmap resized = Resize(bitmap, size);
		Bitmap source = resized;
		int[,] array = ToGrayscale(source);
		Guard3.cyer(source);
		Guard3.cyer(resized);
		// The top-left value is zeroed before the mean and cutoff are computed, so both ignore it.
		array[0, 0] = 0;
		float average = ComputeAverage(array);
		int cutoff = GetCutoff(array);
		BitmapModel model = new BitmapModel(array, cutoff);
		model.fwxc();
		int[,] transformed = model.fwxh();
		byte[,] bits = Threshold(transformed, average);
		byte[] bytes = Flatten(bits);
		return ComputeFnvHash(bytes);
	}

	private static float ComputeAverage(int[,] values)
	{
		float count = values.Length;
		float num = 0f;
		int[,] array = values;
		int upperBound = array.GetUpperBound(0);
		int upperBound2 = array.GetUpperBound(1);
		for (int row = array.GetLowerBound(0); row <= upperBound; row++)
		{
			for (int col = array.GetLowerBound(1); col <= upperBound2; col++)
			{
				int num2 = array[row, col];
				// Each value is divided by the element count before it is added, so the result is
				// the mean. A 32 by 32 array divides by 1024.
				num += (float)num2 / count;
			}
		}
		return num;
	}

	private static int[,] ToGrayscale(Bitmap bitmap)
	{
		int width = bitmap.Width;
		int height = bitmap.Height;
		int[,] array = new int[width, height];
		int[,] array2 = new int[width, height];
		for (int i = 0; i < bitmap.Height; i++)
		{
			for (int j = 0; j < bitmap.Width; j++)
			{
				Color pixel = bitmap.GetPixel(j, i);
				// The grey level is the truncated mean of R, G and B. Arrays are indexed [x, y].
				array[j, i] = (int)((double)((int)pixel.R + pixel.G + pixel.B) / 3.0);
				array2[j, i] = array[j, i];
			}
		}
		return array2;
	}

	private static byte[] Flatten(byte[,] values)
	{
		byte[] array = new byte[values.GetLength(1) * values.GetLength(0)];
		int num = 0;
		for (int i = 0; i < values.GetLength(0); i++)
		{
			for (int j = 0; j < values.GetLength(1); j++)
			{
				array[num++] = values[i, j];
			}
		}
		return array;
	}

	private static byte[,] Threshold(int[,] values, float average)
	{
		byte[,] array = new byte[values.GetLength(0), values.GetLength(1)];
		for (int i = 0; i < values.GetLength(0); i++)
		{
			for (int j = 0; j < values.GetLength(1); j++)
			{
				// A value at or above the mean gives 1, and a value below it gives 0.
				array[i, j] = (byte)((!((float)values[i, j] < average)) ? 1 : 0);
			}
		}
		return array;
	}

	private static Bitmap Resize(Image image, Size size)
	{
		int width = size.Width;
		int height = size.Height;
		Bitmap bitmap = new Bitmap(width, height);
		using (Graphics graphics = Graphics.FromImage(bitmap))
		{
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			graphics.DrawImage(image, new Rectangle(0, 0, size.Width, size.Height));
			return bitmap;
		}
	}

	public static int ComputeFnvHash(byte[] bytes)
	{
		// Uses the FNV-1a offset basis and prime, with XOR before multiply. Products wrap in 32
		// bits.
		int num = -2128831035;
		for (int i = 0; i < bytes.Length; i++)
		{
			num = (num ^ bytes[i]) * 16777619;
		}
		// Extra shift-and-add and shift-and-xor rounds spread the bits before the absolute value
		// is taken.
		num += num << 13;
		num ^= num >> 7;
		num += num << 3;
		num ^= num >> 17;
		num += num << 5;
		return Math.Abs(num);
	}
}
