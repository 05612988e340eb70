/// <summary>
/// Fixed-size helpers over 512-bit blocks held as 16 uint words or 8 ulong words: a multiply and a
/// square built from ArrayUtil2 and BinaryArrayEncoder calls on 8-word halves, plus element-wise
/// XOR, XOR-accumulate, mirrored XOR and clearing routines, most with an offset variant. Lengths
/// are hard-coded, so every array must hold at least offset plus 16 (or 8) elements, or indexing
/// throws IndexOutOfRangeException. The XOR and clear routines allocate nothing and no state is
/// shared between calls. Most XOR loops are unrolled by four, which works because 16 and 8 are both
/// multiples of four.
/// </summary>
internal static class WordArrayOps
{
    /// <summary>
    /// c is addressed at word offsets 0, 8, 16 and 24, so it must have room for 32 words; x and y
    /// are read as low words 0 to 7 and high words 8 to 15.
    /// </summary>
    public static void MultiplyWords(uint[] x, uint[] y, uint[] c)
    {
        ArrayUtil2.bakc(x, y, c);
        ArrayUtil2.bakd(x, 8, y, 8, c, 16);
        // The three bajz calls combine the partial result at offsets 8, 0, 16 and 24, threading
        // carry through t so no overflow between the quarters is lost.
        uint carry = ArrayUtil2.bajz(c, 8, c, 16);
        uint t = carry + ArrayUtil2.bajz(c, 0, c, 8, 0U);
        carry += ArrayUtil2.bajz(c, 24, c, 16, t);
        uint[] u = ArrayUtil2.bajz();
        uint[] v = ArrayUtil2.bajz();
        // mask is true when the two calls over the high and low halves of x and of y return
        // different values; it picks which of the two encoder calls folds the product n into c at
        // word 8.
        bool mask = ArrayUtil2.bakc(x, 8, x, 0, u, 0) != ArrayUtil2.bakc(y, 8, y, 0, v, 0);
        uint[] n = ArrayUtil2.baka();
        ArrayUtil2.bakc(u, v, n);
        carry += (uint)(mask ? (int)BinaryArrayEncoder.avrm(16, n, 0, c, 8) : BinaryArrayEncoder.avrt(16, n, 0, c, 8));
        // The accumulated carry is pushed in from word 24 with a length argument of 32, so it
        // propagates up to the top of c.
        BinaryArrayEncoder.avro(32, carry, c, 24);
    }

    /// <summary>
    /// Follows the same layout as MultiplyWords with one operand: t needs 32 words and takes the
    /// 16-word a split into halves at word 8.
    /// </summary>
    public static void SquareWords(uint[] a, uint[] t)
    {
        ArrayUtil2.baka(a, t);
        ArrayUtil2.bakb(a, 8, t, 16);
        uint c0 = ArrayUtil2.bajz(t, 8, t, 16);
        uint t0 = c0 + ArrayUtil2.bajz(t, 0, t, 8, 0U);
        c0 += ArrayUtil2.bajz(t, 24, t, 16, t0);
        uint[] u = ArrayUtil2.bajz();
        // Only one difference of halves is formed, so no sign comparison is needed and the encoder
        // call always takes the same branch.
        ArrayUtil2.bakc(a, 8, a, 0, u, 0);
        uint[] v = ArrayUtil2.baka();
        ArrayUtil2.baka(u, v);
        c0 += (uint)BinaryArrayEncoder.avrt(16, v, 0, t, 8);
        BinaryArrayEncoder.avro(32, c0, t, 24);
    }

    /// <summary>
    /// Every index is read before it is written, so x and z may be the same array for an in-place
    /// XOR with v.
    /// </summary>
    public static void XorWithWord(uint[] x, uint v, uint[] z)
    {
        for (int k = 0; k < 16; k += 4)
        {
            z[k] = x[k] ^ v;
            z[k + 1] = x[k + 1] ^ v;
            z[k + 2] = x[k + 2] ^ v;
            z[k + 3] = x[k + 3] ^ v;
        }
    }

    public static void XorWordInto(uint[] x, int a, uint v, uint[] z, int b)
    {
        for (int k = 0; k < 16; k += 4)
        {
            z[b + k] = x[a + k] ^ v;
            z[b + k + 1] = x[a + k + 1] ^ v;
            z[b + k + 2] = x[a + k + 2] ^ v;
            z[b + k + 3] = x[a + k + 3] ^ v;
        }
    }

