/*
 * Paints a lighting layer into a bitmap. Every pixel gets the same RGB, taken from the light's
 * color scaled so that its brightest channel is 255, and an alpha from a dot product of two
 * vectors raised to exponent. Render takes one of three paths: per-row vectors from the light when
 * its check returns false, a vgp light whose fourth component weights the term, or one constant
 * light vector. Each path clamps alpha to 0..255 and writes the buffer back through WritePixels.
 */
using System;
using System.Drawing;

internal sealed class LightingFilter
{
	private Bitmap sourceBitmap;
	private double stepX;
	private double stepY;
	private double intensity;
	private double exponent;
	private wff lightSource;
	private Rectangle bounds;
	private bool alternateColor;
	
	public LightingFilter(Bitmap bitmap, Rectangle area, double scale, double power, wff light, double deltaX, double deltaY, bool useAlternateColor)
	{
		sourceBitmap = bitmap;
		bounds = area;
		stepX = deltaX;
		intensity = scale;
		exponent = power;
		lightSource = light;
		stepY = deltaY;
		alternateColor = useAlternateColor;
	}

	public void Render(Bitmap bitmap)
	{
		float[] lightColor = lightSource.__n2e31cbbd236b23c8cec2de9e(alternateColor);
		int width = bitmap.Width;
		int height = bitmap.Height;
		// The buffer is first filled from the bitmap through heq.bzuh; each path then overwrites
		// all of it starting at index 0.
		int[] pixels = new int[width * height];
		for (int i = 0; i < height; i++)
		{
			for (int j = 0; j < width; j++)
			{
				pixels[i * width + j] = heq.bzuh(bitmap.GetPixel(j, i));
			}
		}
		int row = 0;
		int column = 0;
		int stride = bitmap.Width;
		// Stride equals width, so padding is 0 and index simply runs through the buffer row by
		// row.
		int padding = stride - width;
		int index = 0;
		int alpha = 0;
		int startX = 0;
		int startY = 0;
		// startX and startY are 0, so rows are sampled from origin (0, 0), each one stepY further
		// down.
		double originX = stepX * (double)startX;
		double originY = stepY * (double)startY;
		float length = 0f;
		int color = 0;
		// The brightest channel sets factor = 255 / max; for (0.5, 0.25, 0.1) the factor is 510
		// and the RGB becomes 255, 128, 51, packed as 0xFF8033.
		double level = (lightColor[0] > lightColor[1]) ? lightColor[0] : lightColor[1];
		level = ((level > lightColor[2]) ? level : lightColor[2]);
		double factor = 255.0 / level;
		color = (int)((double)lightColor[0] * factor + 0.5);
		int component = (int)((double)lightColor[1] * factor + 0.5);
		color = (color << 8 | component);
		component = (int)((double)lightColor[2] * factor + 0.5);
		color = (color << 8 | component);
		// level now holds the brightest channel times intensity times 255, which is the alpha for
		// a term of 1.
		level *= intensity * 255.0;
		// Zero-filled 3-element vectors per pixel; the third path reads them as they are.
		float[][][] normals = new float[height][][];
		for (int k = 0; k < height; k++)
		{
			normals[k] = new float[width][];
			for (int n = 0; n < width; n++)
			{
				normals[k][n] = new float[3];
			}
		}
		if (!lightSource.__na814a9d4d5cb2f187038f461())
		{
			float[][] directions = new float[width][];
			for (int k = 0; k < width; k++)
			{
				directions[k] = new float[4];
			}
			for (row = 0; row < height; row++)
			{
				float[][] rowNormals = normals[row];
				for (int k = 0; k < width; k++)
				{
					// Each row gets fresh 4-element arrays before the light's call for that row.
					rowNormals[k] = new float[4];
				}
				lightSource.__nfc8c48cf3685feabde934277((float)originX, (float)(originY + (double)row * stepY), (float)stepX, width, rowNormals, directions);
				for (column = 0; column < width; column++)
				{
					float[] normal = rowNormals[column];
					float[] direction = directions[column];
					// 1 is added to z before taking the length; the dot product divided by that
					// length is raised to exponent.
					direction[2] += 1f;
					length = direction[0] * direction[0] + direction[1] * direction[1] + direction[2] * direction[2];
					length = (float)Math.Sqrt((double)length);
					length = (float)Math.Pow((double)(normal[0] * direction[0] + normal[1] * direction[1] + normal[2] * direction[2]) / (double)length, exponent);
					alpha = (int)(level * (double)length + 0.5);
					// (alpha & -256) != 0 means alpha lies outside 0..255; a set sign bit gives 0
					// and anything else gives 255, so 300 becomes 255 and -4 becomes 0.
					if ((alpha & -256) != 0)
					{
						alpha = (((alpha & int.MinValue) != 0) ? 0 : 255);
					}
					pixels[index++] = (alpha << 24 | color);
				}
				index += padding;
			}
			WritePixels(bitmap, pixels, width, height);
			return;
		}
		if (lightSource is vgp)
		{
			vgp spotLight = (vgp)lightSource;
			float[][] directions = new float[width][];
			for (row = 0; row < height; row++)
			{
				float[][] rowNormals = normals[row];
				spotLight.__nfc8c48cf3685feabde934277((float)originX, (float)(originY + (double)row * stepY), (float)stepX, width, rowNormals, directions);
				for (column = 0; column < width; column++)
				{
					float[] normal = rowNormals[column];
					float[] direction = directions[column];
					// The fourth component scales the term; a weight of 0 gives a fully
					// transparent pixel without computing the rest.
					double weight = (double)direction[3];
					if (weight == 0.0)
					{
						alpha = 0;
					}
					else
					{
						direction[2] += 1f;
						length = direction[0] * direction[0] + direction[1] * direction[1] + direction[2] * direction[2];
						length = (float)Math.Sqrt(Convert.ToDouble(length));
						weight *= Math.Pow((double)(normal[0] * direction[0] + normal[1] * direction[1] + normal[2] * direction[2]) / (double)length, exponent);
						alpha = (int)(level * weight + 0.5);
						if ((alpha & -256) != 0)
						{
							alpha = (((alpha & int.MinValue) != 0) ? 0 : 255);
						}
					}
					pixels[index++] = (alpha << 24 | color);
				}
				index += padding;
			}
			WritePixels(bitmap, pixels, width, height);
			return;
		}
		// One vector, sampled at (0, 0, 0), with 1 added to z and normalized unless its length is
		// 0, serves for every pixel.
		float[] lightVector = new float[3];
		lightSource.__nce6a2c24ce6bad2d8be44d25(0f, 0f, 0f, lightVector);
		lightVector[2] += 1f;
		length = (float)Math.Sqrt((double)(lightVector[0] * lightVector[0] + lightVector[1] * lightVector[1] + lightVector[2] * lightVector[2]));
		if (length > 0f)
		{
			lightVector[0] /= length;
			lightVector[1] /= length;
			lightVector[2] /= length;
		}
		for (row = 0; row < height; row++)
		{
			float[][] rowNormals = normals[row];
			for (column = 0; column < width; column++)
			{
				float[] normal = rowNormals[column];
				alpha = (int)(level * Math.Pow((double)(normal[0] * lightVector[0] + normal[1] * lightVector[1] + normal[2] * lightVector[2]), exponent) + 0.5);
				if ((alpha & -256) != 0)
				{
					alpha = (((alpha & int.MinValue) != 0) ? 0 : 255);
				}
				pixels[index++] = (alpha << 24 | color);
			}
			index += padding;
		}
		WritePixels(bitmap, pixels, width, height);
	}

	/// <summary>
	/// Writes pixels back one at a time, reading each int as ARGB, so alpha is the top byte.
	/// </summary>
	private static void WritePixels(Bitmap bitmap, int[] pixels, int width, int height)
	{
		for (int i = 0; i < height; i++)
		{
			for (int j = 0; j < width; j++)
			{
				bitmap.SetPixel(j, i, Color.FromArgb(pixels[i * width + j]));
			}
		}
	}
}
