/// <summary>
/// Holds a 64-bit key, 32-bit flags and a byte array, all fixed at construction; GetData returns
/// the stored array itself, so any change made to it shows through.
/// </summary>
internal sealed class RawRecord
{
    private readonly ulong key;

    private readonly uint flags;

    private readonly byte[] data;

    internal RawRecord(ulong key, uint flags, byte[] data)
    {
        this.key = key;
        this.flags = flags;
        this.data = data;
    }

    internal byte[] GetData()
    {
        return data;
    }

    internal uint GetFlags()
    {
        return flags;
    }

    internal ulong GetKey()
    {
        return key;
    }
}
