/*
 * Expands each row's width8 floats, read from pos + bffa * h, into three equal bytes each at h *
 * stride + offset, so 128.0f becomes the gray triple 128, 128, 128.
 */
using System;
 
 
internal sealed class SingleToRgbConverter : ConverterBase
{
    protected override void Convert(byte[] data, int pos, int width, int width8, int height, byte[] destination, int offset, int stride)
    {
        int i, j;
        for (int h = 0; h < height; h++)
        {
            int position = pos + bffa * h;
            for (j = h * stride + offset, i = 0; i < width8; i++)
            {
                byte color = (byte)BitConverter.ToSingle(data, position);
                destination[j++] = color;
                destination[j++] = color;
                destination[j++] = color;
                position += 4;
            }
        }
    }
}
