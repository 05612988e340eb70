/// <summary>
/// Pairs a byte array with a separate 16-bit length field.
/// </summary>
internal sealed class Blob
{
    public ushort Length;

    public byte[] Data;
}
