internal partial struct CallSite : System.IEquatable<CallSite>
{
	public readonly IntRange Min;
	public readonly IntRange Max;
	public readonly string Tag;

	internal CallSite(IntRange min, IntRange max, string tag)
	{
		Min = min;
		Max = max;
		Tag = tag;
	}

	public static readonly CallSite Empty = new CallSite(new IntRange(0, 0), new IntRange(0, 0));

	/// <summary>
	/// There are two accepted shapes: both ranges default, or Max non-default and not less than Min
	/// by IntRange's comparison. A default Min with a set Max fails the first check, and a set Min
	/// with a default Max fails the second. The failure throws ArgumentOutOfRangeException when
	/// throwOnError is set and returns false otherwise.
	/// </summary>
	private static bool AreValid(IntRange min, IntRange max, bool throwOnError)
	{
		if (min == default(IntRange) && max != default(IntRange))
		{
			if (throwOnError)
			{
				throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-843605187), min, null);
			}
			return false;
		}
		bool invalid;
		if (max != default(IntRange))
		{
			invalid = max < min;
		}
		else
		{
			invalid = min != default(IntRange);
		}
		if (invalid)
		{
			if (throwOnError)
			{
				throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-843605054), max, null);
			}
			return false;
		}
		return true;
	}

	public static CallSite Create(IntRange min, IntRange max, string tag)
	{
		AreValid(min, max, true);
		return new CallSite(min, max, tag);
	}

	public CallSite WithBounds(IntRange min, IntRange max)
	{
		return Create(min, max, Tag);
	}

	/// <summary>
	/// Min and Max are kept, so no validation runs; WithBounds goes through Create and can throw.
	/// </summary>
	public CallSite WithTag(string tag)
	{
		return new CallSite(Min, Max, tag);
	}

	public override bool Equals(object obj)
	{
		if (!(obj is CallSite))
		{
			return false;
		}
		return IsEqualTo((CallSite)obj);
	}

	/// <summary>
	/// Tags compare ordinally, and two null tags count as equal; both Equals overloads and both
	/// operators route here.
	/// </summary>
	public bool IsEqualTo(CallSite other)
	{
		if (Min.Equals(other.Min) && Max.Equals(other.Max))
		{
			return string.Equals(Tag, other.Tag, System.StringComparison.Ordinal);
		}
		return false;
	}

	bool System.IEquatable<CallSite>.Equals(CallSite other)
	{
		return IsEqualTo(other);
	}

	public static bool operator ==(CallSite left, CallSite right)
	{
		return left.IsEqualTo(right);
	}

	public static bool operator !=(CallSite left, CallSite right)
	{
		return !left.IsEqualTo(right);
	}

	public override int GetHashCode()
	{
		// Both range hashes get the same multiplier before the XOR, so swapping Min and Max gives
		// the same hash, and IsEqualTo still tells such values apart. A null Tag adds 0.
		int hash = Min.GetHashCode() * 397 ^ Max.GetHashCode() * 397;
		int tagHash = Tag != null ? Tag.GetHashCode() : 0;
		return hash ^ tagHash;
	}

	public override string ToString()
	{
		string text;
		// One of four format strings is chosen by whether the starts differ and whether the ends
		// differ, so a shared number is passed only once.
		if (Min.Start != Max.Start)
		{
			text = Min.End != Max.End
				? string.Format(System.Globalization.CultureInfo.InvariantCulture, StringTable5.Lookup(-843605022), Min.Start, Min.End, Max.Start, Max.End)
				: string.Format(System.Globalization.CultureInfo.InvariantCulture, StringTable5.Lookup(-843605033), Min.Start, Max.Start, Min.End);
		}
		else
		{
			text = Min.End != Max.End
				? string.Format(System.Globalization.CultureInfo.InvariantCulture, StringTable5.Lookup(-843605111), Min.Start, Min.End, Max.End)
				: string.Format(System.Globalization.CultureInfo.InvariantCulture, StringTable5.Lookup(-843604999), Min.Start, Min.End);
		}
		if (Tag == null)
		{
			return text;
		}
		return text + StringTable5.Lookup(-845016053) + Tag;
	}

	/// <summary>
	/// Reads '[' inner ')', optionally followed by ':' and a tag. For example, '3,7' gives
	/// Min=Max=(3,7), '3,7..9' gives Min=(3,7) and Max=(3,9), '3..5,7' gives Min=(3,7) and
	/// Max=(5,7), and '3,4..5,7' gives Min=(3,4) and Max=(5,7). Syntax errors return false;
	/// throwOnError affects only the final AreValid check.
	/// </summary>
	private static bool TryParseCore(CharSpan text, bool throwOnError, out CallSite result)
	{
		result = default(CallSite);
		if (text.GetLength() == 0 || text[0] != '[')
		{
			return false;
		}
		int end = text.IndexOf(')');
		if (end < 0)
		{
			return false;
		}
		end++;
		// end is now one past ')'; the shortest accepted input, such as '[3,7)', gives 5.
		if (end < 5)
		{
			return false;
		}
		CharSpan tag = text.Slice(end);
		if (tag.GetLength() > 0 && tag[0] != ':')
		{
			return false;
		}
		// Keeps only the characters strictly between '[' and ')'.
		text = text.Slice(1, end - 2);
		int minStart;
		int minEnd;
		int maxStart = 0;
		int maxEnd = 0;
		CharSpan rest;
		if (!IntParser.TryParse(text, out minStart, out rest))
		{
			return false;
		}
		text = rest;
		bool hasSecond;
		// 'a..' with no ',' means Min's end is omitted; -1 marks that until the second part
		// supplies it.
		if (text.GetLength() >= 5 && text[0] == '.' && text[1] == '.')
		{
			minEnd = -1;
			hasSecond = true;
		}
		else
		{
			if (text.GetLength() < 2 || text[0] != ',')
			{
				return false;
			}
			text = text.Slice(1);
			if (!IntParser.TryParse(text, out minEnd, out rest))
			{
				return false;
			}
			text = rest;
			if (text.GetLength() == 0)
			{
				maxStart = minStart;
				maxEnd = minEnd;
				hasSecond = false;
			}
			else
			{
				if (text.GetLength() < 3 || text[0] != '.' || text[1] != '.')
				{
					return false;
				}
				hasSecond = true;
			}
		}
		if (hasSecond)
		{
			text = text.Slice(2);
			int value;
			if (!IntParser.TryParse(text, out value, out rest))
			{
				return false;
			}
			text = rest;
			if (text.GetLength() == 0)
			{
				// 'a,b..c' gives Max=(a,c); without b there is no end to use, so it is rejected.
				if (minEnd < 0)
				{
					return false;
				}
				maxStart = minStart;
				maxEnd = value;
			}
			else
			{
				if (text.GetLength() < 2 || text[0] != ',')
				{
					return false;
				}
				maxStart = value;
				text = text.Slice(1);
				bool failed = !IntParser.TryParse(text, out maxEnd, out rest);
				text = rest;
				if (failed || text.GetLength() > 0)
				{
					return false;
				}
				// A negative minEnd, including the -1 marker, is replaced by Max's end.
				if (minEnd < 0)
				{
					minEnd = maxEnd;
				}
			}
		}
		if (tag.GetLength() > 0)
		{
			// The ':' is dropped and whitespace trimmed; a tag that is blank after trimming fails
			// the parse.
			tag = CharSpanHelper.Trim(tag.Slice(1));
			if (tag.GetLength() == 0)
			{
				return false;
			}
		}
		IntRange min = new IntRange(minStart, minEnd);
		IntRange max = new IntRange(maxStart, maxEnd);
		if (!AreValid(min, max, throwOnError))
		{
			return false;
		}
		result = new CallSite(min, max, tag.GetLength() > 0 ? tag.ToString() : null);
		return true;
	}

	public static bool TryParse(CharSpan text, out CallSite result)
	{
		return TryParseCore(text, false, out result);
	}

	public static bool TryParse(string text, out CallSite result)
	{
		return TryParse(StringSpans.FromString(text), out result);
	}

	public static CallSite Parse(string text)
	{
		return Parse(StringSpans.FromString(text));
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public void Deconstruct(out IntRange min, out IntRange max)
	{
		min = Min;
		max = Max;
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public void Deconstruct(out IntRange min, out IntRange max, out string tag)
	{
		min = Min;
		max = Max;
		tag = Tag;
	}
}
