internal sealed partial class BitPackedIndexConverter : IndexedPixelConverter
{
    protected override void ConvertPixels(byte[] source, int sourceOffset, int bitOffset,
        int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int bitCount = width * aylw;
        // These lines find the bytes that the requested bits touch. For example, bitOffset 12,
        // width 3 and aylw 4 give 12 bits, lastByte (12+12-1)/8 = 2, firstByte 1 and byteCount 2.
        int lastByte = (bitOffset + bitCount - 1) / 8;
        int firstByte = bitOffset / 8;
        int byteCount = lastByte - firstByte + 1;
        int samplesPerByte = aylw / aylp;
        // This is the slot in the packed output byte where the first input byte lands. With
        // samplesPerByte 2 and bitOffset 12 it is 12 % 16 / 8 = 1.
        int startSlot = bitOffset % (samplesPerByte * 8) / 8;
        int rowLastByte = (aylk.chyj() * aylw - 1) / 8;
        // This is true only when the span ends on the last byte of a full row of aylk.chyj()
        // samples at aylw bits each. Only then is a partly filled output byte written after the
        // row.
        bool reachesRowEnd = lastByte == rowLastByte;
        for (int i = 0; i < height; i++)
        {
            int position = sourceOffset + aylt * i;
            int target = i * destinationStride + destinationOffset;
            int slot = startSlot;
            for (int j = 0; j < byteCount; j++)
            {
                byte value = source[position++];
                // Division and multiplication bind tighter than >>, so the shift is (8 /
                // samplesPerByte) * slot. With samplesPerByte 2, the alsm entry shifts by 0 in
                // slot 0 and by 4 in slot 1.
                byte shifted = (byte)(alsm[value] >> 8 / samplesPerByte * slot);
                // fcpb is a field, so the bits gathered here persist across rows and calls until
                // they are written and reset to zero.
                fcpb = (byte)(fcpb | shifted);
                slot++;
                if (slot == samplesPerByte)
                {
                    slot = 0;
                    destination[target++] = fcpb;
                    fcpb = 0;
                }
            }

            // The partial byte is written without advancing target, because each row computes its
            // own target.
            if (reachesRowEnd && slot > 0)
            {
                destination[target] = fcpb;
                fcpb = 0;
            }
        }
    }
}
