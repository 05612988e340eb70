/// <summary>
/// Turns four-byte pixels into one gray byte each, row by row, and ignores the fourth byte. The
/// third byte takes the 0.2126 weight, the second 0.7152 and the first 0.0722. The sum is
/// truncated, not rounded.
/// </summary>
internal sealed class RgbToGrayscaleConverter : ahj
{
	protected override void __nb31b549b332c7d9dcf626767(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
		for (int row = 0, destinationIndex;row < height; ++row)
		{
		    int sourceIndex = sourceOffset + agmt * row;
		    destinationIndex = row * destinationStride + destinationOffset;
		    for (int column = 0; column < width; ++column)
		    {
		        byte first = source[sourceIndex++];
		        byte second = source[sourceIndex++];
		        byte third = source[sourceIndex++];
		        sourceIndex++;
		        destination[destinationIndex++] = (byte)((0.2126 * third) + (0.7152 * second) + (0.0722 * first));
		    }
		}
	}
}
