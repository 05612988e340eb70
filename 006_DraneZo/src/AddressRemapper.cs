/*
 * Reads a range table from a BinaryInput and maps ids through it: Apply reads this class's block
 * and then passes the reader on to the base class, and MapId converts an id using the ranges that
 * were read.
 */
using System.Collections.Generic;

internal sealed class AddressRemapper : CmapTable3
{
    private MappingRange[] ranges;
    private byte[] table;
    internal override void Apply(BinaryInput reader)
    {
        // The two leading values are read only to move the reader forward and are not kept.
        reader.faom();
        reader.faom();

        table = new byte[8192];
        for (int i = 0; i < table.Length; i++)
            table[i] = reader.faok();

        uint number = reader.faom();

        List<MappingRange> list = new List<MappingRange>();
        for (uint i = 0; i < number; i++)
        {
            MappingRange range = new MappingRange();
            range.start = reader.faom();
            range.end = reader.faom();
            range.target = reader.faom();
            list.Add(range);
        }
        ranges = list.ToArray();

        base.Apply(reader);
    }

    /// <summary>
    /// Returns the target plus the id's offset into the first range that holds it. For example,
    /// range 100–110 with target 500 maps 105 to 505. The scan stops early once the id is below a
    /// range's start, and an id found in no range gives 0.
    /// </summary>
    public override uint MapId(uint num)
    {
        for (int i = 0; i < ranges.Length; i++)
        {
            if (num >= ranges[i].start && num <= ranges[i].end)
            {
                return ranges[i].target + num - ranges[i].start;
            }
            else if (num < ranges[i].end && num < ranges[i].start)
                break;
        }
        return 0;
    }

    private sealed class MappingRange
    {
        public uint start;
        public uint end;
        public uint target;
    }
}
