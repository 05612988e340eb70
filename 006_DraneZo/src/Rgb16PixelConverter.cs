/// <summary>
/// Unpacks little-endian 16-bit pixels in 5-5-5 or 5-6-5 layout into four-byte B, G, R, 255 pixels,
/// stepping source rows by SourceStride and target rows by targetScan.
/// </summary>
internal sealed class Rgb16PixelConverter : PixelUnpackerBase
{
    protected override void ConvertRgb555Rows(
        byte[] sourceArray,
        int sourceOffset,
        int sourceWidth,
        int targetWidth,
        int targetHeight,
        byte[] targetArray,
        int targetOffset,
        int targetScan)
    {
        unchecked
        {
            for(var row = 0; row < targetHeight; row++)
            {
                var sourceRow = sourceOffset + SourceStride * row;
                var target = row * targetScan + targetOffset;
                for(var column = 0; column < targetWidth; column++)
                {
                    var byteOffset = column * 2;
                    // The low byte comes first, so the bytes 1F 00 give 0x001F, which sets only
                    // the blue field.
                    var pixel = sourceArray[sourceRow + byteOffset] | sourceArray[sourceRow + byteOffset + 1] << 8;
                    // The masks 0x7C00, 0x3E0 and 0x1F select the three 5-bit fields, and the top
                    // bit is dropped. Each field is scaled to 0..255 by 255·v/31, and the added
                    // 0.5 makes the byte cast round, so 16 becomes 132 and 31 becomes 255.
                    var red = (byte)(255.0 * ((pixel & 31744) >> 10) / 31 + 0.5);
                    var green = (byte)(255.0 * ((pixel & 992) >> 5) / 31 + 0.5);
                    var blue = (byte)(255.0 * (pixel & 31) / 31 + 0.5);
                    targetArray[target++] = blue;
                    targetArray[target++] = green;
                    targetArray[target++] = red;
                    targetArray[target++] = byte.MaxValue;
                }
            }
        }
    }

    protected override void ConvertRgb565Rows(
        byte[] sourceArray,
        int sourceOffset,
        int sourceWidth,
        int targetWidth,
        int targetHeight,
        byte[] targetArray,
        int targetOffset,
        int targetScan)
    {
        unchecked
        {
            for(var row = 0; row < targetHeight; row++)
            {
                var sourceRow = sourceOffset + SourceStride * row;
                var target = row * targetScan + targetOffset;
                for(var column = 0; column < targetWidth; column++)
                {
                    var byteOffset = column * 2;
                    var pixel = sourceArray[sourceRow + byteOffset] | sourceArray[sourceRow + byteOffset + 1] << 8;
                    // Red uses mask 0xF800 and divisor 31. Green has six bits under 0x7E0 and is
                    // divided by 63, so a green value of 32 becomes 130.
                    var red = (byte)(255.0 * ((pixel & 63488) >> 11) / 31 + 0.5);
                    var green = (byte)(255.0 * ((pixel & 2016) >> 5) / 63 + 0.5);
                    var blue = (byte)(255.0 * (pixel & 31) / 31 + 0.5);
                    targetArray[target++] = blue;
                    targetArray[target++] = green;
                    targetArray[target++] = red;
                    targetArray[target++] = byte.MaxValue;
                }
            }
        }
    }
}
