/*
 * Converts rows of four-byte source pixels into three-byte destination pixels; each output byte is
 * one source component times the fourth, scaled back to 0–255.
 */
using System;

internal sealed class CmykToRgbConverter : PixelConverter
{
	protected override void ConvertCmykToRgb(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		int num = sourceOffset;
		for (int i = 0; i < height; i++)
		{
			int num2 = i * destinationStride + destinationOffset;
			int num3 = num;
			for (int j = 0; j < width; j++)
			{
				// Each component is inverted to 1 - v/255, and the output multiplies the
				// re-inverted values. So bytes 255 and 255 give 255, and 128 with 255 gives 128.
				double num4 = 1.0 - (double)source[num3++] / 255.0;
				double num5 = 1.0 - (double)source[num3++] / 255.0;
				double num6 = 1.0 - (double)source[num3++] / 255.0;
				double num7 = 1.0 - (double)source[num3++] / 255.0;
				// The destination takes the third, then second, then first component, which
				// reverses their order. The result is clamped, then truncated by the byte cast.
				destination[num2++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - num6) * (1.0 - num7)));
				destination[num2++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - num5) * (1.0 - num7)));
				destination[num2++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - num4) * (1.0 - num7)));
			}
			// Source rows advance by cqqa, but destination rows use destinationStride, so the two
			// row paddings can differ.
			num += this.cqqa;
		}
	}
}
