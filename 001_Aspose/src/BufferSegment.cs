/*
 * Pairs a byte array with a start index into it, storing both exactly as passed.
 */
using ni = Aspose.Cells.Cells;

internal sealed class BufferSegment
{
	internal byte[] Bytes;
	internal int StartIndex;
	internal BufferSegment(byte[] bytes, int startIndex)
	{
		this.Bytes = bytes;
		this.StartIndex = startIndex;
	}
}
