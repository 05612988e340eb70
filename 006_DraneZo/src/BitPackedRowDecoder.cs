sealed partial class BitPackedRowDecoder : BitConverterBase
{
    /// <summary>
    /// Packs each row of 3-byte blue, green, red pixels into bytes that hold several small values
    /// each. Every row starts a fresh output byte at targetOffset + row * targetStride. The partly
    /// built byte is kept in the field dlhx between pixels.
    /// </summary>
    protected override void UnpackBits(byte[] source, int sourceOffset, int sourceLength, int width, int rows, byte[] target, int targetOffset, int targetStride, int startShift)
    {
        int shift;

        for (int row = 0; row < rows; row++)
        {
            int pixelIndex;
            int x;

            int sourceIndex = sourceOffset + botf * row;
            int targetRowStart;

            int targetIndex;
 
            targetRowStart = row * targetStride + targetOffset;

            shift = startShift;

            targetIndex = targetRowStart;

            for (x = 0; x < width; x++)
            {
                pixelIndex = sourceIndex;
                int value;
                byte blue = source[pixelIndex++];
                byte green = source[pixelIndex++];
                byte red = source[pixelIndex];
                // Builds an opaque 0xAARRGGBB colour for the mapping call. For example, bytes
                // 0x10, 0x20, 0x30 give 0xff302010.
                int color = (int)(0xff000000 | (red << 16) | (green << 8) | blue);

                value = BitDepthHelper.__n1f209706546836402391149b(color);
            
                // Any mapped value above ebqv is replaced by botp before it is shifted into place.
                if (value > ebqv)
                    value = botp; 

                byte bits = (byte)(value << shift);
            
                dlhx |= bits;

                shift -= botb;

                // The byte is written when its bit positions run out or at the row's last pixel,
                // so a row that ends mid-byte still emits a partly filled byte. For example,
                // starting at shift 6 with a step of 2, four pixels fill shifts 6, 4, 2 and 0.
                if (shift < 0 || x + 1 == width)
                {
                    shift = ebqx;
               
                    target[targetIndex++] = (byte)dlhx;
                    dlhx = 0;
                }
                sourceIndex += ebqz;
            }
        }
    }
}
