/*
 * Formula grid buffer backed by a plain int array. Fill, Blit and SetRange each build a new buffer
 * from values[start..end) plus new content. The existing slice goes first when append is true and
 * after the new content otherwise. Each picks the narrowest storage that fits: IntArray for
 * integral numbers, NumericArray for fractional ones, and TermList once any non-numeric value
 * appears.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class IntArray : IGridBuffer
{
	private readonly int[] values;

	public IntArray(int[] items)
	{
		values = items;
	}

	/// <summary>
	/// Returns the backing array itself, not a copy, so Blit reads it directly.
	/// </summary>
	internal int[] GetValues()
	{
		return values;
	}

	[SpecialName]
	public ValueKind Table()
	{
		return ValueKind.Integer;
	}

	[SpecialName]
	public int Rank()
	{
		return values.Length;
	}

	/// <summary>
	/// Writes a short summary. One element prints as [v]. Longer arrays print the count and a
	/// separator string, then all values comma-joined when there are fewer than five, or else only
	/// the first and last values around a second string, then ]. For {1,2,3} that is 3, the
	/// separator, 1,2,3 and ].
	/// </summary>
	public void Dump(StringBuilder builder)
	{
		if (values.Length == 1)
		{
			builder.Append('[');
			builder.Append(NumberFormatter.FormatInt(values[0]));
			builder.Append(']');
			return;
		}
		builder.Append(NumberFormatter.FormatInt(values.Length));
		builder.Append(StringTable.xjd(-301450208));
		if (values.Length < 5)
		{
			builder.Append(NumberFormatter.FormatInt(values[0]));
			for (int i = 1; i < values.Length; i++)
			{
				builder.Append(',');
				builder.Append(NumberFormatter.FormatInt(values[i]));
			}
		}
		else
		{
			builder.Append(NumberFormatter.FormatInt(values[0]));
			builder.Append(StringTable.xjd(-301450209));
			builder.Append(NumberFormatter.FormatInt(values[values.Length - 1]));
		}
		builder.Append(']');
	}

	/// <summary>
	/// Compares and never writes: true only when value is numeric and its double equals the int
	/// stored at index.
	/// </summary>
	public bool TrySet(int index, FormulaValue2 value)
	{
		return value.nqm() && ((NumberValue)value).aiuj() == values[index];
	}

	/// <summary>
	/// The scan ends at the first non-numeric item and returns a TermList; otherwise allIntegers
	/// records whether every numeric item passed aiun.
	/// </summary>
	public IGridBuffer Fill(int start, int end, FormulaValue2[] items, int from, int to, bool append)
	{
		bool allIntegers = true;
		for (int j = from; j < to; j++)
		{
			if (items[j].nqm())
			{
				if (allIntegers && !((NumberValue)items[j]).aiun())
				{
					allIntegers = false;
				}
				continue;
			}
			// Example: values {1,2,3}, start 0, end 3, one text item and append true give
			// NumberValues 1, 2, 3 followed by the text item.
			int count = to - from;
			FormulaValue2[] array = new FormulaValue2[end - start + count];
			if (append)
			{
				for (int k = start; k < end; k++)
				{
					array[k - start] = new NumberValue(values[k]);
				}
				Array.Copy(items, from, array, end - start, count);
			}
			else
			{
				Array.Copy(items, from, array, 0, count);
				for (int l = start; l < end; l++)
				{
					array[count + l - start] = new NumberValue(values[l]);
				}
			}
			return new TermList(array);
		}
		// With the same values and an item of 4.5, append gives doubles {1,2,3,4.5}; otherwise it
		// gives {4.5,1,2,3}.
		if (!allIntegers)
		{
			double[] doubles = new double[end - start + to - from];
			if (append)
			{
				for (int m = start; m < end; m++)
				{
					doubles[m - start] = values[m];
				}
				end -= start;
				for (int n = from; n < to; n++)
				{
					doubles[end + n - from] = ((NumberValue)items[n]).aiuj();
				}
			}
			else
			{
				for (int p = from; p < to; p++)
				{
					doubles[p - from] = ((NumberValue)items[p]).aiuj();
				}
				int offset = to - from;
				for (int q = start; q < end; q++)
				{
					doubles[offset + q - start] = values[q];
				}
			}
			return new NumericArray(doubles);
		}
		end -= start;
		int[] ints = new int[end + to - from];
		if (append)
		{
			Array.Copy(values, start, ints, 0, end);
			for (int r = from; r < to; r++)
			{
				ints[end + r - from] = ((NumberValue)items[r]).aiuk();
			}
		}
		else
		{
			for (int s = from; s < to; s++)
			{
				ints[s - from] = ((NumberValue)items[s]).aiuk();
			}
			Array.Copy(values, start, ints, to - from, end);
		}
		return new IntArray(ints);
	}

	public IGridBuffer Blit(int start, int end, IGridBuffer other, int from, int to, bool append)
	{
		if (other.Table() == ValueKind.Integer)
		{
			to -= from;
			end -= start;
			int[] array = new int[end + to];
			if (append)
			{
				Array.Copy(values, start, array, 0, end);
				Array.Copy(((IntArray)other).GetValues(), from, array, end, to);
			}
			else
			{
				Array.Copy(((IntArray)other).GetValues(), from, array, 0, to);
				Array.Copy(values, start, array, to, end);
			}
			return new IntArray(array);
		}
		if (other.Table() == ValueKind.Double)
		{
			// A partial slice of a double buffer is narrowed back to ints when every value in it
			// is integral. A full-range double buffer always yields doubles.
			if (from != 0 || to != other.Rank())
			{
				bool allIntegers = true;
				double[] source = ((NumericArray)other).GetValues();
				for (int j = from; j < to; j++)
				{
					// The int cast truncates, so 2.0 passes this check and 2.5 fails it.
					if ((int)source[j] != source[j])
					{
						allIntegers = false;
						break;
					}
				}
				if (allIntegers)
				{
					end -= start;
					int[] ints = new int[end + to - from];
					if (append)
					{
						Array.Copy(values, start, ints, 0, end);
						// end becomes (end - start) - from, so ints[end + k] lands just after the
						// copied own values for k starting at from.
						end -= from;
						for (int k = from; k < to; k++)
						{
							ints[end + k] = (int)source[k];
						}
					}
					else
					{
						for (int l = from; l < to; l++)
						{
							ints[l - from] = (int)source[l];
						}
						Array.Copy(values, start, ints, to - from, end);
					}
					return new IntArray(ints);
				}
			}
			// to is reduced to the count here as well. In the non-append branch, count = to -
			// start then makes doubles[count + n] begin right after the copied slice.
			int count = to -= from;
			double[] doubles = new double[end - start + count];
			if (append)
			{
				for (int m = start; m < end; m++)
				{
					doubles[m - start] = values[m];
				}
				Array.Copy(((NumericArray)other).GetValues(), from, doubles, end - start, count);
			}
			else
			{
				Array.Copy(((NumericArray)other).GetValues(), from, doubles, 0, count);
				count = to - start;
				for (int n = start; n < end; n++)
				{
					doubles[count + n] = values[n];
				}
			}
			return new NumericArray(doubles);
		}
		end -= start;
		to -= from;
		FormulaValue2[] items = new FormulaValue2[end + to];
		if (append)
		{
			CopyTo(start, items, 0, end);
			other.CopyTo(from, items, end, to);
		}
		else
		{
			other.CopyTo(from, items, 0, to);
			CopyTo(start, items, to, end);
		}
		// A full copy of other stays a TermList; a partial copy is passed to ValueConverter2 to
		// build the array from the merged items.
		if (from == 0 && to == other.Rank())
		{
			return new TermList(items);
		}
		return ValueConverter2.BuildArrayFromRange(items, 0, items.Length, null);
	}

	/// <summary>
	/// Inserts count copies of value before or after the slice, using the same storage choice as
	/// Fill. A count of one writes the single slot directly instead of calling a fill helper.
	/// </summary>
	public IGridBuffer SetRange(int start, int end, FormulaValue2 value, int count, bool append)
	{
		if (!value.nqm())
		{
			FormulaValue2[] array = new FormulaValue2[end - start + count];
			if (append)
			{
				for (int j = start; j < end; j++)
				{
					array[j - start] = new NumberValue(values[j]);
				}
				if (count > 1)
				{
					object[] objects = array;
					ArrayUtil.FillObjects(objects, end - start, array.Length, value);
				}
				else
				{
					array[array.Length - 1] = value;
				}
			}
			else
			{
				if (count > 1)
				{
					object[] objects = array;
					ArrayUtil.FillObjects(objects, 0, count, value);
				}
				else
				{
					array[0] = value;
				}
				count -= start;
				for (int k = start; k < end; k++)
				{
					array[count + k] = new NumberValue(values[k]);
				}
			}
			return new TermList(array);
		}
		if (((NumberValue)value).aiun())
		{
			end -= start;
			int[] ints = new int[end + count];
			if (append)
			{
				Array.Copy(values, start, ints, 0, end);
				if (count > 1)
				{
					ArrayUtil.FillInts(ints, end, ints.Length, ((NumberValue)value).aiuk());
				}
				else
				{
					ints[end] = ((NumberValue)value).aiuk();
				}
			}
			else
			{
				if (count > 1)
				{
					ArrayUtil.FillInts(ints, 0, count, ((NumberValue)value).aiuk());
				}
				else
				{
					ints[0] = ((NumberValue)value).aiuk();
				}
				Array.Copy(values, start, ints, count, end);
			}
			return new IntArray(ints);
		}
		double[] doubles = new double[end - start + count];
		if (append)
		{
			for (int l = start; l < end; l++)
			{
				doubles[l - start] = values[l];
			}
			if (count > 1)
			{
				ArrayUtil.FillDoubles(doubles, end - start, doubles.Length, ((NumberValue)value).aiuj());
			}
			else
			{
				doubles[end - start] = ((NumberValue)value).aiuj();
			}
		}
		else
		{
			if (count > 1)
			{
				ArrayUtil.FillDoubles(doubles, 0, count, ((NumberValue)value).aiuj());
			}
			else
			{
				doubles[0] = ((NumberValue)value).aiuj();
			}
			count -= start;
			for (int m = start; m < end; m++)
			{
				doubles[count + m] = values[m];
			}
		}
		return new NumericArray(doubles);
	}

	/// <summary>
	/// The full range returns this instance and shares its array; any other range is copied.
	/// </summary>
	public IGridBuffer Slice(int start, int length)
	{
		if (start == 0 && length == values.Length)
		{
			return this;
		}
		int[] array = new int[length];
		Array.Copy(values, start, array, 0, length);
		return new IntArray(array);
	}

	/// <summary>
	/// Returns the first position from index onward whose value differs from value. A non-numeric
	/// or non-integral value, or a mismatch at index itself, returns index at once. -1 means every
	/// remaining value matches: for {5,5,6}, IndexOf(0, 5) returns 2.
	/// </summary>
	public int IndexOf(int index, FormulaValue2 value)
	{
		if (!value.nqm())
		{
			return index;
		}
		if (!((NumberValue)value).aiun())
		{
			return index;
		}
		int number = ((NumberValue)value).aiuk();
		if (values[index] != number)
		{
			return index;
		}
		index++;
		for (; index < values.Length; index++)
		{
			if (values[index] != number)
			{
				return index;
			}
		}
		return -1;
	}

	/// <summary>
	/// Mirror of IndexOf, walking toward 0: for {6,5,5}, LastIndexOf(2, 5) returns 0.
	/// </summary>
	public int LastIndexOf(int index, FormulaValue2 value)
	{
		if (!value.nqm())
		{
			return index;
		}
		if (!((NumberValue)value).aiun())
		{
			return index;
		}
		int number = ((NumberValue)value).aiuk();
		if (values[index] != number)
		{
			return index;
		}
		index--;
		for (; index > -1; index--)
		{
			if (values[index] != number)
			{
				return index;
			}
		}
		return -1;
	}

	public FormulaValue2 ItemAt(int index)
	{
		return new NumberValue(values[index]);
	}

	public Token2 Project(int index, EvalContext2 context)
	{
		return NumericExpression.CreateInt(values[index]);
	}

	public object Evaluate(int index, EvalContext3 context)
	{
		return (double)values[index];
	}

	public void Describe(int index, StringBuilder builder, FormatOptions options)
	{
		builder.Append(NumberFormatter.FormatInt(values[index]));
	}

	public void CopyTo(int start, FormulaValue2[] target, int offset, int count)
	{
		for (int j = 0; j < count; j++)
		{
			target[offset + j] = new NumberValue(values[start + j]);
		}
	}

	/// <summary>
	/// Copies count ints as doubles into target, and returns the count itself wrapped in a
	/// NumberValue.
	/// </summary>
	public FormulaValue2 Transform(int start, double[] target, int offset, int count, EvalContext3 context, GraphicStyleFlags flags)
	{
		for (int j = 0; j < count; j++)
		{
			target[j + offset] = values[j + start];
		}
		return new NumberValue(count);
	}
}
