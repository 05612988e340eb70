/// <summary>
/// Holds one mutable byte array.
/// </summary>
internal sealed class Payload
{
    public byte[] Data;
}
