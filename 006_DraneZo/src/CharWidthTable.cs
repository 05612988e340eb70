/*
 * Maps a code point to a width class. Values up to 255 and the 1424–1791 block are read straight
 * from tables, and every other value goes through a binary search over sorted ranges.
 */
using System;

internal sealed class CharWidthTable
{
	private static byte[] latinClasses;
	private static byte[] hebrewArabicClasses;
	private static int[] rangeStarts;
	private static int[] rangeEnds;
	private static byte[] rangeClasses;

	public static int GetWidthClass(int ch)
	{
		bool flag = ch <= 255;
		if (flag)
		{
			return (int)CharWidthTable.latinClasses[ch];
		}
		bool flag2 = ch >= 1424 && ch <= 1791;
		if (flag2)
		{
			return (int)CharWidthTable.hebrewArabicClasses[ch - 1424];
		}
		return CharWidthTable.Lookup(ch, CharWidthTable.rangeStarts, CharWidthTable.rangeEnds, CharWidthTable.rangeClasses);
	}

	private static int Lookup(int ch, int[] intervals, int[] last, byte[] data)
	{
		int num = Array.BinarySearch<int>(intervals, ch);
		bool flag = num >= 0;
		int result;
		if (flag)
		{
			result = (int)data[num];
		}
		else
		{
			// On a miss, BinarySearch returns the complement of the insertion point, so num-1 is
			// the last range that starts below ch. ch belongs to that range only if it does not
			// pass the range's end; otherwise the class is 1. Example: starts {10,50}, ends
			// {20,60} and ch 15 gives num 1, and 15 <= 20, so data[0] is returned.
			num = ~num;
			bool flag2 = num == 0;
			if (flag2)
			{
				result = 1;
			}
			else
			{
				bool flag3 = ch <= last[num - 1];
				if (flag3)
				{
					result = (int)data[num - 1];
				}
				else
				{
					result = 1;
				}
			}
		}
		return result;
	}
}
