/// <summary>
/// Holds a fixed array of formula values and exposes it through the grid buffer interface as an
/// array-kind value whose rank is its length. Indexed reads go straight to the array. Fill, Blit,
/// SetRange and Slice do not write to the array; each builds a new one, wrapping it in a new
/// TermList when the whole own range was kept (or, for Blit, the whole source range) and otherwise
/// passing it to ValueConverter2.BuildArrayFromRange. Transform turns a run of items into doubles
/// for numeric work.
/// </summary>
internal sealed class TermList : IGridBuffer
{
	/// <summary>
	/// The constructor stores the caller's array without copying and GetItems returns it, so writes
	/// through either reference show here.
	/// </summary>
	private readonly FormulaValue2[] items;

	public TermList(FormulaValue2[] values)
	{
		items = values;
	}

	internal FormulaValue2[] GetItems()
	{
		return items;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ValueKind Table()
	{
		return ValueKind.Array;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int Rank()
	{
		return items.Length;
	}

	public void Dump(System.Text.StringBuilder builder)
	{
		// A single item prints as "[item]" with no count.
		if (items.Length == 1)
		{
			builder.Append('[');
			builder.Append(items[0]);
			builder.Append(']');
			return;
		}
		builder.Append(NumberFormatter.Format(items.Length));
		builder.Append(StringTable.GetString(-301450208));
		// Fewer than five items are listed in full, comma-separated; longer lists show only the
		// first and last item with a table string between them.
		if (items.Length < 5)
		{
			builder.Append(items[0]);
			for (int i = 1; i < items.Length; i++)
			{
				builder.Append(',');
				builder.Append(items[i]);
			}
		}
		else
		{
			builder.Append(items[0]);
			builder.Append(StringTable.GetString(-301450209));
			builder.Append(items[items.Length - 1]);
		}
		builder.Append(']');
	}

	/// <summary>
	/// Reports whether value matches the stored item; the array is not written.
	/// </summary>
	public bool TrySet(int index, FormulaValue2 value)
	{
		return value.IsSameAs(items[index]);
	}

	public IGridBuffer Fill(int start, int end, FormulaValue2[] source, int sourceStart, int sourceEnd, bool append)
	{
		// Both end arguments are exclusive and become lengths here, e.g. start 2, end 5,
		// sourceStart 1, sourceEnd 4 give 3 own and 3 source items in a 6-slot array; append puts
		// own items first.
		sourceEnd -= sourceStart;
		end -= start;
		FormulaValue2[] array = new FormulaValue2[end + sourceEnd];
		if (append)
		{
			System.Array.Copy(items, start, array, 0, end);
			System.Array.Copy(source, sourceStart, array, end, sourceEnd);
		}
		else
		{
			System.Array.Copy(source, sourceStart, array, 0, sourceEnd);
			System.Array.Copy(items, start, array, sourceEnd, end);
		}
		// Only a copy that kept the whole own array is wrapped directly as a TermList.
		if (start == 0 && end == items.Length)
		{
			return new TermList(array);
		}
		return ValueConverter2.BuildArrayFromRange(array, 0, array.Length, null);
	}

	public IGridBuffer Blit(int start, int end, IGridBuffer source, int sourceStart, int sourceEnd, bool append)
	{
		sourceEnd -= sourceStart;
		end -= start;
		FormulaValue2[] array = new FormulaValue2[end + sourceEnd];
		if (append)
		{
			System.Array.Copy(items, start, array, 0, end);
			source.CopyTo(sourceStart, array, end, sourceEnd);
		}
		else
		{
			source.CopyTo(sourceStart, array, 0, sourceEnd);
			System.Array.Copy(items, start, array, sourceEnd, end);
		}
		// Unlike Fill, a whole source range also allows the direct wrap.
		if ((start == 0 && end == items.Length) || (sourceStart == 0 && sourceEnd == source.Rank()))
		{
			return new TermList(array);
		}
		return ValueConverter2.BuildArrayFromRange(array, 0, array.Length, null);
	}

	public IGridBuffer SetRange(int start, int end, FormulaValue2 value, int count, bool append)
	{
		end -= start;
		FormulaValue2[] array = new FormulaValue2[end + count];
		if (append)
		{
			System.Array.Copy(items, start, array, 0, end);
			// The count copies of value go at the end when appending, at the front otherwise; a
			// single copy is assigned instead of filled.
			if (count > 1)
			{
				ArrayUtil.FillObjects(array, array.Length - count, array.Length, value);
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
				ArrayUtil.FillObjects(array, 0, count, value);
			}
			else
			{
				array[0] = value;
			}
			System.Array.Copy(items, start, array, count, end);
		}
		if (start == 0 && end == items.Length)
		{
			return new TermList(array);
		}
		return ValueConverter2.BuildArrayFromRange(array, 0, array.Length, null);
	}

	public IGridBuffer Slice(int start, int count)
	{
		// A full-range slice returns this instance without copying.
		if (start == 0 && count == items.Length)
		{
			return this;
		}
		FormulaValue2[] array = new FormulaValue2[count];
		System.Array.Copy(items, start, array, 0, count);
		return ValueConverter2.BuildArrayFromRange(array, 0, array.Length, null);
	}

	/// <summary>
	/// Returns the first position from index onward whose item does not match value, or -1 if all
	/// match.
	/// </summary>
	public int IndexOf(int index, FormulaValue2 value)
	{
		if (!value.IsSameAs(items[index]))
		{
			return index;
		}
		index++;
		while (index < items.Length)
		{
			if (!value.IsSameAs(items[index]))
			{
				return index;
			}
			index++;
		}
		return -1;
	}

	/// <summary>
	/// Same as IndexOf but scanning backward toward 0.
	/// </summary>
	public int LastIndexOf(int index, FormulaValue2 value)
	{
		if (!value.IsSameAs(items[index]))
		{
			return index;
		}
		index--;
		while (index > -1)
		{
			if (!value.IsSameAs(items[index]))
			{
				return index;
			}
			index--;
		}
		return -1;
	}

	public FormulaValue2 ItemAt(int index)
	{
		return items[index];
	}

	public Token2 Project(int index, EvalContext2 context)
	{
		return items[index].ToToken(context);
	}

	public object Evaluate(int index, EvalContext3 context)
	{
		return items[index].GetValue(context);
	}

	public void Describe(int index, System.Text.StringBuilder builder, FormatOptions options)
	{
		items[index].AppendTo(builder, options);
	}

	public void CopyTo(int start, FormulaValue2[] target, int targetStart, int count)
	{
		System.Array.Copy(items, start, target, targetStart, count);
	}

	public FormulaValue2 Transform(int start, double[] target, int offset, int count, EvalContext3 context, GraphicStyleFlags flags)
	{
		// mode drives ToNumber; flag means a background value is returned when an item cannot be
		// converted; flag2 makes an error item end the scan, returning the border colour if set,
		// else the error item.
		ConversionMode mode = flags.GetStyle();
		bool flag = flags.GetBackground() != null;
		bool flag2 = flags.HasBorder();
		// Packs converted numbers contiguously from offset, skipping unconvertible items and
		// returns how many were written, e.g. 1, unconvertible text, 3 with no background writes
		// two doubles and returns 2.
		if (flags.IsLocked())
		{
			int num = offset;
			for (int i = 0; i < count; i++)
			{
				FormulaValue2 value = items[i + start];
				if (value.IsError())
				{
					if (flag2)
					{
						ErrorValue error = flags.GetBorderColor();
						if (error != null)
						{
							return error;
						}
						return value;
					}
				}
				else if (value.IsNumber())
				{
					target[num++] = ((NumberValue)(object)value).GetDouble();
				}
				else
				{
					NumberValue number = value.ToNumber(context, mode);
					if (number != null)
					{
						target[num++] = number.GetDouble();
					}
					else if (flag)
					{
						return flags.GetBackground();
					}
				}
			}
			return new NumberValue(num - offset);
		}
		// Keeps positions: item j goes to j + offset, unconverted slots stay unwritten and count
		// is returned; an error item without flag2 goes through ToNumber here.
		for (int j = 0; j < count; j++)
		{
			FormulaValue2 value2 = items[j + start];
			if (value2.IsError() && flag2)
			{
				ErrorValue error2 = flags.GetBorderColor();
				if (error2 != null)
				{
					return error2;
				}
				return value2;
			}
			if (value2.IsNumber())
			{
				target[j + offset] = ((NumberValue)(object)value2).GetDouble();
				continue;
			}
			NumberValue number2 = value2.ToNumber(context, mode);
			if (number2 != null)
			{
				target[j + offset] = number2.GetDouble();
			}
			else if (flag)
			{
				return flags.GetBackground();
			}
		}
		return new NumberValue(count);
	}
}
