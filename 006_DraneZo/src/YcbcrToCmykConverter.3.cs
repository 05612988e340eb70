/*
 * Converts YCbCr pixels to four output bytes each, going through RGB first. Both overloads share
 * the CMYK step. Each RGB channel becomes an inverted fraction, black is the smallest of the
 * three, the other inks are rescaled by (1 - black), and each byte is 255·(1-ink)·(1-black),
 * clamped to 0..255. The first overload reads interleaved triples and uses the standard JFIF
 * floating-point coefficients. The second reads three separate planes over a region and builds RGB
 * from the ColorLookup table plus the eox* offset tables.
 */
using System;

internal sealed class YcbcrToCmykConverter : ImageConverterBase
{
    protected override void ConvertToCmyk(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] target, int targetOffset, int targetStride) {
        int writeIndex = 0;
        // Reads packed Y, Cb, Cr triples starting at index 0 and writes four bytes per triple
        // starting at target index 0.
        for (int i = 0; i < source.Length; i += 3) {
            byte luma = source[i];
            byte cb = source[i + 1];
            byte cr = source[i + 2];
            // For Y=128, Cb=128, Cr=255: red ≈ 128 + 1.402·127 ≈ 306.1, green ≈ 128 - 0.71414·127
            // ≈ 37.3, blue = 128. Nothing is clamped here, so an ink fraction can go negative;
            // only the final byte clamp bounds the result.
            float red = (float)(luma + 1.402 * (cr - 128));
            float green = (float)(luma - 0.34414 * (cb - 128) - 0.71414 * (cr - 128));
            float blue = (float)(luma + 1.772 * (cb - 128));
            float cyan = 1f - red / 255f;
            float magenta = 1f - green / 255f;
            float yellow = 1f - blue / 255f;
            // Black is the smallest of the three inverted channels, capped at 1.
            float black = Math.Min(Math.Min(Math.Min(1f, cyan), magenta), yellow);
            // A pixel that is black or nearly black zeroes the other inks, which avoids dividing
            // by a (1 - black) close to 0.
            if (Math.Abs(black - 1f) < 0.001) {
                yellow = (magenta = (cyan = 0f));
            } else {
                cyan = (cyan - black) / (1f - black);
                magenta = (magenta - black) / (1f - black);
                yellow = (yellow - black) / (1f - black);
            }
            // Since (1 - (c-k)/(1-k))·(1-k) = 1 - c, the first three bytes come back as the
            // clamped RGB values. For RGB 200,100,50 the inks are c .216, m .608, y .804, k .216,
            // and the four bytes are 200, 100, 50, 200.
            target[writeIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - cyan) * (1f - black)));
            target[writeIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - magenta) * (1f - black)));
            target[writeIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - yellow) * (1f - black)));
            target[writeIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - black)));
        }
    }
    protected override void ConvertToCmyk(PixelRegion region, byte[][] planes, int sourceOffset, int sourceStride, int width, int height, byte[] target, int targetOffset, int targetStride, int planeStride)
	{
		int writeIndex = 0;
		// Added after each row, so readIndex moves from the end of the region's columns to where
		// the next row's region starts.
		int rowSkip = planeStride - region.bjfs();
		// Starts at the same column offset, region.bjfw(), that the inner loop starts at.
		int readIndex = sourceOffset + region.bjfw();
		int lookupOffset = ColorLookup.ddgi();
		byte[] lookup = ColorLookup.ddgk();
		byte[] lumaPlane = planes[0];
		byte[] cbPlane = planes[1];
		byte[] crPlane = planes[2];
		for (int row = 0; row < region.bjfu(); row++)
		{
			for (int column = region.bjfw(); column < region.bjga(); column++)
			{
				byte luma = lumaPlane[readIndex];
				byte cb = cbPlane[readIndex];
				byte cr = crPlane[readIndex];
				// The luma byte plus lookupOffset is the base. Red and blue add one chroma-indexed
				// offset each. Green adds eoxm[cb] + eoxn[cr], and because + binds before >>, that
				// sum is shifted right 16, which means those two tables hold fixed-point values.
				int baseIndex = luma + lookupOffset;
				byte red = lookup[baseIndex + eoxo[cr]];
				byte green = lookup[baseIndex + (eoxm[cb] + eoxn[cr] >> 16)];
				byte blue = lookup[baseIndex + eoxl[cb]];
				float cyan = 1f - red / 255f;
				float magenta = 1f - green / 255f;
				float yellow = 1f - blue / 255f;
				float black = Math.Min(Math.Min(Math.Min(1f, cyan), magenta), yellow);
				if (Math.Abs(black - 1f) < 0.001)
				{
					yellow = (magenta = (cyan = 0f));
				}
				else
				{
					cyan = (cyan - black) / (1f - black);
					magenta = (magenta - black) / (1f - black);
					yellow = (yellow - black) / (1f - black);
				}
				target[writeIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - cyan) * (1f - black)));
				target[writeIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - magenta) * (1f - black)));
				target[writeIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - yellow) * (1f - black)));
				target[writeIndex++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - black)));
				// One index serves all three planes, because they share the same layout.
				readIndex++;
			}
			readIndex += rowSkip;
		}
	}
}
