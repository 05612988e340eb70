/// <summary>
/// Header record with width, height, a long offset, int flags and an int bucket array.
/// </summary>
internal sealed class StreamHeader
{
	public int Width;

	public int Height;

	public long Offset;

	public int Flags;

	public int[] Buckets;
}
