/*
 * Holds 1600 bits as a 5 by 5 grid of 64-bit lanes. Lanes are loaded from and exported to a
 * BitVector, and the indexers read or write whole lanes or single bits.
 */
using System;

internal sealed class BitGrid
{
    internal readonly int ChunkSize;
    internal readonly int ChunkShift;
    internal readonly int TotalBits;
    internal readonly int Rows = 5;
    internal readonly int Columns = 5;

    internal readonly int LaneBits;

    private ulong[,] lanes;

    internal BitGrid(BitVector source)
        : this()
    {
        Load(source, lanes, ChunkSize);
    }

    internal BitGrid()
    {
        TotalBits = 1600;
        // ChunkSize is 1600 / 25 = 64, ChunkShift is its base-2 logarithm truncated to an int, and
        // LaneBits copies ChunkSize.
        ChunkSize = ComputeChunkSize(TotalBits);
        ChunkShift = Log2(ChunkSize);
        lanes = new ulong[5, 5];
        LaneBits = ChunkSize;
    }

    internal static int Log2(int value)
    {
        return (int)Math.Log(value, 2.0);
    }

    internal static int ComputeChunkSize(int totalBits)
    {
        return totalBits / 25;
    }

    private static void Load(BitVector source, ulong[,] target, int chunkSize)
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                // Lane [x, y] is read from bit chunkSize * (5 * y + x); lane [2, 1] starts at bit
                // 64 * 7 = 448.
                target[i, j] = source.exub(chunkSize * (5 * j + i));
            }
        }
    }

    internal void Clear()
    {
        Array.Clear(lanes, 0, lanes.Length);
    }

    internal BitVector Export()
    {
        BitVector result = new BitVector(25 * ChunkSize);
        int offset = 0;
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                // Writes with x varying fastest and a fixed 64-bit step, so lane [x, y] lands at
                // bit 64 * (5 * y + x), matching Load.
                result.exuc(offset, lanes[j, i]);
                offset += 64;
            }
        }

        return result;
    }

    internal bool this[int x, int y, int z]
    {
        get
        {
            // z selects the bit within the lane; C# masks a long shift count to its low 6 bits, so
            // z = 64 addresses bit 0.
            return ((long)lanes[x, y] & (1L << z)) != 0;
        }
        set
        {
            if (value)
            {
                lanes[x, y] |= (ulong)(1L << z);
            }
            else
            {
                lanes[x, y] &= (ulong)(~(1L << z));
            }
        }
    }

    internal ulong this[int x, int y]
    {
        get
        {
            return lanes[x, y];
        }
        set
        {
            lanes[x, y] = value;
        }
    }
}
