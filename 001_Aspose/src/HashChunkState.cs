/// <summary>
/// Pairs two long values, Low and High, with a BitFlagSet constructed with 64.
/// </summary>
sealed class HashChunkState
{
    internal long Low;

    internal long High;

    internal BitFlagSet Buffer;

    internal HashChunkState(long low, long high)
    {
        this.Low = low;
        this.High = high;
        this.Buffer = new BitFlagSet(64);
    }
}
