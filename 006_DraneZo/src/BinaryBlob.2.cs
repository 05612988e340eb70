/// <summary>
/// Carrier for a byte array in a public mutable field; the class declares no constructor, so Data
/// is null until something assigns it.
/// </summary>
internal sealed class BinaryBlob
{
    public byte[] Data;
}
