/// <summary>
/// Converts 16-bit little-endian RGB555 pixels to palette indices and packs several per byte, high
/// bits first. Each row begins at startShift and later bytes at firstShift. pendingByte is written
/// when the shift drops below zero or the row ends, so a row never shares a byte with the next.
/// </summary>
internal sealed class Rgb555Unpacker : BitPackerBase
{
    protected override void UnpackRgb555Block(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] target, int targetOffset, int targetStride, int startShift)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceOffset + sourceStride * row;
            int targetIndex = row * targetStride + targetOffset;
            int shift = startShift;
            for (int column = 0; column < width; column++)
            {
                int pixelOffset = column * bytesPerPixel;
                int packed = source[sourceIndex + pixelOffset] | source[sourceIndex + pixelOffset + 1] << 8;
                // 8.2258... is 255/31, scaling a 5-bit channel to 0..255 with rounding: 31 gives
                // 255.5, truncated to 255, and 16 gives 132.
                int red = (int)(8.225806451612904 * ((packed & 31744) >> 10) + 0.5);
                int green = (int)(8.225806451612904 * ((packed & 992) >> 5) + 0.5);
                int blue = (int)(8.225806451612904 * (packed & 31) + 0.5);
                int argb = -16777216 | red << 16 | green << 8 | blue;
                int paletteIndex = palette.GetNearestIndex(argb);
                // Indices above paletteMaxIndex are replaced by fallbackIndex.
                if (paletteIndex > paletteMaxIndex)
                {
                    paletteIndex = fallbackIndex;
                }
                pendingByte |= (byte)(paletteIndex << shift);
                shift -= bitsPerPixel;
                if (shift < 0 || column + 1 == width)
                {
                    shift = firstShift;
                    target[targetIndex++] = pendingByte;
                    pendingByte = 0;
                }
            }
        }
    }
}
