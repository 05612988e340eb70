/// <summary>
/// Wraps input bytes as a key, combines it with the stored secondary and primary keys in that
/// argument order, and returns the result's bytes; both temporary keys are released once their
/// bytes are taken.
/// </summary>
internal sealed class BlockTransformer
{
    internal BlockKey PrimaryKey;
    internal BlockKey SecondaryKey;
    public BlockTransformer(byte[] primary, byte[] secondary)
    {
        PrimaryKey = new BlockKey(primary);
        SecondaryKey = new BlockKey(secondary);
    }
    public byte[] Transform(byte[] data)
    {
        BlockKey input = new BlockKey(data);
        BlockKey combined = input.Combine(SecondaryKey, PrimaryKey);
        byte[] ret = combined.ToBytes();
        input.Release();
        combined.Release();

        return ret;
    }
    public BlockKey GetPrimaryKey() { return PrimaryKey; }
    public BlockKey GetSecondaryKey() { return SecondaryKey; }
}
