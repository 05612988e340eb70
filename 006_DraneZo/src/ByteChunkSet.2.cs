/// <summary>
/// Sealed holder for a jagged array of byte arrays; the field stays null until something assigns
/// it.
/// </summary>
internal sealed class ByteChunkSet
{
	internal byte[][] Chunks;
}
