/// <summary>
/// Archive entry that keeps only the length of the given array and reports it as its size.
/// </summary>
internal sealed class ByteBlob : ArchiveEntryBase
{
	private int size = 0;

	internal ByteBlob(byte[] data)
		: base(StringTable.Get(-301272455), null)
	{
		size = data.Length;
	}

	internal override int GetSize()
	{
		return size;
	}
}
