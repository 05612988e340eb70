/// <summary>
/// Mutable holder with one public byte array, which is null until assigned.
/// </summary>
internal sealed class Payload2
{
    public byte[] Payload;
}
