/*
 * Reads a list of id and label entries from a tag-driven record stream. ReadList opens a scope
 * with ReadLengthAndPush, reads tags until kind 0, and passes each kind-1 tag to ReadEntry.
 * ReadEntry opens its own scope and fills Id from kind 1 and Label from kind 2.
 */
using System.Collections.Generic;

internal sealed class NamedValue2
{
    internal uint Id;
    internal string Label;
    public NamedValue2() { }
    internal static List<NamedValue2> ReadList(RecordReader4 reader)
    {
        var entries = new List<NamedValue2>(); reader.ReadLengthAndPush();
        while (true)
        {
            ParseToken token = reader.ReadTag();
            switch (token.Kind)
            {
                case 0:
                    return entries;
                case 1:
                    NamedValue2 entry = ReadEntry(reader);
                    entries.Add(entry);
                    break;
                // Unrecognised tags are skipped using the token's payload rather than ending the
                // read.
                default:
                    reader.SkipField(token.Payload);
                    break;
            }
        }
    }
    internal static NamedValue2 ReadEntry(RecordReader4 reader)
    {
        // Missing fields leave Id at 0 and Label null, and a repeated field overwrites the earlier
        // value.
        NamedValue2 entry = new NamedValue2(); reader.ReadLengthAndPush();
        while (true)
        {
            ParseToken token = reader.ReadTag();
            switch (token.Kind)
            {
                case 0:
                    return entry;
                case 1:
                    entry.Id = reader.ReadUInt32();
                    break;
                case 2:
                    entry.Label = reader.ReadString();
                    break;
                default:
                    reader.SkipField(token.Payload);
                    break;
            }
        }
    }
}
