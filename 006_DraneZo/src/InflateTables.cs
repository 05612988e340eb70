/// <summary>
/// Holds four fixed-size arrays: three with 17 entries and a 256-byte Symbols table.
/// </summary>
internal sealed class InflateTables
{
	public byte[] BitLengths = new byte[17];

	public ushort[] Offsets = new ushort[17];

	public ushort[] Limits = new ushort[17];

	public byte[] Symbols = new byte[256];
}
