/*
 * Holds integer ranges as a flat array of from/to pairs, built either by parsing text such as
 * "1:5,8" or from an int array, and keeps a text form of them. Each bound in the text is a
 * formula, evaluated to a double and rounded. Next walks every value of every pair in order,
 * ascending or descending with each pair's direction, using spanIndex and offset as its cursor.
 * HasMore, SetPosition and Reset steer that cursor.
 */
using System;
using System.Text;

internal sealed class RangeList
{
	public RangeList(string text, int parameter)
	{
		if (text == null)
		{
			throw new ArgumentException("Range text must not be null.");
		}
		this.ranges = RangeList.ParseRanges(text, parameter);
		this.text = text;
	}

	public RangeList(int[] values)
	{
		if (values == null)
		{
			throw new ArgumentException("Ranges must not be null.");
		}
		if (values.Length == 0)
		{
			throw new ArgumentException("Ranges must not be empty.");
		}
		if (values.Length % 2 != 0)
		{
			throw new ArgumentException("Ranges must consist of pairs of values.");
		}
		// The digit count only sizes the StringBuilder. Each value counts its log10 digits, plus
		// one for a minus sign; for example, -12 counts 3 and 0 counts 1.
		double log10 = Math.Log(10d);
		int digits = 0;
		int[] copy = new int[values.Length];
		for (int i = 0; i < copy.Length; i++)
		{
			copy[i] = values[i];
			int value = copy[i];
			if (value < 0)
			{
				digits++;
				value = -value;
			}
			digits += value == 0 ? 1 : (int)(Math.Log((double)value) / log10) + 1;
		}
		this.ranges = copy;
		StringBuilder builder = new StringBuilder(digits + copy.Length / 2 + (copy.Length - 1));
		// The text form joins from:to pairs with commas; for example, {1,5,8,8} gives "1:5,8:8".
		builder.Append(copy[0]);
		builder.Append(':');
		builder.Append(copy[1]);
		for (int i = 2; i < values.Length; i += 2)
		{
			builder.Append(',');
			builder.Append(values[i]);
			builder.Append(':');
			builder.Append(values[i + 1]);
		}
		this.text = builder.ToString();
	}

	public static int[] ParseRanges(string text, int parameter)
	{
		// The first pass counts top-level commas to size the result. Commas inside parentheses do
		// not split entries, so "max(1,2):4,7" gives 2 entries and 4 ints.
		int length = text.Length;
		int depth = 0;
		int count = 1;
		for (int i = 0; i < length; i++)
		{
			char c = text[i];
			if (c == ',' && depth == 0)
			{
				count++;
			}
			else if (c == '(')
			{
				depth++;
			}
			else if (c == ')')
			{
				depth--;
			}
		}
		int[] result = new int[2 * count];
		int start = 0;
		int index = 0;
		int separator = -1;
		EvalContext context = new EvalContext();
		NamedItemRegistry registry = new NamedItemRegistry();
		registry.RegisterDefaults();
		// The loop runs one index past the end so that i == length flushes the last entry. Depth
		// carries over from the first pass, so balanced parentheses are assumed. A bound without
		// ':' fills both slots with the same value, so "8" gives 8,8; with ':' the two sides are
		// evaluated separately.
		for (int i = 0; i <= length; i++)
		{
			char c = ' ';
			if (i < length)
			{
				c = text[i];
			}
			if (i == length || (c == ',' && depth == 0))
			{
				if (separator == -1)
				{
					FunctionArgument single = RangeList.ParseArgument(text, context, parameter, start, i);
					result[index] = (int)Math.Round(single.__nfedd8bc6c2de5f4b6da2b6cd(context, registry));
					result[index + 1] = result[index];
					index += 2;
				}
				else
				{
					FunctionArgument from = RangeList.ParseArgument(text, context, parameter, start, separator);
					result[index++] = (int)Math.Round(from.__nfedd8bc6c2de5f4b6da2b6cd(context, registry));
					FunctionArgument to = RangeList.ParseArgument(text, context, parameter, separator + 1, i);
					result[index++] = (int)Math.Round(to.__nfedd8bc6c2de5f4b6da2b6cd(context, registry));
				}
				start = i + 1;
				separator = -1;
			}
			else if (c == '(')
			{
				depth++;
			}
			else if (c == ')')
			{
				depth--;
			}
			else if (c == ':')
			{
				separator = i;
			}
		}
		return result;
	}

