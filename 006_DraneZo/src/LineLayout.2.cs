/// <summary>
/// Holds a private float width and a private list of ChunkCollector chunks.
/// </summary>
internal sealed class LineLayout
{
	private float width;

	private System.Collections.Generic.List<ChunkCollector> chunks;
}
