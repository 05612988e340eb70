/*
 * Packs object properties into a fixed-layout binary record and supplies 128-bit arithmetic on
 * pairs of 64-bit words. HeaderRecord2 fills its inherited buffer syg and sets syh to 397 in one
 * constructor pass, moving a running offset past each field. StateCodec keeps each value as a
 * KeyState of Low and High words, converts it to and from 16-byte blocks and adds by XOR. Its
 * multiply and shift methods fold overflow bits back into the low words, so every result stays two
 * words long.
 */
using System;
using Aspose.Cells;

internal sealed class HeaderRecord2 : RecordBase
{
    internal HeaderRecord2(ObjectProperties properties)
    {
        // Six 4-byte integers, 16 bytes from ToByteArray, 2 bytes and a 4-byte flag word fill the
        // first 46 bytes. The remaining 4 bytes plus two per character of bwbl are left for the
        // string, so a 5-character bwbl gives a 60-byte buffer.
        int length = 50 + properties.bwbl.Length * 2;
        this.syg = new byte[length];
        this.syh = 397;
        int num = 0;
        Array.Copy(BitConverter.GetBytes(properties.bwbe), 0, this.syg, num, 4);
        num += 4;
        // The second and fourth words store sums instead of the raw bwbg and bwbh: with bwbe 10
        // and bwbg 5, the bytes hold 10 and then 15.
        Array.Copy(BitConverter.GetBytes(properties.bwbg + properties.bwbe), 0, this.syg, num, 4);
        num += 4;
        Array.Copy(BitConverter.GetBytes(properties.bwbf), 0, this.syg, num, 4);
        num += 4;
        Array.Copy(BitConverter.GetBytes(properties.bwbh + properties.bwbf), 0, this.syg, num, 4);
        num += 4;
        Array.Copy(BitConverter.GetBytes(properties.bwbc), 0, this.syg, num, 4);
        num += 4;
        Array.Copy(BitConverter.GetBytes(properties.bwbj), 0, this.syg, num, 4);
        num += 4;
        Array.Copy(properties.bwbd.ToByteArray(), 0, this.syg, num, 16);
        num += 16;
        // Only the first two bytes of bwbk's BitConverter form are written.
        Array.Copy(BitConverter.GetBytes(properties.bwbk), 0, this.syg, num, 2);
        num += 2;
        // Each boolean gets its own bit, from 1 up to 65536. bwbo maps 2 to no bit, 1 to 128 and
        // anything else to 256, and bwbr maps its default to no bit, Placeholders to 512 and
        // anything else to 1024. With only bwbz and bwbp true, bwbo equal to 1 and bwbr at its
        // default, the word is 1 | 4 | 128 = 133.
        int value = 0 | (properties.bwbz() ? 1 : 0) | (properties.bwcb() ? 2 : 0) | (properties.bwbp() ? 4 : 0) | (properties.bwbq() ? 8 : 0) | (properties.bwca() ? 16 : 0) | (properties.bwbm() ? 32 : 0) | (properties.bwbn() ? 64 : 0) | (((ImageDisplayMode)2 != properties.bwbo()) ? (((ImageDisplayMode)1 != properties.bwbo()) ? 256 : 128) : 0) | ((properties.bwbr() != default(ShapeDisplayType)) ? ((properties.bwbr() == ShapeDisplayType.Placeholders) ? 512 : 1024) : 0) | (properties.bwbs() ? 2048 : 0) | (properties.bwbt() ? 4096 : 0) | (properties.bwbv() ? 8192 : 0) | (properties.bwbw() ? 16384 : 0) | (properties.bwbx() ? 32768 : 0) | (properties.bwby() ? 65536 : 0);
        Array.Copy(BitConverter.GetBytes(value), 0, this.syg, num, 4);
        num += 4;
        // The string goes last, starting at offset 46.
        num = BinaryRecordCodec.WriteEmptyableString(this.syg, num, properties.bwbl);
    }
}

internal static class StateCodec
{
    internal static void SetOneElement(out StateCodec.KeyState x)
    {
        x.Low = 9223372036854775808UL;
        x.High = 0UL;
    }

    internal static void WriteElement(ulong low, ulong high, byte[] output)
    {
        ByteConverter2.bujj(low, output, 0);
        ByteConverter2.bujj(high, output, 8);
    }

    internal static void StoreElement(ref StateCodec.KeyState x, byte[] output)
    {
        StateCodec.WriteElement(x.Low, x.High, output);
    }

    internal static void LoadElement(byte[] input, out StateCodec.KeyState x)
    {
        x.Low = ByteConverter2.bujp(input, 0);
        x.High = ByteConverter2.bujp(input, 8);
    }

