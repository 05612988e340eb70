/// <summary>
/// A span given as a long offset and a long length, so it can go beyond int range.
/// </summary>
internal struct StreamRange
{
	public long Offset;

	public long Length;
}
