/// <summary>
/// Repacks each row of source pixels into a narrower bit depth. Each source byte is widened through
/// bitSpreadTable, shifted right by shiftStep times its slot and ORed into the shared currentByte
/// field, which is written out once packRatio slots fill. For example, 8 source bits and 4 target
/// bits give packRatio 2 and shiftStep 4, so two source bytes make one target byte.
/// </summary>
internal sealed class BitPacker : IndexedPackerBase
{
    protected override void ConvertPixels(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        int rowBits = width * sourceBitsPerPixel;
        int lastByte = (bitOffset + rowBits - 1) / 8;
        int firstByte = bitOffset / 8;
        int byteCount = lastByte - firstByte + 1;
        int packRatio = sourceBitsPerPixel / bitsPerPixel;
        int groupBits = packRatio * 8;
        int shiftStep = 8 / packRatio;
        int startSlot = bitOffset % groupBits / 8;
        int regionLastByte = (region.GetRight() * sourceBitsPerPixel - 1) / 8;
        bool reachesRegionEnd = lastByte == regionLastByte;
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceOffset + sourceStride * row;
            int targetIndex = row * targetStride + targetOffset;
            int slot = startSlot;
            for (int n = 0; n < byteCount; n++)
            {
                byte value = source[sourceIndex++];
                currentByte |= (byte)(bitSpreadTable[value] >> shiftStep * slot);
                slot++;
                if (slot == packRatio)
                {
                    slot = 0;
                    target[targetIndex++] = currentByte;
                    currentByte = 0;
                }
            }
            // A partial byte is written only when the row ends on the region's last byte;
            // otherwise its bits stay in currentByte.
            if (reachesRegionEnd && slot > 0)
            {
                target[targetIndex] = currentByte;
                currentByte = 0;
            }
        }
    }
}
