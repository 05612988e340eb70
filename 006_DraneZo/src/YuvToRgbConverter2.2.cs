/// <summary>
/// Converts four-byte Y, Cb, Cr, alpha pixels into R, G, B, alpha, stepping source rows by
/// SourceStride and target rows by targetScan. Each channel is computed in double precision,
/// subtracted from 255, clamped to 0..255 and truncated to a byte. Alpha is copied through
/// unchanged.
/// </summary>
internal sealed class YuvToRgbConverter2 : PixelConverter
{
    protected override void ConvertYuvToRgbRows(
        byte[] sourceArray,
        int sourceOffset,
        int sourceWidth,
        int targetWidth,
        int targetHeight,
        byte[] targetArray,
        int targetOffset,
        int targetScan)
    {
        var targetIndex = 0;
        unchecked
        {
            for(var row = 0; row < targetHeight; row++)
            {
                var sourceRow = sourceOffset + SourceStride * row;
                var targetRow = targetOffset + targetScan * row;
                targetIndex = targetRow;
                var sourceIndex = sourceRow;
                for(var column = 0; column < targetWidth; column++)
                {
                    var y = sourceArray[sourceIndex++];
                    var cb = sourceArray[sourceIndex++];
                    var cr = sourceArray[sourceIndex++];
                    var alpha = sourceArray[sourceIndex++];
                    // The constants are 1.402·128, (0.34414+0.71414)·128 and 1.772·128, so each
                    // term is y plus weighted (cr−128) and (cb−128). The 255 − step inverts the
                    // result, so y 255 with cb and cr at 128 gives black, and y 0 gives white.
                    var red = 255.0 - (y + cr * 1.402 - 179.456);
                    var green = 255.0 - (y - 0.34414 * cb - 0.71414 * cr + 135.45984);
                    var blue = 255.0 - (y + cb * 1.772 - 226.816);
                    targetArray[targetIndex++] = (byte)System.Math.Max(0.0, System.Math.Min(255.0, red));
                    targetArray[targetIndex++] = (byte)System.Math.Max(0.0, System.Math.Min(255.0, green));
                    targetArray[targetIndex++] = (byte)System.Math.Max(0.0, System.Math.Min(255.0, blue));
                    targetArray[targetIndex++] = alpha;
                }
            }
        }
    }
}
