/*
 * Prepares a binary record from an offset and size and then reads it, and checks index pairs
 * against an item count. Both paths throw BindingException on bad input.
 */
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS1591
#pragma warning disable CS1570
#pragma warning disable CS1572
#pragma warning disable CS1573
#pragma warning disable CS0108
#pragma warning disable CA2211
#pragma warning disable CA2231
#pragma warning disable CS8613 
#pragma warning disable CA2227 
#pragma warning disable CS8602
#pragma warning disable CS8618
#pragma warning disable CS8604
#pragma warning disable CS8625
internal abstract class BoundedSequence : BinaryRecordBase
{
    internal void SetRange(long offset, long size, BigEndianReader reader)
    {
        if (size == 0)
        {
            throw new BindingException(StringDecoder2.GetString(1580478752));
        }
        // Offset plus size is stored, cut to 32 bits, before Read runs; offset 16 with size 8
        // stores 24.
        this.Checksum = (uint)((long)offset + size);
        this.Read(reader);
    }
    internal static void ValidateItemsWithin(List<IndexPair2> items, int count)
    {
        foreach (IndexPair2 item in items)
        {
            // Only First() of each pair is compared: with count 5, a value of 5 or more throws,
            // while an empty list passes.
            if (item.First() > count - 1)
            {
                throw new BindingException(StringDecoder2.GetString(1580478979));
            }
        }
    }
}
#pragma warning restore CS1591
