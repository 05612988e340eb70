/// <summary>
/// Converts each 2-byte source pixel to a 15-bit value stored little-endian. It reads only the
/// first byte and writes the same 5-bit level into bits 0–4, 5–9 and 10–14. The scale is 255/31, so
/// 0 maps to 0, 128 to 16 and 255 to 31.
/// </summary>
internal sealed class Rgb16Converter2 : PixelConverter
{
    protected override void aciu(byte[] src, int srcOffset, int startX, int width, int height, byte[] dst, int dstOffset, int dstStride)
    {
        var scale = 8.225806451612904;
        for (var row = 0; row < height; row++)
        {
            var rowStart = srcOffset + cqqa * row;
            var destIndex = row * dstStride + dstOffset;
            for (var column = 0; column < width; column++)
            {
                var srcIndex = column * 2 + rowStart;
                var gray = src[srcIndex];
                var packed = 31 & (int)(gray / scale + 0.5) | ((31 & (int)(gray / scale + 0.5)) << 5) |
                    ((31 & (int)(gray / scale + 0.5)) << 10);
                dst[destIndex++] = (byte)(packed & 255);
                dst[destIndex++] = (byte)((packed & 65280) >> 8);
            }
        }
    }
}
