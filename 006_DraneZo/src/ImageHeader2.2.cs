/*
 * Image header fields: dimensions, data size, stream position and length, plus an offset list and
 * an index array.
 */
using System.Collections.Generic;

internal sealed class ImageHeader2
{
	public int Width;
	public long DataSize;
	public int Height;
	public List<int> Offsets;
	public int[] Indices;
	public long Position;
	public long Length;
}
