/*
 * Converts YCbCr pixels to four bytes per pixel by way of RGB and CMYK. It handles interleaved
 * 3-byte input and three separate planes read within bounds. Both forms share the same CMYK step
 * and write complemented values, so white becomes 255, 255, 255, 255.
 */
using System;

internal sealed class YCbCrToCmykConverter : ColorLookupBase
{
    protected override void ConvertYCbCrToCmyk(byte[] source, int sourceOffset, int bitOffset,
        int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        // The loop walks the whole source array three bytes at a time and writes from destination
        // index 0. Offsets, width and height are not read. The source length must be a multiple of
        // 3, and the destination needs 4 bytes per source pixel.
        int i = 0;
        for (int j = 0; j < source.Length; j += 3)
        {
            byte luma = source[j];
            byte blueDifference = source[j + 1];
            byte redDifference = source[j + 2];
            // This is the JPEG YCbCr-to-RGB formula with chroma centred on 128, and its results
            // may fall outside 0..255.
            float red = (float)(luma + 1.402 * (redDifference - 128));
            float green = (float)(luma - 0.34414 * (blueDifference - 128) -
                                  0.71414 * (redDifference - 128));
            float blue = (float)(luma + 1.772 * (blueDifference - 128));
            float cyan = 1f - red / 255f;
            float magenta = 1f - green / 255f;
            float yellow = 1f - blue / 255f;
            // Black is the smallest of C, M and Y, capped at 1. Out-of-range RGB can make it
            // negative, and the final clamp absorbs that.
            float black = Math.Min(Math.Min(Math.Min(1f, cyan), magenta), yellow);
            // For near-pure black, C, M and Y are set to 0 instead of dividing by 1 − black ≈ 0.
            // For example, Y=0 with Cb=Cr=128 gives RGB 0, black 1, and output 255, 255, 255, 0.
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

            // Each byte is 255·(1−ink)·(1−black), clamped to 0..255 before the cast. For example,
            // Y=255 with Cb=Cr=128 gives 255 for all four bytes.
            destination[i++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - cyan) * (1f - black)));
            destination[i++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - magenta) * (1f - black)));
            destination[i++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - yellow) * (1f - black)));
            destination[i++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - black)));
        }
    }

    protected override void ConvertPlanarYCbCrToCmyk(Bounds2 bounds, byte[][] planes, int offset,
        int bitOffset, int width, int height, byte[] destination, int destinationOffset,
        int destinationStride, int stride)
    {
        // target starts at 0, not at destinationOffset.
        int target = 0;
        int rowSkip = stride - bounds.chyb();
        // Each row advances position by chyj()−chyf() and then by rowSkip = stride − chyb(). For
        // example, offset 0, chyf 10, chyh 2 and stride 100 start at 210.
        int position = offset + bounds.chyf() + bounds.chyh() * stride;
        int cmykToRGBOffset = ColorTable.blxl();
        byte[] cmykToRGB = ColorTable.blxn();
        byte[] lumaPlane = planes[0];
        byte[] blueDifferencePlane = planes[1];
        byte[] redDifferencePlane = planes[2];
        for (int i = 0; i < bounds.chyd(); i++)
        {
            for (int j = bounds.chyf(); j < bounds.chyj(); j++)
            {
                byte luma = lumaPlane[position];
                byte blueDifference = blueDifferencePlane[position];
                byte redDifference = redDifferencePlane[position];
                int index = luma + cmykToRGBOffset;
                // Table lookups replace the multiplications. In the green index, csrh and csri are
                // added before the right shift by 16, because + binds tighter than >>.
                byte red = cmykToRGB[index + csrj[redDifference]];
                byte green = cmykToRGB[index + (csrh[blueDifference] + csri[redDifference] >> 16)];
                byte blue = cmykToRGB[index + csrg[blueDifference]];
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

                destination[target++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - cyan) * (1f - black)));
                destination[target++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - magenta) * (1f - black)));
                destination[target++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - yellow) * (1f - black)));
                destination[target++] = (byte)Math.Max(0f, Math.Min(255f, 255f * (1f - black)));
                position++;
            }

            position += rowSkip;
        }
    }
}
