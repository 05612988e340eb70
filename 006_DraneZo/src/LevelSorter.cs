/*
 * Reorders runs by the level returned from euxn. Working from the highest level down to the lowest
 * odd level, it reverses every maximal stretch of consecutive runs whose level is at least the
 * current one.
 */
using System.Collections.Generic;

internal static class LevelSorter
{
	public static List<sbe> SortByLevel(sbe[] runs)
	{
		// Works on a copy, so the caller's array keeps its order.
		List<sbe> list = new List<sbe>(runs);
		if (list.Count <= 1)
		{
			return list;
		}
		int maxLevel = 0;
		int minOddLevel = int.MaxValue;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].euxn() > maxLevel)
			{
				maxLevel = list[i].euxn();
			}
			if ((list[i].euxn() & 1) != 0 && list[i].euxn() < minOddLevel)
			{
				minOddLevel = list[i].euxn();
			}
		}
		// If no run has an odd level, the copy is returned in its original order.
		if (minOddLevel == int.MaxValue)
		{
			return list;
		}
		// For levels [0,1,1,2], pass 2 reverses only the last run, and pass 1 reverses positions
		// 1..3, giving the runs in original order 0,3,2,1.
		for (int level = maxLevel; level >= minOddLevel; level--)
		{
			int index = 0;
			while (index < list.Count)
			{
				if (list[index].euxn() >= level)
				{
					int start = index;
					while (index < list.Count && list[index].euxn() >= level)
					{
						index++;
					}
					int end = index - 1;
					ReverseRange(list, start, end);
				}
				else
				{
					index++;
				}
			}
		}
		return list;
	}

	private static void ReverseRange(List<sbe> list, int start, int end)
	{
		while (start < end)
		{
			sbe value = list[start];
			list[start] = list[end];
			list[end] = value;
			start++;
			end--;
		}
	}
}
