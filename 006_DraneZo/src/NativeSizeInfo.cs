/// <summary>
/// Plain record of a type, a long size, and an offset, length, count, stride and alignment.
/// </summary>
internal sealed class NativeSizeInfo
{
	public int Type;

	public long Size;

	public int Offset;

	public int Length;

	public int Count;

	public int Stride;

	public int Alignment;
}
