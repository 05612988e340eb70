using System;

/// <summary>
/// Turns CMYK rows into RGB, then passes each result through a table-based colour transform.
/// </summary>
internal sealed class CmykToRgbConverter3 : LookupRowDecoderBase
{
	protected override void ConvertCmykRowsToRgb(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride)
	{
		for (int row = 0; row < height; row++)
		{
			int rowStart = sourceOffset + rowStride * row;
			int targetIndex = row * targetStride + targetOffset;
			for (int column = 0; column < width; column++)
			{
				// Only the first four bytes of each pixel are read, whatever the pixel size.
				int sourceIndex = column * pixelFormat.GetBytesPerPixel() + rowStart;
				// Source bytes are inverted ink values, so 255 means no ink.
				double cyan = 1d - source[sourceIndex++] / 255d;
				double magenta = 1d - source[sourceIndex++] / 255d;
				double yellow = 1d - source[sourceIndex++] / 255d;
				double black = 1d - source[sourceIndex++] / 255d;
				byte red = (byte)Math.Max(0d, Math.Min(255d, 255d * (1d - cyan) * (1d - black)));
				byte green = (byte)Math.Max(0d, Math.Min(255d, 255d * (1d - magenta) * (1d - black)));
				byte blue = (byte)Math.Max(0d, Math.Min(255d, 255d * (1d - yellow) * (1d - black)));
				// The table holds 256-entry fixed-point blocks per input channel; each output sums
				// three blocks and shifts off 16 fractional bits.
				target[targetIndex++] = (byte)((lookupTable[red] + lookupTable[green + 256] + lookupTable[blue + 512]) >> 16);
				target[targetIndex++] = (byte)((lookupTable[red + 768] + lookupTable[green + 1024] + lookupTable[blue + 1280]) >> 16);
				// The third output shares offset 1280 with the second, so one block is read by
				// both.
				target[targetIndex++] = (byte)((lookupTable[red + 1280] + lookupTable[green + 1536] + lookupTable[blue + 1792]) >> 16);
			}
		}
	}
}
