/*
 * Models a page selector as a byte kind plus an optional page name, with four predefined unnamed
 * instances using kinds 0, 2, 3 and 4. Equality needs the same kind and an ordinal, case-sensitive
 * name match, and the hash combines both. Unlike CssPropertyInfo, names that differ only in case
 * are unequal here.
 */
using System;

internal struct PageSelector : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<PageSelector>
{
	public const string Name = "page";

	private readonly byte kind;

	/// <summary>
	/// Null in all four predefined instances; the ordinal string.Equals treats two null names as
	/// equal.
	/// </summary>
	private readonly string pageName;

	public static readonly PageSelector Anonymous = new PageSelector(0, null);

	public static readonly PageSelector Ordinal2 = new PageSelector(2, null);

	public static readonly PageSelector First = new PageSelector(3, null);

	public static readonly PageSelector Ordinal4 = new PageSelector(4, null);

	private PageSelector(byte kind, string pageName)
	{
		this.kind = kind;
		this.pageName = pageName;
	}

	public bool Equals(PageSelector other)
	{
		if (kind == other.kind)
		{
			return string.Equals(pageName, other.pageName, StringComparison.Ordinal);
		}
		return false;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (obj is PageSelector)
		{
			return Equals((PageSelector)obj);
		}
		return false;
	}

	public override int GetHashCode()
	{
		// A null name adds 0, so each predefined instance hashes to kind*397, for example 3*397 =
		// 1191 for First and 0 for Anonymous.
		return kind.GetHashCode() * 397 ^ ((pageName != null) ? pageName.GetHashCode() : 0);
	}

	public static bool operator ==(PageSelector left, PageSelector right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(PageSelector left, PageSelector right)
	{
		return !left.Equals(right);
	}
}
