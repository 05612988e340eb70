/// <summary>
/// Stores a single unsigned integer that callers read and replace whole.
/// </summary>
internal sealed class BitFlagsHolder : ImageHeader3
{
    private uint flags;

    public uint GetFlags3()
    {
        return flags;
    }

    public void SetFlags3(uint value)
    {
        flags = value;
    }
}
