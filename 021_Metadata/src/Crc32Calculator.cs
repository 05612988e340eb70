/*
 * Computes a 32-bit CRC using a 256-entry table built once from the constructor's polynomial. The
 * running value lives in register, which starts at all ones and is inverted whenever a hash is
 * returned. Streams, array slices, single bytes and repeated bytes all advance that same register.
 * When reverseBits is set, both the table and each per-byte step switch to the mirrored,
 * left-shifting form. ShiftByLength joins on the CRC of a following block through GF(2) matrix
 * powers, and Reset restores the start value before a new message.
 */
using System;

[System.Runtime.InteropServices.Guid("ebc25cf6-9120-4283-b972-0e5520d0000C")]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
internal sealed class Crc32Calculator
{
    private uint polynomial;

    /// <summary>
    /// Only Update adds to this count; UpdateByte and UpdateRepeated leave it alone, and
    /// ComputeHashCopying zeroes it first.
    /// </summary>
    private long totalBytesRead;
    private bool reverseBits;

    private uint[] table;
    /// <summary>
    /// All-ones start value, so GetHash on a fresh instance returns ~0xffffffff = 0.
    /// </summary>
    private uint register = 0xffffffff;

    public Crc32Calculator(int a, bool b)
    {
        reverseBits = b;
        polynomial = (uint)a;
        GenerateTable();
    }

    public long GetTotalBytes()
    {
        return totalBytesRead;
    }

    public int GetHash()
    {
        return (int)~register;
    }

    public int ComputeHash(System.IO.Stream a)
    {
        return ComputeHashCopying(a, null);
    }

    public int ComputeHashCopying(System.IO.Stream a, System.IO.Stream b)
    {
        if (a == null)
        {
            throw new Exception(StringTable.GetTagName(-510153446));
        }
        byte[] buffer = new byte[8192];
        int bufSize = 8192;
        // Only the byte count is cleared here, not register, so Reset is needed to hash a new
        // stream from scratch.
        totalBytesRead = 0;
        int length = a.Read(buffer, 0, bufSize);
        if (b != null)
        {
            // The first chunk is copied before the loop and each later read right after it, so the
            // final zero-length read writes nothing.
            b.Write(buffer, 0, length);
        }
        while (length > 0)
        {
            Update(buffer, 0, length);
            length = a.Read(buffer, 0, bufSize);
            if (b != null)
            {
                b.Write(buffer, 0, length);
            }
        }
        return (int)~register;
    }

    public int AppendByte(int a, byte b)
    {
        return TableStep((uint)a, b);
    }

    /// <summary>
    /// Advances a caller-supplied CRC by one byte in the right-shifting form, whatever reverseBits
    /// is, without touching register.
    /// </summary>
    internal int TableStep(uint a, byte b)
    {
        return (int)(table[(a ^ b) & 0xff] ^ (a >> 8));
    }

    public void Update(byte[] a, int b, int l)
    {
        if (a == null)
        {
            throw new Exception(StringTable.GetTagName(-510153535));
        }
        for (int i = 0; i < l; i++)
        {
            int ndx = b + i;
            byte value = a[ndx];
            if (reverseBits)
            {
                uint temp = (register >> 24) ^ value;
                register = (register << 8) ^ table[temp];
            }
            else
            {
                uint temp = (register & 0xff) ^ value;
                register = (register >> 8) ^ table[temp];
            }
        }
        totalBytesRead += l;
    }

    public void UpdateByte(byte a)
    {
        if (reverseBits)
        {
            uint temp = (register >> 24) ^ a;
            register = (register << 8) ^ table[temp];
            return;
        }
        uint tmp = (register & 0xff) ^ a;
        register = (register >> 8) ^ table[tmp];
    }

    public void UpdateRepeated(byte a, int b)
    {
        while (b-- > 0)
        {
            if (reverseBits)
            {
                uint tmp = (register >> 24) ^ a;
                register = (register << 8) ^ table[tmp < 0x00 ? tmp + 0x100 : tmp];
            }
            else
            {
                uint tmp = (register & 0xff) ^ a;
                register = (register >> 8) ^ table[tmp < 0x00 ? tmp + 0x100 : tmp];
            }
        }
    }

