/*
 * Turns rows of four-byte inverted CMYK pixels into two-byte 5-5-5 RGB pixels. Source rows are
 * RowStride bytes apart and destination rows are destinationStride bytes apart, so padding in
 * either buffer is skipped.
 */
using System;

internal sealed class CmykToRgb555Converter : ByteTransformBase
{
	protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int i = 0; i < height; i++)
		{
			int sourceRow = sourceOffset + RowStride * i;
			int destinationIndex = i * destinationStride + destinationOffset;
			for (int j = 0; j < width; j++)
			{
				int sourceIndex = j * 4 + sourceRow;
				// Each channel is inverted first, so red = 255·(1−cyan)·(1−black) works out to
				// 255·(C/255)·(K/255) of the stored bytes. For example, bytes 255,0,0,255 give red
				// 255, green 0 and blue 0.
				double cyan = 1.0 - (double)(int)source[sourceIndex++] / 255.0;
				double magenta = 1.0 - (double)(int)source[sourceIndex++] / 255.0;
				double yellow = 1.0 - (double)(int)source[sourceIndex++] / 255.0;
				double black = 1.0 - (double)(int)source[sourceIndex] / 255.0;
				byte red = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - cyan) * (1.0 - black)));
				byte green = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - magenta) * (1.0 - black)));
				byte blue = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - yellow) * (1.0 - black)));
				// Red 255 gives 255/8.2258… + 0.5 = 31.5, which truncates to 31 and packs to
				// 31<<10 = 0x7C00. Bit 15 is always 0, and the low byte is written first.
				int packed = 0x1F & (int)((double)blue / 8.2258064516129032 + 0.5) | ((0x1F & (int)((double)green / 8.2258064516129032 + 0.5)) << 5) | ((0x1F & (int)((double)red / 8.2258064516129032 + 0.5)) << 10);
				destination[destinationIndex++] = (byte)(packed & 0xFF);
				destination[destinationIndex++] = (byte)((packed & 0xFF00) >> 8);
			}
		}
	}
}
