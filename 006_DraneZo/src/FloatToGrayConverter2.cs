/*
 * Reads each pixel as a 4-byte float in machine byte order. It truncates the float to a byte and
 * writes it as three equal bytes followed by 255. For example, 200.7 becomes 200, 200, 200, 255.
 */
using System;
sealed class FloatToGrayConverter2 : PixelConverterBase
{
    protected override void ConvertFloatToGray(byte[] source, int sourceOffset, int sourceLength, int width, int rows, byte[] target, int targetOffset, int targetStride)
    {
        int targetIndex;
        for(int row=0;row<rows;row++)
        {
            int sourceIndex = sourceOffset + botf * row;
            targetIndex = row * targetStride + targetOffset;
            for(int x=0;x<width;x++)
            {
                float value = BitConverter.ToSingle(source, sourceIndex);
                byte gray = (byte)value;
                target[targetIndex++] = gray;
                target[targetIndex++] = gray;
                target[targetIndex++] = gray;
                target[targetIndex++] = 255;
                // Source pixels are exactly one float wide; rows still start botf bytes apart.
                sourceIndex += 4;
            }
        }
    }
}
