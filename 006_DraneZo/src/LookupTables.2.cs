/// <summary>
/// Holds two 256-entry ushort tables, which the constructor allocates filled with zeros.
/// </summary>
internal sealed class LookupTables
{
	internal ushort[] firstTable;
	internal ushort[] secondTable;
	public LookupTables()
	{
		this.firstTable = new ushort[256];
		this.secondTable = new ushort[256];
	}
}
