using System;

/// <summary>
/// Turns 3-byte red, green, blue pixels into one 4-byte float gray value each, laid out row by row
/// through the source and destination strides.
/// </summary>
internal sealed class GrayscaleFloatConverter : PixelConverterBase
{
	protected override void ConvertPixels(byte[] source, int sourceOffset, int startX, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int row = 0; row < height; row++)
		{
			int sourceIndex = sourceOffset + SourceStride * row;
			int rowStart = row * destinationStride + destinationOffset;
			int position = rowStart;
			int column = 0;
			while (column < width)
			{
				byte red = source[sourceIndex++];
				byte green = source[sourceIndex++];
				byte blue = source[sourceIndex++];
				// The weights sum to 1, so white (255, 255, 255) gives 255, and the float keeps
				// fractions: pure green at 100 gives 71.52.
				byte[] bytes = BitConverter.GetBytes(0.2126f * red + 0.7152f * green + 0.0722f * blue);
				Buffer.BlockCopy(bytes, 0, destination, position, bytes.Length);
				position += bytes.Length;
				column++;
			}
		}
	}
}
