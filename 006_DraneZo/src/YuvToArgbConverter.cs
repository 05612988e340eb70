/// <summary>
/// Converts interleaved three-byte YCbCr pixels row by row, locating each row with sourceStride and
/// targetStride. Output is red, green, blue, then alpha, the reverse colour order of
/// YuvRgbaConverter.
/// </summary>
internal sealed class YuvToArgbConverter : PixelPackerBase
{
    protected override void ConvertPixels(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        int tableOffset = PaletteReader.GetTableOffset();
        byte[] clampTable = PaletteReader.GetClampTable();
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceOffset + sourceStride * row;
            int targetIndex = targetOffset + targetStride * row;
            for (int column = 0; column < width; column++)
            {
                byte luma = source[sourceIndex++];
                byte cb = source[sourceIndex++];
                byte cr = source[sourceIndex++];
                target[targetIndex++] = clampTable[tableOffset + luma + PixelPackerBase.CrToRed[cr]];
                target[targetIndex++] = clampTable[tableOffset + luma + BitUtil.ShiftRight(PixelPackerBase.CbToGreen[cb] + PixelPackerBase.CrToGreen[cr], 16)];
                target[targetIndex++] = clampTable[tableOffset + luma + PixelPackerBase.CbToBlue[cb]];
                // Alpha is always 255, so every output pixel is opaque.
                target[targetIndex++] = 255;
            }
        }
    }
}
