/// <summary>
/// Turns packed three-byte pixels into four-byte pixels, row by row. Each source row starts at
/// sourceOffset plus agmt times the row number, and each destination row starts at
/// destinationOffset plus row times destinationStride. The three bytes are written in reverse order
/// and followed by an opaque 0xff alpha, so 10, 20, 30 becomes 30, 20, 10, 255.
/// </summary>
internal sealed class BgrToRgba32Converter : ahj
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
		        destination[destinationIndex++] = third;
		        destination[destinationIndex++] = second;
		        destination[destinationIndex++] = first;
		        destination[destinationIndex++] = (byte)0xff;
		    }
		}
	}
}
