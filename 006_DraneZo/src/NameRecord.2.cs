/// <summary>
/// Mutable record holding a name string with a uint id, offset and length.
/// </summary>
internal sealed class NameRecord

{
	public string Name;

	public uint Id;

	public uint Offset;

	public uint Length;

}
