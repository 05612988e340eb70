/// <summary>
/// Packs each row's 32-bit source pixels several to a byte: every pixel is mapped by
/// ValueMapper.bbsw, clamped, shifted to a falling bit position and ORed into the cjpj field, which
/// is written out and cleared when a byte fills or the row ends.
/// </summary>
internal sealed class PixelPacker : BitPackerBase
{
    protected override void PackPixels(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int startBit)
    {

        int sourceIndex;
        for (int row = 0; (row < height); row = (row + 1))
        {
            int bitPosition;
            int column;
            int value;
            int destinationIndex;
            int rowStart = (sourceOffset + (this.csmo * row));
            destinationIndex = ((row * destinationStride) + destinationOffset);

            bitPosition = startBit;
            for (column = 0; (column < width); column = (column + 1))
            {
                sourceIndex = ((column * this.clps) + rowStart);
                byte BYTE0 = source[sourceIndex++];
                byte BYTE1 = source[sourceIndex++];
                byte BYTE2 = source[sourceIndex++];
                // The four bytes are read low byte first.
                int pixel = ((((source[sourceIndex] << 24) | (BYTE2 << 16)) | (BYTE1 << 8)) | BYTE0);
                value = ValueMapper.bbsw(pixel);
                if ((value > this.clpo))
                {
                    value = this.csmy;
                }
                // Masking to 0xff drops any bits shifted past bit 7.
                byte bits = (byte)((value << bitPosition) & 0xff);

                this.cjpj |= bits;
                bitPosition = (bitPosition - this.csmk);
                // Flushing at the last column keeps a partial byte out of the next row; with
                // startBit 6 and csmk 2, positions run 6, 4, 2, 0, and -2 flushes after four
                // pixels.
                if (bitPosition < 0 || (column + 1) == width)
                {
                    // Later bytes in the row start at clpq rather than startBit.
                    bitPosition = this.clpq;
                    destination[destinationIndex++] = this.cjpj;

                    this.cjpj = 0;
                }
            }
        }
    }

}
