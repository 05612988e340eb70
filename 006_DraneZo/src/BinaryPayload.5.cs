/// <summary>
/// A sealed reference type that wraps one public byte array field, which callers can change.
/// </summary>
internal sealed class BinaryPayload
{
    public byte[] Data;
}
