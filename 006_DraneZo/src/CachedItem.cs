/// <summary>
/// Pairs a zbn key with a byte array payload in public mutable fields.
/// </summary>
internal sealed class CachedItem
{
    public zbn Key;
    public byte[] Data;
}