	private static FunctionArgument ParseArgument(string text, EvalContext context, int parameter, int start, int end)
	{
		FunctionArgument argument = null;
		try
		{
			argument = FormulaParser3.Parse(text.Substring(start, end - start));
		}
		catch (Exception ex)
		{
			// A parse failure is rethrown as ArgumentException quoting the failing bound, with the
			// original exception as its inner exception.
			throw new ArgumentException("Range bound \"" + text.Substring(start, end - start) + "\" could not be parsed.", ex);
		}
		// When oup reports exactly one name, ouy is called with that name and the parameter as a
		// double before evaluation.
		string[] names = argument.oup();
		if (names.Length == 1)
		{
			context.ouy(names[0], (double)parameter);
		}
		return argument;
	}

	public string GetText()
	{
		return this.text;
	}

	public int GetLength()
	{
		return this.ranges.Length;
	}

	public int GetValueAt(int index)
	{
		if (index < 0 || index >= this.ranges.Length)
		{
			throw new ArgumentException(string.Concat(new object[] { "Index ", index, " is outside the range 0..", this.ranges.Length, "." }));
		}
		return this.ranges[index];
	}

	public int GetSpanCount()
	{
		// Counts the values covered, inclusive at both ends and regardless of direction; for
		// example, pairs 1:5 and 8:6 give 5 + 3 = 8.
		int total = 0;
		for (int i = 0; i < this.ranges.Length; i += 2)
		{
			int span = this.ranges[i] - this.ranges[i + 1];
			if (span < 0)
			{
				span = -span;
			}
			total += span + 1;
		}
		return total;
	}

	public void CopyRangesTo(int[] target)
	{
		if (target == null)
		{
			throw new ArgumentException("Target must not be null.");
		}
		if (target.Length < this.ranges.Length)
		{
			throw new ArgumentException("Target is too small.");
		}
		for (int i = 0; i < this.ranges.Length; i++)
		{
			target[i] = this.ranges[i];
		}
	}

	public bool HasMore()
	{
		return this.spanIndex < this.ranges.Length;
	}

	public int Next()
	{
		// Returns from + offset, or from - offset for a descending pair. On reaching the to bound,
		// the cursor moves to the next pair with offset 0. For example, 3:5 yields 3, 4, 5, and
		// 5:3 yields 5, 4, 3. Callers must check HasMore first because the array is indexed
		// directly.
		int from = this.ranges[this.spanIndex];
		int to = this.ranges[this.spanIndex + 1];
		if (from <= to)
		{
			from += this.offset;
			if (from >= to)
			{
				this.offset = 0;
				this.spanIndex += 2;
			}
			else
			{
				this.offset++;
			}
		}
		else
		{
			from -= this.offset;
			if (from <= to)
			{
				this.offset = 0;
				this.spanIndex += 2;
			}
			else
			{
				this.offset++;
			}
		}
		return from;
	}

	public void SetPosition(int spanIndex, int offset)
	{
		// Only sign and evenness are checked, not bounds. A spanIndex at or past GetLength makes
		// HasMore false.
		if (spanIndex < 0)
		{
			throw new ArgumentException("Span index must not be negative.");
		}
		if (spanIndex % 2 == 1)
		{
			throw new ArgumentException("Span index must be even.");
		}
		if (offset < 0)
		{
			throw new ArgumentException("Offset must not be negative.");
		}
		this.spanIndex = spanIndex;
		this.offset = offset;
	}

	public int GetPosition()
	{
		return this.spanIndex;
	}

	public int GetOffset()
	{
		return this.offset;
	}

	public void Reset()
	{
		this.spanIndex = 0;
		this.offset = 0;
	}

	public bool IsWithin(int lower, int upper)
	{
		// The upper bound is exclusive: with lower 0 and upper 10, a stored 10 returns false.
		for (int i = 0; i < this.ranges.Length; i++)
		{
			if (this.ranges[i] < lower || this.ranges[i] >= upper)
			{
				return false;
			}
		}
		return true;
	}

	protected string text;

	/// <summary>
	/// Flat pairs: an even index holds a from bound, and the following odd index holds its to
	/// bound.
	/// </summary>
	protected int[] ranges;

	/// <summary>
	/// Cursor for Next: spanIndex is the even index of the current pair, and offset counts the
	/// steps taken within it.
	/// </summary>
	private int spanIndex;

	private int offset;
}
