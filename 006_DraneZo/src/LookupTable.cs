/// <summary>
/// Base for 256-entry ushort tables, where any byte value is a valid index.
/// </summary>
internal abstract class LookupTable
{
	protected ushort[] entries = new ushort[256];

	public ushort GetEntry(byte index)
	{
		return entries[index];
	}
}
