/// <summary>
/// Exposes chosen bits of an eight-byte flag value as boolean queries. BitArray numbers bits from
/// the least significant bit of the first byte, so bit 0 is the low bit of byte 0, bit 33 is bit 1
/// of byte 4, and bit 63 is the high bit of byte 7. An array of any other length is replaced by
/// eight zero bytes, so every query then returns false.
/// </summary>
internal sealed class FlagBits
{
    private System.Collections.BitArray bits;

    public FlagBits(byte[] flag)
    {
        if (flag.Length != 8)
            bits = new System.Collections.BitArray(new byte[8]);
        else
            bits = new System.Collections.BitArray(flag);
    }

    public bool IsBit0()
    {
        return bits[0];
    }

    public bool IsBit1()
    {
        return bits[1];
    }

    public bool IsBit2()
    {
        return bits[2];
    }

    public bool IsBit27()
    {
        return bits[27];
    }

    public bool IsBit28()
    {
        return bits[28];
    }

    public bool IsBit29()
    {
        return bits[29];
    }

    public bool IsBit33()
    {
        return bits[33];
    }

    public bool IsBit34()
    {
        return bits[34];
    }

    public bool IsBit35()
    {
        return bits[35];
    }

    public bool IsBit36()
    {
        return bits[36];
    }

    public bool IsBit37()
    {
        return bits[37];
    }

    public bool IsBit38()
    {
        return bits[38];
    }

    public bool IsBit39()
    {
        return bits[39];
    }

    public bool IsBit40()
    {
        return bits[40];
    }

    public bool IsBit41()
    {
        return bits[41];
    }

    public bool IsBit42()
    {
        return bits[42];
    }

    public bool IsBit63()
    {
        return bits[63];
    }

}
