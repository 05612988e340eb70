/*
 * Tests strings against a pattern, first by suffix and then by a collation comparison. The
 * comparison honours one case-sensitivity flag and optional globalization settings. Where and
 * Filter return new filters that keep the case flag and settings.
 */
using Aspose.Cells;
using System;

internal sealed class StringFilter : IQueryBuilder, IComparableName
{
	private readonly string pattern;

	private readonly bool caseSensitive;

	private readonly GlobalizationSettings globalizationSettings;

	private IComparable collationKey;

	public StringFilter(string c, bool e, GlobalizationSettings g)
	{
		pattern = c;
		caseSensitive = e;
		globalizationSettings = g;
	}

	public IQueryBuilder Where(string c)
	{
		return new StringFilter(c, caseSensitive, globalizationSettings);
	}

	public IQueryBuilder Filter(StringValue2 c)
	{
		return new StringFilter(c.GetText(), caseSensitive, globalizationSettings);
	}

	/// <summary>
	/// A suffix match, exact or case-insensitive, wins first. Otherwise, without settings the
	/// result is false, and with settings it is a culture comparison equal to zero. For example,
	/// "Total" against "Grand total" matches only when case is ignored.
	/// </summary>
	public bool Matches(string c)
	{
		if (caseSensitive)
		{
			if (c.EndsWith(pattern))
			{
				return true;
			}
		}
		else if (StringHelper.EndsWithIgnoreCase(c, pattern))
		{
			return true;
		}
		return globalizationSettings != null && globalizationSettings.Compare(pattern, c, !caseSensitive) == 0;
	}

	public bool IsActive()
	{
		return true;
	}

	public string Label()
	{
		return pattern;
	}

	public bool Matches(StringValue2 c)
	{
		if (caseSensitive)
		{
			if (c.GetText().EndsWith(pattern))
			{
				return true;
			}
		}
		else if (StringHelper.EndsWithIgnoreCase(c.GetText(), pattern))
		{
			return true;
		}
		if (globalizationSettings == null)
		{
			return false;
		}
		// When the value carries a sort key, the pattern's collation key is built once and reused.
		if (c.GetSortKey() != null)
		{
			if (collationKey == null)
			{
				collationKey = globalizationSettings.GetCollationKey(pattern, !caseSensitive);
			}
			return collationKey.CompareTo(c.GetSortKey()) == 0;
		}
		return globalizationSettings.Compare(pattern, c.GetText(), !caseSensitive) == 0;
	}

	/// <summary>
	/// This returns 0 on a match and 1 otherwise, as does CountMatches.
	/// </summary>
	public int IndexOfName(string c)
	{
		return !Matches(c) ? 1 : 0;
	}

	public int CountMatches(StringValue2 c)
	{
		return !Matches(c) ? 1 : 0;
	}
}
