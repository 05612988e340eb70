/// <summary>
/// Mutable reference wrapper around a single public byte array field.
/// </summary>
internal sealed class ByteBlob {
    public byte[] Data;
}
