/*
 * ReadBody reads one item per offset, each at the segment's own offset plus that entry, using the
 * segment's kind. CreateFrom builds a segment already marked loaded with offset 0. Its only item
 * is the record's child, its header and index come from the source, and its kind comes from the
 * record's flags.
 */
using System.Collections.Generic;

internal sealed partial class OffsetSegment : RecordBase3
{
    internal override void ReadBody(List<ushort> offsets, BigEndianReader reader)
    {
        for (int i = 0; i < offsets.Count; i++)
        {
            long position = offset + offsets[i];
            items.Add(bgll(position, reader, kind));
        }
    }

    internal static OffsetSegment CreateFrom(OffsetSegment source, ResourceRecord record)
    {
        return new OffsetSegment
        {
            kind = record.GetFlags(),
            header = source.GetHeader(),
            index = source.index,

            items = { record.GetChild() },
            offset = 0,
            isLoaded = true,
        };
    }
}
