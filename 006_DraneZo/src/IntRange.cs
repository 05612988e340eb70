/*
 * Represents an ordered pair of ints with value equality, ordering by Start then End, an
 * invariant-culture text form, and parsing from that form. Create and the parse path share
 * Validate, so both enforce the same bounds; the internal constructor skips them. Parsing reads a
 * start, a comma and an end, and accepts the pair only if nothing follows.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;

internal partial struct IntRange : IEquatable<IntRange>, IComparable<IntRange>
{
	public readonly int Start;

	public readonly int End;

	internal IntRange(int start, int end)
	{
		Start = start;
		End = end;
	}

	private static bool Validate(int start, int end, bool throwOnError)
	{
		// Rejects a negative start, and a zero start with a nonzero end, so (0,0) passes and (0,5)
		// fails. End is only checked for being non-negative and is not compared with start, so
		// (5,2) passes.
		if (start < 0 || (start == 0 && end != 0))
		{
			if (throwOnError)
			{
				throw new ArgumentOutOfRangeException(StringTable5.Lookup(-843602929), start, null);
			}
			return false;
		}
		if (end < 0)
		{
			if (throwOnError)
			{
				throw new ArgumentOutOfRangeException(StringTable5.Lookup(-843602924), end, null);
			}
			return false;
		}
		return true;
	}

	public static IntRange Create(int start, int end)
	{
		Validate(start, end, true);
		return new IntRange(start, end);
	}

	public override bool Equals(object other)
	{
		if (!(other is IntRange))
		{
			return false;
		}
		return Equals((IntRange)other);
	}

	public bool Equals(IntRange other)
	{
		if (Start == other.Start)
		{
			return End == other.End;
		}
		return false;
	}

	public int CompareTo(IntRange other)
	{
		// Start decides first and End breaks ties, so (1,9) sorts before (2,0), and (2,0) sorts
		// before (2,3).
		if (Start < other.Start)
		{
			return -1;
		}
		if (Start > other.Start)
		{
			return 1;
		}
		if (End < other.End)
		{
			return -1;
		}
		if (End > other.End)
		{
			return 1;
		}
		return 0;
	}

	public static bool operator ==(IntRange left, IntRange right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(IntRange left, IntRange right)
	{
		return !left.Equals(right);
	}

	public static bool operator <(IntRange left, IntRange right)
	{
		return left.CompareTo(right) < 0;
	}

	public static bool operator <=(IntRange left, IntRange right)
	{
		return left.CompareTo(right) <= 0;
	}

	public static bool operator >(IntRange left, IntRange right)
	{
		return left.CompareTo(right) > 0;
	}

	public static bool operator >=(IntRange left, IntRange right)
	{
		return left.CompareTo(right) >= 0;
	}

	public override int GetHashCode()
	{
		// For (1,2) this gives 397 ^ 2 = 399. Equal ranges always produce equal hashes, which
		// keeps it consistent with Equals.
		return Start * 397 ^ End;
	}

	public override string ToString()
	{
		return Start.ToString(CultureInfo.InvariantCulture) + StringTable5.Lookup(-844753871) + End.ToString(CultureInfo.InvariantCulture);
	}

	private static bool TryParseCore(CharSpan text, bool throwOnError, out IntRange result)
	{
		// Requires at least three characters, the fewest a start, a comma and an end can take, as
		// in "4,9".
		if (text.azhh() >= 3 && IntParser.cxae(text, out var start, out var rest))
		{
			text = rest;
			if (text.azhh() >= 2 && text[0] == ',')
			{
				text = text.azhj(1);
				bool parsed = IntParser.cxae(text, out var end, out rest);
				text = rest;
				// Any text left after the end value makes the parse fail, so "4,9x" is rejected.
				if (parsed && text.azhh() <= 0)
				{
					if (Validate(start, end, throwOnError))
					{
						result = new IntRange(start, end);
						return true;
					}
				}
			}
		}
		result = default(IntRange);
		return false;
	}

	public static bool TryParse(CharSpan text, out IntRange result)
	{
		return TryParseCore(text, false, out result);
	}

	public static bool TryParse(string text, out IntRange result)
	{
		return TryParse(StringSpans.hbao(text), out result);
	}

	public static IntRange Parse(string text)
	{
		return Parse(StringSpans.hbao(text));
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public void Deconstruct(out int start, out int end)
	{
		start = Start;
		end = End;
	}
}
