/// <summary>
/// Presents one value as a rows-by-columns array and returns that same value for every element
/// read, without storing any cells. Reshaping calls (Transpose, Row, Column, AsRowMajor and the
/// range calls) build new instances that share the value. These carry over or copy the layout
/// flags, where bit 128 marks the array contiguous. Iteration never advances: MoveNext returns
/// false while CurrentElement still returns the value. FillDense and FillJagged either report a
/// size or push the value into numeric buffers, depending on whether the style is hidden.
/// </summary>
internal sealed class BroadcastArray : ArrayView
{
	private readonly FormulaValue2 value;

	private readonly int rows;

	private readonly int columns;

	/// <summary>
	/// Takes the order from the value's own data type and marks the array not contiguous.
	/// </summary>
	public BroadcastArray(FormulaValue2 value, ValueKind6 layout, int rowCount, int columnCount) : this(value, layout, value.GetDataType(), rowCount, columnCount, false)
	{

	}

	public BroadcastArray(FormulaValue2 value, ValueKind6 layout, ValueKind4 order, int rowCount, int columnCount) : base(layout, order)
	{
		this.value = value;
		rows = rowCount;
		columns = columnCount;
	}

	public BroadcastArray(FormulaValue2 value, ValueKind6 layout, ValueKind4 order, int rowCount, int columnCount, bool contiguous) : base(layout, order)
	{
		this.value = value;
		rows = rowCount;
		columns = columnCount;
		if (contiguous)
		{
			layoutFlags |= 128;
		}
	}

	/// <summary>
	/// Copies the layout flags unchanged, including the contiguous bit, so derived shapes keep the
	/// source's layout and order.
	/// </summary>
	private BroadcastArray(BroadcastArray source, int rowCount, int columnCount) : base(source.layoutFlags)
	{
		value = source.value;
		rows = rowCount;
		columns = columnCount;
	}

	public override Cursor2 Transpose()
	{
		return new BroadcastArray(this, rows, columns);
	}

	public override Cursor2 Diagonal(EvalContext3 context)
	{
		return new BroadcastArray(this, rows, columns);
	}

	/// <summary>
	/// Swaps the dimensions, so a 2×5 array becomes 5×2.
	/// </summary>
	public override Cursor2 AsRowMajor()
	{
		return new BroadcastArray(this, columns, rows);
	}

	public override Cursor2 AsColumnMajor()
	{
		return this;
	}

	public override bool IsContiguous
	{
		get
		{
			return (layoutFlags & 128) != 0;
		}
	}

	public override int Rows
	{
		get
		{
			return rows;
		}
	}

	public override int Columns
	{
		get
		{
			return columns;
		}
	}

	public override int Count
	{
		get
		{
			return rows * columns;
		}
	}

	public override bool IsScalar
	{
		get
		{
			return rows == 1 && columns == 1;
		}
	}

	public override bool IsColumnVector
	{
		get
		{
			return rows == 1;
		}
	}

	public override bool IsRowVector
	{
		get
		{
			return columns == 1;
		}
	}

	public override FormulaValue2 GetElement(int row, int column)
	{
		return value;
	}

	public override FormulaValue2 ElementAt(int index)
	{
		return value;
	}

	public override void Reset()
	{
	}

	public override bool HasElement(int row, int column)
	{
		return false;
	}

	public override bool HasIndex(int index)
	{
		return false;
	}

	public override bool MoveNext()
	{
		return false;
	}

	public override FormulaValue2 CurrentElement
	{
		get
		{
			return value;
		}
	}

	public override int CurrentRow
	{
		get
		{
			return 0;
		}
	}

	public override int CurrentColumn
	{
		get
		{
			return 0;
		}
	}

	public override int LinearIndex
	{
		get
		{
			return 0;
		}
	}

	/// <summary>
	/// A one-row array already is its row. Otherwise the result is 1 by columns, with the same
	/// value for any index.
	/// </summary>
	public override Cursor2 Row(int index)
	{
		if (rows == 1)
		{
			return this;
		}
		return new BroadcastArray(this, 1, columns);
	}

