/*
 * Builds Deflate Huffman trees from symbol frequencies. BuildTree heapifies the used symbols in
 * the shared DeflateState and merges the two lightest nodes until one root remains.
 * GenerateBitLengths then turns parent links into code lengths capped at the tree's Mask, and
 * GenerateCodes assigns canonical codes. The frequency array holds two shorts per node: slot 2n
 * has the frequency and later the code, and slot 2n+1 has the parent index and later the length.
 */
using System;

internal sealed class DeflateTree
{
	internal static int[] StaticLengthBase;

	internal static int[] StaticDistanceBase;

	internal static int[] ExtraBitLengthBits;

	internal static byte[] BitLengthOrder;

	internal static byte[] DistanceLookup;

	internal static byte[] ReverseLookup;

	internal static int[] LengthBase;

	internal static int[] DistanceBase;

	internal short[] frequency;

	internal int maxCode;

	internal DecodeTable tree;

	/// <summary>
	/// Small distances index the table directly, and larger ones use the entry at 256 plus
	/// distance/128; for example, distance 1000 reads index 263.
	/// </summary>
	internal static int DistanceCode(int distance)
	{
		if (distance < 256)
		{
			return DistanceLookup[distance];
		}
		return DistanceLookup[256 + (distance >> 7)];
	}

	internal void GenerateBitLengths(DeflateState state)
	{
		short[] nodes = frequency;
		short[] staticCodes = tree.Codes;
		int[] extraBits = tree.Offsets;
		int extraBase = tree.BitCount;
		int maxLength = tree.Mask;
		int overflow = 0;
		int bits;
		for (bits = 0; bits <= 15; bits++)
		{
			state.bitLengthCount[bits] = 0;
		}
		// The root at heap[heapMax] gets length 0. Walking upward from there reaches each parent
		// before its children, so a child's length is its parent's length plus one.
		nodes[state.heap[state.heapMax] * 2 + 1] = 0;
		int heapIndex;
		for (heapIndex = state.heapMax + 1; heapIndex < 573; heapIndex++)
		{
			int n = state.heap[heapIndex];
			bits = nodes[nodes[n * 2 + 1] * 2 + 1] + 1;
			if (bits > maxLength)
			{
				bits = maxLength;
				overflow++;
			}
			nodes[n * 2 + 1] = (short)bits;
			if (n <= maxCode)
			{
				state.bitLengthCount[bits]++;
				int extra = 0;
				if (n >= extraBase)
				{
					extra = extraBits[n - extraBase];
				}
				short freq = nodes[n * 2];
				state.optimalLength += freq * (bits + extra);
				if (staticCodes != null)
				{
					state.staticLength += freq * (staticCodes[n * 2 + 1] + extra);
				}
			}
		}
		if (overflow == 0)
		{
			return;
		}
		// Each pass moves one leaf down from the deepest non-empty level below the cap, making
		// room for two leaves one level deeper. It also drops one leaf from the cap level, which
		// absorbs two overflowed leaves.
		do
		{
			bits = maxLength - 1;
			while (state.bitLengthCount[bits] == 0)
			{
				bits--;
			}
			state.bitLengthCount[bits]--;
			state.bitLengthCount[bits + 1] += 2;
			state.bitLengthCount[maxLength]--;
			overflow -= 2;
		}
		while (overflow > 0);
		// With the counts fixed, lengths are reassigned from the lightest end of the heap, so the
		// rarest symbols get the longest codes. optimalLength is corrected by each change times
		// its frequency.
		for (bits = maxLength; bits != 0; bits--)
		{
			int count = state.bitLengthCount[bits];
			while (count != 0)
			{
				int m = state.heap[--heapIndex];
				if (m <= maxCode)
				{
					if (nodes[m * 2 + 1] != bits)
					{
						state.optimalLength += (int)(((long)bits - (long)nodes[m * 2 + 1]) * nodes[m * 2]);
						nodes[m * 2 + 1] = (short)bits;
					}
					count--;
				}
			}
		}
	}

	internal void BuildTree(DeflateState state)
	{
		short[] nodes = frequency;
		short[] staticCodes = tree.Codes;
		int elements = tree.ShiftAmount;
		int max = -1;
		state.heapLength = 0;
		state.heapMax = 573;
		int n;
		for (n = 0; n < elements; n++)
		{
			if (nodes[n * 2] != 0)
			{
				state.heap[++state.heapLength] = max = n;
				state.depth[n] = 0;
			}
			else
			{
				nodes[n * 2 + 1] = 0;
			}
		}
		// At least two symbols are forced with frequency 1: symbol 0 if max is 2 or more,
		// otherwise the symbol after max.
		while (state.heapLength < 2)
		{
			int node;
			if (max >= 2)
			{
				node = 0;
			}
			else
			{
				node = max + 1;
				max = node;
			}
			state.heap[++state.heapLength] = node;
			nodes[node * 2] = 1;
			state.depth[node] = 0;
			// A forced symbol does not occur in the data, so part of the cost later added for it
			// is removed here in advance.
			state.optimalLength--;
			if (staticCodes != null)
			{
				state.staticLength -= staticCodes[node * 2 + 1];
			}
		}
		maxCode = max;
		for (n = state.heapLength / 2; n >= 1; n--)
		{
			state.SiftDown(nodes, n);
		}
		// Pop the lightest node and read the next lightest, park both downward from heapMax, and
		// replace them with node next, whose frequency is their sum and whose depth is one more
		// than the deeper child's.
		int next = elements;
		do
		{
			n = state.heap[1];
			state.heap[1] = state.heap[state.heapLength--];
			state.SiftDown(nodes, 1);
			int m = state.heap[1];
			state.heap[--state.heapMax] = n;
			state.heap[--state.heapMax] = m;
			nodes[next * 2] = (short)(nodes[n * 2] + nodes[m * 2]);
			state.depth[next] = (byte)(Math.Max(state.depth[n], state.depth[m]) + 1);
			nodes[n * 2 + 1] = nodes[m * 2 + 1] = (short)next;
			state.heap[1] = next++;
			state.SiftDown(nodes, 1);
		}
		while (state.heapLength >= 2);
		state.heap[--state.heapMax] = state.heap[1];
		GenerateBitLengths(state);
		GenerateCodes(nodes, max, state.bitLengthCount);
	}

	internal static void GenerateCodes(short[] nodes, int lastCode, short[] bitLengthCount)
	{
		short[] nextCode = new short[16];
		short code = 0;
		for (int bits = 1; bits <= 15; bits++)
		{
			// The first code of each length is the previous start plus the count at the previous
			// length, shifted left. For example, one length-2 code and two length-3 codes give 00,
			// 010 and 011.
			nextCode[bits] = code = (short)((code + bitLengthCount[bits - 1]) << 1);
		}
		for (int n = 0; n <= lastCode; n++)
		{
			int length = nodes[n * 2 + 1];
			if (length != 0)
			{
				// Deflate emits codes starting from the low bit, so each code is stored
				// bit-reversed; 011 becomes 110.
				nodes[n * 2] = (short)ReverseBits(nextCode[length]++, length);
			}
		}
	}

	internal static int ReverseBits(int code, int length)
	{
		int result = 0;
		do
		{
			result |= code & 1;
			code >>= 1;
			result <<= 1;
		}
		while (--length > 0);
		return result >> 1;
	}
}
