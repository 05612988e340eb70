/// <summary>
/// Copies a span of bit-packed pixels from each source row into target bytes, regrouping samples
/// through a lookup table. Each source byte is looked up in PackingTable, shifted by shift*sample
/// and ORed into currentByte, and after samplesPerByte source bytes one target byte is written. For
/// example, with bitOffset 12, width 3 and BitsPerPixel 4, lastByte is (12+12-1)/8 = 2 and
/// firstByte is 1, so 2 source bytes are read per row.
/// </summary>
internal sealed class BitPackedConverter : BitPackingBase
{
    protected override void ConvertPixels(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        int pixelBits = width * BitsPerPixel;
        int lastByte = (bitOffset + pixelBits - 1) / 8;
        int firstByte = bitOffset / 8;
        int byteCount = lastByte - firstByte + 1;
        int samplesPerByte = BitsPerPixel / BitsPerComponent;
        int bitsPerGroup = samplesPerByte * 8;
        int shift = 8 / samplesPerByte;
        int startSample = bitOffset % bitsPerGroup / 8;
        int rowLastByte = (Source.GetWidth() * BitsPerPixel - 1) / 8;
        bool endsRow = lastByte == rowLastByte;

        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceOffset + RowStride * row;
            int targetIndex = row * targetStride + targetOffset;
            int sample = startSample;
            for (int index = 0; index < byteCount; index++)
            {
                byte packed = source[sourceIndex++];
                byte bits = (byte)(PackingTable[(int)packed] >> shift * sample);
                currentByte |= bits;
                sample++;
                if (sample == samplesPerByte)
                {
                    sample = 0;
                    target[targetIndex++] = currentByte;
                    currentByte = 0;
                }
            }
            // A partly filled byte is flushed only when the span reaches the last source byte of
            // the row.
            if (endsRow && sample > 0)
            {
                target[targetIndex] = currentByte;
                currentByte = 0;
            }
        }
    }
}
