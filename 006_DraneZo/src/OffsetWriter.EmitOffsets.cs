/*
 * Writes every offset in list order with the same base index, passing each one as BaseOffset plus
 * the offset, held in a long.
 */
using System.Collections.Generic;

internal sealed partial class OffsetWriter : MatchComparer
{
    internal override void EmitOffsets(List<ushort> offsets, BigEndianReader2 reader)
    {
        ushort baseIndex = GetBaseIndex();
        int index = 0;
        while (index < offsets.Count)
        {
            long offset = BaseOffset + offsets[index];
            WriteOffset(baseIndex, offset, reader);
            index++;
        }
    }
}
