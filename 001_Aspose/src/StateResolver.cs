/*
 * Static helpers: an in-place selection sort into descending order, a string test that maps one
 * table entry to true and everything else to false, and a reduction of cell values to a three-way
 * result.
 */
using System;
using Aspose.Cells;

internal struct StateResolver
{
	internal static void SortDescending(float[] values)
	{
		for (int length = values.Length, i = 0; i < length - 1; i++)
		{
			int max = i;
			for (int j = i + 1; j < length; j++)
			{
				if (values[j] > values[max])
				{
					max = j;
				}
			}
			float temp = values[max];
			values[max] = values[i];
			values[i] = temp;
		}
	}

	internal static bool ParseBoolFlag(CellValue2 value)
	{
		if (value.ToString() == StringTable.xjd(-301369334))
		{
			return true;
		}
		if (value.ToString() == StringTable.xjd(-301369222))
		{
			return false;
		}
		return false;
	}

	internal static cd ResolveAggregateState(CellValue2[] values)
	{
		cd result = (cd)(-1);
		int length = values.Length;
		if (length <= 0)
		{
			return result;
		}
		int[] flags = new int[length];
		CellValue2 value = null;
		// Each value is flagged 1 when it is a string, an error, or converts to a non-negative
		// int, and 0 otherwise.
		for (int i = 0; i < length; i++)
		{
			value = values[i];
			if (value.bqvg == CellValueType.IsString || value.bqvg == CellValueType.IsError)
			{
				flags[i] = 1;
			}
			else if (Convert.ToInt32(value.bqvf) >= 0)
			{
				flags[i] = 1;
			}
			else
			{
				flags[i] = 0;
			}
		}
		// All flags at 1 give 1, all at 0 give 0, and a mix leaves -1. For example, values 5 and
		// -2 give -1, while an empty array returns -1 early.
		int flagCount = flags.Length;
		if (flagCount > 0)
		{
			int product = 1;
			int sum = 0;
			for (int j = 0; j < flagCount; j++)
			{
				product *= flags[j];
			}
			if (product == 1)
			{
				result = (cd)1;
			}
			for (int k = 0; k < flagCount; k++)
			{
				sum += flags[k];
			}
			if (sum == 0)
			{
				result = (cd)0;
			}
		}
		return result;
	}
}
