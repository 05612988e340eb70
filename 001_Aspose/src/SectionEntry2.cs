/// <summary>
/// A mutable record of a section's name, offset, compressed size and checksum.
/// </summary>
internal sealed class SectionEntry2
{
	public uint Offset = 0u;

	public string Name = null;

	public uint CompressedSize = 0u;

	public uint Checksum = 0u;
}
