/// <summary>
/// Mutable class that pairs a byte array with an owner reference of type tkj.
/// </summary>
internal sealed class BinaryChunk
{
    public tkj Owner;
    public byte[] Data;
}