    public static void XorArrays(uint[] x, uint[] y, uint[] z)
    {
        for (int k = 0; k < 16; k += 4)
        {
            z[k] = x[k] ^ y[k];
            z[k + 1] = x[k + 1] ^ y[k + 1];
            z[k + 2] = x[k + 2] ^ y[k + 2];
            z[k + 3] = x[k + 3] ^ y[k + 3];
        }
    }

    /// <summary>
    /// The offsets let a caller work on one 16-word block inside a larger buffer; with a equal to
    /// 5, words 5 to 20 of x are read.
    /// </summary>
    public static void XorArraysAt(uint[] x, int a, uint[] y, int b, uint[] z, int c)
    {
        for (int k = 0; k < 16; k += 4)
        {
            z[c + k] = x[a + k] ^ y[b + k];
            z[c + k + 1] = x[a + k + 1] ^ y[b + k + 1];
            z[c + k + 2] = x[a + k + 2] ^ y[b + k + 2];
            z[c + k + 3] = x[a + k + 3] ^ y[b + k + 3];
        }
    }

    public static void XorWithUlong(ulong[] x, ulong v, ulong[] z)
    {
        for (int k = 0; k < 8; k += 4)
        {
            z[k] = x[k] ^ v;
            z[k + 1] = x[k + 1] ^ v;
            z[k + 2] = x[k + 2] ^ v;
            z[k + 3] = x[k + 3] ^ v;
        }
    }

    public static void XorUlongInto(ulong[] x, int a, ulong v, ulong[] z, int b)
    {
        for (int k = 0; k < 8; k += 4)
        {
            z[b + k] = x[a + k] ^ v;
            z[b + k + 1] = x[a + k + 1] ^ v;
            z[b + k + 2] = x[a + k + 2] ^ v;
            z[b + k + 3] = x[a + k + 3] ^ v;
        }
    }

    public static void XorUlongArrays(ulong[] x, ulong[] y, ulong[] z)
    {
        for (int k = 0; k < 8; k += 4)
        {
            z[k] = x[k] ^ y[k];
            z[k + 1] = x[k + 1] ^ y[k + 1];
            z[k + 2] = x[k + 2] ^ y[k + 2];
            z[k + 3] = x[k + 3] ^ y[k + 3];
        }
    }

    public static void XorUlongArraysAt(ulong[] x, int a, ulong[] y, int b, ulong[] z, int c)
    {
        for (int k = 0; k < 8; k += 4)
        {
            z[c + k] = x[a + k] ^ y[b + k];
            z[c + k + 1] = x[a + k + 1] ^ y[b + k + 1];
            z[c + k + 2] = x[a + k + 2] ^ y[b + k + 2];
            z[c + k + 3] = x[a + k + 3] ^ y[b + k + 3];
        }
    }

    /// <summary>
    /// Adds the XOR of x and y into z instead of overwriting it, so z must already hold a value.
    /// </summary>
    public static void XorAccumulate(uint[] x, uint[] y, uint[] z)
    {
        for (int k = 0; k < 16; k += 4)
        {
            z[k] ^= x[k] ^ y[k];
            z[k + 1] ^= x[k + 1] ^ y[k + 1];
            z[k + 2] ^= x[k + 2] ^ y[k + 2];
            z[k + 3] ^= x[k + 3] ^ y[k + 3];
        }
    }

    public static void XorAccumulateAt(uint[] x, int a, uint[] y, int b, uint[] z, int c)
    {
        for (int k = 0; k < 16; k += 4)
        {
            z[c + k] ^= x[a + k] ^ y[b + k];
            z[c + k + 1] ^= x[a + k + 1] ^ y[b + k + 1];
            z[c + k + 2] ^= x[a + k + 2] ^ y[b + k + 2];
            z[c + k + 3] ^= x[a + k + 3] ^ y[b + k + 3];
        }
    }

