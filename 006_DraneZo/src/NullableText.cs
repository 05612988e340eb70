/*
 * Wraps a possibly null string so that callers can compare, search and slice it without checking
 * for null at each call site. FromString maps null and empty input to the shared Null and Empty
 * instances, so IsNull and IsNullOrEmpty can test by reference before they read the text. Equals
 * and GetHashCode use the exact ordinal text, while EqualsIgnoreCase, EqualsOrdinal and
 * IsSameValue fold each char through ToLowerAscii. Substring passes this instance and a range to
 * TokenSlice, and the intern methods return the interner's entry for a case-changed copy.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class NullableText : IEquatable<NullableText>
{
	private NullableText(string value)
	{
		this.text = value;
	}

	/// <summary>
	/// Shared instance whose text is null; IsNull, IsNullOrEmpty and IsSameValue compare against it
	/// by reference.
	/// </summary>
	public static readonly NullableText Null = new NullableText(null);

	public static readonly NullableText Empty = new NullableText(string.Empty);

	/// <summary>
	/// Null and zero-length input reuse the shared instances, so only non-empty strings allocate a
	/// new wrapper.
	/// </summary>
	public static NullableText FromString(string value)
	{
		if (value == null)
		{
			return NullableText.Null;
		}
		if (value.Length == 0)
		{
			return NullableText.Empty;
		}
		return new NullableText(value);
	}

	public string GetText()
	{
		return this.text;
	}

	public int GetLength()
	{
		return this.text.Length;
	}

	/// <summary>
	/// Returns the UTF-16 code of the char at i as an int; IndexerName publishes this indexer under
	/// the name CharCode.
	/// </summary>
	[IndexerName("CharCode")]
	internal int this[int i]
	{
		get
		{
			return this.text[i];
		}
	}

	public bool Contains(string value)
	{
		// A null text gives false here instead of being dereferenced.
		return this.text != null && this.text.Contains(value);
	}

	public TokenSlice Substring()
	{
		return this.Substring(0, this.text.Length);
	}

	public TokenSlice Substring(int startIndex)
	{
		// The range runs to the end of the text: for a text of length 10 and startIndex 3, the
		// range starts at 3 with length 7.
		return this.Substring(startIndex, this.text.Length - startIndex);
	}

	public TokenSlice Substring(int startIndex, int length)
	{
		return new TokenSlice(this, IntRange5.FromStartAndLength(startIndex, length));
	}

	public TokenSlice Substring(IntRange5 span)
	{
		return new TokenSlice(this, span);
	}

	public NullableText InternLowered(StringInterner2 interner)
	{
		// The null check keeps ToLower from being called on a null text.
		if (this.text == null)
		{
			return NullableText.Null;
		}
		// The lowered copy is looked up in the interner or added to it, and the fmfy member of the
		// result is returned.
		return interner.GetOrAdd(this.text.ToLower()).fmfy;
	}

	public NullableText InternUpper(StringInterner2 interner)
	{
		if (this.text == null)
		{
			return NullableText.Null;
		}
		return interner.GetOrAdd(this.text.ToUpper()).fmfy;
	}

	public int IndexOf(char value)
	{
		return this.text.IndexOf(value);
	}

	public int IndexOf(char value, int startIndex)
	{
		return this.text.IndexOf(value, startIndex);
	}

	public int IndexOfAny(char[] anyOf)
	{
		return this.text.IndexOfAny(anyOf);
	}

	public int IndexOfAny(char[] anyOf, int startIndex)
	{
		return this.text.IndexOfAny(anyOf, startIndex);
	}

	public int IndexOf(string value)
	{
		return this.text.IndexOf(value);
	}

	public int IndexOf(string value, int startIndex)
	{
		return this.text.IndexOf(value, startIndex);
	}

	public int IndexOfIgnoreCase(string value, int startIndex)
	{
		return this.text.IndexOf(value, startIndex, StringComparison.OrdinalIgnoreCase);
	}

	public bool StartsWith(string value)
	{
		return this.text.StartsWith(value);
	}

	public bool StartsWithIgnoreCase(string value)
	{
		return this.text.StartsWith(value, StringComparison.OrdinalIgnoreCase);
	}

	public bool EndsWith(string value)
	{
		return this.text.EndsWith(value);
	}

	public bool EndsWithIgnoreCase(string value)
	{
		return this.text.EndsWith(value, StringComparison.OrdinalIgnoreCase);
	}

	public void CopyTo(int sourceIndex, char[] destination, int destinationIndex, int count)
	{
		this.text.CopyTo(sourceIndex, destination, destinationIndex, count);
	}

	public bool IsSameValue(NullableText value)
	{
		// An instance always matches itself. The Null sentinel matches only itself. Any other pair
		// is decided by the char-folding comparison.
		if (this == value)
		{
			return true;
		}
		if (NullableText.Null == value)
		{
			return false;
		}
		return this.EqualsIgnoreCase(value.GetText());
	}

	public bool EqualsIgnoreCase(string value)
	{
		// Reference equality lets two null strings, or the same string instance, match before
		// Length is read.
		if ((object)this.text == (object)value)
		{
			return true;
		}
		// Texts of different lengths cannot match, so the per-char loop only runs when the lengths
		// are equal.
		if (this.text.Length != value.Length)
		{
			return false;
		}
		int length = this.text.Length;
		for (int i = 0; i < length; i++)
		{
			if (!NullableText.CharEqualsIgnoreCase((int)value[i], (int)this.text[i]))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// CharEquals folds both chars, so "abc" matches both "abc" and "ABC", and a text holding
	/// "ABC" matches the argument "abc".
	/// </summary>
	public bool EqualsOrdinal(string value)
	{
		if ((object)this.text == (object)value)
		{
			return true;
		}
		if (this.text.Length != value.Length)
		{
			return false;
		}
		int length = this.text.Length;
		for (int i = 0; i < length; i++)
		{
			if (!NullableText.CharEquals((int)this.text[i], (int)value[i]))
			{
				return false;
			}
		}
		return true;
	}

	public static bool IsNull(NullableText value)
	{
		// An instance holding null text also counts as null, not just the sentinel.
		return value == null || NullableText.Null == value || value.text == null;
	}

	public static bool IsNullOrEmpty(NullableText value)
	{
		return value == null || NullableText.Null == value || NullableText.Empty == value || string.IsNullOrEmpty(value.text);
	}

	public static bool CharEqualsIgnoreCase(int a, int b)
	{
		return NullableText.ToLowerAscii(a) == NullableText.ToLowerAscii(b);
	}

	public static bool CharEquals(int a, int b)
	{
		return NullableText.ToLowerAscii(a) == NullableText.ToLowerAscii(b);
	}

	public override bool Equals(object value)
	{
		if (value == null)
		{
			return false;
		}
		if (this == value)
		{
			return true;
		}
		NullableText other = value as NullableText;
		// A non-NullableText object is never equal.
		if (other == null)
		{
			return false;
		}
		return this.Equals(other);
	}

	public bool IsSameInstance(NullableText obj)
	{
		return this == obj;
	}

	public bool Equals(NullableText value)
	{
		if (value == null)
		{
			return false;
		}
		if (this == value)
		{
			return true;
		}
		// Uses a case-sensitive ordinal comparison, which agrees with GetHashCode, so equal
		// instances hash alike.
		return string.Equals(this.text, value.text);
	}

	public bool EqualsText(string value)
	{
		if (value == null)
		{
			return false;
		}
		if ((object)this.text == (object)value)
		{
			return true;
		}
		return string.Equals(this.text, value);
	}

	public bool EqualsTextWith(string value, StringComparison comparisonType)
	{
		if (value == null)
		{
			return false;
		}
		if ((object)this.text == (object)value)
		{
			return true;
		}
		return string.Equals(this.text, value, comparisonType);
	}

	public override int GetHashCode()
	{
		// HashOf returns 0 for a null text, so the Null sentinel hashes to 0.
		return NullableText.HashOf(this.text);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static int HashOf(string s)
	{
		if (s == null)
		{
			return 0;
		}
		return s.GetHashCode();
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool AreEqual(NullableText a, string b)
	{
		// Returns true when both are null. When a is non-null and b is null, EqualsText returns
		// false.
		return (a == null && b == null) || (a != null && a.EqualsText(b));
	}

	private static int ToLowerAscii(int ch)
	{
		// Setting bit 5 maps ASCII capitals to lowercase: 'A' (65) becomes 97, which is 'a'. A
		// char that already has this bit set is unchanged.
		return ch | 32;
	}

	private string GetDisplayText()
	{
		if (this.text == null)
		{
			// A null text is shown as a decoded placeholder string instead of null.
			return StringDecoder2.GetString(1580709356);
		}
		return this.text;
	}

	public override string ToString()
	{
		// Returns the raw text, so ToString on the Null sentinel yields null.
		return this.text;
	}

	private readonly string text;
}
