/*
 * Reads and writes a run of ContentSerializer entries followed by one TimedPayload trailer, and
 * compares two sets by their shape. Reading stops at the first entry whose presence check fails
 * and then reads the trailer. Writing emits the entries in list order and then the trailer.
 * Equality compares the entry count, the trailer timestamp, the payload version and the counts of
 * entries and records, and each record's header key and body type.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class RecordSet : BinaryRecord10
{
    internal readonly List<ContentSerializer> Entries = new List<ContentSerializer>();
    internal TimedPayload Trailer = new TimedPayload();

    public RecordSet()
    {
    }

    protected override void ReadContent(BinaryReader reader)
    {
        while (true)
        {
            ContentSerializer entry = new ContentSerializer();
            // When TryReadPresence returns false the list ends, the entry made for that check is
            // dropped, and the trailer is read next.
            if (!entry.TryReadPresence(reader))
            {
                break;
            }
            entry.ReadFrom(reader);
            Entries.Add(entry);
        }
        Trailer.ReadFrom(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        if (Trailer == null)
        {
            throw new Exception(StringDecoder2.GetString(1579469045));
        }
        foreach (ContentSerializer entry in Entries)
        {
            entry.WriteTo(writer);
        }
        Trailer.WriteTo(writer);
    }

    public override bool Equals(object obj)
    {
        RecordSet other = obj as RecordSet;
        if (other == null)
        {
            return false;
        }
        // Entries are compared only by their count, never by their contents.
        if (Entries.Count != other.Entries.Count)
        {
            return false;
        }
        if (Trailer.GetTimestamp() != other.Trailer.GetTimestamp())
        {
            return false;
        }
        if (Trailer.GetPayload().GetEntries().Count != other.Trailer.GetPayload().GetEntries().Count)
        {
            return false;
        }
        if (Trailer.GetPayload().GetVersion() != other.Trailer.GetPayload().GetVersion())
        {
            return false;
        }
        if (Trailer.GetPayload().GetRecords().Count != other.Trailer.GetPayload().GetRecords().Count)
        {
            return false;
        }
        for (int i = 0; i < Trailer.GetPayload().GetRecords().Count; i++)
        {
            // Each payload record is cast to DualPartRecord, so a record of any other type here
            // throws InvalidCastException.
            DualPartRecord left = (DualPartRecord)Trailer.GetPayload().GetRecords()[i];
            DualPartRecord right = (DualPartRecord)other.Trailer.GetPayload().GetRecords()[i];
            if (left.GetHeader().GetKey() != right.GetHeader().GetKey())
            {
                return false;
            }
            if (left.GetBody().GetType() != right.GetBody().GetType())
            {
                return false;
            }
        }
        return true;
    }
}
