/*
 * Builds entries from offsets into aoso. AddOffsets adds one entry per offset, and CreateExtended
 * makes a list that copies settings from a source list and starts with one entry from an
 * OffsetSource.
 */
using System.Collections.Generic;

internal sealed partial class ScopedOffsetList : OffsetBase
{
    internal override void AddOffsets(List<ushort> offsets, BinaryInput input)
    {
        for (int i = 0; i < offsets.Count; i++)
        {
            // Each offset is added to the base aosj before fgle reads an entry at that position.
            long position = aosj + offsets[i];
            aoso.Add(fgle(position, input, aosk));
        }
    }

    internal static ScopedOffsetList CreateExtended(ScopedOffsetList source, OffsetSource offsetSource)
    {
        ScopedOffsetList list = new ScopedOffsetList();
        list.aosk = offsetSource.hbhw();
        list.aosl = source.aosr();
        list.aosm = source.aosm;
        list.aoso.Add(offsetSource.hbhx());
        // The base is 0, so later offsets passed to AddOffsets act as absolute positions.
        list.aosj = 0u;
        list.aosn = true;
        return list;
    }
}
