/// <summary>
/// Reads 4-byte blue, green, red, skip pixels and writes two bytes per pixel: Rec. 709 luma and a
/// constant 255. For example, pure red 255 gives 54.
/// </summary>
sealed class YccToGrayConverter : PixelConverterBase
{
    protected override void ConvertToLuminance(byte[] source, int sourceOffset, int sourceLength, int width, int rows, byte[] target, int targetOffset, int targetStride)
    {
        int targetIndex;
        for(int row=0;row<rows;row++)
        {
            int sourceIndex = sourceOffset + botf * row;
            targetIndex = row * targetStride + targetOffset;
            for(int x=0;x<width;x++)
            {
                byte blue, green, red;
                blue = source[sourceIndex++];
                green = source[sourceIndex++];
                red = source[sourceIndex++];
                sourceIndex++;
                target[targetIndex++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
                target[targetIndex++] = 255;
            }
        }
    }
}
