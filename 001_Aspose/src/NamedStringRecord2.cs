/*
 * Sizes a record body at 13 bytes plus 2 per character of Pattern and of Tag. It then puts the low
 * 4 bits of abbu at byte 4, followed by the two strings.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells;

internal sealed class NamedStringRecord2 : RecordBase
{
    internal NamedStringRecord2(CacheFieldDataItem c)
    {
        syh = 1038;

        int n = 13; //flags + Two Strings

        if (c.Pattern != null)
        {
            // Pattern "ab" with a null Tag gives 13 + 4 = 17 bytes.
            n += c.Pattern.Length * 2;
        }

        if (c.Tag != null)
        {
            n += c.Tag.Length * 2;
        }

        syg = new byte[n];

        int dby = 4;

        syg[dby] = (byte)(((int)c.abbu) & 0x0f);
        dby++;

        // Write pattern string
        dby = BinaryRecordCodec.WriteEmptyableString(syg, dby, c.Pattern);

        // Write tag string
        dby = BinaryRecordCodec.WriteEmptyableString(syg, dby, c.Tag);
    }
}
