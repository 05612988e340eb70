/*
 * Reads a record's entries from a list of offsets relative to the record, and builds a loaded
 * one-entry record from an existing record and a component.
 */
using System.Collections.Generic;

internal sealed partial class CompositeGlyphRecord : TableBase
{
    internal override void ReadBody(List<ushort> offsets, BinaryFontReader reader)
    {
        for (int i = 0; i < offsets.Count; i++)
        {
            // Entry offsets are relative to this record's own Offset, so their sum is the absolute
            // read position.
            long position = this.Offset + offsets[i];
            this.Entries.Add(ReadEntry(position, reader, this.Flags));
        }
    }

    internal static CompositeGlyphRecord FromReader(CompositeGlyphRecord source, ComponentRecord component)
    {
        CompositeGlyphRecord record = new CompositeGlyphRecord();
        record.Flags = component.GetIndex();
        record.Format = source.GetFormat();
        record.FallbackId = source.FallbackId;
        record.Entries.Add(component.GetNext());
        // The new record already holds its single entry in memory, so Offset is 0 and IsLoaded is
        // set.
        record.Offset = 0;
        record.IsLoaded = true;
        return record;
    }
}
