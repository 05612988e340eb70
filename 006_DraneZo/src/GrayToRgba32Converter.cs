/// <summary>
/// Expands two-byte-per-pixel gray input into four-byte pixels, row by row, using the same row
/// offsets as the other converters. Only the first byte of each source pair is read. It is copied
/// into all three colour bytes, and alpha is set to 0xff.
/// </summary>
internal sealed class GrayToRgba32Converter : ahj
{
	protected override void __nb31b549b332c7d9dcf626767(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
		for (int row = 0, destinationIndex;row < height; ++row)
		{
		    int sourceIndex = sourceOffset + agmt * row;
		    destinationIndex = row * destinationStride + destinationOffset;
		    for (int column = 0; column < width; ++column)
		    {
		        byte gray = source[sourceIndex];
		        destination[destinationIndex++] = gray;
		        destination[destinationIndex++] = gray;
		        destination[destinationIndex++] = gray;
		        destination[destinationIndex++] = (byte)0xff;
		        sourceIndex += 2;
		    }
		}
	}
}
