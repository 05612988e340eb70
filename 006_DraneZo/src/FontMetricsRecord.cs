/// <summary>
/// Mutable value type that groups version, length, flags, checksum and font metric fields. Each
/// field is a 32-bit unsigned integer except Reserved, which is 16-bit.
/// </summary>
internal struct FontMetricsRecord
{
    internal uint Version;
    internal uint Length;
    internal uint Flags;
    internal uint Checksum;
    internal ushort Reserved;
    internal uint Ascent;
    internal uint Descent;
    internal uint LineGap;
    internal uint AdvanceWidth;
    internal uint LeftSideBearing;
    internal uint RightSideBearing;
    internal uint MinX;
    internal uint MinY;
    internal uint MaxX;
}
