/*
 * Sequential-layout struct holding two ushort versions and then a uint length: 2 + 2 + 4 = 8
 * bytes, with no padding.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal struct RecordHeader
{
    //
    // Instance fields
    //
    public ushort MajorVersion;

    public ushort MinorVersion;

    public uint Length;
}
