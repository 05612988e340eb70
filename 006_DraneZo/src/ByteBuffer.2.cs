/// <summary>
/// Holds a byte array reference. Data stays null until it is assigned.
/// </summary>
internal sealed class ByteBuffer {
    public byte[] Data;
}