    /// <summary>
    /// Swaps neighbouring bits, then pairs, then nibbles, then reverses the four bytes, mirroring
    /// all 32 bits; 1 becomes 0x80000000.
    /// </summary>
    private static uint ReverseBits(uint a)
    {
        uint n = a;
        n = ((n & 0x55555555u) << 1) | ((n >> 1) & 0x55555555u);
        n = ((n & 0x33333333u) << 2) | ((n >> 2) & 0x33333333u);
        n = ((n & 0x0f0f0f0fu) << 4) | ((n >> 4) & 0x0f0f0f0fu);
        n = (n << 24) | ((n & 0x0000ff00u) << 8) | ((n >> 8) & 0x0000ff00u) | (n >> 24);
        return n;
    }

    /// <summary>
    /// Mirrors a byte's 8 bits with multiply-and-mask steps instead of a loop; 0x01 becomes 0x80
    /// and 0x02 becomes 0x40.
    /// </summary>
    private static byte ReverseByte(byte a)
    {
        uint spread = a * 0x00020202u;
        uint mask = 0x01044010u;
        uint low = spread & mask;
        uint high = (spread << 2) & (mask << 1);
        return (byte)((0x01001001u * (low + high)) >> 24);
    }

    /// <summary>
    /// Each entry runs eight right shifts of the byte value, XORing in the polynomial whenever a
    /// set low bit falls out. For 128 the bit reaches position 0 after seven shifts, so table[128]
    /// equals the polynomial. The byte counter wraps from 255 to 0, ending the loop after 256
    /// entries.
    /// </summary>
    private void GenerateTable()
    {
        table = new uint[256];
        byte b = 0;
        do
        {
            uint a = b;
            for (byte i = 8; i > 0; i--)
            {
                if ((a & 1) == 1)
                {
                    a = (a >> 1) ^ polynomial;
                }
                else
                {
                    a >>= 1;
                }
            }
            if (reverseBits)
            {
                table[ReverseByte(b)] = ReverseBits(a);
            }
            else
            {
                table[b] = a;
            }
            b++;
        } while (b != 0);
    }

    /// <summary>
    /// Treats a as 32 GF(2) matrix columns and XORs together those picked by b's set bits, giving
    /// the matrix times vector b.
    /// </summary>
    private uint MultiplyGf2(uint[] a, uint b)
    {
        uint num = 0u;
        int num2 = 0;
        while (b != 0)
        {
            if ((b & 1) == 1)
            {
                num ^= a[num2];
            }
            b >>= 1;
            num2++;
        }
        return num;
    }

    private void SquareGf2(uint[] a, uint[] b)
    {
        for (int i = 0; i < 32; i++)
        {
            a[i] = MultiplyGf2(b, b[i]);
        }
    }

    /// <summary>
    /// Applies b zero bytes to the current CRC, then XORs in a, the CRC of a b-byte block, so the
    /// register ends as the CRC of both blocks joined. A b of zero leaves the register unchanged.
    /// </summary>
    public void ShiftByLength(int a, int b)
    {
        uint[] matrix = new uint[32];
        uint[] square = new uint[32];
        uint n = (uint)a;
        if (b == 0)
        {
            return;
        }
        uint num = ~register;
        // square starts as the one-zero-bit operator: column 0 holds the polynomial and column i
        // moves a bit to i-1. The two squarings make matrix cover two bits and square cover four.
        square[0] = polynomial;
        uint num2 = 1u;
        for (int i = 1; i < 32; i++)
        {
            square[i] = num2;
            num2 <<= 1;
        }
        SquareGf2(matrix, square);
        SquareGf2(square, matrix);
        uint n2 = (uint)b;
        // Each pass squares to the next power-of-two byte count and applies it when b's matching
        // bit is set; for b = 3, both the one-byte and two-byte operators apply.
        do
        {
            SquareGf2(matrix, square);
            if ((n2 & 1) == 1)
            {
                num = MultiplyGf2(matrix, num);
            }
            n2 >>= 1;
            if (n2 == 0)
            {
                break;
            }
            SquareGf2(square, matrix);
            if ((n2 & 1) == 1)
            {
                num = MultiplyGf2(square, num);
            }
            n2 >>= 1;
        } while (n2 != 0);
        num ^= n;
        register = ~num;
    }

    public void Reset()
    {
        register = uint.MaxValue;
    }
}
