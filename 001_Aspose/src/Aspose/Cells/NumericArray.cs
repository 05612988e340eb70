/*
 * Number-typed IGridBuffer over a double array. Fill, Blit and SetRange each build a new buffer
 * from a slice [start, end) of this array joined with added values. The added values go after the
 * slice when append is true and before it when false. No shown member writes to the values array.
 * The result takes the narrowest fitting form. It becomes a TermList when an added value is not a
 * number. It becomes an IntArray when the slice is partial and every number in the result is
 * whole. In all other cases it is a new NumericArray.
 */
using System;

using System.Text;

namespace Aspose.Cells;

internal sealed class NumericArray : IGridBuffer
{
	private readonly double[] values;

	public NumericArray(double[] values)
	{
		this.values = values;
	}

	internal double[] GetValues()
	{
		return values;
	}

	public ValueKind Table()
	{
		return ValueKind.Number;
	}

	public int Rank()
	{
		return values.Length;
	}

	public void Dump(StringBuilder builder)
	{
		// A single value prints as "[v]". Longer arrays print the count and a separator string,
		// then every value comma-joined when there are fewer than 5, or else only the first and
		// last around another string, then a closing ']'.
		if (values.Length == 1)
		{
			builder.Append('[');
			builder.Append(values[0]);
			builder.Append(']');
			return;
		}
		builder.Append(NumberFormatter.aped(values.Length));
		builder.Append(StringTable.xjd(-301450208));
		if (values.Length < 5)
		{
			builder.Append(values[0]);
			for (int i = 1; i < values.Length; i++)
			{
				builder.Append(',');
				builder.Append(values[i]);
			}
		}
		else
		{
			builder.Append(values[0]);
			builder.Append(StringTable.xjd(-301450209));
			builder.Append(values[values.Length - 1]);
		}
		builder.Append(']');
	}

	public bool TrySet(int index, FormulaValue2 value)
	{
		// Compares without changing anything: it returns true only for a number equal to
		// values[index].
		if (value.nqm())
		{
			return ((NumberValue)value).aiuj() == values[index];
		}
		return false;
	}

	public IGridBuffer Fill(int start, int end, FormulaValue2[] items, int from, int to, bool append)
	{
		// Narrowing to ints is only tried when the slice is partial, that is start > 0 or end <
		// Length.
		bool tryInts = start > 0 || end < values.Length;
		for (int j = from; j < to; j++)
		{
			if (!items[j].nqm())
			{
				// After this step "to" is the count of added items. In the prepend branch, "to -=
				// start" turns it into an offset. Example: start=2, end=4, from=1, to=3 gives 2
				// items at 0..1, then values[2] and values[3] at merged[0+2] and merged[0+3],
				// which are indexes 2 and 3.
				to -= from;
				FormulaValue2[] merged = new FormulaValue2[end - start + to];
				if (append)
				{
					for (int k = start; k < end; k++)
					{
						merged[k - start] = new NumberValue(values[k]);
					}
					Array.Copy(items, from, merged, end - start, to);
				}
				else
				{
					Array.Copy(items, from, merged, 0, to);
					to -= start;
					for (int k = start; k < end; k++)
					{
						merged[to + k] = new NumberValue(values[k]);
					}
				}
				return new TermList(merged);
			}
			// A single added number for which aiun() is false rules out the IntArray form.
			if (tryInts && !((NumberValue)items[j]).aiun())
			{
				tryInts = false;
			}
		}
		if (tryInts)
		{
			for (int k = start; k < end; k++)
			{
				// A cast that changes a slice value, such as 2.5 becoming 2, rules out the
				// IntArray form.
				if ((int)values[k] != values[k])
				{
					tryInts = false;
					break;
				}
			}
			if (tryInts)
			{
				int[] ints = new int[end - start + to - from];
				if (append)
				{
					for (int k = start; k < end; k++)
					{
						ints[k - start] = (int)values[k];
					}
					// Turns end into a base offset such that end + from equals the slice length,
					// so the first added item lands right after the slice.
					end -= start + from;
					for (int k = from; k < to; k++)
					{
						ints[end + k] = ((NumberValue)items[k]).aiuk();
					}
				}
				else
				{
					for (int k = from; k < to; k++)
					{
						ints[k - from] = ((NumberValue)items[k]).aiuk();
					}
					to -= from + start;
					for (int k = start; k < end; k++)
					{
						ints[to + k] = (int)values[k];
					}
				}
				return new IntArray(ints);
			}
		}
		// Double form: end becomes the slice length; in the append branch end - from is the base
		// for added items, matching the int path.
		end -= start;
		double[] doubles = new double[end + to - from];
		if (append)
		{
			Array.Copy(values, start, doubles, 0, end);
			end -= from;
			for (int k = from; k < to; k++)
			{
				doubles[end + k] = ((NumberValue)items[k]).aiuj();
			}
		}
		else
		{
			for (int k = from; k < to; k++)
			{
				doubles[k - from] = ((NumberValue)items[k]).aiuj();
			}
			Array.Copy(values, start, doubles, to - from, end);
		}
		return new NumericArray(doubles);
	}

