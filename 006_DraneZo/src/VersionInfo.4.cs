/// <summary>
/// Value type holding 16-bit major and minor numbers and a 32-bit size, all zero by default.
/// </summary>
internal struct VersionInfo
{
    public ushort Major;

    public ushort Minor;

    public uint Size;
}
