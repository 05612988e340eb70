/// <summary>
/// Converts a luma sample and two chroma samples into four-byte pixels using precomputed lookup
/// tables. The source can be interleaved three-byte data or three separate planes. Both paths add
/// table-derived chroma terms to the luma value and read the final byte from the range-limit table,
/// so no per-pixel multiplication or Math clamping appears in this class.
/// </summary>
internal sealed class YcbcrToBgraConverter : ColorConverterBase
{
    public YcbcrToBgraConverter()
    {
    }
    /// <summary>
    /// Writes 4 bytes per pixel (B,G,R and alpha 255). The loop covers width times row count pixels
    /// of the source, three bytes at a time, starting at sourceOffset.
    /// </summary>
    protected override void ConvertToBgraPixels(byte[] source, int sourceOffset, int bitOffset, int width, int rowCount, byte[] destination, int destinationOffset, int destinationStride)
    {
        int destinationIndex = 0;
        int sourceIndex;
        int baseIndex;
        byte cb;
        byte cr;
        // Table lookups start at limitOffset + luma, and the chroma term is added on top of that
        // base index.
        int limitOffset = LookupTables.GetRangeLimitOffset();
        for (sourceIndex = sourceOffset; sourceIndex < sourceOffset + width * rowCount * 3; sourceIndex += 3)
        {
            byte luma = source[sourceIndex];
            cb = source[sourceIndex + 1];
            cr = source[sourceIndex + 2];
            baseIndex = limitOffset + luma;
            byte red = LookupTables.GetRangeLimitTable()[baseIndex + ColorConverterBase.CrToRed[cr]];
            // Green adds two table entries and shifts the sum right by 16 bits, so those two
            // tables hold values scaled by 65536. Red and blue each add a single entry without a
            // shift.
            byte green = LookupTables.GetRangeLimitTable()[baseIndex + ((ColorConverterBase.CbToGreen[cb] + ColorConverterBase.CrToGreen[cr]) >> 16)];
            byte blue = LookupTables.GetRangeLimitTable()[baseIndex + ColorConverterBase.CbToBlue[cb]];
            destination[destinationIndex++] = blue;
            destination[destinationIndex++] = green;
            destination[destinationIndex++] = red;
            destination[destinationIndex++] = 255;
        }
    }
    protected override void ConvertPlanarToBgraPixels(ImageRegion region, byte[][] planes, int planeOffset, int sourceWidth, int sourceHeight, int rowCount, byte[] destination, int destinationOffset, int destinationStride, int planeStride)
    {
        int destinationIndex = 0;
        int sourceIndex;
        byte[] limitTable;
        int row;
        int column;
        int baseIndex;
        byte cb;
        byte cr;
        // This is the gap from the end of the region in one plane row to the start of the region
        // in the next. With planeStride 100 and a region width of 40, rowPadding is 60.
        int rowPadding = planeStride - region.GetWidth();
        // sourceIndex only moves forward: by one per pixel and by rowPadding per row. With left 10
        // and 40 columns, it goes from planeOffset + 10 to planeOffset + 50 during row 0, then to
        // planeOffset + 110 for row 1.
        sourceIndex = planeOffset + region.GetLeft();
        int limitOffset = LookupTables.GetRangeLimitOffset();
        limitTable = LookupTables.GetRangeLimitTable();
        // All three planes are read at the same index, so they must share one layout and stride.
        byte[] lumaPlane = planes[0];
        byte[] cbPlane = planes[1];
        byte[] crPlane = planes[2];
        for (row = 0; row < rowCount; row++)
        {
            for (column = region.GetLeft(); column < region.GetRight(); column++)
            {
                byte luma = lumaPlane[sourceIndex];
                cb = cbPlane[sourceIndex];
                cr = crPlane[sourceIndex];
                baseIndex = limitOffset + luma;
                byte red = limitTable[baseIndex + ColorConverterBase.CrToRed[cr]];
                byte green = limitTable[baseIndex + ((ColorConverterBase.CbToGreen[cb] + ColorConverterBase.CrToGreen[cr]) >> 16)];
                byte blue = limitTable[baseIndex + ColorConverterBase.CbToBlue[cb]];
                destination[destinationIndex++] = blue;
                destination[destinationIndex++] = green;
                destination[destinationIndex++] = red;
                destination[destinationIndex++] = 255;
                sourceIndex++;
            }
            sourceIndex += rowPadding;
        }
    }
}
