/*
 * Reads a delimited structure of tagged entries from a RecordReader4, one token at a time.
 * ReadList collects an entry for each kind-1 token and calls ReadEntry, which fills Tag and Data
 * from kind-1 and kind-2 tokens. In both methods a kind-0 token ends the structure. Any other kind
 * is skipped through SkipField with the token's payload, so unknown fields do not stop parsing.
 */
using System.Collections.Generic;

internal sealed class RecordItem2
{
    /// <summary>
    /// Stays 0 when the entry has no kind-1 field; Data likewise stays null without a kind-2 field.
    /// </summary>
    internal uint Tag;

    internal PayloadMessage4 Data;

    /// <summary>
    /// Constructor
    /// </summary>
    public RecordItem2()
    {
    }

    /// <summary>
    /// Returns an empty list when the first token after the structure start has kind 0.
    /// </summary>
    internal static List<RecordItem2> ReadList(RecordReader4 reader)
    {
        List<RecordItem2> headerFooterList = new List<RecordItem2>();
        reader.ReadStructStart();
        while (true)
        {
            ParseToken unknownRecord = reader.ReadToken();
            switch (unknownRecord.Kind)
            {
                case 0:
                    {
                        return headerFooterList;
                    }
                case 1:
                    {
                        RecordItem2 child = ReadEntry(reader);
                        headerFooterList.Add(child);
                        continue;
                    }
            }
            reader.SkipField(unknownRecord.Payload);
        }
    }

    internal static RecordItem2 ReadEntry(RecordReader4 reader)
    {
        RecordItem2 headerFooter = new RecordItem2();
        reader.ReadStructStart();
        while (true)
        {
            ParseToken unknownRecord = reader.ReadToken();
            switch (unknownRecord.Kind)
            {
                case 0:
                    {
                        return headerFooter;
                    }
                case 1:
                    {
                        // A repeated field overwrites the earlier value, so the last occurrence
                        // wins.
                        headerFooter.Tag = reader.ReadUInt32();
                        continue;
                    }
                case 2:
                    {
                        headerFooter.Data = PayloadMessage4.Read(reader);
                        continue;
                    }
            }
            reader.SkipField(unknownRecord.Payload);
        }
    }
}
