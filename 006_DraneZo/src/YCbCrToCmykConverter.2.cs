using System;

/// <summary>
/// Converts YCbCr pixels to four bytes per pixel by going through RGB and then a CMY/K split; each
/// output byte is the inverted ink amount.
/// </summary>
internal sealed class YCbCrToCmykConverter : PixelPackerBase
{
	protected override void ConvertYCbCrToCmyk(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride)
	{
		int targetIndex = 0;
		// Walks the whole source array three bytes at a time, ignoring offset, length and size, so
		// source.Length should be a multiple of three and target must hold four bytes per triple.
		for (int i = 0; i < source.Length; i += 3)
		{
			byte luma = source[i];
			short cb = source[i + 1];
			short cr = source[i + 2];
			float red = (float)(luma + 1.402 * (cr - 128));
			float green = (float)(luma - 0.34414 * (cb - 128) - 0.71414 * (cr - 128));
			float blue = (float)(luma + 1.772 * (cb - 128));
			float cyan = 1f - red / 255f;
			float magenta = 1f - green / 255f;
			float yellow = 1f - blue / 255f;
			// Black is the smallest of the three ink amounts, so at least one of cyan, magenta and
			// yellow becomes zero after the split below.
			float black = Math.Min(Math.Min(Math.Min(1f, cyan), magenta), yellow);
			// A pure black pixel would make 1 - black zero; the inks are set to zero instead of
			// dividing by it.
			if (Math.Abs(black - 1f) < 0.001)
			{
				float zero = 0f;
				yellow = zero;
				magenta = zero;
				cyan = zero;
			}
			else
			{
				cyan = (cyan - black) / (1f - black);
				magenta = (magenta - black) / (1f - black);
				yellow = (yellow - black) / (1f - black);
			}
			// Stores the inverted value 255 * (1 - ink) * (1 - black), clamped to 0..255; for
			// example luma 128 with cb = cr = 128 gives 128, 128, 128, 255.
			target[targetIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - cyan) * (1f - black)));
			target[targetIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - magenta) * (1f - black)));
			target[targetIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - yellow) * (1f - black)));
			target[targetIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - black)));
		}
	}

	/// <summary>
	/// Same conversion, but reads separate planes for the region only and uses the shared
	/// fixed-point tables for the RGB step.
	/// </summary>
	protected override void ConvertYCbCrWithLookup(PixelRegion region, byte[][] planes, int planeOffset, int width, int height, int components, byte[] target, int targetOffset, int targetStride, int planeStride)
	{
		int targetIndex = 0;
		// Plane entries between the region's right edge and the next row's left edge are skipped
		// after each row.
		int rowSkip = planeStride - region.GetWidth();
		int planeIndex = planeOffset + region.GetLeft();
		int rangeOffset = PaletteReader.GetRangeLimitOffset();
		byte[] rangeLimit = PaletteReader.GetRangeLimitTable();
		byte[] lumaPlane = planes[0];
		byte[] cbPlane = planes[1];
		byte[] crPlane = planes[2];
		for (int row = 0; row < region.GetHeight(); row++)
		{
			for (int column = region.GetLeft(); column < region.GetRight(); column++)
			{
				byte luma = lumaPlane[planeIndex];
				byte cb = cbPlane[planeIndex];
				byte cr = crPlane[planeIndex];
				int lumaIndex = luma + rangeOffset;
				byte red = rangeLimit[lumaIndex + PixelPackerBase.CrRedTable[cr]];
				// The green contributions are summed before the shift so their fractional parts
				// combine before truncation.
				byte green = rangeLimit[lumaIndex + ((PixelPackerBase.CbGreenTable[cb] + PixelPackerBase.CrGreenTable[cr]) >> 16)];
				byte blue = rangeLimit[lumaIndex + PixelPackerBase.CbBlueTable[cb]];
				float cyan = 1f - red / 255f;
				float magenta = 1f - green / 255f;
				float yellow = 1f - blue / 255f;
				float black = Math.Min(Math.Min(Math.Min(1f, cyan), magenta), yellow);
				if (Math.Abs(black - 1f) < 0.001)
				{
					float zero = 0f;
					yellow = zero;
					magenta = zero;
					cyan = zero;
				}
				else
				{
					cyan = (cyan - black) / (1f - black);
					magenta = (magenta - black) / (1f - black);
					yellow = (yellow - black) / (1f - black);
				}
				target[targetIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - cyan) * (1f - black)));
				target[targetIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - magenta) * (1f - black)));
				target[targetIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - yellow) * (1f - black)));
				target[targetIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - black)));
				planeIndex++;
			}
			planeIndex += rowSkip;
		}
	}
}
