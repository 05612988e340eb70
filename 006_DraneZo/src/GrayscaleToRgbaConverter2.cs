/// <summary>
/// Expands one-byte grayscale pixels into opaque four-byte pixels, stepping source rows by
/// SourceStride and target rows by targetScan from the given offsets.
/// </summary>
internal sealed class GrayscaleToRgbaConverter2 : PixelConverter
{
    protected override void ConvertGrayscaleToRgba(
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
                    var gray = sourceArray[column + sourceRow];
                    // C# evaluates each target++ index from left to right, so this chained
                    // assignment writes gray into three consecutive bytes. With the alpha below,
                    // gray 0x80 becomes 80 80 80 FF.
                    targetArray[target++] = targetArray[target++] = targetArray[target++] = gray;
                    targetArray[target++] = byte.MaxValue;
                }
            }
        }
    }
}
