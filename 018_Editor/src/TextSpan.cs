/*
 * A span over a source string, given by start index and character count, with factories that
 * validate the range up front. Spans are equal when their source is the same string object and
 * their start and count match, so spans over equal but distinct strings differ. Ordering sorts by
 * source text, then start, then count. The substring is built on the first Value call and cached.
 * Overlap tests require both spans to share a source.
 */
using System;

internal sealed class TextSpan : IEquatable<TextSpan>, IComparable<TextSpan>
{
	private TextSpan(string source, int start, int count)
	{
		this.source = source;
		this.start = start;
		this.count = count;
	}

	/// <summary>
	/// Accepts only a non-empty source and a span of at least one character lying fully inside it.
	/// For a source of length 5, start 3 with count 2 (end index 4) is valid, but count 3 is
	/// rejected because 3 + 3 &gt; 5.
	/// </summary>
	internal static TextSpan Create(string source, int start, int count)
	{
		if (source == null)
		{
			throw new ArgumentNullException(StringResolver.Resolve(-1069189810));
		}
		if (source.Length == 0)
		{
			throw new ArgumentException(StringResolver.Resolve(-1069189797), StringResolver.Resolve(-1069189767));
		}
		if (start < 0)
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069189770), start, StringResolver.Resolve(-1069188763));
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069189885), count, StringResolver.Resolve(-1069189864));
		}
		if (count == 0)
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069189832), count, StringResolver.Resolve(-1069189835));
		}
		if (start >= source.Length)
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069189924), start, string.Format(StringResolver.Resolve(-1069189911), start, source.Length - 1));
		}
		if (start + count > source.Length)
		{
			throw new ArgumentException(string.Format(StringResolver.Resolve(-1069190071), new object[]
			{
				start,
				count,
				start + count,
				source.Length
			}));
		}
		return new TextSpan(source, start, count);
	}

	/// <summary>
	/// The end index is inclusive, so FromRange("hello", 1, 3) covers "ell" with count 3 - 1 + 1 =
	/// 3, and start equal to end gives one character.
	/// </summary>
	internal static TextSpan FromRange(string source, int start, int end)
	{
		if (source == null)
		{
			throw new ArgumentNullException(StringResolver.Resolve(-1069190091), StringResolver.Resolve(-1069189182));
		}
		if (source.Length == 0)
		{
			throw new ArgumentException(StringResolver.Resolve(-1069189797), StringResolver.Resolve(-1069189151));
		}
		if (start < 0)
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069189122), start, StringResolver.Resolve(-1069189237));
		}
		if (end < 0)
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069189203), end, StringResolver.Resolve(-1069189190));
		}
		if (end < start)
		{
			throw new ArgumentException(string.Format(StringResolver.Resolve(-1069189281), end, start));
		}
		if (start >= source.Length)
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069189351), start, string.Format(StringResolver.Resolve(-1069189354), start, source.Length - 1));
		}
		if (end >= source.Length)
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069189389), end, string.Format(StringResolver.Resolve(-1069189496), end, source.Length - 1));
		}
		return new TextSpan(source, start, end - start + 1);
	}

	/// <summary>
	/// Runs from start to the last character. The count is source.Length - start, which is at least
	/// 1 because start must be below the length.
	/// </summary>
	internal static TextSpan FromStart(string source, int start)
	{
		if (source == null)
		{
			throw new ArgumentNullException(StringResolver.Resolve(-1069189545), StringResolver.Resolve(-1069189182));
		}
		if (source.Length == 0)
		{
			throw new ArgumentException(StringResolver.Resolve(-1069189797), StringResolver.Resolve(-1069189524));
		}
		if (start < 0)
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069189511), start, StringResolver.Resolve(-1069189237));
		}
		if (start >= source.Length)
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069189514), start, string.Format(StringResolver.Resolve(-1069189354), start, source.Length - 1));
		}
		return new TextSpan(source, start, source.Length - start);
	}

	internal int Start()
	{
		return this.start;
	}

	internal int End()
	{
		// Inclusive last index, so a span starting at 2 with count 3 ends at 4.
		return this.start + this.count - 1;
	}

	internal int Count()
	{
		return this.count;
	}

	internal string Value()
	{
		// Every field used here is readonly, so the cached substring cannot go stale.
		if (this.cachedValue == null)
		{
			this.cachedValue = this.source.Substring(this.start, this.count);
		}
		return this.cachedValue;
	}

	internal string Source()
	{
		return this.source;
	}

	public bool StartsAtBeginning()
	{
		return this.start == 0;
	}

	public bool EndsAtEnd()
	{
		// True when the exclusive end equals the source length, meaning the span includes the last
		// character.
		return this.start + this.count == this.source.Length;
	}

	public bool IsWhole()
	{
		return this.start == 0 && this.count == this.source.Length;
	}

	/// <summary>
	/// The index is relative to the span. For a span starting at 4, index 0 reads source[4], and
	/// indexes outside 0 to count - 1 throw.
	/// </summary>
	internal char this[int index]
	{
		get
		{
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069189629), index, StringResolver.Resolve(-1069189608));
			}
			if (index >= this.count)
			{
				throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069189577), index, string.Format(StringResolver.Resolve(-1069192756), index, this.count - 1));
			}
			int num = this.start + index;
			return this.source[num];
		}
	}

	/// <summary>
	/// The offset is relative to this span and the slice must fit inside it, and Create then checks
	/// the result against the whole source. Slicing a span at 2 with count 5 by (1, 3) gives start
	/// 3 and count 3.
	/// </summary>
	public TextSpan Slice(int offset, int length)
	{
		if (offset < 0)
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069192786), offset, StringResolver.Resolve(-1069188763));
		}
		if (length <= 0)
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069192773), length, StringResolver.Resolve(-1069192784));
		}
		if (offset >= this.Count())
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069192863), offset, StringResolver.Resolve(-1069192834));
		}
		if (offset + length > this.Count())
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069192903), length, string.Format(StringResolver.Resolve(-1069192906), new object[]
			{
				offset,
				length,
				offset + length,
				this.Count()
			}));
		}
		return TextSpan.Create(this.source, this.start + offset, length);
	}

	/// <summary>
	/// A null or empty prefix is rejected rather than treated as a match. IndexOf searches only the
	/// span's range, and the result counts only when the first match begins exactly at start.
	/// </summary>
	public bool StartsWith(string text, StringComparison comparison)
	{
		if (string.IsNullOrEmpty(text))
		{
			throw new ArgumentException(StringResolver.Resolve(-1069193026), StringResolver.Resolve(-1069193110));
		}
		if (text.Length > this.count)
		{
			return false;
		}
		int num = this.source.IndexOf(text, this.start, this.count, comparison);
		return num >= 0 && num == this.start;
	}

	public bool EndsWith(string text, StringComparison comparison)
	{
		if (string.IsNullOrEmpty(text))
		{
			throw new ArgumentException(StringResolver.Resolve(-1069193026), StringResolver.Resolve(-1069193113));
		}
		if (text.Length > this.count)
		{
			return false;
		}
		// LastIndexOf searches backward from End() across count characters, which covers the whole
		// span. For span "abcde" starting at 0 and text "de", the match is at 3, and 3 + 2 - 1 = 4
		// = End().
		int num = this.source.LastIndexOf(text, this.End(), this.count, comparison);
		return num >= this.start && num + text.Length - 1 == this.End();
	}

	/// <summary>
	/// Compares the source strings by reference identity, not content. A null on either side gives
	/// false.
	/// </summary>
	internal static bool SharesSource(TextSpan first, TextSpan second)
	{
		if ((object)first == null || (object)second == null)
		{
			return false;
		}
		if (object.ReferenceEquals(first, second))
		{
			return true;
		}
		return object.ReferenceEquals(first.source, second.source);
	}

	/// <summary>
	/// At least two spans are required. Because sharing means reference identity, checking each
	/// span against its predecessor is enough: num trails i by one, so [a, b, c] tests a with b,
	/// then b with c.
	/// </summary>
	internal static bool AllShareSource(TextSpan[] spans)
	{
		if (spans == null)
		{
			throw new ArgumentNullException(StringResolver.Resolve(-1069193092));
		}
		if (spans.Length == 0)
		{
			throw new ArgumentException(StringResolver.Resolve(-1069193207), StringResolver.Resolve(-1069193183));
		}
		if (spans.Length == 1)
		{
			throw new ArgumentException(StringResolver.Resolve(-1069193154), StringResolver.Resolve(-1069192220));
		}
		if (spans.Length == 2)
		{
			return TextSpan.SharesSource(spans[0], spans[1]);
		}
		int num = 0;
		for (int i = num + 1; i < spans.Length; i++)
		{
			if (!TextSpan.SharesSource(spans[num], spans[i]))
			{
				return false;
			}
			num++;
		}
		return true;
	}

	/// <summary>
	/// Spans overlap when either one starts inside the other's inclusive range. [2..4] and [4..6]
	/// overlap at 4, while [2..4] and [5..6] do not. Spans on different sources throw.
	/// </summary>
	internal static bool Overlaps(TextSpan first, TextSpan second)
	{
		if (first == null)
		{
			throw new ArgumentNullException(StringResolver.Resolve(-1069192207));
		}
		if (second == null)
		{
			throw new ArgumentNullException(StringResolver.Resolve(-1069192306));
		}
		// This uses the overloaded == operator, so value-equal spans count as overlapping before
		// the source check runs.
		if (first == second)
		{
			return true;
		}
		if (!TextSpan.SharesSource(first, second))
		{
			throw new ArgumentException(StringResolver.Resolve(-1069192293));
		}
		return (first.End() >= second.Start() && first.Start() <= second.Start()) || (second.End() >= first.Start() && second.Start() <= first.Start());
	}

	internal static bool ValueEquals(TextSpan first, TextSpan second)
	{
		if (object.ReferenceEquals(first, second))
		{
			return true;
		}
		if ((object)first == null || (object)second == null)
		{
			return false;
		}
		// The source is compared by reference, so two spans over distinct strings with the same
		// text are unequal.
		return object.ReferenceEquals(first.source, second.source) && first.count == second.count && first.start == second.start;
	}

	/// <summary>
	/// Nulls sort first. Spans on different sources are ordered by ordinal comparison of the whole
	/// source strings, which gives 0 for equal text whatever the start and count. On one source,
	/// the earlier start sorts first, then the shorter count.
	/// </summary>
	internal static int Compare(TextSpan first, TextSpan second)
	{
		if (object.ReferenceEquals(first, second))
		{
			return 0;
		}
		if ((object)first == null)
		{
			return -1;
		}
		if ((object)second == null)
		{
			return 1;
		}
		if (!TextSpan.SharesSource(first, second))
		{
			int num = string.CompareOrdinal(first.Source(), second.Source());
			if (num < 0)
			{
				return -1;
			}
			if (num > 0)
			{
				return 1;
			}
			return 0;
		}
		else
		{
			if (first.Start() != second.Start())
			{
				return first.Start().CompareTo(second.Start());
			}
			return first.Count().CompareTo(second.Count());
		}
	}

	public bool Equals(TextSpan other)
	{
		return TextSpan.ValueEquals(this, other);
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (object.ReferenceEquals(this, obj))
		{
			return true;
		}
		// Exact type match; because the class is sealed, only a TextSpan passes.
		if (obj.GetType() != base.GetType())
		{
			return false;
		}
		TextSpan other = (TextSpan)obj;
		return TextSpan.ValueEquals(this, other);
	}

	public int CompareTo(TextSpan other)
	{
		return TextSpan.Compare(this, other);
	}

	public override int GetHashCode()
	{
		// Mixes the source string's content hash with start and count using the multiplier 397.
		// Equal spans share one source reference, so they always hash alike.
		return (this.source.GetHashCode() * 397 ^ this.start) * 397 ^ this.count;
	}

	public static bool operator ==(TextSpan first, TextSpan second)
	{
		return TextSpan.ValueEquals(first, second);
	}

	public static bool operator !=(TextSpan first, TextSpan second)
	{
		return !TextSpan.ValueEquals(first, second);
	}

	private readonly string source;

	private readonly int start;

	private readonly int count;

	private string cachedValue;
}
