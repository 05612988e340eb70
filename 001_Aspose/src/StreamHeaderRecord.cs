/*
 * Builds a record whose syh field is 1094, with an 8-byte body holding data.bcay then the entry
 * count.
 */
using System;

#nullable disable

internal sealed class StreamHeaderRecord : RecordBase
{
    internal StreamHeaderRecord(RecordGroup data)
    {
        base.syh = 1094;
        base.syg = new byte[8];
        Array.Copy(BitConverter.GetBytes(data.bcay), 0, base.syg, 0, 4);
        Array.Copy(BitConverter.GetBytes(data.Entries.Count), 0, base.syg, 4, 4);
    }
}
