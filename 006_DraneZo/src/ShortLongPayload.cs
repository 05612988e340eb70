/// <summary>
/// Reads and writes a fixed-layout block: long entries, then short entries, zero padding up to byte
/// 511, then a short entry count. There is always one more long entry than the count and exactly
/// count short entries. WritePayload checks both rules before writing, and ReadPayload relies on
/// them to know how many entries to read.
/// </summary>
internal sealed class ShortLongPayload : RecordBase
{
    private short entryCount;

    private readonly System.Collections.Generic.List<short> shortEntries = new System.Collections.Generic.List<short>();

    private readonly System.Collections.Generic.List<long> longEntries = new System.Collections.Generic.List<long>();

    public ShortLongPayload()
    {
    }

    internal System.Collections.Generic.List<short> GetShortEntries()
    {
        return shortEntries;
    }

    internal System.Collections.Generic.List<long> GetLongEntries()
    {
        return longEntries;
    }

    internal short GetEntryCount()
    {
        return entryCount;
    }

    internal void SetEntryCount(short count)
    {
        entryCount = count;
    }

    protected override void ReadPayload(System.IO.BinaryReader reader)
    {
        // The count sits at the end of the block, so it is read first by skipping 511 bytes. The
        // stream then steps back 513, the 511 skipped plus the two count bytes, to return to the
        // first entry.
        reader.BaseStream.Position += 511L;
        SetEntryCount(BinaryHelper.dyug(reader));
        reader.BaseStream.Position -= 513L;
        // The <= reads count + 1 longs, so a count of 3 reads four longs and then three shorts.
        for (short i = 0; i <= GetEntryCount(); i++)
        {
            GetLongEntries().Add(BinaryHelper.dyue(reader));
        }
        for (short i = 0; i < GetEntryCount(); i++)
        {
            GetShortEntries().Add(BinaryHelper.dyug(reader));
        }
    }

    protected override void WritePayload(System.IO.BinaryWriter writer)
    {
        if (GetLongEntries().Count - 1 != GetShortEntries().Count)
        {
            throw new System.Exception(StringTable5.Lookup(-843757939));
        }
        if (GetShortEntries().Count != GetEntryCount())
        {
            throw new System.Exception(StringTable5.Lookup(-843757939));
        }
        short written;
        long start = writer.BaseStream.Position;
        foreach (long entry in GetLongEntries())
        {
            BinaryHelper.dyuh(writer, entry);
        }
        foreach (short entry in GetShortEntries())
        {
            BinaryHelper.dyuj(writer, entry);
        }
        // Entry bytes must not exceed 511 so that padding can bring the count to its fixed place.
        // Going past 511 throws.
        written = (short)(writer.BaseStream.Position - start);
        if (written <= 511)
        {
            writer.Write(new byte[511 - written]);
        }
        else
        {
            throw new System.Exception(StringTable5.Lookup(-843757927));
        }
        BinaryHelper.dyuj(writer, GetEntryCount());
    }
}
