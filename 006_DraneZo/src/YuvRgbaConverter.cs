/// <summary>
/// Turns YCbCr samples into four-byte blue, green, red, alpha pixels with alpha fixed at 255, using
/// the chroma tables on PixelPackerBase and PaletteReader's clamp table. One overload reads
/// interleaved three-byte samples. The other reads three separate planes that share one index and
/// walks only the region's columns.
/// </summary>
internal sealed class YuvRgbaConverter : PixelPackerBase
{
    /// <summary>
    /// Converts packed three-byte YCbCr to BGRA with full alpha, iterating over width times height
    /// pixels of the source starting at sourceOffset.
    /// </summary>
    protected override void ConvertPixels(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        int targetIndex = 0;
        int tableOffset = PaletteReader.GetTableOffset();
        for (int i = sourceOffset; i < sourceOffset + width * height * 3; i += 3)
        {
            byte luma = source[i];
            byte cb = source[i + 1];
            byte cr = source[i + 2];
            // Adding tableOffset to every index keeps a luma plus chroma sum below zero inside
            // clampTable, as long as it is no lower than minus tableOffset.
            int index = tableOffset + luma;
            byte red = PaletteReader.GetClampTable()[index + PixelPackerBase.CrToRed[cr]];
            // The two green terms are added before the shift by 16, so only their sum is
            // truncated; red and blue offsets are added unshifted.
            byte green = PaletteReader.GetClampTable()[index + ((PixelPackerBase.CbToGreen[cb] + PixelPackerBase.CrToGreen[cr]) >> 16)];
            byte blue = PaletteReader.GetClampTable()[index + PixelPackerBase.CbToBlue[cb]];
            target[targetIndex++] = blue;
            target[targetIndex++] = green;
            target[targetIndex++] = red;
            target[targetIndex++] = 255;
        }
    }

    protected override void ConvertPixels(PixelRegion region, byte[][] planes, int planeOffset, int width, int height, int rowCount, byte[] target, int targetOffset, int targetStride, int planeStride)
    {
        int targetIndex = 0;
        // rowPadding skips plane bytes outside the region: with planeStride 64 and a region 48
        // wide, 16 bytes are skipped after each row, landing on the next row's left edge.
        int rowPadding = planeStride - region.GetWidth();
        int sourceIndex = planeOffset + region.GetLeft();
        int tableOffset = PaletteReader.GetTableOffset();
        byte[] clampTable = PaletteReader.GetClampTable();
        byte[] lumaPlane = planes[0];
        byte[] cbPlane = planes[1];
        byte[] crPlane = planes[2];
        for (int row = 0; row < rowCount; row++)
        {
            for (int column = region.GetLeft(); column < region.GetRight(); column++)
            {
                byte luma = lumaPlane[sourceIndex];
                byte cb = cbPlane[sourceIndex];
                byte cr = crPlane[sourceIndex];
                int index = tableOffset + luma;
                byte red = clampTable[index + PixelPackerBase.CrToRed[cr]];
                byte green = clampTable[index + ((PixelPackerBase.CbToGreen[cb] + PixelPackerBase.CrToGreen[cr]) >> 16)];
                byte blue = clampTable[index + PixelPackerBase.CbToBlue[cb]];
                target[targetIndex++] = blue;
                target[targetIndex++] = green;
                target[targetIndex++] = red;
                target[targetIndex++] = 255;
                sourceIndex++;
            }
            sourceIndex += rowPadding;
        }
    }
}
