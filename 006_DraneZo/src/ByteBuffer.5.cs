/// <summary>
/// Holds one byte array in a public field named Buffer, nothing else.
/// </summary>
internal sealed class ByteBuffer {
    public byte[] Buffer;
}
