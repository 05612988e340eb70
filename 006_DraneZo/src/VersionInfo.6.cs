/// <summary>
/// Holds a major and minor version as ushort values, plus a uint checksum.
/// </summary>
internal struct VersionInfo
{
    public ushort MajorVersion;

    public ushort MinorVersion;

    public uint Checksum;
}
