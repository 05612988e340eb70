/*
 * Builds a type-445 record whose body holds a flag byte and a string.
 */
using System;
using Aspose.Cells;

internal sealed class RecordHeaderBuilder : RecordBase
{
    internal RecordHeaderBuilder(GroupItemInfo c)
    {
        this.syh = 445;

        int e = 4;
        // Sizes the buffer as 4 bytes, two per character and 4 more: 3 characters give 14.
        e += c.bgat.Length * 2 + 4;

        this.syg = new Byte[e];

        if (c.bgas)
        {
            this.syg[0] = 1;
        }

        BinaryRecordCodec.WriteEmptyableString(this.syg, 4, c.bgat);
    }

}
