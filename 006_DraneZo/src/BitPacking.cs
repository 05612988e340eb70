/*
 * Converts between byte arrays and arrays holding one bit per byte (values 0 or 1), and reshapes
 * such bit grids. BytesToBitsFrom expands bytes high bit first, optionally skipping leading bytes.
 * The PackBits overloads, PackPairs and PackTriplets fold rows of bits back into bytes, padding
 * each row with zero bits to a byte boundary. ScaleBits and TileBytes stretch or repeat rows,
 * RepeatPattern widens rows to a multiple of 32 bits, and PadChannels turns per-row channel planes
 * into interleaved pixels. The composed helpers ScaleAndPack, BytesToNibbles, BytesToTriplets and
 * InterleaveAndPack each expand to bits first and pack afterwards.
 */
using System;
using System.IO.Compression;
using System.Text;

internal sealed class BitPacking
{
    /// <summary>
    /// Packs c rows of b entries, stored row after row, into bytes high bit first, with each row
    /// starting on a fresh byte. The entries must be 0 or 1, because each one is appended as its
    /// decimal text and the 8-character string is parsed in base 2.
    /// </summary>
    public static byte[] PackBits(byte[] a, int b, int c)
    {
        if (a.Length != b*c)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581193174));
        }

        // num is the number of bytes per row, b/8 rounded up: b=10 gives 1, then 2 because 8 < 10.
        int num = b/8;
        if (num*8 < b)
        {
            num = num + 1;
        }
        byte[] result = new byte[num*c];

        int num2, num3, num4, num6;
        // This is true only when b is a multiple of 8, so every row fills its bytes exactly and no
        // padding is needed.
        if (num == b/8)
        {
            for (num3 = 0; num3 < a.Length; num3 += b)
            {
                for (num4 = 0; num4 < b; num4 += 8)
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    for (num6 = 0; num6 < 8; num6++)
                    {
                        stringBuilder.Append(a[num3 + num4 + num6]);
                    }
                    // Row num3/b starts at byte (num3/b)*num, and num4/8 is the byte within that
                    // row.
                    result[num3/b*num + num4/8] = Convert.ToByte(stringBuilder.ToString(), 2);
                }
            }
        }
        else
        {
            // When b is not a multiple of 8, the last byte of each row gets zero bits past
            // position b. For b=10, entries 8 and 9 of a row become the top two bits of its second
            // byte, followed by six zeros.
            for (num2 = 0; num2 < a.Length; num2 += b)
            {
                for (num3 = 0; num3 < b; num3 += 8)
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    for (num4 = num3; num4 < num3 + 8; num4++)
                    {
                        stringBuilder.Append(num4 < b ? a[num2 + num4] : (byte)0);
                    }
                    result[num2/b*num + num3/8] = Convert.ToByte(stringBuilder.ToString(), 2);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the smallest n ≥ 1 for which a*n is a multiple of 32, which also satisfies the
    /// multiple-of-8 test. For example, a=12 gives 8, since 96 is the first multiple of 12
    /// divisible by 32.
    /// </summary>
    private static int FindRepeatFactor(int a)
    {
        int num = 1;
        while (a*num%8 != 0 || a*num%32 != 0)
        {
            num++;
        }
        return num;
    }

    /// <summary>
    /// Parses a string of '0' and '1' characters eight at a time into bytes, with the first
    /// character as the high bit. A length that is not a multiple of 8 throws.
    /// </summary>
    private static byte[] BitStringToBytes(StringBuilder a)
    {
        if (a.Length%8 != 0)
        {
            throw new Exception(StringDecoder2.GetString(1581193094));
        }
        byte[] ret = new byte[a.Length/8];
        for (int i = 0; i < ret.Length; i++)
        {
            ret[i] = Convert.ToByte(a.ToString(i*8, 8), 2);
        }
        return ret;
    }

    /// <summary>
    /// Repeats each b-bit row of a num3 times across, so each row is num3*b bits, a multiple of 32,
    /// and packs it. It then stacks the whole packed block num3 times down. It returns the bytes
    /// and the new row count num3*c. For example, b=12 and c=2 give num3=8, 12-byte rows, and a
    /// 24-byte block copied 8 times into 192 bytes, with 16 rows.
    /// </summary>
    public static object[] RepeatPattern(byte[] a, int b, int c)
    {
        int num, num2;
        int num3 = FindRepeatFactor(b);
        num = num3*b;
        byte[] array2 = new byte[num/8*(num3*c)];
        byte[] array = new byte[num/8*c];
        for (num2 = 0; num2 < num*c; num2 += num)
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < num; i += b)
            {
                for (int j = 0; j < b; j++)
                {
                    // num2/num3 equals row*b, so every repeat reads entry j of the same source
                    // row.
                    stringBuilder.Append(a[num2/num3 + j]);
                }
            }
            byte[] array3 = BitStringToBytes(stringBuilder);
            // num2/8 equals row*num/8, the byte offset of this row inside the single block.
            Array.Copy(array3, 0, array, num2/8, array3.Length);
        }
        // array2 was sized for exactly num3 copies of the block placed back to back.
        for (int k = 0; k < num3; k++)
        {
            Array.Copy(array, 0, array2, k*array.Length, array.Length);
        }
        return new object[2]
        {
            array2, num3*c
        };
    }

    /// <summary>
    /// Works like the two-argument PackBits, but each of the c rows holds b groups of d entries,
    /// that is b*d entries. a must hold exactly b*c*d entries.
    /// </summary>
    public static byte[] PackBits(byte[] a, int b, int c, int d)
    {
        if (a.Length != b*c*d)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581193174));
        }

        // num becomes b*d/8 rounded up. It is raised only when b*d is not a multiple of 8, because
        // only then is num*8 < b*d and so num*8/d < b. For b=4 and d=3, the 12-bit row needs 2
        // bytes.
        int num = d*b/8;
        if (num*8/d < b)
        {
            num = num + 1;
        }
        byte[] result = new byte[num*c];

        int num2, num3, num4, num6, num7;
        // The whole-byte branch reads every entry of each d*b-wide row.
        if (num == d*b/8)
        {
            for (num3 = 0; num3 < a.Length; num3 += b*d)
            {
                for (num4 = 0; num4 < b*d; num4 += 8)
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    for (num6 = 0; num6 < 8; num6++)
                    {
                        stringBuilder.Append(a[num3 + num4 + num6]);
                    }
                    result[num3/(b*d)*num + num4/8] = Convert.ToByte(stringBuilder.ToString(), 2);
                }
            }
        }
        else
        {
            // In the padded branch, each 8-bit chunk copies the entries left in the row and then
            // fills up to 8 with zeros. With b*d = 12, the second byte takes entries 8 to 11 and
            // then four zero bits.
            for (num2 = 0; num2 < a.Length; num2 += b*d)
            {
                for (num3 = 0; num3 < b*d; num3 += 8)
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    for (num4 = num3; num4 < Math.Min(num3 + 8, b*d); num4++)
                    {
                        stringBuilder.Append(a[num2 + num4]);
                    }
                    for (num7 = num4 - num3; num7 < 8; num7++)
                    {
                        stringBuilder.Append((byte)0);
                    }
                    result[num2/(b*d)*num + num3/8] = (byte)Convert.ToInt32(stringBuilder.ToString(), 2);
                }
            }
        }
        return result;
    }

    public static byte[] BytesToBits(byte[] a)
    {
        return BytesToBitsFrom(a, 0);
    }

    /// <summary>
    /// Expands each byte from index b onward into 8 entries of 0 or 1, high bit first, giving
    /// (a.Length-b)*8 entries. A b larger than a.Length gives a negative array size and throws.
    /// </summary>
    public static byte[] BytesToBitsFrom(byte[] a, int b)
    {
        int num, num2;
        byte[] array = new byte[(a.Length - b)*8];
        num = 0;
        for (num2 = b; num2 < a.Length; num2++)
        {
            int num3;
            // Convert.ToString drops leading zeros, so the missing ones are written first: 5 gives
            // "101" and becomes 0,0,0,0,0,1,0,1.
            string text = Convert.ToString(a[num2]&255, 2);
            for (num3 = 0; num3 < 8 - text.Length; num3++)
            {
                array[num++] = 0;
            }
            var array2 = text.ToCharArray();
            foreach (char c in array2)
            {
                array[num++] = (byte)char.GetNumericValue(c);
            }
        }
        return array;
    }

    /// <summary>
    /// Stretches or shrinks a grid of c rows of bits by factor d across and e down, producing
    /// a.Length*d*e entries. If that length is not divisible by both b*d and c*e, the input is
    /// returned unscaled. Factors of 1 or more repeat entries or rows. Factors below 1 keep every
    /// (1/d)-th entry or every (1/e)-th row. For example, 8 bits with b=4, c=2 and d=e=2 give 32
    /// bits: each row becomes 8 bits and is written twice.
    /// </summary>
    public static byte[] ScaleBits(byte[] a, int b, int c, float d, float e)
    {
        int num = (int)(a.Length*d*e);
        if (num%(b*d) != 0f || num%(c*e) != 0f)
        {
            return a;
        }
        byte[] array = new byte[num];
        // b is recomputed from the input as entries per row; the caller's b only took part in the
        // size check above.
        b = a.Length/c;
        if (e >= 1f)
        {
            for (int i = 0; i < c; i++)
            {
                byte[] array2 = new byte[(int)(b*d)];
                if (d >= 1f)
                {
                    for (int j = 0; j < b; j++)
                    {
                        for (int k = 0; k < d; k++)
                        {
                            array2[(int)(j*d) + k] = a[i*b + j];
                        }
                    }
                }
                else
                {
                    // To shrink across, with d=0.5 every second entry j is placed at j/2.
                    for (int j = 0; j < b; j += (int)(1f/d))
                    {
                        array2[(int)(j*d)] = a[i*b + j];
                    }
                }
                for (int l = 0; l < e; l++)
                {
                    // Writes the stretched row e times back to back, starting where source row i
                    // begins in the scaled grid.
                    Array.Copy(array2, 0, array, (int)(i*b*d*e) + (int)(l*b*d), array2.Length);
                }
            }
        }
        else
        {
            // To shrink down, only every (1/e)-th row is kept and it is placed at row i*e. With
            // e=0.5, rows 0, 2 and 4 land at rows 0, 1 and 2.
            for (int i = 0; i < c; i += (int)(1f/e))
            {
                byte[] array2 = new byte[(int)(b*d)];
                if (d >= 1f)
                {
                    for (int j = 0; j < b; j++)
                    {
                        for (int m = 0; m < d; m++)
                        {
                            array2[(int)(j*d) + m] = a[i*b + j];
                        }
                    }
                }
                else
                {
                    for (int n = 0; n < b; n += (int)(1f/d))
                    {
                        array2[(int)(n*d)] = a[i*b + n];
                    }
                }
                Array.Copy(array2, 0, array, (int)(i*b*d*e), array2.Length);
            }
        }
        return array;
    }

    /// <summary>
    /// Expands a to bits, scales them, and packs rows of b*d bits into c*e rows. When the scaled
    /// length does not divide by both, the original bytes a are returned, not bits.
    /// </summary>
    public static byte[] ScaleAndPack(byte[] a, int b, int c, float d, float e)
    {
        byte[] array = BytesToBits(a);
        array = ScaleBits(array, b, c, d, e);
        int num = array.Length;
        if (num%(b*d) != 0f || num%(c*e) != 0f)
        {
            return a;
        }
        return PackBits(array, (int)(b*d), (int)(c*e));
    }

    /// <summary>
    /// Repeats a grid of c rows of b bytes d times across and d times down. Each row is copied d
    /// times side by side, and the widened block of c rows is written d times. For example, b=2,
    /// c=1 and d=2 turn [x,y] into [x,y,x,y,x,y,x,y].
    /// </summary>
    internal static byte[] TileBytes(byte[] a, int b, int c, int d)
    {
        byte[] array = new byte[b*d*(c*d)];
        for (int i = 0; i < d; i++)
        {
            for (int j = 0; j < c; j++)
            {
                for (int k = 0; k < d; k++)
                {
                    Array.Copy(a, j*b, array, i*c*b*d + j*b*d + k*b, b);
                }
            }
        }
        return array;
    }

    /// <summary>
    /// Packs each four entries into one byte as two 2-bit values, each in the low half of its own
    /// nibble (00ab00cd). For example, entries 1,0,1,1 become 00100011, which is 35. The result has
    /// a.Length/4 bytes, b/4 for each row of b entries.
    /// </summary>
    private static byte[] PackPairs(byte[] a, int b)
    {
        byte[] array = new byte[a.Length/4];
        int num = b/4;
        for (int i = 0; i < a.Length; i += b)
        {
            for (int j = 0; j < b; j += 4)
            {
                StringBuilder stringBuilder = new StringBuilder();
                for (int k = 0; k < 4; k += 2)
                {
                    stringBuilder.Append('0');
                    stringBuilder.Append('0');
                    stringBuilder.Append(a[i + j + k]);
                    stringBuilder.Append(a[i + j + k + 1]);
                }
                array[i/b*num + j/4] = Convert.ToByte(stringBuilder.ToString(), 2);
            }
        }
        return array;
    }

    /// <summary>
    /// Packs each six entries into a byte as two 3-bit values, each preceded by a zero bit
    /// (0abc0def). For example, entries 1,0,1,0,1,1 become 01010011, which is 83. Each row of 3*b
    /// entries yields 4*b/8 = b/2 bytes, and the length must be a multiple of 6.
    /// </summary>
    internal static byte[] PackTriplets(byte[] a, int b)
    {
        if (a.Length%6 > 0)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581192781));
        }
        byte[] array = new byte[a.Length/6];
        int num = 4*b/8;
        for (int i = 0; i < a.Length; i += b*3)
        {
            for (int j = 0; j < b*3; j += 6)
            {
                StringBuilder stringBuilder = new StringBuilder();
                for (int k = 0; k < 6; k += 3)
                {
                    stringBuilder.Append('0');
                    stringBuilder.Append(a[i + j + k]);
                    stringBuilder.Append(a[i + j + k + 1]);
                    stringBuilder.Append(a[i + j + k + 2]);
                }
                array[i/(3*b)*num + j/6] = Convert.ToByte(stringBuilder.ToString(), 2);
            }
        }
        return array;
    }

    /// <summary>
    /// Skips b leading bytes, expands the rest to bits, and packs them two to a nibble in rows of c
    /// entries.
    /// </summary>
    internal static byte[] BytesToNibbles(byte[] a, int b, int c)
    {
        return PackPairs(BytesToBitsFrom(a, b), c);
    }

    /// <summary>
    /// Skips b leading bytes, expands the rest to bits, and packs them three to a nibble in rows of
    /// 3*c entries.
    /// </summary>
    internal static byte[] BytesToTriplets(byte[] a, int b, int c)
    {
        return PackTriplets(BytesToBitsFrom(a, b), c);
    }

    /// <summary>
    /// Rearranges c rows of b pixels from planar order into pixel order with e slots per pixel. In
    /// planar order, a row holds channel 0 of all b pixels, then channel 1, and so on. The first
    /// e-d slots of each pixel stay zero and the d channels follow. For example, b=2, c=1, d=1 and
    /// e=2 turn [p0,p1] into [0,p0,0,p1].
    /// </summary>
    private static byte[] PadChannels(byte[] a, int b, int c, int d, int e)
    {
        int num = b*e;
        int num2 = e - d;
        byte[] array = new byte[a.Length + (e - d)*(a.Length/d)];
        for (int i = 0; i < c; i++)
        {
            for (int j = 0; j < b; j++)
            {
                for (int k = 0; k < d; k++)
                {
                    array[i*num + j*e + num2 + k] = a[i*b*d + j + k*b];
                }
            }
        }
        return array;
    }

    /// <summary>
    /// Skips b header bytes and treats the bits as num rows of c pixels with d planar channels. It
    /// pads each pixel to e channels and packs rows of c*e bits. The bit count must be a multiple
    /// of c*d; otherwise the padded length differs from c*num*e and PackBits throws.
    /// </summary>
    internal static byte[] InterleaveAndPack(byte[] a, int b, int c, int d, int e)
    {
        byte[] array = BytesToBitsFrom(a, b);
        int num = array.Length/c/d;
        return PackBits(PadChannels(array, c, num, d, e), c, num, e);
    }

    /// <summary>
    /// Swaps the first and third entry of each group of three and keeps the middle one:
    /// [1,2,3,4,5,6] becomes [3,2,1,6,5,4]. A length not divisible by 3 reads past the end and
    /// throws.
    /// </summary>
    internal static byte[] ReverseTriplets(byte[] a, int b)
    {
        byte[] array = new byte[a.Length];
        for (int i = 0; i < a.Length; i += 3)
        {
            array[i] = a[i + 2];
            array[i + 1] = a[i + 1];
            array[i + 2] = a[i];
        }
        return array;
    }
}
