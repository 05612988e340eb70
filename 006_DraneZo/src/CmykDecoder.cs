/*
 * Unpacks each little-endian RGB555 pixel into three 8-bit channels, runs them through a CMYK
 * round trip and writes four bytes per pixel. Source rows are read RowStride apart and target rows
 * are written targetStride apart.
 */
using System;

/// <remarks>
/// 
/// Converts 16-bit RGB555 pixels to four-byte pixels.
/// 
/// </remarks>
internal sealed class CmykDecoder : PixelConverterBase
{
	protected override void DecodeCmykRows(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] target, int targetOffset, int targetStride)
	{
		int targetIndex;
		for (int srcRow = 0; srcRow < height; srcRow++)
		{
			int srcRowIdx = sourceOffset + (RowStride * srcRow);
			targetIndex = srcRow * targetStride + targetOffset;
			int byteInRow = 0;
			for (int srcCol = 0; srcCol < width; srcCol++,byteInRow = byteInRow + 2)
			{
				int fourUShort555 = (source[(srcRowIdx + byteInRow)] | (source[(srcRowIdx + byteInRow + 1)] << 8));
				// 255/31 scales 0..31 onto 0..255, and the +0.5 rounds before the truncating cast:
				// 16 gives 131.6 + 0.5, stored as 132.
				byte targetScaled = (byte)(8.225806451612904 * (((fourUShort555 & 0x7c00) >> 10)) + 0.5);
				byte targetScaled1 = (byte)(8.225806451612904 * (((fourUShort555 & 0x03e0) >> 5)) + 0.5);
				byte targetScaled2 = (byte)(8.225806451612904 * ((fourUShort555 & 0x001f)) + 0.5);
				// If all channels were zero, k would be 1 and the divisions by (1 - k) below would
				// divide by zero, so black is written directly.
				if (targetScaled2 == 0)
				{
					if (targetScaled1 == 0 && targetScaled == 0)
					{
						target[targetIndex++] = 0;
						target[targetIndex++] = 0;
						target[targetIndex++] = 0;
						target[targetIndex++] = 0;
						continue;
					}
				}
				if (targetScaled2 == 255 && targetScaled1 == 255 && targetScaled == 255)
				{
					target[targetIndex++] = 255;
					target[targetIndex++] = 255;
					target[targetIndex++] = 255;
					target[targetIndex++] = 255;
					continue;
				}
				double c = 1 - (double)targetScaled2 / 255;
				double m = 1 - (double)targetScaled1 / 255;
				double y = 1 - (double)targetScaled / 255;
				// Algebraically r, g and b come back as the scaled channels, and the fourth byte,
				// 255 × (1 - k), equals the largest of them: channels 132, 255, 0 give k = 0 and a
				// fourth byte of 255.
				double k = Math.Min(Math.Min(Math.Min(1, y), m), c);
				y = (y - k) / (1 - k);
				m = (m - k) / (1 - k);
				c = (c - k) / (1 - k);
				byte r = (byte)Math.Max(0, Math.Min(255, 255 * (1 - y) * (1 - k)));
				byte g = (byte)Math.Max(0, Math.Min(255, 255 * (1 - m) * (1 - k)));
				byte b = (byte)Math.Max(0, Math.Min(255, 255 * (1 - c) * (1 - k)));
				byte a = (byte)Math.Max(0, Math.Min(255, 255 * (1 - k)));
				target[targetIndex++] = r;
				target[targetIndex++] = g;
				target[targetIndex++] = b;
				target[targetIndex++] = a;
			}
		}
	}
}
