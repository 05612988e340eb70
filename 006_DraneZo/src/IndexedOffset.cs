/*
 * Sequential-layout struct pairing an int index array with a long offset.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
struct IndexedOffset
{
    public int[] Indices;
    public long Offset;
}
