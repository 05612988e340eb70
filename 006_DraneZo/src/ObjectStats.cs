/// <summary>
/// Mutable record with a name and unsigned count, size and offset; all fields are public and have
/// no checks.
/// </summary>
internal sealed class ObjectStats
{
	public string Name;
	public uint Count;
	public uint Size;
	public uint Offset;
}
