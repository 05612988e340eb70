/// <summary>
/// Holds two byte arrays and hands back the same references it was given through GetPrimaryBytes
/// and GetSecondaryBytes.
/// </summary>
internal sealed class ByteArrayPair3 : ByteSequenceBase
{
    public ByteArrayPair3(byte[] primary, byte[] secondary)
    {
        this.primary = primary;
        this.secondary = secondary;
    }

    public byte[] GetSecondaryBytes()
    {
        return this.secondary;
    }

    public byte[] GetPrimaryBytes()
    {
        return this.primary;
    }

    private readonly byte[] secondary;

    private readonly byte[] primary;
}
