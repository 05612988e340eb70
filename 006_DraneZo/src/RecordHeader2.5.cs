/*
 * Mutable record header holding id, offset, size, checksum, flags, version, level, index, count,
 * order, timestamp and extra fields as public ints and longs.
 */
using System;

internal sealed class RecordHeader2
{
    public int Id;
    public long Offset;
    public int Flags;
    public int Version;
    public long Size;
    public long Checksum;
    public int Level;
    public int Index;
    public int Count;
    public long Timestamp;
    public int Order;
    public long Extra;
}
