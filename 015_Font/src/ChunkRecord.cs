/// <summary>
/// Per-glyph link record tying a glyph into a ligature chunk; index starts at -1.
/// </summary>
internal sealed class ChunkRecord
{
	public uint chunkStart;

	public uint chunkLength;

	public uint chunkCount;

	public AlignmentMode kind;

	public int index = -1;
}
