/*
 * Reads all of data as consecutive 4-byte floats and writes each, truncated to a byte, to
 * destination from index 0; 200.7f gives 200.
 */
using System;
 
 
internal sealed class SingleToByteConverter : ConverterBase
{
    protected override void Convert(byte[] data, int pos, int width, int width8, int height, byte[] destination, int offset, int stride)
    {
        int k = 0;
        for (int i = 0; i < data.Length;)
        {
            destination[k++] = (byte)BitConverter.ToSingle(data, i);
            i += 4;
        }
    }
}
