/*
 * Counts occurrences of one target value: Replace and ReplaceAt add 1 or the given count for each
 * value not differing from target under != and return null, while other values get
 * BoolValue.FalseInstance. Take reports the tally as a number, using NumberValue.Zero and
 * NumberValue.One for 0 and 1, and Resize resets it.
 */
using System.Runtime.CompilerServices;

internal sealed class NodeCounter : IContentMutator
{
	private int count;

	private FormulaValue2 target;

	internal NodeCounter(FormulaValue2 target)
	{
		this.target = target;
	}

	public void Resize(int rows, int columns)
	{
		count = 0;
	}

	public void Apply(Cursor2 cursor, EvalContext3 context)
	{
	}

	public void Apply(ValueKind6 kind, EvalContext3 context)
	{
	}

	[SpecialName]
	public FormulaValue2 Take()
	{
		if (count == 0)
		{
			return NumberValue.Zero;
		}
		if (count == 1)
		{
			return NumberValue.One;
		}
		return new NumberValue(count);
	}

	public bool Insert(FormulaValue2 value)
	{
		return value != target;
	}

	public bool Remove(FormulaValue2 value)
	{
		return value != target;
	}

	public FormulaValue2 Replace(FormulaValue2 value, EvalContext3 context)
	{
		if (value != target)
		{
			return BoolValue.FalseInstance;
		}
		count++;
		return null;
	}

	public FormulaValue2 ReplaceAt(FormulaValue2 value, EvalContext3 context, int times)
	{
		if (value != target)
		{
			return BoolValue.FalseInstance;
		}
		count += times;
		return null;
	}
}
