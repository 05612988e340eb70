/// <summary>
/// Plain value struct of header fields: version, flags, an offset and length, a 16-bit Kind, a
/// checksum and eight reserved words. Every field except Kind is a uint.
/// </summary>
internal struct FileHeader
{
    internal uint Version;
    internal uint Flags;
    internal uint Offset;
    internal uint Length;
    internal ushort Kind;
    internal uint Checksum;
    internal uint Reserved1;
    internal uint Reserved2;
    internal uint Reserved3;
    internal uint Reserved4;
    internal uint Reserved5;
    internal uint Reserved6;
    internal uint Reserved7;
    internal uint Reserved8;
}