	public IGridBuffer Blit(int start, int end, IGridBuffer other, int from, int to, bool append)
	{
		switch (other.Table())
		{
		case ValueKind.Number:
		{
			// For two Number buffers, ints are tried only when both this slice and the other range
			// are partial. Otherwise the two are joined as doubles with Array.Copy.
			if (start != 0 || end != values.Length)
			{
				if (from != 0 || to != other.Rank())
				{
					bool allInts = true;
					for (int k = start; k < end; k++)
					{
						if ((int)values[k] != values[k])
						{
							allInts = false;
							break;
						}
					}
					if (allInts)
					{
						double[] otherValues = ((NumericArray)other).values;
						for (int k = from; k < to; k++)
						{
							if ((int)otherValues[k] != otherValues[k])
							{
								allInts = false;
								break;
							}
						}
						if (allInts)
						{
							int[] ints = new int[end - start + to - from];
							if (append)
							{
								for (int k = start; k < end; k++)
								{
									ints[k - start] = (int)values[k];
								}
								end -= start + from;
								for (int k = from; k < to; k++)
								{
									ints[end + k] = (int)otherValues[k];
								}
							}
							else
							{
								for (int k = from; k < to; k++)
								{
									ints[k - from] = (int)otherValues[k];
								}
								to -= from + start;
								for (int k = start; k < end; k++)
								{
									ints[to + k] = (int)values[k];
								}
							}
							return new IntArray(ints);
						}
					}
				}
			}
			end -= start;
			to -= from;
			double[] doubles = new double[end + to];
			if (append)
			{
				Array.Copy(values, start, doubles, 0, end);
				Array.Copy(((NumericArray)other).values, from, doubles, end, to);
			}
			else
			{
				Array.Copy(((NumericArray)other).values, from, doubles, 0, to);
				Array.Copy(values, start, doubles, to, end);
			}
			return new NumericArray(doubles);
		}
		case ValueKind.Int:
		{
			// Int values from the other buffer are always whole, so only this slice is checked;
			// the slice must still be partial.
			if (start != 0 || end != values.Length)
			{
				bool allInts = true;
				for (int k = start; k < end; k++)
				{
					if ((int)values[k] != values[k])
					{
						allInts = false;
						break;
					}
				}
				if (allInts)
				{
					to -= from;
					int[] ints = new int[end - start + to];
					if (append)
					{
						for (int k = start; k < end; k++)
						{
							ints[k - start] = (int)values[k];
						}
						Array.Copy(((IntArray)other).bxnk(), from, ints, end - start, to);
					}
					else
					{
						Array.Copy(((IntArray)other).bxnk(), from, ints, 0, to);
						to -= start;
						for (int k = start; k < end; k++)
						{
							ints[to + k] = (int)values[k];
						}
					}
					return new IntArray(ints);
				}
			}
			end -= start;
			double[] doubles = new double[end + to - from];
			int[] otherValues = ((IntArray)other).bxnk();
			if (append)
			{
				Array.Copy(values, start, doubles, 0, end);
				end -= from;
				for (int k = from; k < to; k++)
				{
					doubles[end + k] = otherValues[k];
				}
			}
			else
			{
				for (int k = from; k < to; k++)
				{
					doubles[k - from] = otherValues[k];
				}
				Array.Copy(values, start, doubles, to - from, end);
			}
			return new NumericArray(doubles);
		}
		case ValueKind.Matrix:
		{
			// A matrix is merged numerically only when its item 0 is a number; the added part is
			// filled with that one value repeated to - from times.
			if (other.ItemAt(0).nqm())
			{
				double fill = ((NumberValue)other.ItemAt(0)).aiuj();
				// An int fill also needs the fill value itself to be whole, such as 3.0 and not
				// 3.5.
				if ((start != 0 || end != values.Length) && fill == (int)fill)
				{
					bool allInts = true;
					for (int k = start; k < end; k++)
					{
						if ((int)values[k] != values[k])
						{
							allInts = false;
							break;
						}
					}
					if (allInts)
					{
						to -= from;
						int[] ints = new int[end - start + to];
						if (append)
						{
							for (int k = start; k < end; k++)
							{
								ints[k - start] = (int)values[k];
							}
							ArrayUtil.FillInts(ints, end - start, ints.Length, (int)fill);
						}
						else
						{
							ArrayUtil.FillInts(ints, 0, to, (int)fill);
							to -= start;
							for (int k = start; k < end; k++)
							{
								ints[to + k] = (int)values[k];
							}
						}
						return new IntArray(ints);
					}
				}
				end -= start;
				to -= from;
				double[] doubles = new double[end + to];
				if (append)
				{
					Array.Copy(values, start, doubles, 0, end);
					ArrayUtil.FillDoubles(doubles, end, doubles.Length, fill);
				}
				else
				{
					ArrayUtil.FillDoubles(doubles, 0, to, fill);
					Array.Copy(values, start, doubles, to, end);
				}
				return new NumericArray(doubles);
			}
			break;
		}
		}
		// Generic path, for other kinds or a matrix whose item 0 is not a number: both sides are
		// boxed into FormulaValue2 items. When the other buffer's full range was used the items
		// are wrapped directly in a TermList; otherwise ValueConverter2 builds the result from the
		// merged items.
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
		if (from == 0 && to == other.Rank())
		{
			return new TermList(items);
		}
		return ValueConverter2.BuildArrayFromRange(items, 0, items.Length, null);
	}

