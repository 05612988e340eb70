/// <summary>
/// Holds a raw byte array in one public, mutable field.
/// </summary>
internal sealed class BinaryPayload
{
    public byte[] data;
}
