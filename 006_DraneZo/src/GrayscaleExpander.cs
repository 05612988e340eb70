/// <summary>
/// Expands one-channel float pixels into three equal bytes per pixel, row by row, with source rows
/// SourceStride apart and target rows targetStride apart. Each four-byte float is cast to byte
/// without scaling, so 127.9 becomes 127.
/// </summary>
internal sealed class GrayscaleExpander : PixelConverterBase
{
    protected override void ConvertPixels(byte[] source, 
        int sourceOffset, 
        int sourceLength, 
        int width, 
        int height, 
        byte[] target, 
        int targetOffset, 
        int targetStride)
    {
        for (int row = 0; row < height; row++)
        {
            int rowStart = sourceOffset + SourceStride * row;
            int targetIndex = row * targetStride + targetOffset;
            int sourceIndex = rowStart;
            for (int column = 0; column < width; column++)
            {
                byte gray = (byte)System.BitConverter.ToSingle(source, sourceIndex);
                target[targetIndex++] = gray;
                target[targetIndex++] = gray;
                target[targetIndex++] = gray;
                sourceIndex += 4;
            }
        }
    }
}