	/// <summary>
	/// Returns this only when it is already a single row from start 0 across the full width in the
	/// requested layout. Otherwise it builds a 1-by-length array in the given layout that inherits
	/// the contiguous bit.
	/// </summary>
	public override Cursor2 RowRangeWith(int row, int start, int length, ValueKind6 layout, ValueKind4 order)
	{
		if (rows == 1 && start == 0 && length == columns && HasLayout(layout, order))
		{
			return this;
		}
		return new BroadcastArray(value, layout, order, 1, length, (layoutFlags & 128) != 0);
	}

	public override Cursor2 Column(int index)
	{
		if (columns == 1)
		{
			return this;
		}
		return new BroadcastArray(this, rows, 1);
	}

	public override Cursor2 ColumnRangeWith(int column, int start, int length, ValueKind6 layout, ValueKind4 order)
	{
		if (columns == 1 && start == 0 && length == rows && HasLayout(layout, order))
		{
			return this;
		}
		return new BroadcastArray(value, layout, order, length, 1, (layoutFlags & 128) != 0);
	}

	public override bool IsReversed
	{
		get
		{
			return true;
		}
		set
		{

		}
	}

	public override bool HasCurrent
	{
		get
		{
			return true;
		}
	}

	public override int LastRow
	{
		get
		{
			return -1;
		}
	}

	public override int LastColumn
	{
		get
		{
			return -1;
		}
	}

	public override int FirstRow
	{
		get
		{
			return -1;
		}
	}

	public override int FirstColumn
	{
		get
		{
			return -1;
		}
	}

	public override FormulaValue2 ZeroElement
	{
		get
		{
			return value;
		}
	}

	public override FormulaValue2 OneElement
	{
		get
		{
			return value;
		}
	}

	public override bool ContainsElement(FormulaValue2 element)
	{
		return ArrayView.SameElement(element, value);
	}

	/// <summary>
	/// When the style is not hidden, only the element count is returned: a 3×2 array gives 6, while
	/// an array with no dimension of 2 or more gives One.
	/// </summary>
	public override FormulaValue2 FillDense(double[] buffer, EvalContext3 context, GraphicStyleFlags style)
	{
		if (!style.IsHidden())
		{
			if (rows >= 2 || columns >= 2)
			{
				return new NumberValue(rows * columns);
			}
			return NumberValue.One;
		}
		return this.FillFromRow(buffer, value, context, style, rows * columns);
	}

	/// <summary>
	/// A null result means no error. When the style is not hidden, the buffer is left untouched.
	/// </summary>
	public override ErrorValue FillJagged(double[][] buffer, EvalContext3 context, GraphicStyleFlags style)
	{
		if (!style.IsHidden())
		{
			return null;
		}
		return AccumulateRows(value.Evaluate(context), rows, columns, buffer, context, style);
	}

	/// <summary>
	/// An error item is returned only when the style has a border, and the border color's error is
	/// preferred. Otherwise the item is resolved to a number and written into the first columnCount
	/// slots of each of the rowCount rows, for example 2 rows by 3 columns of 4.0. If it does not
	/// resolve, the style's background is returned when set.
	/// </summary>
	public static ErrorValue AccumulateRows(FormulaValue2 item, int rowCount, int columnCount, double[][] buffer, EvalContext3 context, GraphicStyleFlags style)
	{
		if (item.IsError())
		{
			if (style.HasBorder())
			{
				ErrorValue error = style.GetBorderColor();
				if (error != null)
				{
					return error;
				}
				return (ErrorValue)item;
			}
		}
		else
		{
			NumberValue number = item.ResolveFlags(context, style.GetStyle());
			if (number != null)
			{
				double fill = number.ToDouble();
				for (int row = 0; row < rowCount; row++)
				{
					ArrayUtil.FillDoubles(buffer[row], 0, columnCount, fill);
				}
			}
			else if (style.GetBackground() != null)
			{
				return style.GetBackground();
			}
		}
		return null;
	}
}
