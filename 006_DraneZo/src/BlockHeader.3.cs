/// <summary>
/// Holds a block's flags, size and offset as plain mutable fields.
/// </summary>
internal sealed class BlockHeader
{
	public int Flags;

	public int Size;

	public long Offset;
}
