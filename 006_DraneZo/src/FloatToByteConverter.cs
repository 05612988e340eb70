/*
 * Reads the entire source array as four-byte floats, ignoring the offsets, width, height and
 * strides. Each float becomes three target bytes: the float truncated to a byte, then 128 and 128.
 * For example, 200.7 gives 200, 128, 128.
 */
using System;

internal sealed class FloatToByteConverter : PixelConverterBase
{
    protected override void ConvertRows(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        int targetIndex = 0;
        int sourceIndex = 0;
        while (sourceIndex < source.Length)
        {
            target[targetIndex] = (byte)BitConverter.ToSingle(source, sourceIndex);
            target[targetIndex + 1] = 128;
            target[targetIndex + 2] = 128;
            targetIndex += 3;
            sourceIndex += 4;
        }
    }
}
