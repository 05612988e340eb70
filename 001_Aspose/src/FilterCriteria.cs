/*
 * Converts filter criteria between wildcard and operator forms. ParseWildcard turns an Equal or
 * NotEqual string with leading or trailing asterisks into a contains, begins-with or ends-with
 * criterion. ToEqualityForm goes the other way, wrapping the text in a table string and mapping to
 * Equal or NotEqual. Non-string or null criteria give null, as does any case neither method maps.
 */
using System;

using Aspose.Cells;

internal sealed class FilterCriteria
{
	internal FilterOperatorType operatorType;

	internal string value;

	internal FilterCriteria(FilterOperatorType operatorType, string value)
	{
		this.operatorType = operatorType;
		this.value = value;
	}

	/// <summary>
	/// Examples: NotEqual "*ab*" gives NotContains "ab"; Equal "*ab*" gives Contains "ab", "*ab"
	/// gives EndsWith "ab", and "ab*" gives BeginsWith "ab". Strings shorter than two characters,
	/// NotEqual without asterisks at both ends, and all other operators give null.
	/// </summary>
	internal static FilterCriteria ParseWildcard(FilterOperatorType operatorType, object criteria)
	{
		if (criteria == null || !(criteria is string))
		{
			return null;
		}
		string text = (string)criteria;
		if (operatorType == FilterOperatorType.NotEqual)
		{
			if (text.Length >= 2 && text[0] == '*' && text[text.Length - 1] == '*')
			{
				return new FilterCriteria(FilterOperatorType.NotContains, text.Substring(1, text.Length - 2));
			}
		}
		else if (operatorType == FilterOperatorType.Equal && text.Length >= 2)
		{
			if (text[0] == '*')
			{
				if (text[text.Length - 1] == '*')
				{
					return new FilterCriteria(FilterOperatorType.Contains, text.Substring(1, text.Length - 2));
				}
				return new FilterCriteria(FilterOperatorType.EndsWith, text.Substring(1));
			}
			if (text[text.Length - 1] == '*')
			{
				return new FilterCriteria(FilterOperatorType.BeginsWith, text.Substring(0, text.Length - 1));
			}
		}
		return null;
	}

	/// <summary>
	/// The six begins, ends and contains operators map to Equal or NotEqual, with the table string
	/// before, after or on both sides of the text as the operator needs; other operators give null.
	/// </summary>
	internal static FilterCriteria ToEqualityForm(FilterOperatorType operatorType, object criteria)
	{
		if (criteria == null || !(criteria is string))
		{
			return null;
		}
		string text = (string)criteria;
		switch (operatorType)
		{
		case FilterOperatorType.BeginsWith:
			return new FilterCriteria(FilterOperatorType.Equal, text + StringTable.xjd(-301358173));
		case FilterOperatorType.NotBeginsWith:
			return new FilterCriteria(FilterOperatorType.NotEqual, text + StringTable.xjd(-301358173));
		case FilterOperatorType.EndsWith:
			return new FilterCriteria(FilterOperatorType.Equal, StringTable.xjd(-301358173) + text);
		case FilterOperatorType.NotEndsWith:
			return new FilterCriteria(FilterOperatorType.NotEqual, StringTable.xjd(-301358173) + text);
		case FilterOperatorType.Contains:
			return new FilterCriteria(FilterOperatorType.Equal, StringTable.xjd(-301358173) + text + StringTable.xjd(-301358173));
		case FilterOperatorType.NotContains:
			return new FilterCriteria(FilterOperatorType.NotEqual, StringTable.xjd(-301358173) + text + StringTable.xjd(-301358173));
		default:
			return null;
		}
	}
}
