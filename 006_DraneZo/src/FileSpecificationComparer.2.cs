/*
 * Orders file specifications by a list of sort keys taken from the loader. Each key name is paired
 * with the enabled flag at the same index, where true means ascending and false means descending.
 * When both specifications have non-empty collection items, their typed fields are compared;
 * otherwise their Params are compared. The first key that gives a non-zero result decides the
 * order.
 */
using System;
using System.Collections.Generic;
using DraneZo;

class FileSpecificationComparer : IComparer<FileSpecification>
{
	public FileSpecificationComparer(OptionArrayLoader loader)
	{
		options = loader;
	}
	public int Compare(FileSpecification left, FileSpecification right)
	{
		// A null on either side returns 0, so a null compares as equal to every specification
		// rather than sorting first or last.
		if (left == null)
		{
			return 0;
		}
		if (right == null)
		{
			return 0;
		}
		// If even one of the two items is empty, the pair is compared by Params instead of by
		// collection fields.
		if (left.CollectionItem.IsEmpty || right.CollectionItem.IsEmpty)
		{
			return CompareParams(left, right);
		}
		return CompareCollectionItems(left, right);
	}
	private int CompareCollectionItems(FileSpecification left, FileSpecification right)
	{
		for (int i = 0; i < options.GetNames().Length; i++)
		{
			var text = options.GetNames()[i];
			// A field that is missing from either item counts as equal, and the loop moves on to
			// the next key.
			int num =(left.CollectionItem.HasName(text) && right.CollectionItem.HasName(text))
				? CompareField(left.CollectionItem, right.CollectionItem, text, options.GetEnabled()[i])
				: 0;
			if (num != 0)
			{
				return num;
			}
		}
		return 0;
	}
	private int CompareField(DraneZo.CollectionItem leftItem, DraneZo.CollectionItem rightItem, string fieldName, bool ascending)
	{
		int result;
		// Types are tried in a fixed order: double, int, text, date. The first type that both
		// items hold decides, so two int fields with no double value are compared as ints.
		if (TryCompareDoubles(leftItem, rightItem, fieldName, out result))
		{
			return ascending ? result : -result;
		}
		if (TryCompareInts(leftItem, rightItem, fieldName, out result))
		{
			return ascending ? result : -result;
		}
		if (TryCompareTexts(leftItem, rightItem, fieldName, out result))
		{
			return ascending ? result : -result;
		}
		if (TryCompareDates(leftItem, rightItem, fieldName, out result))
		{
			return ascending ? result : -result;
		}
		// This is reached only when no type matched. In that case result is still 0, so the method
		// returns 0 whatever the direction.
		if (!ascending)
		{
			return -result;
		}
		return result;
	}
	private bool TryCompareDates(DraneZo.CollectionItem leftItem, DraneZo.CollectionItem rightItem, string fieldName, out int result)
	{
		result = 0;
		if (leftItem.TryGetDateTimeValue(fieldName, out var leftValue) && rightItem.TryGetDateTimeValue(fieldName, out var rightValue))
		{
			DateTime data = leftValue.Data;
			result = data.CompareTo(rightValue.Data);
			return true;
		}
		return false;
	}
	private bool TryCompareInts(DraneZo.CollectionItem leftItem, DraneZo.CollectionItem rightItem, string fieldName, out int result)
    {
		result = 0;
		if (leftItem.TryGetIntValue(fieldName, out var leftValue) && rightItem.TryGetIntValue(fieldName, out var rightValue))
		{
			int data = leftValue.Data;
			result = data.CompareTo(rightValue.Data);
			return true;
		}
		return false;
	}
	private bool TryCompareDoubles(DraneZo.CollectionItem leftItem, DraneZo.CollectionItem rightItem, string fieldName, out int result)
	{
		result = 0;
		if (leftItem.TryGetDoubleValue(fieldName, out var leftValue) && rightItem.TryGetDoubleValue(fieldName, out var rightValue))
		{
			var data = leftValue.Data;
			result = data.CompareTo(rightValue.Data);
			return true;
		}
		return false;
	}
	private bool TryCompareTexts(DraneZo.CollectionItem leftItem, DraneZo.CollectionItem rightItem, string fieldName, out int result)
	{
		result = 0;
		if (leftItem.TryGetTextValue(fieldName, out var leftValue) && rightItem.TryGetTextValue(fieldName, out var rightValue))
		{
			result = leftValue.Data.CompareTo(rightValue.Data);
			return true;
		}
		return false;
	}
	private int CompareParams(FileSpecification left, FileSpecification right)
	{
		for (int i = 0; i < options.GetNames().Length; i++)
		{
			string text = options.GetNames()[i];
			int num;
			// The first substring pair selects comparison by Size. A name containing one of the
			// second pair and one of the third pair selects CreationDate. Every other name,
			// including unrecognized ones, falls back to ModDate.
			if (text.Contains(StringTable5.Lookup(-844729154)) || text.Contains(StringTable5.Lookup(-844739591)))
			{
				num = left.Params.Size.CompareTo(right.Params.Size);
			}
			else if ((text.Contains(StringTable5.Lookup(-844304222)) || text.Contains(StringTable5.Lookup(-844304202)))
				&& (text.Contains(StringTable5.Lookup(-844710302)) || text.Contains(StringTable5.Lookup(-844720991))))
			{
				var dateTime = left.Params.CreationDate;
				num = dateTime.CompareTo(right.Params.CreationDate);
			}
			else
			{
				var dateTime2 = left.Params.ModDate;
				num = dateTime2.CompareTo(right.Params.ModDate);
			}
			if (num != 0)
			{
				// A disabled flag reverses the result. For example, sizes 10 and 20 give -1, which
				// becomes 1 when descending.
				if (!options.GetEnabled()[i])
				{
					return -num;
				}
				return num;
			}
		}
		return 0;
	}
	private readonly OptionArrayLoader options;
}
