/// <summary>
/// Sealed holder that exposes one byte array as a public, writable field.
/// </summary>
internal sealed class BinaryBlock {
    public byte[] Data;
}
