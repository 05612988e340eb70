/// <summary>
/// Groups four public arrays: three of 17 entries, indexable by lengths 0–16, and a 256-entry byte
/// table for symbols.
/// </summary>
internal sealed class HuffmanTable2
{
    public byte[] bitLengths;
    public ushort[] firstCodes;
    public ushort[] offsets;
    public byte[] symbols;

    public HuffmanTable2()
    {
        bitLengths = new byte[17];
        firstCodes = new ushort[17];
        offsets = new ushort[17];
        symbols = new byte[256];
    }
}
