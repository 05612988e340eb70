/// <summary>
/// Wraps a single byte array in a mutable public field named Data.
/// </summary>
internal sealed class ByteData {
    public byte[] Data;
}
