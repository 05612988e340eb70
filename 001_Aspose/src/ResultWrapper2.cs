/// <summary>
/// Passes the random source and a fixed 256 to its base, and keeps a variant that GetContext
/// returns.
/// </summary>
internal sealed class ResultWrapper2 : RecordBase3
{
    private CipherVariant variant;
    public ResultWrapper2(RandomSource3 random, CipherVariant variant)
        : base(random, 256)
    {
        this.variant = variant;
    }
    public CipherVariant GetContext()
    {
        return variant;
    }
}
