/*
 * Holds a start and end pair of 32-bit integers, which the BinaryRecord10 content overrides read
 * and write as two consecutive Int32 values.
 */
using System.IO;

internal sealed class IndexRange2 : BinaryRecord10
{
    private int start;
    private int end;

    internal IndexRange2(int start, int end)
    {
        this.start = start;
        this.end = end;
    }

    internal int GetStart()
    {
        return start;
    }

    internal void SetStart(int value)
    {
        start = value;
    }

    internal int GetEnd()
    {
        return end;
    }

    internal void SetEnd(int value)
    {
        end = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        // Start is read before end, the same order WriteContent writes them, so a written record
        // reads back unchanged.
        SetStart(reader.ReadInt32());
        SetEnd(reader.ReadInt32());
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(GetStart());
        writer.Write(GetEnd());
    }
}
