/*
 * Holds a Keccak-style 1600-bit state as a 5 by 5 grid of 64-bit lanes. The grid is loaded from
 * and exported to a BitVector, and indexers expose whole lanes and single bits.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class KeccakState
{
	internal readonly int LaneWidth;
	internal readonly int LaneWidthLog2;
	internal readonly int StateBits;
	internal readonly int LaneCapacity;
	internal readonly int RowCount = 5;
	internal readonly int ColumnCount = 5;
	private ulong[,] lanes;

	internal KeccakState(BitVector state) : this()
	{
		LoadLanes(state, this.lanes, this.LaneWidth);
	}

	internal KeccakState()
	{
		this.StateBits = 1600;
		// 1600 / 25 gives 64-bit lanes, whose log2 is 6.
		this.LaneWidth = ComputeLaneWidth(this.StateBits);
		this.LaneWidthLog2 = ComputeLaneLog2(this.LaneWidth);
		this.lanes = new ulong[5, 5];
		this.LaneCapacity = this.LaneWidth;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal static int ComputeLaneLog2(int laneWidth)
	{
		return (int)Math.Log(laneWidth, 2d);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal static int ComputeLaneWidth(int stateBits)
	{
		return stateBits / 25;
	}

	private static void LoadLanes(BitVector state, ulong[,] lanes, int laneWidth)
	{
		for (int x = 0; x < 5; x++)
		{
			for (int y = 0; y < 5; y++)
			{
				// Lane (x, y) starts at bit 64 * (5y + x), so x varies fastest; e.g. lane (1, 2)
				// starts at bit 704.
				lanes[x, y] = state.GetWord(laneWidth * (5 * y + x));
			}
		}
	}

	internal void ClearLanes()
	{
		Array.Clear(this.lanes, 0, this.lanes.Length);
	}

	internal BitVector ExportState()
	{
		BitVector result = new BitVector(25 * this.LaneWidth, false);
		int offset = 0;
		for (int y = 0; y < 5; y++)
		{
			for (int x = 0; x < 5; x++)
			{
				result.SetWord(offset, this.lanes[x, y]);
				// The hard-coded 64 equals LaneWidth for the fixed 1600-bit state, and lanes are
				// written in the same x-fastest order that LoadLanes reads.
				offset += 64;
			}
		}
		return result;
	}

	internal bool this[int x, int y, int z]
	{
		get
		{
			// Tests bit z of lane (x, y); z must stay within 0 to 63, because C# masks a ulong
			// shift count to its low six bits.
			return (this.lanes[x, y] & (1UL << z)) != 0UL;
		}
		set
		{
			if (value)
			{
				this.lanes[x, y] |= 1UL << z;
			}
			else
			{
				this.lanes[x, y] &= ~(1UL << z);
			}
		}
	}

	internal ulong this[int x, int y]
	{
		get
		{
			return this.lanes[x, y];
		}
		set
		{
			this.lanes[x, y] = value;
		}
	}
}
