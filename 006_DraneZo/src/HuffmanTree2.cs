/// <summary>
/// Plain holder for a checksum, which starts at zero, and three uint arrays left null.
/// </summary>
internal sealed class HuffmanTree2
{
    public uint checksum;

    public uint[] codeLengths;

    public uint[] codeValues;

    public uint[] codeCounts;

    public HuffmanTree2()
    {
        checksum = 0u;
    }
}
