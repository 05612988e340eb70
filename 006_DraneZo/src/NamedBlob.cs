/// <summary>
/// A plain holder for a named byte array with an offset and length.
/// </summary>
internal sealed class NamedBlob
{
	public string Name;

	public byte[] Data;

	public uint Offset;

	public uint Length;

	public NamedBlob()
	{
		Offset = 0u;
		Length = 0u;
		Data = null;
		Name = null;
	}
}