    public static void XorUlongAccumulate(ulong[] x, ulong[] y, ulong[] z)
    {
        for (int k = 0; k < 8; k += 4)
        {
            z[k] ^= x[k] ^ y[k];
            z[k + 1] ^= x[k + 1] ^ y[k + 1];
            z[k + 2] ^= x[k + 2] ^ y[k + 2];
            z[k + 3] ^= x[k + 3] ^ y[k + 3];
        }
    }

    public static void XorUlongAccumulateAt(ulong[] x, int a, ulong[] y, int b, ulong[] z, int c)
    {
        for (int k = 0; k < 8; k += 4)
        {
            z[c + k] ^= x[a + k] ^ y[b + k];
            z[c + k + 1] ^= x[a + k + 1] ^ y[b + k + 1];
            z[c + k + 2] ^= x[a + k + 2] ^ y[b + k + 2];
            z[c + k + 3] ^= x[a + k + 3] ^ y[b + k + 3];
        }
    }

    /// <summary>
    /// The first argument is the source and the second is changed, which is the reverse of the
    /// argument order in XorAccumulate.
    /// </summary>
    public static void XorInPlace(uint[] x, uint[] y)
    {
        for (int k = 0; k < 16; k += 4)
        {
            y[k] ^= x[k];
            y[k + 1] ^= x[k + 1];
            y[k + 2] ^= x[k + 2];
            y[k + 3] ^= x[k + 3];
        }
    }

    public static void XorInPlaceAt(uint[] x, int a, uint[] b, int c)
    {
        for (int k = 0; k < 16; k += 4)
        {
            b[c + k] ^= x[a + k];
            b[c + k + 1] ^= x[a + k + 1];
            b[c + k + 2] ^= x[a + k + 2];
            b[c + k + 3] ^= x[a + k + 3];
        }
    }

    public static void XorUlongInPlace(ulong[] x, ulong[] y)
    {
        for (int k = 0; k < 8; k += 4)
        {
            y[k] ^= x[k];
            y[k + 1] ^= x[k + 1];
            y[k + 2] ^= x[k + 2];
            y[k + 3] ^= x[k + 3];
        }
    }

    public static void XorUlongInPlaceAt(ulong[] x, int a, ulong[] b, int c)
    {
        for (int k = 0; k < 8; k += 4)
        {
            b[c + k] ^= x[a + k];
            b[c + k + 1] ^= x[a + k + 1];
            b[c + k + 2] ^= x[a + k + 2];
            b[c + k + 3] ^= x[a + k + 3];
        }
    }

    /// <summary>
    /// After the call both arrays hold x XOR y, so the original contents of each are lost.
    /// </summary>
    public static void XorToBoth(uint[] x, uint[] y)
    {
        for (int k = 0; k < 16; k++)
        {
            uint t = x[k] ^ y[k];
            x[k] = t;
            y[k] = t;
        }
    }

    public static void XorToBothAt(uint[] x, int a, uint[] b, int c)
    {
        for (int k = 0; k < 16; k++)
        {
            uint t = x[a + k] ^ b[c + k];
            x[a + k] = t;
            b[c + k] = t;
        }
    }

    public static void XorUlongToBoth(ulong[] x, ulong[] y)
    {
        for (int k = 0; k < 8; k++)
        {
            ulong t = x[k] ^ y[k];
            x[k] = t;
            y[k] = t;
        }
    }

    public static void XorUlongToBothAt(ulong[] x, int a, ulong[] b, int c)
    {
        for (int k = 0; k < 8; k++)
        {
            ulong t = x[a + k] ^ b[c + k];
            x[a + k] = t;
            b[c + k] = t;
        }
    }

    public static void ClearWords(uint[] x)
    {
        for (int k = 0; k < 16; k++)
        {
            x[k] = 0U;
        }
    }

    /// <summary>
    /// Zeroes words v to v plus 15; words outside that range are left as they were.
    /// </summary>
    public static void ClearWordsAt(uint[] x, int v)
    {
        for (int k = 0; k < 16; k++)
        {
            x[v + k] = 0U;
        }
    }

    public static void ClearUlongs(ulong[] x)
    {
        for (int k = 0; k < 8; k++)
        {
            x[k] = 0UL;
        }
    }

    public static void ClearUlongsAt(ulong[] x, int v)
    {
        for (int k = 0; k < 8; k++)
        {
            x[v + k] = 0UL;
        }
    }
}
