/*
 * Content mutator that rejects error values on insert and treats a value as removable when it has
 * one. It replaces each value with its evaluated result, falling back to the false constant.
 * Resize and Apply do nothing, and Take yields null.
 */
using System;

internal sealed class ChainResolver2 : IContentMutator
{
	public void Resize(int first, int second)
	{
	}

	public bool Insert(FormulaValue2 value)
	{
		return !(value.GetValueKind() == ValueKind4.Error);
	}

	public void Apply(Cursor2 cursor, EvalContext3 context)
	{
	}

	public void Apply(ValueKind6 kind, EvalContext3 context)
	{
	}

	public bool Remove(FormulaValue2 value)
	{
		return value.HasValue();
	}

	public FormulaValue2 Replace(FormulaValue2 value, EvalContext3 context)
	{
		FormulaValue2 result;
		// A null input, a null evaluation result or a result without a value all give
		// FalseInstance.
		if (value != null && (value = value.Evaluate(context)) != null && value.HasValue())
		{
			result = value;
		}
		else
		{
			result = BoolValue.FalseInstance;
		}
		return result;
	}

	public FormulaValue2 ReplaceAt(FormulaValue2 value, EvalContext3 context, int index)
	{
		return this.Replace(value, context);
	}

	public FormulaValue2 Take()
	{
		return null;
	}
}
