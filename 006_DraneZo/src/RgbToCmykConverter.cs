/*
 * Converts four-byte pixels to four-byte CMYK, row by row. The fourth source byte is skipped. Each
 * channel is inverted, the shared black part is factored out, and the results are clamped to 0–255
 * before being written.
 */
using System;

internal sealed class RgbToCmykConverter : ahj
{
	protected override void __nb31b549b332c7d9dcf626767(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
		int destinationIndex;
		{
		int sourceIndex;
		double black;
		for (int row = 0; row < height; ++row)
		{
		    int rowStart = sourceOffset + agmt * row;
		    int destinationRowStart = row * destinationStride + destinationOffset;
		    destinationIndex = destinationRowStart;
		    sourceIndex = rowStart;
		    {
		double cyan;
		double magenta;
		double yellow;
		for (int column = 0; column < width; ++column)
		{
		    byte red = source[sourceIndex++];
		    byte green = source[sourceIndex++];
		    byte blue = source[sourceIndex++];
		    // Skips the fourth source byte, so the source must have four bytes per pixel.
		    sourceIndex++;
		    cyan = 1.0 - (red / 255.0);
		    magenta = 1.0 - (green / 255.0);
		    yellow = 1.0 - (blue / 255.0);
		    // Black is the smallest of the three inverted channels. For red 255, green 0, blue 0
		    // this gives cyan 0, magenta 1, yellow 1, black 0, which is written as 0, 255, 255, 0.
		    black = System.Math.Min(System.Math.Min(System.Math.Min(1.0, cyan), magenta), yellow);
		    // When black is nearly 1 the divisor below would approach zero, so pure black sets the
		    // colour parts to 0 instead.
		    if (System.Math.Abs(black - 1.0) < 0.001)
		    {
		        yellow = magenta = cyan = 0.0;
		    }
		    else
		    {
		        cyan = (cyan - black) / (1.0 - black);
		        magenta = (magenta - black) / (1.0 - black);
		        yellow = (yellow - black) / (1.0 - black);
		    }
		    // The clamp keeps rounding drift inside the byte range before the truncating cast.
		    destination[destinationIndex++] = (byte)System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * cyan));
		    destination[destinationIndex++] = (byte)System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * magenta));
		    destination[destinationIndex++] = (byte)System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * yellow));
		    destination[destinationIndex++] = (byte)System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * black));
		}
		    }
		}
		    }
	}
}
