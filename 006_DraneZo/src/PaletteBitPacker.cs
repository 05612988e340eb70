/*
 * Packs a palette index for each pixel into bytes, filling from the high bits down. Each 3-byte
 * pixel becomes an opaque ARGB value, with the first byte in bits 16–23 and the third in the low
 * byte, and is looked up through dfot; an index above dfos is replaced by exzn.
 */
using System.Runtime.CompilerServices;

internal sealed partial class PaletteBitPacker : BitPackerBase
{
    protected override void PackPaletteBits(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int startShift)
    {
        for (int k = 0; k < height; k++)
        {
            int j;
            int rowStart = sourceOffset + exzd * k;
            int destIndex = k * destinationStride + destinationOffset;
            j = rowStart;
            int shift = startShift;
            for (int m = 0; m < width; m++)
            {
                int n;

                byte g = source[j++];
                byte b = source[j++];
                byte r = source[j++];
                int val = unchecked((int)0xFF000000) | g << 16 | b << 8 | r;
                n = dfot.__n445df983557a90e57a1d9faa(val);

                if (n > dfos)
                {
                    n = exzn;
                }

                // The pending byte axfo is written and cleared when the shift drops below zero or
                // the row ends, so every row starts a fresh byte.
                byte packed = (byte)(n << shift);
                axfo |= packed;
                shift -= exyz;

                if ((shift < 0) || (m + 1 == width))
                {
                    shift = dfou;
                    destination[destIndex++] = axfo;
                    axfo = 0;
                }
            }
        }
    }
}