    /// <summary>
    /// The arithmetic shift turns Low's top bit into an all-ones or all-zero mask. When the bit is
    /// set, a constant is XORed into Low, and both words then shift left by one, with High's top
    /// bit entering Low and the negated mask, 1 or 0, entering High's bottom bit.
    /// </summary>
    internal static void MultiplyByX(ref StateCodec.KeyState x, out StateCodec.KeyState result)
    {
        ulong low = x.Low;
        ulong high = x.High;
        ulong mask = (ulong)((long)(low & 9223372036854775808UL) >> 63);
        low ^= (mask & 16212958658533785600UL);
        result.Low = ((low << 1) ^ (high >> 63));
        result.High = ((high << 1) ^ (ulong)(-(long)mask));
    }

    /// <summary>
    /// Overwrites x with the product of the two 16-byte blocks; y is only read.
    /// </summary>
    internal static void MultiplyBlocks(byte[] x, byte[] y)
    {
        StateCodec.KeyState a;
        StateCodec.LoadElement(x, out a);
        StateCodec.KeyState b;
        StateCodec.LoadElement(y, out b);
        StateCodec.MultiplyElements(ref a, ref b);
        StateCodec.StoreElement(ref a, x);
    }

    /// <summary>
    /// Works Karatsuba-style: the low-by-low, high-by-high and sum-by-sum products each come in two
    /// halves, one from bit-reversed operands reversed back and one from the plain operands shifted
    /// left by one.
    /// </summary>
    internal static void MultiplyElements(ref StateCodec.KeyState x, ref StateCodec.KeyState y)
    {
        ulong x0 = x.Low;
        ulong x1 = x.High;
        ulong y0 = y.Low;
        ulong y1 = y.High;
        ulong z0;
        ulong x0r = BitRotator.Reverse(x0);
        ulong x1r = BitRotator.Reverse(x1);
        ulong y0r = BitRotator.Reverse(y0);
        ulong y1r = BitRotator.Reverse(y1);
        ulong p0 = BitRotator.Reverse(StateCodec.CarrylessMultiply(x0r, y0r));
        ulong p1 = StateCodec.CarrylessMultiply(x0, y0) << 1;
        ulong p2 = BitRotator.Reverse(StateCodec.CarrylessMultiply(x1r, y1r));
        ulong p3 = StateCodec.CarrylessMultiply(x1, y1) << 1;
        ulong p4 = BitRotator.Reverse(StateCodec.CarrylessMultiply(x0r ^ x1r, y0r ^ y1r));
        ulong p5 = StateCodec.CarrylessMultiply(x0 ^ x1, y0 ^ y1) << 1;
        z0 = p0;
        ulong z1 = p1 ^ p0 ^ p2 ^ p4;
        ulong z2 = p2 ^ p1 ^ p3 ^ p5;
        ulong z3 = p3;
        // Folds z3 and then z2 into the lower words with right shifts of 1, 2 and 7 and matching
        // left shifts, so the four-word product fits back into x.
        z1 ^= (z3 ^ z3 >> 1 ^ z3 >> 2 ^ z3 >> 7);
        z2 ^= (z3 << 62 ^ z3 << 57);
        z0 ^= (z2 ^ z2 >> 1 ^ z2 >> 2 ^ z2 >> 7);
        z1 ^= (z2 << 63 ^ z2 << 62 ^ z2 << 57);
        x.Low = z0;
        x.High = z1;
    }

    /// <summary>
    /// Both words shift right by 7, with Low's bottom 7 bits moving into High's top. High's bottom
    /// bits are folded back into Low with the same 1, 2, 7 pattern; the 8- and 16-bit versions
    /// follow this scheme, and ShiftRight8Into leaves x unchanged.
    /// </summary>
    internal static void ShiftRight7(ref StateCodec.KeyState x)
    {
        ulong low = x.Low;
        ulong high = x.High;
        ulong carry = high << 57;
        x.Low = (low >> 7 ^ carry ^ carry >> 1 ^ carry >> 2 ^ carry >> 7);
        x.High = (high >> 7 ^ low << 57);
    }

    internal static void ShiftRight8(ref StateCodec.KeyState x)
    {
        ulong low = x.Low;
        ulong high = x.High;
        ulong carry = high << 56;
        x.Low = (low >> 8 ^ carry ^ carry >> 1 ^ carry >> 2 ^ carry >> 7);
        x.High = (high >> 8 ^ low << 56);
    }

    internal static void ShiftRight8Into(ref StateCodec.KeyState x, out StateCodec.KeyState result)
    {
        ulong low = x.Low;
        ulong high = x.High;
        ulong carry = high << 56;
        result.Low = (low >> 8 ^ carry ^ carry >> 1 ^ carry >> 2 ^ carry >> 7);
        result.High = (high >> 8 ^ low << 56);
    }

