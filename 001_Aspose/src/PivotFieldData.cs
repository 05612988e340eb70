/*
 * Reads a pivot field record, made of an index and an optional range, from a token stream until
 * the end token arrives.
 */
using System;
using System.Linq;

internal sealed class PivotFieldData
{
    internal uint Index;
    internal RangeMessage2 Range;

    public PivotFieldData() { }

    /// <summary>
    /// Load record from reader
    /// </summary>
    /// <param name="reader">Reader</param>
    internal static PivotFieldData Read(RecordReader4 reader)
    {
        PivotFieldData dcon = new PivotFieldData();
        reader.ReadStart();
        for (; ; )
        {
            ParseToken tcl = reader.ReadToken();
            var num = tcl.Kind;
            // Token kinds: 1 reads the index, 2 parses the range, 0 ends the record, and any other
            // kind has its payload skipped. A repeated kind overwrites the earlier value.
            if (num != 1)
            {
                if (num == 2)
                {
                    dcon.Range = RangeMessage2.Parse(reader);
                    continue;
                }
                if (num != 0)
                {
                    reader.Skip(tcl.Payload);
                    continue;
                }
            }
            else {
                dcon.Index = reader.ReadUInt32();
                continue;
            }
            return dcon;
        }
    }
}
