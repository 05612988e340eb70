/// <summary>
/// Encodes each row's per-column offsets as differences from a prediction: the row's base value,
/// scaled by the offset index entry for that column over the header's units-per-em, is subtracted
/// from the actual offset, and each difference goes to the adc encoder. The result starts with an
/// 8-byte header holding zero, the row count and the stride. Two bytes per row follow, then the
/// encoded differences.
/// </summary>
internal sealed class ImageEncoder2
{
    private static int headerSize = 8;
    private static int entrySize = 2;

    public ByteBuffer EncodeImage(CharsetCodes input)
    {
        ByteBuffer result;
        int index;
        ElementRef elementRef = (ElementRef)input.dujm(jsi.ckje);
        int count, row, column;
        adc encoder;
        int unitsPerEm;
        byte[] encoded;
        OffsetIndex offsetIndex = (OffsetIndex)input.dujm(jsi.ckii);
        WidthTable2 widthTable = (WidthTable2)input.dujm(jsi.ckij);
        HeaderRecord3 header = (HeaderRecord3)input.dujm(jsi.ckig);
        unitsPerEm = header.ReadUnitsPerEm();
        count = elementRef.ReadCount();
        int columns = widthTable.ReadAt4();
        encoder = new adc();
        int baseValue, predicted, delta;
        for (row = 0; row < count; row++)
        {
            baseValue = elementRef.ComputeIndex(row);
            for (column = 0; column < columns; column++)
            {
                // Rounds baseValue*entry/unitsPerEm in 1/64 steps: base 10, entry 1000, unitsPerEm
                // 2048 gives (641024/2048+32)/64 = (313+32)/64 = 5.
                predicted = ((64 * baseValue * offsetIndex.GetEntryOrLast(column) + unitsPerEm / 2) / unitsPerEm + 32) / 64;
                delta = elementRef.ComputeOffset(row, column) - predicted;
                encoder.ajns(delta);
            }
        }
        encoder.ajnt();
        encoded = encoder.ajnu();
        int size = encoded.Length + headerSize + entrySize * count;
        result = ByteBuffer.befc(size);
        result.befi(0, 0);
        result.befi(2, count);
        result.befo(4, elementRef.ReadStride());
        for (index = 0; index < count; index++)
        {
            // Both per-row indices are cast to byte, so only their low eight bits are stored.
            result.befd(headerSize + entrySize * index, (byte)elementRef.ComputeIndex(index));
            result.befd(headerSize + entrySize * index + 1, (byte)elementRef.ComputeSecondIndex(index));
        }
        result.befe(headerSize + entrySize * count, encoded);
        return result;
    }
}
