/*
 * Plugs 64-bit integer values and EntryData records into RecordBase's read and write hooks, so
 * that RecordBase can serialize this record type.
 */
using System;
using System.Collections.Generic;

internal sealed class ChunkRecord : RecordBase
{
    internal ChunkRecord(long initlen) : base(initlen)
    {
        eppf(4);
    }

    /// <summary>
    /// Returns the inherited list itself rather than a copy, so a caller's edits change this
    /// record's state; GetChildren does the same.
    /// </summary>
    internal List<long> GetOffsets()
    {
        return this.eppa;
    }

    internal List<unz> GetChildren()
    {
        return this.eppc;
    }

    protected override Object ReadValue(System.IO.BinaryReader br)
    {
        return Int64Serializer.cadk(br);
    }

    protected override Object ReadRecord(System.IO.BinaryReader br)
    {
        long num = br.BaseStream.Position;
        EntryData entry = new EntryData();
        entry.__n955036260c623876e35a5135(br);
        // Seeks to the start plus eppe() instead of staying where EntryData stopped, so each entry
        // fills a fixed-size slot: with a start of 100 and eppe() of 40, the next read begins at
        // 140 however many bytes the entry consumed.
        br.BaseStream.Position = num + eppe();
        return entry;
    }

    protected override void WriteValue(System.IO.BinaryWriter bw, Object obj)
    {
        // The unboxing cast throws InvalidCastException unless obj is a boxed long.
        Int64Serializer.cadn(bw, (long)obj);
    }

    protected override void WriteRecord(System.IO.BinaryWriter bw, Object obj)
    {
        ((EntryData)obj).__n5071eb36ae845cb4d5c78cb9(bw);
    }
}
