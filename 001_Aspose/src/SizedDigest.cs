/*
 * Digest-style stream that accepts only 128 or 256 as its bit length. Its default output length,
 * Position, is outputBits >> 2 bytes (32 for 128, 64 for 256). ReadBytes and ReadBlock go through
 * WriteBlock and then Flush, and ApplyPadding merges leftover bits with a fixed four-bit suffix
 * before the same hand-off.
 */
using System;

internal class SizedDigest : DigestBase, IBlockStream, IByteStream
{
    public SizedDigest() : this(128)
    {
    }

    public SizedDigest(int c) : base(ValidateBitLength(c))
    {
    }

    public SizedDigest(SizedDigest c) : base((DigestBase)c)
    {
    }

    private static int ValidateBitLength(int c)
    {
        // Any other size throws ArgumentException with the rejected value in its message.
        if (c == 128 || c == 256)
        {
            return c;
        }

        throw new System.ArgumentException(c.ToString() + StringTable.Get(-301818156), StringTable.Get(-301818315));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ReadText()
    {
        return StringTable.Get(-301818334) + outputBits.ToString();
    }

    public override int Position()
    {
        return outputBits >> 2;
    }

    public override int ReadBytes(byte[] c, int e)
    {
        return ReadBlock(c, e, Position());
    }

    public virtual int ReadBlock(byte[] c, int e, int g)
    {
        ArgumentChecks.CheckRange(c, e, g, StringTable.Get(-301825771));
        int i = WriteBlock(c, e, g);
        Flush();
        return i;
    }

    public virtual int WriteBlock(byte[] c, int e, int g)
    {
        ArgumentChecks.CheckRange(c, e, g, StringTable.Get(-301825771));
        // The four bits of 15 go to AppendBits only while prefixWritten is false; then the buffer
        // is passed as g * 8 bits.
        if (!prefixWritten)
        {
            this.AppendBits(15, 4);
        }

        this.AppendBits(c, e, (long)g << 3);
        return g;
    }

    protected override int PadAndFinish(byte[] c, int e, byte g, int i)
    {
        return ApplyPadding(c, e, Position(), g, i);
    }

    protected virtual int ApplyPadding(byte[] c, int e, int g, byte i, int o)
    {
        if (o < 0 || o > 7)
        {
            throw new System.ArgumentException(StringTable.Get(-301819598), StringTable.Get(-301818338));
        }

        // The low o bits of i are kept, and the four bits of 15 are put above them. Example: o = 3
        // and i = 5 give v = 5 | 120 = 125 and x = 7, sent in one call. With o = 5, x is 9, so a
        // full byte goes first and the last bit follows after the shift.
        int v = i & ((1 << o) - 1) | (15 << o);
        int x = o + 4;
        if (x >= 8)
        {
            this.AppendBits((byte)v);
            x -= 8;
            v >>= 8;
        }

        if (x > 0)
        {
            this.AppendBits(v, x);
        }

        this.AppendBits(c, e, (long)g << 3);
        Flush();
        return g;
    }

    public override CounterModeCipher Clone()
    {
        return new SizedDigest(this);
    }
}
