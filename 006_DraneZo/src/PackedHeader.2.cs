/// <summary>
/// Small header value holding a 16-bit length, a signed 8-bit type and a packed flag.
/// </summary>
internal struct PackedHeader
{
    public short Length;
    public sbyte Type;
    public bool IsPacked;
}
