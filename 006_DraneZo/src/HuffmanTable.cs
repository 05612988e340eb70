/// <summary>
/// Four public tables allocated at fixed sizes: three of 17 entries and one 256-byte Symbols array.
/// </summary>
internal sealed class HuffmanTable
{
	public byte[] Counts;

	public ushort[] Limits;

	public ushort[] Starts;

	public byte[] Symbols;

	public HuffmanTable()
	{
		Counts = new byte[17];
		Limits = new ushort[17];
		Starts = new ushort[17];
		Symbols = new byte[256];
	}
}
