/// <summary>
/// Mutable record of a kind, a version, a 64-bit length, an int offset and an index array, with no
/// behavior.
/// </summary>
internal sealed class Geometry
{
	public int Kind;

	public int Version;

	public long Length;

	public int Offset;

	public int[] Indices;
}
