/// <summary>
/// Holds three 17-entry arrays, indexable 0 to 16, and a 256-entry byte array, all zero after
/// construction.
/// </summary>
internal sealed class HuffmanDecoder
{
	public HuffmanDecoder()
	{
		this.CodeLengths = new byte[17];
		this.CodeCounts = new ushort[17];
		this.Offsets = new ushort[17];
		this.Symbols = new byte[256];
	}

	public byte[] CodeLengths;

	public ushort[] CodeCounts;

	public ushort[] Offsets;

	public byte[] Symbols;
}
