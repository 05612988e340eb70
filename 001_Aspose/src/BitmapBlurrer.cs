/*
 * Approximates a Gaussian blur of a bitmap by running three successive box blurs on each colour
 * channel. The constructor splits the 32-bit ARGB pixels into four int arrays. Blur has
 * GetBoxSizes pick three box widths, and BlurChannel passes each channel through BoxBlur, which
 * runs a horizontal and then a vertical running-sum pass. The results are clamped to 0–255 and
 * packed into a new bitmap. The stored channel arrays double as scratch buffers, so each Blur call
 * overwrites them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

internal sealed class BitmapBlurrer
{
	private readonly int[] alpha;

	private readonly int[] red;

	private readonly int[] green;

	private readonly int[] blue;

	private readonly int width;

	private readonly int height;

	public BitmapBlurrer(Bitmap A_0)
	{
		width = A_0.Width;
		height = A_0.Height;
		int[] array = new int[width * height];
		Rectangle rect = new Rectangle(0, 0, A_0.Width, A_0.Height);
		BitmapData bitmapData = A_0.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
		Marshal.Copy(bitmapData.Scan0, array, 0, array.Length);
		A_0.UnlockBits(bitmapData);
		alpha = new int[width * height];
		red = new int[width * height];
		green = new int[width * height];
		blue = new int[width * height];
		for (int i = 0; i < array.Length; i++)
		{
			// The long mask keeps only the top byte of the sign-extended value, so a negative int
			// still yields 0–255.
			alpha[i] = (int)((array[i] & 0xFF000000L) >> 24);
			red[i] = (array[i] & 0xFF0000) >> 16;
			green[i] = (array[i] & 0xFF00) >> 8;
			blue[i] = array[i] & 0xFF;
		}
	}

	public Bitmap Blur(int A_0)
	{
		int i;
		int[] array = new int[width * height];
		int[] array2 = new int[width * height];
		int[] array3 = new int[width * height];
		int[] array4 = new int[width * height];
		BlurChannel(alpha, array, A_0);
		BlurChannel(red, array2, A_0);
		BlurChannel(green, array3, A_0);
		BlurChannel(blue, array4, A_0);
		int[] array5 = new int[width * height];
		for (i = 0; i < array5.Length; i++)
		{
			if (array[i] > 255)
			{
				array[i] = 255;
			}
			if (array2[i] > 255)
			{
				array2[i] = 255;
			}
			if (array3[i] > 255)
			{
				array3[i] = 255;
			}
			if (array4[i] > 255)
			{
				array4[i] = 255;
			}
			if (array[i] < 0)
			{
				array[i] = 0;
			}
			if (array2[i] < 0)
			{
				array2[i] = 0;
			}
			if (array3[i] < 0)
			{
				array3[i] = 0;
			}
			if (array4[i] < 0)
			{
				array4[i] = 0;
			}
			// Alpha values of 128 or more set the sign bit of the packed int; Marshal.Copy writes
			// the raw bits, so the colour survives.
			array5[i] = (array[i] << 24) | (array2[i] << 16) | (array3[i] << 8) | array4[i];
		}
		Bitmap bitmap = new Bitmap(width, height);
		Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
		BitmapData bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
		Marshal.Copy(array5, 0, bitmapData.Scan0, array5.Length);
		bitmap.UnlockBits(bitmapData);
		return bitmap;
	}

	private void BlurChannel(int[] A_0, int[] A_1, int A_2)
	{
		// Passes alternate between the two arrays. The final result lands in A_1, and A_0 is left
		// holding an intermediate pass.
		int[] array = GetBoxSizes(A_2, 3);
		BoxBlur(A_0, A_1, width, height, (array[0] - 1) / 2);
		BoxBlur(A_1, A_0, width, height, (array[1] - 1) / 2);
		BoxBlur(A_0, A_1, width, height, (array[2] - 1) / 2);
	}

	/// <summary>
	/// Picks A_1 odd box widths whose combined effect approximates a Gaussian of radius A_0. The
	/// first m boxes use the odd width just below the ideal, and the rest use that width plus 2.
	/// Example, A_0 2 and A_1 3: sqrt(48/3+1)=4.12 gives 4, which becomes 3. m rounds -24/-16=1.5
	/// to 2 (banker's rounding), so the widths are 3, 3, 5 and the radii 1, 1, 2.
	/// </summary>
	private int[] GetBoxSizes(int A_0, int A_1)
	{
		int num = (int)Math.Floor(Math.Sqrt(12 * A_0 * A_0 / A_1 + 1));
		if (num % 2 == 0)
		{
			num--;
		}
		int num2 = num + 2;
		int num3 = (int)Math.Round((double)(12 * A_0 * A_0 - A_1 * num * num - 4 * A_1 * num - 3 * A_1) / (double)(-4 * num - 4));
		int[] array = new int[A_1];
		for (int i = 0; i < A_1; i++)
		{
			array[i] = ((i < num3) ? num : num2);
		}
		return array;
	}

	/// <summary>
	/// A_0 is overwritten: it holds the result between the horizontal and vertical passes, and the
	/// blurred output ends up in A_1.
	/// </summary>
	private void BoxBlur(int[] A_0, int[] A_1, int A_2, int A_3, int A_4)
	{
		for (int i = 0; i < A_0.Length; i++)
		{
			A_1[i] = A_0[i];
		}
		BoxBlurHorizontal(A_1, A_0, A_2, A_3, A_4);
		BoxBlurVertical(A_0, A_1, A_2, A_3, A_4);
	}

	/// <summary>
	/// Computes a sliding-window mean along each row, clamping the edges by repeating the first and
	/// last pixel. The sum starts as (r+1) copies of the first pixel plus the first r pixels. Three
	/// loops then handle the left edge, the middle and the right edge. Example, r=1 and row
	/// 10,20,30: the sum starts at 30, and the outputs are round(40/3)=13, 60/3=20 and
	/// round(80/3)=27.
	/// </summary>
	private void BoxBlurHorizontal(int[] A_0, int[] A_1, int A_2, int A_3, int A_4)
	{
		double num = 1.0 / (double)(A_4 + A_4 + 1);
		for (int i = 0; i < A_3; i++)
		{
			int num2 = i * A_2;
			int num3 = num2;
			int num4 = num2 + A_4;
			int num5 = A_0[num2];
			int num6 = A_0[num2 + A_2 - 1];
			int num7 = (A_4 + 1) * num5;
			for (int j = 0; j < A_4; j++)
			{
				if (num2 + j > A_0.Length - 1)
				{
					break;
				}
				num7 += A_0[num2 + j];
			}
			for (int i2 = 0; i2 <= A_4; i2++)
			{
				if (num4 > A_0.Length - 1 || num2 > A_1.Length - 1)
				{
					break;
				}
				num7 += A_0[num4++] - num5;
				A_1[num2++] = (int)Math.Round((double)num7 * num);
			}
			int k;
			for (k = A_4 + 1; k < A_2 - A_4; k++)
			{
				if (num4 > A_0.Length - 1 || num3 > A_1.Length - 1 || num2 > A_1.Length - 1)
				{
					break;
				}
				num7 += A_0[num4++] - A_0[num3++];
				A_1[num2++] = (int)Math.Round((double)num7 * num);
			}
			for (k = A_2 - A_4; k < A_2; k++)
			{
				if (num3 > A_0.Length - 1 || num2 > A_1.Length - 1)
				{
					break;
				}
				num7 += num6 - A_0[num3++];
				A_1[num2++] = (int)Math.Round((double)num7 * num);
			}
		}
	}

	/// <summary>
	/// Uses the same running-sum scheme down each column, stepping by the row width A_2 instead of
	/// 1, and repeating the top and bottom pixels at the edges.
	/// </summary>
	private void BoxBlurVertical(int[] A_0, int[] A_1, int A_2, int A_3, int A_4)
	{
		double num = 1.0 / (double)(A_4 + A_4 + 1);
		for (int i = 0; i < A_2; i++)
		{
			int num2 = i;
			int num3 = num2;
			int num4 = num2 + A_4 * A_2;
			int num5 = A_0[num2];
			int num6 = A_0[num2 + A_2 * (A_3 - 1)];
			int num7 = (A_4 + 1) * num5;
			for (int j = 0; j < A_4; j++)
			{
				int num8 = num2 + j * A_2;
				if (num8 > A_0.Length - 1)
				{
					break;
				}
				num7 += A_0[num8];
			}
			for (int k = 0; k <= A_4; k++)
			{
				if (num4 > A_0.Length - 1)
				{
					break;
				}
				num7 += A_0[num4] - num5;
				A_1[num2] = (int)Math.Round((double)num7 * num);
				num4 += A_2;
				num2 += A_2;
			}
			int l;
			for (l = A_4 + 1; l < A_3 - A_4; l++)
			{
				if (num4 > A_0.Length - 1 || num3 > A_0.Length - 1)
				{
					break;
				}
				num7 += A_0[num4] - A_0[num3];
				A_1[num2] = (int)Math.Round((double)num7 * num);
				num3 += A_2;
				num4 += A_2;
				num2 += A_2;
			}
			for (l = A_3 - A_4; l < A_3; l++)
			{
				if (num3 > A_0.Length - 1)
				{
					break;
				}
				num7 += num6 - A_0[num3];
				A_1[num2] = (int)Math.Round((double)num7 * num);
				num3 += A_2;
				num2 += A_2;
			}
		}
	}
}
