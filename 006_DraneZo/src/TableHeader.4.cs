/// <summary>
/// Header made of unsigned fields: signature, version, length, checksum and 16-bit flags, then
/// offset and length pairs for data, index, name and extra sections, and a reserved word.
/// </summary>
internal struct TableHeader
{
    internal uint Signature;
    internal uint Version;
    internal uint Length;
    internal uint Checksum;
    internal ushort Flags;
    internal uint DataOffset;
    internal uint DataLength;
    internal uint IndexOffset;
    internal uint IndexLength;
    internal uint NameOffset;
    internal uint NameLength;
    internal uint ExtraOffset;
    internal uint ExtraLength;
    internal uint Reserved;
}
