/*
 * Wraps a 64-bit flag block in a BitArray and exposes selected bits as read-only boolean
 * accessors.
 */
using System.Collections;

internal sealed class FlagSet
{
    /// <summary>
    /// BitArray numbers bits from the least significant bit of byte 0, so index n is bit n % 8 of
    /// byte n / 8; for example IsFlag33 reads mask 0x02 of byte 4.
    /// </summary>
    private BitArray bits;

    public FlagSet(byte[] data)
    {
        // Only an array of exactly 8 bytes is used; any other length, including empty, yields 64
        // cleared bits, so every accessor returns false.
        this.bits = data.Length != 8 ? new BitArray(new byte[8]) : new BitArray(data);
    }

    public bool IsFlag0()
    {
        return this.bits[0];
    }

    public bool IsFlag1()
    {
        return this.bits[1];
    }

    public bool IsFlag2()
    {
        return this.bits[2];
    }

    public bool IsFlag27()
    {
        return this.bits[27];
    }

    public bool IsFlag28()
    {
        return this.bits[28];
    }

    public bool IsFlag29()
    {
        return this.bits[29];
    }

    public bool IsFlag33()
    {
        return this.bits[33];
    }

    public bool IsFlag34()
    {
        return this.bits[34];
    }

    public bool IsFlag35()
    {
        return this.bits[35];
    }

    public bool IsFlag36()
    {
        return this.bits[36];
    }

    public bool IsFlag37()
    {
        return this.bits[37];
    }

    public bool IsFlag38()
    {
        return this.bits[38];
    }

    public bool IsFlag39()
    {
        return this.bits[39];
    }

    public bool IsFlag40()
    {
        return this.bits[40];
    }

    public bool IsFlag41()
    {
        return this.bits[41];
    }

    public bool IsFlag42()
    {
        return this.bits[42];
    }

    public bool IsFlag63()
    {
        return this.bits[63];
    }
}