	public IGridBuffer SetRange(int start, int end, FormulaValue2 value, int count, bool append)
	{
		// A non-number value forces a TermList holding the slice boxed as NumberValue plus count
		// copies of value.
		if (!value.nqm())
		{
			FormulaValue2[] items = new FormulaValue2[end - start + count];
			if (append)
			{
				for (int k = start; k < end; k++)
				{
					items[k - start] = new NumberValue(values[k]);
				}
				// With count 1 a single slot is set directly instead of calling a fill helper.
				if (count > 1)
				{
					object[] target = items;
					ArrayUtil.FillObjects(target, items.Length - count, items.Length, value);
				}
				else
				{
					items[items.Length - 1] = value;
				}
			}
			else
			{
				if (count > 1)
				{
					object[] target = items;
					ArrayUtil.FillObjects(target, 0, count, value);
				}
				else
				{
					items[0] = value;
				}
				count -= start;
				for (int k = start; k < end; k++)
				{
					items[count + k] = new NumberValue(values[k]);
				}
			}
			return new TermList(items);
		}
		// Ints are tried only for a partial slice and a value whose aiun() is true, and then only
		// if every slice value is whole.
		if ((start > 0 || end < values.Length) && ((NumberValue)value).aiun())
		{
			bool allInts = true;
			for (int k = start; k < end; k++)
			{
				if ((int)values[k] != values[k])
				{
					allInts = false;
					break;
				}
			}
			if (allInts)
			{
				int[] ints = new int[end - start + count];
				if (append)
				{
					for (int k = start; k < end; k++)
					{
						ints[k - start] = (int)values[k];
					}
					if (count > 1)
					{
						ArrayUtil.FillInts(ints, end - start, ints.Length, ((NumberValue)value).aiuk());
					}
					else
					{
						ints[end - start] = ((NumberValue)value).aiuk();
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
					count -= start;
					for (int k = start; k < end; k++)
					{
						ints[count + k] = (int)values[k];
					}
				}
				return new IntArray(ints);
			}
		}
		end -= start;
		double[] doubles = new double[end + count];
		if (append)
		{
			Array.Copy(values, start, doubles, 0, end);
			if (count > 1)
			{
				ArrayUtil.FillDoubles(doubles, end, doubles.Length, ((NumberValue)value).aiuj());
			}
			else
			{
				doubles[end] = ((NumberValue)value).aiuj();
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
			Array.Copy(values, start, doubles, count, end);
		}
		return new NumericArray(doubles);
	}

	public IGridBuffer Slice(int start, int end)
	{
		// The full range returns this same instance. Otherwise "end" elements are copied starting
		// at start.
		if (start == 0 && end == values.Length)
		{
			return this;
		}
		double[] array = new double[end];
		Array.Copy(values, start, array, 0, end);
		return new NumericArray(array);
	}

	/// <summary>
	/// Returns the first index at or after index whose element differs from value. It returns index
	/// itself when value is not a number, and -1 when every element to the end is equal. Example:
	/// {4, 4, 7} with index 0 and value 4 gives 2.
	/// </summary>
	public int IndexOf(int index, FormulaValue2 value)
	{
		if (!value.nqm())
		{
			return index;
		}
		double number = ((NumberValue)value).aiuj();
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
	/// Mirror of IndexOf that scans backward and returns -1 when every element down to 0 is equal.
	/// </summary>
	public int LastIndexOf(int index, FormulaValue2 value)
	{
		if (!value.nqm())
		{
			return index;
		}
		double number = ((NumberValue)value).aiuj();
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
		return NumericExpression.CreateDouble(values[index]);
	}

	public object Evaluate(int index, EvalContext3 context)
	{
		return values[index];
	}

	public void Describe(int index, StringBuilder builder, FormatOptions options)
	{
		builder.Append(values[index]);
	}

	/// <summary>
	/// Boxes count elements from start into target from offset, each as a new NumberValue.
	/// </summary>
	public void CopyTo(int start, FormulaValue2[] target, int offset, int count)
	{
		for (int j = 0; j < count; j++)
		{
			target[offset + j] = new NumberValue(values[start + j]);
		}
	}

	/// <summary>
	/// Copies the raw doubles into target and returns count, wrapped as a NumberValue.
	/// </summary>
	public FormulaValue2 Transform(int start, double[] target, int offset, int count, EvalContext3 context, GraphicStyleFlags flags)
	{
		Array.Copy(values, start, target, offset, count);
		return new NumberValue(count);
	}
}
