/*
 * Collects integers of three widths into growable arrays that start at 64 slots and double when
 * full. One count field is the write index for whichever array Push writes to, and Clear resets it
 * without freeing or zeroing the arrays.
 */
using System;

internal sealed class WireOptions
{
	internal int count;

	internal int[] intValues;

	internal uint[] uintValues;

	internal long[] longValues;

	internal int GetCount()
	{
		return count;
	}

	internal void Push(int c)
	{
		if (intValues == null)
		{
			intValues = new int[64];
		}
		else if (count >= intValues.Length)
		{
			// Doubling keeps appends cheap on average: the 65th push copies 64 values into a
			// 128-slot array.
			int[] destinationArray = new int[intValues.Length * 2];
			Array.Copy(intValues, 0, destinationArray, 0, count);
			intValues = destinationArray;
		}
		intValues[count++] = c;
	}

	internal void Push(uint c)
	{
		if (uintValues == null)
		{
			uintValues = new uint[64];
		}
		else if (count >= uintValues.Length)
		{
			uint[] destinationArray = new uint[uintValues.Length * 2];
			Array.Copy(uintValues, 0, destinationArray, 0, count);
			uintValues = destinationArray;
		}
		uintValues[count++] = c;
	}

	internal void Push(long c)
	{
		if (longValues == null)
		{
			longValues = new long[64];
		}
		else if (count >= longValues.Length)
		{
			long[] destinationArray = new long[longValues.Length * 2];
			Array.Copy(longValues, 0, destinationArray, 0, count);
			longValues = destinationArray;
		}
		longValues[count++] = c;
	}

	internal void Clear()
	{
		count = 0;
	}
}
