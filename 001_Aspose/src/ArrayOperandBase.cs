/*
 * Wraps a cursor over an array operand and chooses a concrete wrapper or a constant view from what
 * the cursor reports about its first element and its shape. CreateOperand is the entry point. If
 * the first value it finds is null-typed, it returns the cursor unchanged. If the cursor cannot
 * advance, it builds a view that repeats one value. Otherwise it picks one of four nested operand
 * classes, depending on whether a value is known and whether the shape is a vector. FillDense and
 * FillJagged route bulk fills to the wrapped cursor or to the base implementation according to the
 * two abstract shape checks. They set the hidden flag around the outermost call, so nested calls
 * find it already set and neither set nor clear it.
 */
using System.Runtime.CompilerServices;

internal abstract partial class ArrayOperandBase : ForwardingWrapper2
{
	/// <summary>
	/// Copies made through the index constructor share the source's context rather than taking a
	/// new one.
	/// </summary>
	protected readonly EvalContext3 context;

	protected FormulaValue2 cachedValue;

	/// <summary>
	/// Checked after IsConstantShape in both fill methods; a simple shape delegates to the wrapped
	/// cursor without rewinding it.
	/// </summary>
	protected abstract bool IsSimpleShape();

	/// <summary>
	/// Checked first in both fill methods; a constant shape rewinds the wrapped cursor before
	/// delegating to it.
	/// </summary>
	protected abstract bool IsConstantShape();

	protected ArrayOperandBase(Cursor2 cursor, EvalContext3 context)
		: base(cursor)
	{
		this.context = context;
	}

	protected ArrayOperandBase(ArrayOperandBase source, int index, Cursor2 cursor)
		: base(cursor, index)
	{
		context = source.context;
	}

	internal static Cursor2 CreateOperand(Cursor2 cursor, EvalContext3 context)
	{
		// A null result means the cursor could not supply a single element, and the later
		// ZeroElement lookups may then provide the value.
		FormulaValue2 value = cursor.OneElement();
		if (value != null)
		{
			// A null-typed element, either before or after taking its first element, makes the
			// method return the original cursor with no wrapper.
			if (value.IsNull())
			{
				return cursor;
			}
			value = value.GetFirstElement(context);
			if (value.IsNull())
			{
				return cursor;
			}
		}
		// Rewinds so that MoveNext probes from the start, whatever OneElement did to the position.
		cursor.Reset();
		// When the cursor cannot advance, the result is a constant view that repeats value. Vector
		// shapes get the one-dimensional ScalarArrayResult, with isRow choosing the row flag.
		// Every other shape gets the two-dimensional ScalarArrayView.
		if (!cursor.MoveNext())
		{
			if (value == null)
			{
				value = cursor.ZeroElement().GetFirstElement(context);
				if (value.IsNull())
				{
					return cursor;
				}
			}
			if (cursor.IsColumnVector())
			{
				return new ScalarArrayResult(value, cursor.Layout(), cursor.Order(), cursor.Columns(), false, cursor.IsContiguous());
			}
			if (cursor.IsRowVector())
			{
				return new ScalarArrayResult(value, cursor.Layout(), cursor.Order(), cursor.Rows(), true, cursor.IsContiguous());
			}
			return new ScalarArrayView(value, cursor.Layout(), cursor.Order(), cursor.Rows(), cursor.Columns(), cursor.IsContiguous());
		}
		// After a successful MoveNext, a cursor that is not positioned at row 0, column 0 still
		// needs a value, so it falls back to ZeroElement.
		if (value == null && (cursor.CurrentRow() > 0 || cursor.CurrentColumn() > 0))
		{
			value = cursor.ZeroElement().GetFirstElement(context);
			if (value.IsNull())
			{
				return cursor;
			}
		}
		// With a known value, vectors get ReversedOperand and other shapes get DeferredOperand.
		// Without one, vectors get ElementOperand and other shapes get LazyOperand, and both of
		// these receive a null value.
		if (value != null)
		{
			if (cursor.IsColumnVector() || cursor.IsRowVector())
			{
				return new ReversedOperand(cursor, context, value);
			}
			return new DeferredOperand(cursor, context, value);
		}
		if (cursor.IsColumnVector() || cursor.IsRowVector())
		{
			return new ElementOperand(cursor, context, value);
		}
		return new LazyOperand(cursor, context, value);
	}

	[SpecialName]
	public override bool IsReversed()
	{
		// Bit 0x80 of layoutFlags holds this flag, and the setter below writes the same bit (128).
		return (layoutFlags & 0x80) != 0;
	}

	[SpecialName]
	public override void IsReversed(bool value)
	{
		SetFlag(128, value);
	}

	[SpecialName]
	public override FormulaValue2 ZeroElement()
	{
		return NullTypeMarker.NullRef;
	}

	[SpecialName]
	public override FormulaValue2 OneElement()
	{
		return NullTypeMarker.NullRef;
	}

	public override FormulaValue2 FillDense(double[] values, EvalContext3 evalContext, GraphicStyleFlags flags)
	{
		// Already hidden means this call is nested inside another fill, so it delegates without
		// touching the flag.
		if (flags.IsHidden())
		{
			if (IsConstantShape())
			{
				wrapped.Reset();
				return wrapped.FillDense(values, evalContext, flags);
			}
			if (IsSimpleShape())
			{
				return wrapped.FillDense(values, evalContext, flags);
			}
			return base.FillDense(values, evalContext, flags);
		}
		// Only the outermost call sets the flag and clears it again once the chosen fill returns.
		flags.SetHidden(true);
		FormulaValue2 result;
		if (IsConstantShape())
		{
			wrapped.Reset();
			result = wrapped.FillDense(values, evalContext, flags);
		}
		else if (IsSimpleShape())
		{
			result = wrapped.FillDense(values, evalContext, flags);
		}
		else
		{
			result = base.FillDense(values, evalContext, flags);
		}
		flags.SetHidden(false);
		return result;
	}

