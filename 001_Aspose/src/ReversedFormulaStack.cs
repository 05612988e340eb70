/*
 * Presents another IGridBuffer in reverse order: position i maps to lastIndex - i, where lastIndex
 * is inner.Rank() - 1 taken at construction. Single-position reads, sets, evaluation and
 * description are forwarded with the mapped index. The bulk writes Fill, Blit and SetRange throw a
 * Formula CellsException. Range methods pass the inner start of the mirrored range and then
 * reverse what comes back.
 */
using System;
using System.Text;
using Aspose.Cells;

internal sealed class ReversedFormulaStack : IGridBuffer
{
	internal ReversedFormulaStack(IGridBuffer inner)
	{
		this.inner = inner;
		// Captured once, so the mapping assumes inner's Rank() stays the same afterwards.
		this.lastIndex = inner.Rank() - 1;
	}

	public ValueKind Table()
	{
		return this.inner.Table();
	}

	public int Rank()
	{
		return this.inner.Rank();
	}

	public void Dump(StringBuilder builder)
	{
		builder.Append(StringTable.xjd(-301461011));
		this.inner.Dump(builder);
	}

	public bool TrySet(int index, FormulaValue2 value)
	{
		return this.inner.TrySet(this.lastIndex - index, value);
	}

	public IGridBuffer Fill(int index, int count, FormulaValue2[] values, int offset, int length, bool copy)
	{
		throw new CellsException(ExceptionType.Formula, StringTable.xjd(-301461038));
	}

	public IGridBuffer Blit(int index, int count, IGridBuffer source, int offset, int length, bool copy)
	{
		throw new CellsException(ExceptionType.Formula, StringTable.xjd(-301461038));
	}

	public IGridBuffer SetRange(int index, int count, FormulaValue2 value, int length, bool copy)
	{
		throw new CellsException(ExceptionType.Formula, StringTable.xjd(-301461038));
	}

	public IGridBuffer Slice(int index, int count)
	{
		// With Rank 10, Slice(2, 3) takes inner 5..7 and wraps it again, so the slice reads 7, 6,
		// 5.
		return new ReversedFormulaStack(this.inner.Slice(this.lastIndex - index - count + 1, count));
	}

	public int IndexOf(int index, FormulaValue2 value)
	{
		// A forward search here is a backward search in inner from the mirrored start, and the
		// found position is mirrored back; LastIndexOf does the reverse.
		return this.lastIndex - this.inner.LastIndexOf(this.lastIndex - index, value);
	}

	public int LastIndexOf(int index, FormulaValue2 value)
	{
		return this.lastIndex - this.inner.IndexOf(this.lastIndex - index, value);
	}

	public FormulaValue2 ItemAt(int index)
	{
		return this.inner.ItemAt(this.lastIndex - index);
	}

	public Token2 Project(int index, EvalContext2 context)
	{
		return this.inner.Project(this.lastIndex - index, context);
	}

	public object Evaluate(int index, EvalContext3 context)
	{
		return this.inner.Evaluate(this.lastIndex - index, context);
	}

	public void Describe(int index, StringBuilder builder, FormatOptions options)
	{
		this.inner.Describe(this.lastIndex - index, builder, options);
	}

	public void CopyTo(int index, FormulaValue2[] values, int offset, int count)
	{
		// With lastIndex 9, CopyTo(2, v, 0, 3) copies inner 5..7 and then swaps the ends, so v
		// holds inner 7, 6, 5.
		this.inner.CopyTo(this.lastIndex - index - count + 1, values, offset, count);
		if (count > 1)
		{
			for (int i = 0; i < count / 2; i++)
			{
				FormulaValue2 value = values[offset + i];
				values[offset + i] = values[offset + count - i - 1];
				values[offset + count - i - 1] = value;
			}
		}
	}

	public FormulaValue2 Transform(int index, double[] values, int offset, int count, EvalContext3 context, GraphicStyleFlags flags)
	{
		// A result for which nqn() is true is returned unreversed. When nqm() is true, aiuk() of
		// the NumberValue replaces count as the number of values to reverse.
		FormulaValue2 result = this.inner.Transform(this.lastIndex - index - count + 1, values, offset, count, context, flags);
		if (result.nqn())
		{
			return result;
		}
		if (result.nqm())
		{
			count = ((NumberValue)result).aiuk();
		}
		if (count > 1)
		{
			for (int i = 0; i < count / 2; i++)
			{
				double num = values[offset + i];
				values[offset + i] = values[offset + count - i - 1];
				values[offset + count - i - 1] = num;
			}
		}
		return result;
	}

	private readonly IGridBuffer inner;

	private readonly int lastIndex;
}
