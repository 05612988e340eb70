/// <summary>
/// Converts 16-bit 5-5-5 RGB pixels into 8-bit grey, one output byte per input pixel, for a block
/// of width by height pixels. Source rows are SourceStride bytes apart, and destination rows are
/// destinationStride apart, starting at destinationOffset.
/// </summary>
internal sealed class Rgb555ToGrayscale : PixelConverterBase
{
    protected override void ConvertPixels(byte[] bytes, int pos, int position, int width, int height, byte[] bytesFlip, int destinationOffset, int destinationStride)
    {
        int column;
        int pixel;
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = pos + SourceStride * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            column = 0;
            for (int k = 0; k < width; k++)
            {
                // Each pixel is two bytes, low byte first. The top bit, 0x8000, is never read.
                pixel = (bytes[sourceIndex + column] & 0xFF) | ((bytes[sourceIndex + column + 1] & 0xFF) << 8);
                // The factor is 255/31, which stretches a 5-bit value to 0..255, and the + 0.5
                // rounds the result. For example, 31 gives 255.5, which becomes 255, and 16 gives
                // about 132.1, which becomes 132.
                byte red = (byte)(8.225806451612904 * (double)((pixel & 0x7C00) >> 10) + 0.5);
                byte green = (byte)(8.225806451612904 * (double)((pixel & 0x3E0) >> 5) + 0.5);
                byte blue = (byte)(8.225806451612904 * (double)(pixel & 0x1F) + 0.5);
                // These are the Rec. 709 luma weights. The byte cast truncates the sum instead of
                // rounding it.
                bytesFlip[destinationIndex++] = (byte)(0.2126 * (double)red + 0.7152 * (double)green + 0.0722 * (double)blue);
                column += 2;
            }
        }
    }
}
