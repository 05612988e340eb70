/// <summary>
/// Implements string operations with lenient index rules: out-of-range positions give an empty
/// string or -1 instead of an exception, negative starts in IndexOf and Substring count back from
/// the end, and Slice clamps and orders its bounds. Each shorter overload passes a default
/// Tolerance&lt;int&gt;, and the full overload checks HasValue to choose its fallback.
/// </summary>
internal sealed class TextHelper
{
	public static readonly string Empty = string.Empty;

	public static string CharAt(string text, int index)
	{
		// Casting to ulong turns a negative index into a huge value, so one comparison rejects
		// both negative and too-large indexes.
		if ((ulong)index >= (ulong)text.Length)
		{
			return Empty;
		}
		return new string(text[index], 1);
	}

	public static Tolerance<int> CharIndexAt(string text, int index)
	{
		if ((ulong)index >= (ulong)text.Length)
		{
			return default(Tolerance<int>);
		}
		// The char widens to its UTF-16 code unit as an int.
		return new Tolerance<int>(text[index], true);
	}

	public static int IndexOf(string text, string value)
	{
		Tolerance<int> startIndex = default(Tolerance<int>);
		return IndexOf(text, value, startIndex);
	}

	public static int IndexOf(string text, string value, Tolerance<int> startIndex)
	{
		int start = (startIndex.HasValue ? startIndex.Value : 0);
		// An empty value matches at the clamped start: for a 5-char text, start -2 gives 3, -9
		// gives 0 and 7 gives 5.
		if (value == string.Empty)
		{
			if (start < 0)
			{
				start = text.Length + start;
				if (start < 0)
				{
					start = 0;
				}
			}
			if (start > text.Length)
			{
				return text.Length;
			}
			return start;
		}
		// A start at or past the end cannot hold a non-empty match, so -1 is returned before
		// string.IndexOf is called.
		if (start >= text.Length)
		{
			return -1;
		}
		return text.IndexOf(value, start, System.StringComparison.Ordinal);
	}

	public static int LastIndexOf(string text, string value)
	{
		Tolerance<int> startIndex = default(Tolerance<int>);
		return LastIndexOf(text, value, startIndex);
	}

	public static int LastIndexOf(string text, string value, Tolerance<int> startIndex)
	{
		// With no start given, the search begins at the last character; a larger start is pulled
		// back to it, and a negative start returns -1 even for an empty value.
		int start = (startIndex.HasValue ? startIndex.Value : (text.Length - 1));
		if (start >= text.Length)
		{
			start = text.Length - 1;
		}
		else if (start < 0)
		{
			return -1;
		}
		// An empty value returns the requested start when it lies within the text, else
		// text.Length.
		if (value.Length == 0)
		{
			if (!startIndex.HasValue || startIndex.Value > text.Length)
			{
				return text.Length;
			}
			return startIndex.Value;
		}
		if (startIndex.HasValue)
		{
			// Start moves back until the whole value fits: for length 10, value length 3 and start
			// 9, overflow is -2 and the scan begins at 7. A value longer than the text makes start
			// negative, so the loop never runs.
			int overflow = text.Length - start - value.Length;
			if (overflow < 0)
			{
				start += overflow;
			}
			// The post-decrement test visits pos from start down to 0, so the first full match
			// found is the rightmost one.
			for (int pos = start + 1; pos-- > 0;)
			{
				bool matches = true;
				int i = 0;
				while (i < value.Length)
				{
					int k = i++;
					if (text[pos + k] != value[k])
					{
						matches = false;
						break;
					}
				}
				if (matches)
				{
					return pos;
				}
			}
			return -1;
		}
		return text.LastIndexOf(value, start, System.StringComparison.Ordinal);
	}

	public static ElementList3<string> Split(string text, string separator)
	{
		string[] parts;
		// An empty separator yields one string per UTF-16 char, so "abc" gives "a", "b" and "c".
		if (separator.Length == 0)
		{
			int count;
			parts = new string[count = text.Length];
			int next = 0;
			while (next < count)
			{
				int i = next++;
				parts[i] = new string(text[i], 1);
			}
		}
		else
		{
			// StringSplitOptions.None keeps the empty entries between adjacent separators.
			parts = text.Split(new string[1] { ValueConverter2.ToNativeString(separator) }, System.StringSplitOptions.None);
		}
		return new ElementList3<string>(parts);
	}

	public static string Substring(string text, int start)
	{
		Tolerance<int> length = default(Tolerance<int>);
		return Substring(text, start, length);
	}

	public static string Substring(string text, int start, Tolerance<int> length)
	{
		int textLength = text.Length;
		int count = textLength;
		if (length.HasValue)
		{
			count = length.Value;
			if (count == 0 || (start != 0 && count < 0))
			{
				return string.Empty;
			}
		}
		if (start < 0)
		{
			start = textLength + start;
			if (start < 0)
			{
				start = 0;
			}
		}
		else if (count < 0)
		{
			// Reached only with start 0 and a negative length, which drops that many chars from
			// the end: "hello" with length -2 gives count 3, "hel".
			count = textLength + count - start;
		}
		// An overlong count is clipped: "hello" with start -3 and length 10 gives start 2, count
		// 3, "llo".
		if (start + count > textLength)
		{
			count = textLength - start;
		}
		if (start < 0 || count <= 0)
		{
			return string.Empty;
		}
		return text.Substring(start, count);
	}

	public static string Slice(string text, int start)
	{
		Tolerance<int> end = default(Tolerance<int>);
		return Slice(text, start, end);
	}

	public static string Slice(string text, int start, Tolerance<int> end)
	{
		int length = text.Length;
		int stop;
		if (!end.HasValue)
		{
			stop = length;
		}
		else if ((stop = end.Value) < 0)
		{
			stop = 0;
		}
		else if (stop > length)
		{
			stop = length;
		}
		if (start < 0)
		{
			start = 0;
		}
		else if (start > length)
		{
			start = length;
		}
		// After clamping both bounds into 0..length, reversed bounds are swapped, so "hello"
		// sliced from 4 to 1 gives "ell".
		if (start > stop)
		{
			int swap = start;
			start = stop;
			stop = swap;
		}
		return text.Substring(start, stop - start);
	}

	public static string Passthrough(string text)
	{
		return text;
	}

	public static string ToLower(string text)
	{
		return text.ToLowerInvariant();
	}

	public static string ToUpper(string text)
	{
		return text.ToUpperInvariant();
	}

	public static string Identity(string text)
	{
		return text;
	}

	public static string FromCodePoint(int codePoint)
	{
		// Code points above 0xFFFF give a two-char surrogate pair.
		return char.ConvertFromUtf32(codePoint);
	}
}
