internal sealed partial class BitPackEncoder : BitPackerBase
{
    protected override void EncodeRows(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int startShift)
    {
        for (int row = 0; row < height; row++)
        {
            int shift;
            int x;
            int index;
            int destinationIndex;
            int rowStart = sourceOffset + exzd * row;
            destinationIndex = row * destinationStride + destinationOffset;
            shift = startShift;
            for (x = 0; x < width; x++)
            {
                int sourceIndex = x * dfow + rowStart;
                byte red = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte blue = source[sourceIndex++];
                int color;
                // The fourth byte lands in the top 8 bits of color and the first byte in the low 8
                // bits.
                color = source[sourceIndex++] << 24 | blue << 16 | green << 8 | red;
                index = dfot.__n445df983557a90e57a1d9faa(color);
                // Indices above dfos are replaced by exzn before packing.
                if (index > dfos) index = exzn;
                // If exyz is 2 and shift starts at 6, indices land at shifts 6, 4, 2 and 0, and
                // the decrement after the fourth gives -2, which writes the byte.
                byte bits = (byte)(index << shift);
                dtoa |= bits;
                shift -= exyz;
                // The last pixel of a row also writes the partly filled byte, so two rows never
                // share a byte.
                if (shift < 0 || x + 1 == width)
                {
                    shift = dfou;
                    destination[destinationIndex++] = dtoa;
                    dtoa = 0;
                }
            }
        }
    }
}
