/*
 * Converts four-byte source pixels to four-byte CMYK pixels and ignores the fourth source byte.
 * Source rows step by cqqa, and destination rows step by scaleLength from targetPos.
 */
using System;

internal sealed class RgbaToCmykConverter : PixelConverter
{
	protected override void ConvertToCmyk(byte[] src, int off, int bytesPerLine, int width, int height, byte[] dest, int targetPos, int scaleLength)
	{
		for (int i = 0; i < height; i++)
		{
			int rowStart = off + cqqa * i;
			int targetIndex = i * scaleLength + targetPos;
			int sourceIndex = rowStart;
			for (int j = 0; j < width; j++)
			{
				double cyan = 1.0 - src[sourceIndex++] / 255.0;
				double magenta = 1.0 - src[sourceIndex++] / 255.0;
				double yellow = 1.0 - src[sourceIndex++] / 255.0;
				sourceIndex++;
				// For source bytes 51, 102, 204 the inverted values are 0.8, 0.6 and 0.2, so black
				// is 0.2 and the others become about 0.75, 0.5 and 0.
				double black = Math.Min(Math.Min(Math.Min(1.0, cyan), magenta), yellow);
				// A fully black pixel would divide by zero below, so its color channels are set to
				// zero.
				if (Math.Abs(black - 1.0) < 0.001)
				{
					cyan = (magenta = (yellow = 0.0));
				}
				else
				{
					cyan = (cyan - black) / (1.0 - black);
					magenta = (magenta - black) / (1.0 - black);
					yellow = (yellow - black) / (1.0 - black);
				}
				dest[targetIndex++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * cyan));
				dest[targetIndex++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * magenta));
				dest[targetIndex++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * yellow));
				dest[targetIndex++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * black));
			}
		}
	}
}
