internal sealed partial class PackedBitsConverter : IndexedBitUnpacker
{
    protected override void UnpackIndexedRows(byte[] src, int srcOffset, int startX, int width, int height, byte[] dst, int dstOffset, int dstStride)
    {
        int slot;
        int row;
        int destIndex;
        int column;
        int srcIndex;
        byte value;
        // Treating startX and width*cqqd as bit positions, Y1 and Y2 are the first and last source
        // byte indexes, so destX counts the source bytes read per row.
        var stride = width * cqqd;
        var Y2 = (startX + stride - 1) / 8;
        var Y1 = startX / 8;
        var destX = Y2 - Y1 + 1;
        var srcInc = cqqd / cqpw;
        var numberOfBitsPerPixel = srcInc * 8;
        var shift = 8 / srcInc;
        var destXOffset = startX % numberOfBitsPerPixel / 8;
        var lastX = (cqpr.aqkd() * cqqd - 1) / 8;
        var result = Y2 == lastX;
        for (row = 0; row < height; row++)
        {
            srcIndex = srcOffset + cqqa * row;
            destIndex = row * dstStride + dstOffset;
            slot = destXOffset;
            bhdi = 0;
            for (column = 0; column < destX; column++)
            {
                value = src[srcIndex++];
                // Every srcInc source bytes fill one destination byte, each shifted right a
                // further 8 / srcInc bits; with srcInc 2, slot 0 is unshifted and slot 1 moves
                // right by 4.
                var shifted = (byte)(crbe[(int)value] >> shift * slot);
                // bhdi is a field, so it is cleared at the start of each row to keep a partial
                // byte from carrying over into the next row.
                bhdi |= shifted;
                slot++;
                if (slot == srcInc)
                {
                    slot = 0;
                    dst[destIndex++] = bhdi;
                    bhdi = 0;
                }
            }
            // result is true only when the span reaches the last byte of a full row of cqpr.aqkd()
            // pixels. In that case a leftover partial byte is written too, such as the fifth
            // source byte when srcInc is 2.
            if (result && slot > 0)
            {
                dst[destIndex] = bhdi;
                bhdi = 0;
            }
        }
    }
}
