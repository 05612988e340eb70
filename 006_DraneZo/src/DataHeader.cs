/// <summary>
/// Plain value struct with two 16-bit unsigned parts and one 32-bit unsigned value.
/// </summary>
internal struct DataHeader
{
    public ushort Major;
    public ushort Minor;
    public uint Value;
}
