/// <summary>
/// Block whose minimum and maximum sizes are both header plus payload, so its size is fixed; it
/// renders through ElevenBitPacker.
/// </summary>
internal class SizedBlock : BitPackerContext
{
    private protected SizedBlock(int first, int second, int third, int fourth, int fifth)
        : base(first, second, third, fourth, fifth)
    {
    }

    internal override BitPackerBase CreateRenderer()
    {
        return new ElevenBitPacker(this);
    }

    internal override int GetMinimumSize()
    {
        return GetHeaderSize() + GetPayloadSize();
    }

    internal override int GetMaximumSize()
    {
        return GetHeaderSize() + GetPayloadSize();
    }

    internal int GetBlockCount()
    {
        // Integer division: 64 total bits give 64 / 8 - 2 = 6.
        return GetTotalBits() / 8 - 2;
    }
}
