/// <summary>
/// Holds a byte array in a public field.
/// </summary>
internal sealed class Payload
{
    public byte[] Bytes;
}
