/// <summary>
/// Turns 16-bit pixels holding three 5-bit channels into four output bytes per pixel by splitting
/// each colour into CMYK and back. Pure black and pure white are written directly as all 0 or all
/// 255. Every other pixel gets its three channels back to within rounding, plus a fourth byte of
/// about its brightest channel.
/// </summary>
internal sealed class CmykToRgbaConverter : PixelConverterBase {
	public CmykToRgbaConverter() {
	}

	protected override void aear(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride) {
		int targetIndex;
		double black;
		int row = 0;
		for (; row < height; row++) {
			int byteOffset;
			double yellow, magenta, cyan;
			int column, pixel;
			byte red, green, blue;
			int rowStart = sourceOffset + esqg * row;
			targetIndex = row * targetStride + targetOffset;
			byteOffset = 0;
			for (column = 0; column < width; column++) {
				pixel = source[rowStart + byteOffset] | source[rowStart + byteOffset + 1] << 8;
				// Mask 31744 keeps bits 10 to 14, 992 keeps bits 5 to 9, and 31 keeps bits 0 to 4.
				// The factor is 255/31 and the +0.5 rounds, so 31 maps to 255 and 16 maps to 132.
				red = (byte)(8.225806451612904 * ((pixel & 31744) >> 10) + 0.5);
				green = (byte)(8.225806451612904 * ((pixel & 992) >> 5) + 0.5);
				blue = (byte)(8.225806451612904 * (pixel & 31) + 0.5);
				// These two cases also keep 1 - black away from zero. Black reaches 1 only when
				// all three channels are 0.
				if (blue == 0 && green == 0 && red == 0) {
					target[targetIndex++] = 0;
					target[targetIndex++] = 0;
					target[targetIndex++] = 0;
					target[targetIndex++] = 0;
				}
				else if (blue == 255 && green == 255 && red == 255) {
					target[targetIndex++] = 255;
					target[targetIndex++] = 255;
					target[targetIndex++] = 255;
					target[targetIndex++] = 255;
				}
				else {
					yellow = 1d - (blue / 255d);
					magenta = 1d - (green / 255d);
					cyan = 1d - (red / 255d);
					// Black is 1 minus the largest channel over 255. For red, green and blue all
					// at 132, black is about 0.48 and cyan, magenta and yellow become 0. The
					// output is then about 132 for all four bytes, and the cast can drop one
					// through truncation.
					black = System.Math.Min(System.Math.Min(System.Math.Min(1d, cyan), magenta), yellow);
					cyan = (cyan - black) / (1d - black);
					magenta = (magenta - black) / (1d - black);
					yellow = (yellow - black) / (1d - black);
					byte outRed = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * (1d - cyan) * (1d - black)));
					byte outGreen = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * (1d - magenta) * (1d - black)));
					byte outBlue = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * (1d - yellow) * (1d - black)));
					byte outAlpha = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * (1d - black)));
					target[targetIndex++] = outRed;
					target[targetIndex++] = outGreen;
					target[targetIndex++] = outBlue;
					target[targetIndex++] = outAlpha;
				}
				byteOffset += 2;
			}
		}
	}
}
