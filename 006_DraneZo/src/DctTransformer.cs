using System;
using System.Drawing;

internal sealed class DctTransformer
{
	// Doc: Private field of the source image.
	private readonly Bitmap image;

	// Doc: Private field of the pixel containing int values for the image.
	private int[,] pixels;

	// Doc: Private field of the pixel containing double values for the image.
	private double[,] values;

	// Doc: Private field of the transformed matrix.
	private double[,] transformed;

	// Doc: Private field of the restored matrix.
	private double[,] restored;

	// Doc: Private field of the cosine matrix.
	private double[,] cosineMatrix;

	// Doc: Private field containing the width of the image.
	private readonly int width;

	// Doc: Private field containing the height of the image.
	private readonly int height;

	// Doc: Private field containing the block size.
	private readonly int blockSize;

	// Doc: Constructs the image processing class by source image.
	// Param: image: Source image.
	// Param: quantizedValue: Block size.
	public DctTransformer(Bitmap image, int quantizedValue)
	{
		this.image = image;
		width = ((Image)image).Width;
		height = ((Image)image).Height;
		blockSize = quantizedValue;
		ExtractPixels();
	}

	// Doc: Constructs the image processing class by pixel.
	// Param: pixel: Pixel matrix.
	// Param: quantizedValue: Block size.
	public DctTransformer(int[,] pixel, int quantizedValue)
	{
		pixels = pixel;
		width = pixel.GetLength(0);
		height = pixel.GetLength(1);
		values = new double[width, height];
		for (int i = 0; i <= width - 1; i++)
		{
			for (int j = 0; j <= height - 1; j++)
			{
				values[i, j] = pixel[i, j];
			}
		}
		blockSize = quantizedValue;
	}

	// Doc: Constructs the image processing class by transformed matrix.
	// Param: transformedMatrix: Transformed matrix.
	public DctTransformer(double[,] transformedMatrix)
	{
		transformed = transformedMatrix;
		width = transformedMatrix.GetLength(0);
		height = transformedMatrix.GetLength(1);
	}

	// Doc: Extracts the contents of image to pixel.
	private void ExtractPixels()
	{
		pixels = new int[width, height];
		values = new double[width, height];
		Bitmap bitmap = image;
		for (int i = 0; i < ((Image)bitmap).Height; i++)
		{
			for (int j = 0; j < ((Image)bitmap).Width; j++)
			{
				Color color = bitmap.GetPixel(j, i);
				pixels[j, i] = (int)((double)(color.R + color.G + color.B) / 3.0);
				values[j, i] = pixels[j, i];
			}
		}
	}

	// Doc: Does the forward DCT.
	public void ForwardTransform()
	{
		double[,] array = new double[width, height];
		transformed = new double[width, height];
		cosineMatrix = new double[width, height];
		cosineMatrix = CreateCosineMatrix(blockSize);
		array = Multiply(cosineMatrix, values);
		transformed = Multiply(array, Transpose(cosineMatrix));
	}

	// Doc: Does the inverse DCT.
	public void InverseTransform()
	{
		double[,] array = new double[width, height];
		restored = new double[width, height];
		cosineMatrix = new double[width, height];
		cosineMatrix = Transpose(CreateCosineMatrix(blockSize));
		array = Multiply(cosineMatrix, transformed);
		restored = Multiply(array, Transpose(cosineMatrix));
	}

	// Doc: Gets the cosine matrix.
	// Param: size: Target image block width;
	// Returns: Cosine matrix.
	private static double[,] CreateCosineMatrix(int size)
	{
		int num;
		int num2 = size;
		int num3;
		double[,] array = new double[num2, num2];
		for (num = 0; num <= num2 - 1; num++)
		{
			array[0, num] = Math.Sqrt(1.0 / (double)num2);
		}
		double num4 = Math.Sqrt(2.0 / (double)num2);
		double num5 = 2.0 * (double)num2;
		for (num = 0; num <= num2 - 1; num++)
		{
			for (num3 = 1; num3 <= num2 - 1; num3++)
			{
				array[num3, num] = num4 * Math.Cos((double)(2 * num + 1) * (double)num3 * 3.14159 / num5);
			}
		}
		return array;
	}

	// Doc: Gets the multiplied matrix.
	// Param: left: Matrix A.
	// Param: right: Matrix B.
	// Returns: Multiplied matrix.
	private static double[,] Multiply(double[,] left, double[,] right)
	{
		int num = left.GetLength(0);
		int num2 = num;
		int num3;
		double[,] array = new double[num, num2];
		for (int i = 0; i <= num - 1; i++)
		{
			for (int j = 0; j <= num2 - 1; j++)
			{
				double num4 = 0.0;
				for (num3 = 0; num3 <= num - 1; num3++)
				{
					num4 += left[i, num3] * right[num3, j];
				}
				array[i, j] = num4;
			}
		}
		return array;
	}

	// Doc: Generate transposed matrix.
	// Param: matrix: Matrix.
	// Returns: Transposed matrix.
	private static double[,] Transpose(double[,] matrix)
	{
		int len = matrix.GetLength(0);
		int len2 = matrix.GetLength(1);
		double[,] array = new double[matrix.GetLength(0), matrix.GetLength(1)];
		for (int i = 0; i <= len2 - 1; i++)
		{
			for (int j = 0; j <= len - 1; j++)
			{
				array[j, i] = matrix[i, j];
			}
		}
		return array;
	}

	// Doc: Gets the transformed values as integers.
	// Returns: Transformed values.
	public int[,] GetTransformedValues()
	{
		int len = transformed.GetLength(0);
		int num = transformed.GetLength(1);
		int[,] array = new int[width, height];
		for (int i = 0; i <= len - 1; i++)
		{
			for (int j = 0; j <= num - 1; j++)
			{
				array[i, j] = (int)transformed[i, j];
			}
		}
		return array;
	}
}
