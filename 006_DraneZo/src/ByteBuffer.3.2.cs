/// <summary>
/// Mutable wrapper around one public byte array field, which stays null until assigned.
/// </summary>
internal sealed class ByteBuffer {
public byte[] Data;
}