    internal static void ShiftRight16(ref StateCodec.KeyState x)
    {
        ulong low = x.Low;
        ulong high = x.High;
        ulong carry = high << 48;
        x.Low = (low >> 16 ^ carry ^ carry >> 1 ^ carry >> 2 ^ carry >> 7);
        x.High = (high >> 16 ^ low << 48);
    }

    /// <summary>
    /// ShiftReducer.SplitUnspread splits each word into two, and the four words are folded as in
    /// MultiplyElements.
    /// </summary>
    internal static void SquareElement(ref StateCodec.KeyState x)
    {
        ulong low = x.Low;
        ulong high = x.High;
        ulong z0;
        ulong z1 = ShiftReducer.SplitUnspread(low, out z0);
        ulong z2;
        ulong z3 = ShiftReducer.SplitUnspread(high, out z2);
        ulong r1 = z1 ^ z3 ^ z3 >> 1 ^ z3 >> 2 ^ z3 >> 7;
        ulong r2 = z2 ^ (z3 << 62 ^ z3 << 57);
        x.Low = (z0 ^ (r2 ^ r2 >> 1 ^ r2 >> 2 ^ r2 >> 7));
        x.High = (r1 ^ (z2 << 62 ^ z2 << 57));
    }

    /// <summary>
    /// Both arrays need at least 16 bytes, handled four per pass.
    /// </summary>
    internal static void XorBlock16(byte[] x, byte[] y)
    {
        int num = 0;
        do
        {
            x[num] ^= y[num]; num++;
            x[num] ^= y[num]; num++;
            x[num] ^= y[num]; num++;
            x[num] ^= y[num]; num++;
        }
        while (num < 16);
    }

    internal static void XorBlockAt(byte[] x, byte[] y, int offset)
    {
        int num = 0;
        do
        {
            x[num] ^= y[offset + num]; num++;
            x[num] ^= y[offset + num]; num++;
            x[num] ^= y[offset + num]; num++;
            x[num] ^= y[offset + num]; num++;
        }
        while (num < 16);
    }

    /// <summary>
    /// Walks from count - 1 down to 0, so a count of zero or less changes nothing.
    /// </summary>
    internal static void XorRange(byte[] x, byte[] y, int offset, int count)
    {
        while (--count >= 0)
        {
            x[count] ^= y[offset + count];
        }
    }

    internal static void XorRangeAt(byte[] x, int xOffset, byte[] y, int yOffset, int count)
    {
        while (--count >= 0)
        {
            x[xOffset + count] ^= y[yOffset + count];
        }
    }

    internal static void XorInto(ref StateCodec.KeyState x, ref StateCodec.KeyState y)
    {
        x.Low ^= y.Low;
        x.High ^= y.High;
    }

    internal static void XorElements(ref StateCodec.KeyState x, ref StateCodec.KeyState y, out StateCodec.KeyState result)
    {
        result.Low = x.Low ^ y.Low;
        result.High = x.High ^ y.High;
    }

    /// <summary>
    /// Splits each operand into four bit groups with fixed masks and multiplies each pair with
    /// ordinary integer multiplication. Only the bits of each result's own group are kept, which
    /// discards the carries that spill into the other groups.
    /// </summary>
    private static ulong CarrylessMultiply(ulong x, ulong y)
    {
        ulong x0 = x & 1229782938247303441UL;
        ulong x1 = x & 2459565876494606882UL;
        ulong x2 = x & 4919131752989213764UL;
        ulong x3 = x & 9838263505978427528UL;
        ulong y0 = y & 1229782938247303441UL;
        ulong y1 = y & 2459565876494606882UL;
        ulong y2 = y & 4919131752989213764UL;
        ulong y3 = y & 9838263505978427528UL;
        ulong z0 = x0 * y0 ^ x1 * y3 ^ x2 * y2 ^ x3 * y1;
        ulong z1 = x0 * y1 ^ x1 * y0 ^ x2 * y3 ^ x3 * y2;
        ulong z2 = x0 * y2 ^ x1 * y1 ^ x2 * y0 ^ x3 * y3;
        ulong z3 = x0 * y3 ^ x1 * y2 ^ x2 * y1 ^ x3 * y0;
        z0 &= 1229782938247303441UL;
        z1 &= 2459565876494606882UL;
        z2 &= 4919131752989213764UL;
        z3 &= 9838263505978427528UL;
        return z0 | z1 | z2 | z3;
    }

    /// <summary>
    /// WriteElement and LoadElement place Low in bytes 0 to 7 and High in bytes 8 to 15.
    /// </summary>
    internal struct KeyState
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal ulong Low;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal ulong High;
    }
}
