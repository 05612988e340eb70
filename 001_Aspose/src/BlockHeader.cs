/// <summary>
/// Mutable holder of four unsigned 32-bit words with no behavior.
/// </summary>
internal sealed class BlockHeader
{
    public uint FirstWord;
    public uint SecondWord;
    public uint ThirdWord;
    public uint FourthWord;
}
