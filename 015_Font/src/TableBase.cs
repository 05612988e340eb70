/*
 * Base for font tables read from a given position. Load seeks to the offset and reads flags,
 * packed format bits, a list of subtable offsets and an optional fallback id. It then hands the
 * offsets to the subclass's ReadBody and marks the table as loaded.
 */
using System.Collections.Generic;
using System;
internal abstract class TableBase
{
    protected uint Offset;
    protected ushort Flags;
    protected PackedFlags Format;
    protected ushort FallbackId;
    protected List<Entry> Entries = new List<Entry>();
    public bool IsLoaded;
    public uint GetOffset()
    {
        return Offset;
    }
    public ushort GetFlags()
    {
        return Flags;
    }
    public PackedFlags GetFormat()
    {
        return Format;
    }
    public ushort GetFallbackId()
    {
        return FallbackId;
    }
    public List<Entry> GetEntries()
    {
        return Entries;
    }
    internal void Load(long offset, BinaryFontReader reader)
    {
        Offset = (uint)offset;
        reader.SeekTo(Offset);
        Flags = reader.ReadUInt16();
        Format = new PackedFlags(reader.ReadUInt16());
        List<ushort> subtableOffsets = GlyphTableBase.ReadUShortList(reader);
        // The fallback id is read only when format bit 4 is set; otherwise it is 0xffff.
        FallbackId = Format.IsBit4Set() ? reader.ReadUInt16() : (ushort)0xffff;
        ReadBody(subtableOffsets, reader);
        // Set only after ReadBody returns, so a throwing ReadBody leaves IsLoaded false.
        IsLoaded = true;
    }
    internal abstract void ReadBody(List<ushort> subtableOffsets, BinaryFontReader reader);
    /// <summary>
    /// Rejects entries whose version is zero before reading. The entry must also be a
    /// GlyphTableBase, or the cast throws.
    /// </summary>
    internal static T ReadEntry<T>(T entry, BinaryFontReader reader) where T : Entry
    {
        if (entry.GetVersion() == 0) throw new FontException2(StringDecoder.GetString(1905190137));
        ((GlyphTableBase)entry).ReadFrom(reader);
        return entry;
    }
}
