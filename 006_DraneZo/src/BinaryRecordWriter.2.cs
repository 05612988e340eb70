/*
 * Writes entries to a stream while remembering, by element id, the stream offset where each one
 * began, and later writes an index listing those offsets. WriteIndex returns the position where
 * that index starts.
 */
using System.IO;

internal sealed class BinaryRecordWriter : EventContext
{
    private readonly GlyphRangeInfo offsets;

    public BinaryRecordWriter(Stream stream)
        : base(stream)
    {
        offsets = new GlyphRangeInfo();
        offsets.Set(0, 0);
    }

    public int GetEntryCount()
    {
        return offsets.GetCount();
    }

    public void WriteEntry(TableEntry entry)
    {
        // The offset is recorded before the write, so it marks where this entry begins.
        offsets.Set(entry.GetElementId(), (int)GetStream().Position);
        Write(StringTable5.Lookup(-845086219), Conversions.ToInvariantString(entry.GetElementId()));
    }

    public void WriteEnd()
    {
        Write();
        Write(StringTable5.Lookup(-845086331));
    }

    public int WriteIndex()
    {
        int position = (int)GetStream().Position;
        Write(StringTable5.Lookup(-844782785));
        Write(StringTable5.Lookup(-845086328), Conversions.ToInvariantString(offsets.GetCount()));
        Write(StringTable5.Lookup(-845086308));
        // Starts at 1, which skips the slot 0 that the constructor seeds with offset 0.
        for (int i = 1; i < offsets.GetCount(); i++)
        {
            Write(StringTable5.Lookup(-845086285), Conversions.FormatIntWithPatternG((int)offsets.Get(i)));
        }

        return position;
    }
}
