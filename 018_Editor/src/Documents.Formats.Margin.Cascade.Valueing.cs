/*
 * Describes a CSS property as a name plus a packed 16-bit flag word, with twenty-five predefined
 * instances whose names come from StringTable lookups. The constructor rejects blank names and
 * packs two booleans and a ValueCategory into the flag. Equality compares the flag exactly and the
 * name ignoring case. The hash uses a matching case-insensitive comparer, so instances whose names
 * differ only in case are equal and hash alike. A default instance has a null name, and both
 * Equals and GetHashCode handle it.
 */
using System;

internal struct CssPropertyInfo : IEquatable<CssPropertyInfo>
{
	/// <summary>
	/// Compared and hashed ignoring case, so "Margin" and "margin" count as the same name.
	/// </summary>
	private readonly string path;

	/// <summary>
	/// Bit 15 holds root and bit 14 holds cs_user_initiated. The low byte holds the category,
	/// because the (byte) cast keeps only the low eight bits of format, and bits 8 to 13 stay zero.
	/// </summary>
	private readonly ushort flag;

	public CssPropertyInfo(string path, bool root, ValueCategory format, bool cs_user_initiated)
	{
		// Null, empty and whitespace-only names throw ArgumentException before any field is set.
		if (string.IsNullOrWhiteSpace(path))
		{
			throw new ArgumentException(StringTable.Lookup(2080291524));
		}
		this.path = path;
		// Example: root true, cs_user_initiated true and a category whose value is 2 give 0x8000 |
		// 0x4000 | 0x02, which is 0xC002.
		flag = (ushort)(((root ? 1u : 0u) << 15) | ((cs_user_initiated ? 1u : 0u) << 14) | (byte)format);
	}

	/// <summary>
	/// Each predefined instance gets its name from StringTable.Lookup at type initialisation; the
	/// three other arguments decide its flag word.
	/// </summary>
	public static readonly CssPropertyInfo Property01 = new CssPropertyInfo(StringTable.Lookup(2080268236), root: false, ValueCategory.Url, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property02 = new CssPropertyInfo(StringTable.Lookup(2080264515), root: false, ValueCategory.Color, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property03 = new CssPropertyInfo(StringTable.Lookup(2080267931), root: false, ValueCategory.Keyword, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property04 = new CssPropertyInfo(StringTable.Lookup(2080265088), root: false, ValueCategory.Keyword, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property05 = new CssPropertyInfo(StringTable.Lookup(2080291579), root: false, ValueCategory.Keyword, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property06 = new CssPropertyInfo(StringTable.Lookup(2080292104), root: false, ValueCategory.Keyword, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property07 = new CssPropertyInfo(StringTable.Lookup(2080292125), root: false, ValueCategory.Keyword, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property08 = new CssPropertyInfo(StringTable.Lookup(2080265124), root: true, ValueCategory.Keyword, cs_user_initiated: false);

	/// <summary>
	/// The two categories are ORed before packing, so this flag carries both category bits in its
	/// low byte together with the cs_user_initiated bit.
	/// </summary>
	public static readonly CssPropertyInfo Property09 = new CssPropertyInfo(StringTable.Lookup(2080267542), root: false, ValueCategory.Url | ValueCategory.Keyword, cs_user_initiated: true);

	public static readonly CssPropertyInfo Property10 = new CssPropertyInfo(StringTable.Lookup(2080201021), root: true, ValueCategory.Length, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property11 = new CssPropertyInfo(StringTable.Lookup(2080264375), root: false, ValueCategory.Keyword, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property12 = new CssPropertyInfo(StringTable.Lookup(2080264388), root: false, ValueCategory.Keyword, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property13 = new CssPropertyInfo(StringTable.Lookup(2080265047), root: false, ValueCategory.Keyword, cs_user_initiated: true);

	public static readonly CssPropertyInfo Property14 = new CssPropertyInfo(StringTable.Lookup(2080230079), root: true, ValueCategory.Keyword, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property15 = new CssPropertyInfo(StringTable.Lookup(2080264967), root: true, ValueCategory.Length, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property16 = new CssPropertyInfo(StringTable.Lookup(2080230126), root: true, ValueCategory.Length, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property17 = new CssPropertyInfo(StringTable.Lookup(2080163971), root: true, ValueCategory.Length, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property18 = new CssPropertyInfo(StringTable.Lookup(2080230107), root: true, ValueCategory.Length, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property19 = new CssPropertyInfo(StringTable.Lookup(2080264683), root: true, ValueCategory.Keyword, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property20 = new CssPropertyInfo(StringTable.Lookup(2080265191), root: false, ValueCategory.Url, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property21 = new CssPropertyInfo(StringTable.Lookup(2080264735), root: false, ValueCategory.Keyword, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property22 = new CssPropertyInfo(StringTable.Lookup(2080264762), root: false, ValueCategory.Length, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property23 = new CssPropertyInfo(StringTable.Lookup(2080264337), root: false, ValueCategory.Url, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property24 = new CssPropertyInfo(StringTable.Lookup(2080292151), root: false, ValueCategory.Url, cs_user_initiated: false);

	public static readonly CssPropertyInfo Property25 = new CssPropertyInfo(StringTable.Lookup(2080292161), root: false, ValueCategory.Url, cs_user_initiated: true);

	public bool Equals(CssPropertyInfo other)
	{
		// The cheap integer comparison runs first, and the names are compared only when the flags
		// already match.
		if (flag == other.flag)
		{
			return string.Equals(path, other.path, StringComparison.OrdinalIgnoreCase);
		}
		return false;
	}

	public static bool operator ==(CssPropertyInfo left, CssPropertyInfo right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(CssPropertyInfo left, CssPropertyInfo right)
	{
		return !left.Equals(right);
	}

	public override bool Equals(object obj)
	{
		if (Guard.IsNull(obj))
		{
			return false;
		}
		if (!(obj is CssPropertyInfo))
		{
			return false;
		}
		return Equals((CssPropertyInfo)obj);
	}

	public override int GetHashCode()
	{
		// Hashing with OrdinalIgnoreCase keeps the hash consistent with the case-insensitive
		// Equals. A null name from default(CssPropertyInfo) adds 0, so the hash is then just the
		// flag.
		return flag.GetHashCode() ^ ((path != null) ? StringComparer.OrdinalIgnoreCase.GetHashCode(path) : 0);
	}
}
