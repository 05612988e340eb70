/*
 * Wraps a string stored in upper case so that tokens compare without regard to case. Four shared
 * instances are built once from looked-up strings and handed out by the static getters. The
 * constructor and the explicit string conversion make new instances. Equals, the == and !=
 * operators and the hash all work on the stored upper-case value.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal sealed class CaseInsensitiveToken : IEquatable<CaseInsensitiveToken>
{
	internal static class TokenExtensions
	{
		public static string ToNormalizedText(CaseInsensitiveToken font)
		{
			return font.GetNormalizedValue();
		}
	}

	private readonly string value;

	public CaseInsensitiveToken(string cssValue)
	{
		// ToUpper uses the current culture, so "abc" is stored as "ABC". A null cssValue throws
		// here.
		value = cssValue.ToUpper();
	}

	private static readonly CaseInsensitiveToken primary = new CaseInsensitiveToken(StringTable5.Lookup(-844875110));

	private static readonly CaseInsensitiveToken secondary = new CaseInsensitiveToken(StringTable5.Lookup(-844875116));

	private static readonly CaseInsensitiveToken tertiary = new CaseInsensitiveToken(StringTable5.Lookup(-845109643));

	private static readonly CaseInsensitiveToken quaternary = new CaseInsensitiveToken(StringTable5.Lookup(-845109638));

	public static CaseInsensitiveToken GetPrimary()
	{
		return primary;
	}

	public static CaseInsensitiveToken GetSecondary()
	{
		return secondary;
	}

	public static CaseInsensitiveToken GetTertiary()
	{
		return tertiary;
	}

	public static CaseInsensitiveToken GetQuaternary()
	{
		return quaternary;
	}

	internal string GetNormalizedValue()
	{
		return value;
	}

	public static bool operator ==(CaseInsensitiveToken left, CaseInsensitiveToken right)
	{
		// One reference check covers both sides being null and both being the same instance. After
		// that, a null on either side makes the tokens unequal.
		if ((object)left == right)
		{
			return true;
		}
		if ((object)left == null || (object)right == null)
		{
			return false;
		}
		return left.Equals(right);
	}

	public static bool operator !=(CaseInsensitiveToken left, CaseInsensitiveToken right)
	{
		return !(left == right);
	}

	public static explicit operator CaseInsensitiveToken(string cssValue)
	{
		return new CaseInsensitiveToken(cssValue);
	}

	public bool Equals(CaseInsensitiveToken other)
	{
		if ((object)other == null)
		{
			return false;
		}
		if ((object)other == this)
		{
			return true;
		}
		// If both tokens hold the same string instance, they match without a
		// character-by-character compare.
		if ((object)value == (object)other.value)
		{
			return true;
		}
		return string.Equals(value, other.value, StringComparison.OrdinalIgnoreCase);
	}

	public override bool Equals(object obj)
	{
		return Equals(obj as CaseInsensitiveToken);
	}

	public override int GetHashCode()
	{
		// The hash is taken from the stored upper-case form, so tokens built from "abc" and "ABC"
		// get the same hash.
		return value.GetHashCode();
	}

	public override string ToString()
	{
		return value;
	}
}
