/*
 * Holds six zaw sections and serializes them as one record: a marker byte 48, then each section in
 * the fixed order meta, names, values, offsets, flags, extra. ReadContents and WriteContents must
 * keep the same order, because nothing in the stream labels the sections. The getters hand out the
 * stored instances, so a read fills the sections in place, while the setters replace them
 * outright.
 */
using System;
using System.IO;

internal sealed class EntryTable3 : RecordBase
{
    private zaw meta = new zaw();
    private zaw names = new zaw();
    private zaw values = new zaw();
    private zaw offsets = new zaw();
    private zaw flags = new zaw();
    private zaw extra = new zaw();
    public EntryTable3()
    {
    }
    internal zaw GetMeta()
    {
        return meta;
    }

    internal void SetMeta(zaw value)
    {
        meta = value;
    }

    internal zaw GetNames()
    {
        return names;
    }

    internal void SetNames(zaw value)
    {
        names = value;
    }

    internal zaw GetValues()
    {
        return values;
    }

    internal void SetValues(zaw value)
    {
        values = value;
    }
    internal zaw GetOffsets()
    {
        return offsets;
    }

    internal void SetOffsets(zaw value)
    {
        offsets = value;
    }
    internal zaw GetFlags()
    {
        return flags;
    }

    internal void SetFlags(zaw value)
    {
        flags = value;
    }
    internal zaw GetExtra()
    {
        return extra;
    }

    internal void SetExtra(zaw value)
    {
        extra = value;
    }

    protected override void ReadContents(BinaryReader reader)
    {
        // Any other first byte stops the read with a FormatException before any section is
        // touched.
        if (reader.ReadByte() != 48)
        {
            throw new FormatException(StringTable5.Lookup(-843755678));
        }

        GetMeta().__ncc97784028a2a2ffc65b1930(reader);
        GetNames().__ncc97784028a2a2ffc65b1930(reader);
        GetValues().__ncc97784028a2a2ffc65b1930(reader);
        GetOffsets().__ncc97784028a2a2ffc65b1930(reader);
        GetFlags().__ncc97784028a2a2ffc65b1930(reader);
        GetExtra().__ncc97784028a2a2ffc65b1930(reader);
    }

    protected override void WriteContents(BinaryWriter writer)
    {
        // Written first so that the marker check in ReadContents accepts the record.
        writer.Write((byte)48);

        GetMeta().__ne615c8d6406eccdde53b4a9c(writer);
        GetNames().__ne615c8d6406eccdde53b4a9c(writer);
        GetValues().__ne615c8d6406eccdde53b4a9c(writer);
        GetOffsets().__ne615c8d6406eccdde53b4a9c(writer);
        GetFlags().__ne615c8d6406eccdde53b4a9c(writer);
        GetExtra().__ne615c8d6406eccdde53b4a9c(writer);
    }
}