	/// <summary>
	/// Same routing as FillDense, for jagged arrays, returning an ErrorValue.
	/// </summary>
	public override ErrorValue FillJagged(double[][] values, EvalContext3 evalContext, GraphicStyleFlags flags)
	{
		if (flags.IsHidden())
		{
			if (IsConstantShape())
			{
				wrapped.Reset();
				return wrapped.FillJagged(values, evalContext, flags);
			}
			if (IsSimpleShape())
			{
				return wrapped.FillJagged(values, evalContext, flags);
			}
			return base.FillJagged(values, evalContext, flags);
		}
		flags.SetHidden(true);
		ErrorValue result;
		if (IsConstantShape())
		{
			wrapped.Reset();
			result = wrapped.FillJagged(values, evalContext, flags);
		}
		else if (IsSimpleShape())
		{
			result = wrapped.FillJagged(values, evalContext, flags);
		}
		else
		{
			result = base.FillJagged(values, evalContext, flags);
		}
		flags.SetHidden(false);
		return result;
	}

	private sealed partial class ElementOperand : ArrayOperandBase
	{
		/// <summary>
		/// Null when built by CreateOperand, because that branch is taken only when no value was
		/// found.
		/// </summary>
		private FormulaValue2 value;

		private int index;

		internal ElementOperand(Cursor2 cursor, EvalContext3 context, FormulaValue2 value)
			: base(cursor, context)
		{
			this.value = value;
		}

		/// <summary>
		/// The copy carries over the value and the current index of the source.
		/// </summary>
		protected ElementOperand(ElementOperand source, int index, Cursor2 cursor)
			: base(source, index, cursor)
		{
			value = source.value;
			this.index = source.index;
		}
	}

	private sealed partial class ScalarArrayResult : ArrayView
	{
		private readonly FormulaValue2 value;

		private readonly int count;

		private int position;

		internal ScalarArrayResult(FormulaValue2 value, ValueKind6 layout, ValueKind4 order, int count, bool isRow, bool contiguous)
			: base(layout, order)
		{
			this.value = value;
			this.count = count;
			if (isRow)
			{
				// 512 marks row orientation and 256 marks a contiguous layout; both are ORed into
				// the flags set by the base constructor.
				layoutFlags |= 512;
			}
			if (contiguous)
			{
				layoutFlags |= 256;
			}
		}

		/// <summary>
		/// Takes a ready-made flag word instead of a layout and order, so it sets no extra bits.
		/// </summary>
		private ScalarArrayResult(FormulaValue2 value, int flags, int count)
			: base(flags)
		{
			this.value = value;
			this.count = count;
		}
	}

	private sealed partial class ReversedOperand : ArrayOperandBase
	{
		private readonly FormulaValue2 value;

		private int index;

		internal ReversedOperand(Cursor2 cursor, EvalContext3 context, FormulaValue2 value)
			: base(cursor, context)
		{
			this.value = value;
		}

		internal ReversedOperand(ReversedOperand source, int index, Cursor2 cursor)
			: base(source, index, cursor)
		{
			value = source.value;
			this.index = source.index;
		}
	}

	private sealed partial class DeferredOperand : ArrayOperandBase
	{
		private readonly FormulaValue2 value;

		private int row;

		private int column;

		internal DeferredOperand(Cursor2 cursor, EvalContext3 context, FormulaValue2 value)
			: base(cursor, context)
		{
			this.value = value;
		}

		/// <summary>
		/// The copy keeps the source's current row and column.
		/// </summary>
		internal DeferredOperand(DeferredOperand source, int index, Cursor2 cursor)
			: base(source, index, cursor)
		{
			value = source.value;
			row = source.row;
			column = source.column;
		}
	}

	private sealed partial class LazyOperand : ArrayOperandBase
	{
		private FormulaValue2 value;

		private int row;

		private int column;

		internal LazyOperand(Cursor2 cursor, EvalContext3 context, FormulaValue2 value)
			: base(cursor, context)
		{
			this.value = value;
		}

		protected LazyOperand(LazyOperand source, int index, Cursor2 cursor)
			: base(source, index, cursor)
		{
			value = source.value;
			row = source.row;
			column = source.column;
		}
	}

	private sealed partial class ScalarArrayView : ArrayView
	{
		private readonly FormulaValue2 value;

		private readonly int rows;

		private readonly int columns;

		private int row;

		private int column;

		/// <summary>
		/// Used for shapes that are neither row nor column vectors; every cell of the rows by
		/// columns grid reads as value.
		/// </summary>
		internal ScalarArrayView(FormulaValue2 value, ValueKind6 layout, ValueKind4 order, int rows, int columns, bool contiguous)
			: base(layout, order)
		{
			this.value = value;
			this.rows = rows;
			this.columns = columns;
			if (contiguous)
			{
				layoutFlags |= 256;
			}
		}

		private ScalarArrayView(FormulaValue2 value, int flags, int rows, int columns)
			: base(flags)
		{
			this.value = value;
			this.rows = rows;
			this.columns = columns;
		}
	}
}
