/// <summary>
/// Holds one byte array in a public, mutable field and has no other members.
/// </summary>
internal sealed class ByteBlob
{
    public byte[] Data;
}
