/// <summary>
/// Reads a segment body made of a flags value, a low bound, a high bound and then bit-packed
/// entries. It builds a tat table from those entries, calls fabl on it, and exposes it through
/// GetTable.
/// </summary>
internal sealed class CodeTableSegment : xdr
{
    private tat table;

    private int lowValue;

    private int highValue;

    private int flagsByte;

    private bool hasOutOfBand;

    private int prefixBits;

    private int rangeBits;

    protected override void ReadBody()
    {
        flagsByte = fwvu.ciok(1);
        // Bit 0 turns on a trailing out-of-band entry. Bits 1-3 and bits 4-6, each plus one, give
        // field widths of 1 to 8 bits. For example, 0x23 gives true, 2 and 3.
        hasOutOfBand = (flagsByte & 1) != 0;
        prefixBits = (flagsByte >> 1 & 7) + 1;
        rangeBits = (flagsByte >> 4 & 7) + 1;
        lowValue = fwvu.ciok(4);
        highValue = fwvu.ciok(4);
        fwvu.cios().apsu();
        int num = lowValue;
        System.Collections.Generic.List<tat.tav> list = new System.Collections.Generic.List<tat.tav>();
        // Each entry covers 2^rangeBits values. With low 0, high 10 and range widths 3 then 2,
        // entries start at 0 and 8, and the loop stops at 12.
        while (num < highValue)
        {
            uint num2 = fwvu.cios().apsx(prefixBits);
            uint num3 = fwvu.cios().apsx(rangeBits);
            int firstValue = num;
            list.Add(new tat.tav(firstValue, num2, (int)num3, 0u));
            num += 1 << (int)num3;
        }
        uint num4 = fwvu.cios().apsx(prefixBits);
        list.Add(new tat.tav(tat.tau.Lower, lowValue - 1, num4, 32, 0u));
        uint num5 = fwvu.cios().apsx(prefixBits);
        list.Add(new tat.tav(highValue, num5, 32, 0u));
        if (hasOutOfBand)
        {
            uint num6 = fwvu.cios().apsx(prefixBits);
            list.Add(new tat.tav(num6, 0u));
        }

        table = new tat(list);
        table.fabl();
    }

    internal tat GetTable()
    {
        return table;
    }
}
