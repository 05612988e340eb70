/// <summary>
/// Image dimensions as 16-bit unsigned values, so at most 65535 pixels per side, plus a 32-bit data
/// offset.
/// </summary>
internal struct ImageHeader
{
    public ushort Width;
    public ushort Height;
    public uint DataOffset;
}
