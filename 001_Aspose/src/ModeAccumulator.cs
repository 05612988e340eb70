/*
 * Finds the most frequent number or numbers among the values fed in through Replace and ReplaceAt,
 * which count each number in a hashtable and record its first appearance in a list. Take scans
 * that list, so ties go to the value seen first. It returns NotAvailable when nothing was counted
 * or no value occurs at least twice. The kind set through Apply decides whether non-numbers yield
 * BoolValue.FalseInstance (for a reference) or ErrorValue.Value. Resize clears all counts.
 */
using System.Collections;

using System.Runtime.CompilerServices;

internal sealed class ModeAccumulator : IContentMutator
{
	private readonly bool ignoreErrors;

	private readonly int maxModes;

	private readonly Hashtable counts = new Hashtable();

	private readonly ArrayList order = new ArrayList();

	private ValueKind6 valueKind = ValueKind6.Array;

	public ModeAccumulator(bool ignoreErrors, int maxModes)
	{
		this.ignoreErrors = ignoreErrors;
		this.maxModes = maxModes;
	}
	public void Resize(int rows, int columns)
	{
		counts.Clear();
		order.Clear();
	}
	public void Apply(Cursor2 cursor, EvalContext3 context)
	{
		valueKind = cursor.GetKind();
	}
	public void Apply(ValueKind6 kind, EvalContext3 context)
	{
		valueKind = kind;
	}
	[SpecialName]
	public FormulaValue2 Take()
	{
		if (counts.Count == 0)
		{
			return ErrorValue.NotAvailable;
		}
		int modeCount = default(int);
		int maxCount = 0;
		double[] modes = default(double[]);
		int index = default(int);
		int count = default(int);
		int singleCount;
		double[] trimmed;
		// With room for several modes, values tied at the top count fill the array in first-seen
		// order, up to maxModes; a new higher count restarts it at index 0. For 3, 5, 3, 5, 7 with
		// maxModes 2 the result is the array [3, 5].
		if (maxModes >= 2)
		{
			modes = new double[maxModes];
			modeCount = 0;
			foreach (object item in order)
			{
				count = (int)counts[item];
				if (count > maxCount)
				{
					maxCount = count;
					modes[0] = (double)item;
					modeCount = 1;
				}
				else if (count == maxCount && modeCount < maxModes)
				{
					modes[modeCount] = (double)item;
					modeCount++;
				}
			}
			if (maxCount < 2)
			{
				return ErrorValue.NotAvailable;
			}
			// A single mode falls through and is returned as a plain number instead of a
			// one-element array.
			if (modeCount > 1)
			{
				if (modeCount < modes.Length)
				{
					trimmed = new double[modeCount];
					for (index = 0; index < modeCount; index++)
					{
						trimmed[index] = modes[index];
					}
					modes = trimmed;
				}
				return new ArrayRangeView((IGridBuffer)new NumericArray(modes), true, ValueKind6.Array, ValueKind4.Function, false);
			}
		}
		else
		{
			double mode = 0.0;
			foreach (object item2 in order)
			{
				singleCount = (int)counts[item2];
				// The strict comparison keeps the first value to reach the top count, so for 3, 5,
				// 3, 5 the result is 3.
				if (singleCount > maxCount)
				{
					maxCount = singleCount;
					mode = (double)item2;
				}
			}
			if (maxCount < 2)
			{
				return ErrorValue.NotAvailable;
			}
			return new NumberValue(mode);
		}
		return new NumberValue(modes[0]);
	}
	public bool Insert(FormulaValue2 value)
	{
		// Only blanks that come from a reference are reported as true.
		return value.IsBlank() && valueKind == ValueKind6.Reference;
	}
	public bool Remove(FormulaValue2 value)
	{
		return value.IsBlank() && valueKind == ValueKind6.Reference;
	}
	public FormulaValue2 Replace(FormulaValue2 value, EvalContext3 context)
	{
		value = value.GetFirstElement(context);
		switch (value.GetValueKind())
		{
		case ValueKind4.Null:
			if (valueKind == ValueKind6.Reference)
			{
				return BoolValue.FalseInstance;
			}
			return ErrorValue.Value;
		// With ignoreErrors set, the error is replaced by FalseInstance; otherwise it is returned
		// as the result.
		case ValueKind4.Error:
			if (ignoreErrors)
			{
				return BoolValue.FalseInstance;
			}
			return value;
		case ValueKind4.Double:
		{
			double number = ((NumberValue)value).GetValue();
			object existing = counts[number];
			if (existing != null)
			{
				counts[number] = (int)existing + 1;
			}
			else
			{
				counts.Add(number, 1);
				order.Add(number);
			}
			return null;
		}
		default:
			if (valueKind == ValueKind6.Reference)
			{
				return BoolValue.FalseInstance;
			}
			return ErrorValue.Value;
		}
	}
	public FormulaValue2 ReplaceAt(FormulaValue2 value, EvalContext3 context, int weight)
	{
		value = value.GetFirstElement(context);
		switch (value.GetValueKind())
		{
		case ValueKind4.Null:
			if (valueKind == ValueKind6.Reference)
			{
				return BoolValue.FalseInstance;
			}
			return ErrorValue.Value;
		case ValueKind4.Error:
			if (ignoreErrors)
			{
				return BoolValue.FalseInstance;
			}
			return value;
		case ValueKind4.Double:
		{
			double number = ((NumberValue)value).GetValue();
			object existing = counts[number];
			if (existing != null)
			{
				// Adds weight instead of one, so a value seen with weight 3 counts as three
				// occurrences.
				counts[number] = (int)existing + weight;
			}
			else
			{
				counts.Add(number, weight);
				order.Add(number);
			}
			return null;
		}
		default:
			if (valueKind == ValueKind6.Reference)
			{
				return BoolValue.FalseInstance;
			}
			return ErrorValue.Value;
		}
	}
}
