using System;

/// <summary>
/// Narrows a buffer of 4-byte floats to one byte each, reading the whole source and writing from
/// the start of destination; 200.7 becomes 200.
/// </summary>
internal sealed class FloatBytesConverter : PixelConverterBase
{
	protected override void ConvertPixels(byte[] source, int sourceOffset, int startX, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		int position = 0;
		int index = 0;
		while (index < source.Length)
		{
			float value = BitConverter.ToSingle(source, index);
			destination[position] = (byte)value;
			index += 4;
			position++;
		}
	}
}
