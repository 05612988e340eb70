/*
 * Produces 4-by-5 color matrices tagged with a filter kind: 0 for a caller-supplied matrix, 1 for
 * saturation, 2 for hue rotation, 3 for identity; each static factory returns a new builder read
 * back through Matrix() and FilterKind().
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

internal sealed class ColorMatrixBuilder
{
	private static float[,] identityMatrix;

	private float[,] matrix;

	private Bitmap sourceImage;

	private int filterKind;

	/// <summary>
	/// Anything but exactly four rows of five values, including a null row, returns a bare builder
	/// with a null matrix and kind 0; valid input is copied into a new array, so later edits to
	/// rows don't reach it.
	/// </summary>
	public static ColorMatrixBuilder FromJaggedArray(float[][] rows)
	{
		if (rows == null || rows.Length != 4)
		{
			return new ColorMatrixBuilder();
		}
		float[,] array = new float[4, 5];
		for (int i = 0; i < 4; i++)
		{
			float[] row = rows[i];
			if (row == null || row.Length != 5)
			{
				return new ColorMatrixBuilder();
			}
			for (int j = 0; j < 5; j++)
			{
				array[i, j] = row[j];
			}
		}
		return new ColorMatrixBuilder
		{
			filterKind = 0,
			matrix = array
		};
	}

	public Bitmap SourceImage()
	{
		return sourceImage;
	}

	public static ColorMatrixBuilder Identity()
	{
		return new ColorMatrixBuilder
		{
			filterKind = 3,
			matrix = identityMatrix
		};
	}

	public int FilterKind()
	{
		return filterKind;
	}

	public float[,] Matrix()
	{
		return matrix;
	}

	/// <summary>
	/// With amount 1 the rows reduce to the identity (0.213 + 0.787 = 1, 0.715 - 0.715 = 0); with
	/// amount 0 every color row becomes { 0.213, 0.715, 0.072 }, so the three outputs are equal.
	/// </summary>
	public static ColorMatrixBuilder Saturation(float amount)
	{
		return new ColorMatrixBuilder
		{
			filterKind = 1,
			matrix = new float[4, 5]
			{
				{
					0.213f + 0.787f * amount,
					0.715f - 0.715f * amount,
					0.072f - 0.072f * amount,
					0f,
					0f
				},
				{
					0.213f - 0.213f * amount,
					0.715f + 0.285f * amount,
					0.072f - 0.072f * amount,
					0f,
					0f
				},
				{
					0.213f - 0.213f * amount,
					0.715f - 0.715f * amount,
					0.072f + 0.928f * amount,
					0f,
					0f
				},
				{ 0f, 0f, 0f, 1f, 0f }
			}
		};
	}

	public void Apply(Bitmap image)
	{
	}

	/// <summary>
	/// The angle goes straight to Math.Cos and Math.Sin, so it is in radians; at 0, cos is 1 and
	/// sin 0, and the rows reduce to the identity.
	/// </summary>
	public static ColorMatrixBuilder HueRotate(float angle)
	{
		float cos = (float)Math.Cos(angle);
		float sin = (float)Math.Sin(angle);
		return new ColorMatrixBuilder
		{
			filterKind = 2,
			matrix = new float[4, 5]
			{
				{
					0.213f + cos * 0.787f - sin * 0.213f,
					0.715f - cos * 0.715f - sin * 0.715f,
					0.072f - cos * 0.072f + sin * 0.928f,
					0f,
					0f
				},
				{
					0.213f - cos * 0.213f + sin * 0.143f,
					0.715f + cos * 0.285f + sin * 0.14f,
					0.072f - cos * 0.072f - sin * 0.283f,
					0f,
					0f
				},
				{
					0.213f - cos * 0.213f - sin * 0.787f,
					0.715f - cos * 0.715f + sin * 0.715f,
					0.072f + cos * 0.928f + sin * 0.072f,
					0f,
					0f
				},
				{ 0f, 0f, 0f, 1f, 0f }
			}
		};
	}
}
