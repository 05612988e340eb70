/*
 * Orders file specifications by a list of labels, each with a direction flag, taken from the
 * LabelFlagSet given at construction. When both items have collection data, each label is looked
 * up as a named value and compared as a double, int, text or date, whichever type both items
 * supply first. Otherwise each label selects size, creation date or modification date from the
 * file parameters. Labels are tried in order, the first nonzero result decides, and a false flag
 * reverses it.
 */
using System;
using System.Collections.Generic;
using DraneZo;

internal sealed class FileSpecificationComparer : IComparer<FileSpecification>
{
	/// <summary>
	/// Labels and flags are paired by index, so the flags array must be at least as long as the
	/// labels array.
	/// </summary>
	private readonly LabelFlagSet sortSettings;

	public FileSpecificationComparer(LabelFlagSet settings)
	{
		this.sortSettings = settings;
	}

	public int Compare(FileSpecification first, FileSpecification second)
	{
		// A null on either side compares as equal to anything.
		if (first == null || second == null)
		{
			return 0;
		}
		// If either item has empty collection data, both are compared by their parameters, so the
		// pair is always judged by the same criteria.
		if (first.CollectionItem.IsEmpty || second.CollectionItem.IsEmpty)
		{
			return CompareByParams(first, second);
		}
		return CompareByItems(first, second);
	}

	private int CompareByItems(FileSpecification first, FileSpecification second)
	{
		for (int i = 0; i < sortSettings.GetLabels().Length; i++)
		{
			string name = sortSettings.GetLabels()[i];
			int result;
			// A label missing from either item counts as a tie, and the next label is tried.
			if (first.CollectionItem.HasName(name) && second.CollectionItem.HasName(name))
			{
				result = CompareValues(first.CollectionItem, second.CollectionItem, name, sortSettings.GetFlags()[i]);
			}
			else
			{
				result = 0;
			}
			if (result != 0)
			{
				return result;
			}
		}
		return 0;
	}

	private int CompareValues(CollectionItem first, CollectionItem second, string name, bool ascending)
	{
		int result = 0;
		// The order of types matters: a value that both items expose as a double wins over int,
		// text and date. If no type matches on both sides, result stays 0.
		if (!TryCompareDoubles(first, second, name, out result)
			&& !TryCompareIntegers(first, second, name, out result)
			&& !TryCompareTexts(first, second, name, out result))
		{
			TryCompareDates(first, second, name, out result);
		}
		if (!ascending)
		{
			return -result;
		}
		return result;
	}

	private bool TryCompareDates(CollectionItem first, CollectionItem second, string name, out int result)
	{
		result = 0;
		CollectionItem.Value<DateTime> value;
		CollectionItem.Value<DateTime> value2;
		if (first.TryGetDateTimeValue(name, out value) && second.TryGetDateTimeValue(name, out value2))
		{
			DateTime data = value.Data;
			result = data.CompareTo(value2.Data);
			return true;
		}
		return false;
	}

	private bool TryCompareIntegers(CollectionItem first, CollectionItem second, string name, out int result)
	{
		result = 0;
		CollectionItem.Value<int> value;
		CollectionItem.Value<int> value2;
		if (first.TryGetIntValue(name, out value) && second.TryGetIntValue(name, out value2))
		{
			int data = value.Data;
			result = data.CompareTo(value2.Data);
			return true;
		}
		return false;
	}

	private bool TryCompareDoubles(CollectionItem first, CollectionItem second, string name, out int result)
	{
		result = 0;
		CollectionItem.Value<double> value;
		CollectionItem.Value<double> value2;
		if (first.TryGetDoubleValue(name, out value) && second.TryGetDoubleValue(name, out value2))
		{
			double data = value.Data;
			result = data.CompareTo(value2.Data);
			return true;
		}
		return false;
	}

	private bool TryCompareTexts(CollectionItem first, CollectionItem second, string name, out int result)
	{
		result = 0;
		CollectionItem.Value<string> value;
		CollectionItem.Value<string> value2;
		if (first.TryGetTextValue(name, out value) && second.TryGetTextValue(name, out value2))
		{
			result = value.Data.CompareTo(value2.Data);
			return true;
		}
		return false;
	}

	private int CompareByParams(FileSpecification first, FileSpecification second)
	{
		for (int i = 0; i < sortSettings.GetLabels().Length; i++)
		{
			string text = sortSettings.GetLabels()[i];
			int num;
			// Labels are matched by substring against decoded fragments, so one label can pass
			// both tests. The size test is checked first and wins.
			if (text.Contains(StringDecoder2.GetString(1580717151)) || text.Contains(StringDecoder2.GetString(1580722842)))
			{
				num = first.Params.Size.CompareTo(second.Params.Size);
			}
			else if ((text.Contains(StringDecoder2.GetString(1581035682)) || text.Contains(StringDecoder2.GetString(1581035702)))
				&& (text.Contains(StringDecoder2.GetString(1580670740)) || text.Contains(StringDecoder2.GetString(1580676530))))
			{
				DateTime creationDate = first.Params.CreationDate;
				num = creationDate.CompareTo(second.Params.CreationDate);
			}
			else
			{
				// A label that matches neither test falls back to modification date instead of
				// being ignored.
				DateTime modDate = first.Params.ModDate;
				num = modDate.CompareTo(second.Params.ModDate);
			}
			if (num != 0)
			{
				// A false flag means descending order; for example, a size comparison of 1 becomes
				// -1.
				if (!sortSettings.GetFlags()[i])
				{
					return -num;
				}
				return num;
			}
		}
		return 0;
	}
}
