/// <summary>
/// Mutable record of header fields with no logic. Fields left unset stay zero, and the fields mix
/// int and long widths.
/// </summary>
internal sealed class FileHeader
{
	public int Version;

	public long Timestamp;

	public int Depth;

	public int Height;

	public long Size;

	public long Capacity;

	public int Reserved;

	public int Layer;

	public int Stride;

	public long Checksum;

	public int Flags;

	public long Marker;
}
