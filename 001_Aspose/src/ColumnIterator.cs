/// <summary>
/// Presents one column of a wrapped cursor as a single-column sequence indexed by row. The field
/// current holds the row position and starts at -1. MoveNext asks the wrapped cursor for the
/// element at (current, column) and takes the row it lands on, retrying until it reaches the target
/// column or lastRow. HasIndex repositions through MoveNext, and the derived views build new
/// iterators over the transformed cursor.
/// </summary>
internal sealed class ColumnIterator : ForwardingWrapper2
{
	private readonly int column;

	private readonly int lastRow;

	private int current = -1;

	internal ColumnIterator(ValueKind6 layout, ValueKind4 order, Cursor2 source, int columnIndex)
		: base(source, layout, order)
	{
		column = columnIndex;
		// The row count is read once here, so Rows and Count keep reporting this value.
		lastRow = wrapped.Rows() - 1;
	}

	protected override Cursor2 WrapResult(Cursor2 result, bool flag)
	{
		return new ColumnIterator(Layout(), Order(), result, column);
	}

	public override int Rows()
	{
		return lastRow + 1;
	}

	public override int Columns()
	{
		return 1;
	}

	public override int Count()
	{
		return lastRow + 1;
	}

	public override int CurrentRow()
	{
		return current;
	}

	public override int CurrentColumn()
	{
		return 0;
	}

	public override int LinearIndex()
	{
		return current;
	}

	public override int LastColumn()
	{
		return 0;
	}

	public override int FirstColumn()
	{
		return 0;
	}

	public override int LastIndex()
	{
		return wrapped.LastRow();
	}

	public override int FirstIndex()
	{
		return wrapped.FirstRow();
	}

	public override FormulaValue2 GetElement(int row, int col)
	{
		return wrapped.GetElement(row, column);
	}

	public override bool HasIndex(int index)
	{
		if (index == current)
		{
			return true;
		}
		// Stepping back one row lets MoveNext's increment land on the requested index; false means
		// no element of this column was found from there on.
		current = index - 1;
		return MoveNext();
	}

	public override bool HasElement(int row, int col)
	{
		return HasIndex(row);
	}

	public override void Reset()
	{
		current = -1;
		wrapped.Reset();
	}

	public override bool MoveNext()
	{
		if (current == lastRow)
		{
			return false;
		}
		current++;
		if (wrapped.HasElement(current, column))
		{
			// The wrapped lookup may settle on a later position, so current takes that row; when
			// it is in another column, the loop bumps the row if the cursor has passed the column
			// and asks again.
			current = wrapped.CurrentRow();
			if (wrapped.CurrentColumn() == column)
			{
				return true;
			}
			if (current == lastRow)
			{
				return false;
			}
			do
			{
				if (wrapped.CurrentColumn() > column)
				{
					current++;
				}
				if (!wrapped.HasElement(current, column))
				{
					return false;
				}
				current = wrapped.CurrentRow();
				if (wrapped.CurrentColumn() == column)
				{
					return true;
				}
			}
			while (current != lastRow);
			return false;
		}
		return false;
	}

	public override FormulaValue2 CurrentElement()
	{
		return wrapped.CurrentElement();
	}

	public override Cursor2 Row(int index)
	{
		return new ArrayReference(wrapped.GetElement(index, column), Layout(), Order(), IsContiguous());
	}

	public override Cursor2 Column(int index)
	{
		return this;
	}

	public override Cursor2 AsRowMajor()
	{
		return new ExternSheetRef(Layout(), Order(), wrapped.AsRowMajor(), column);
	}

	public override Cursor2 AsColumnMajor()
	{
		// The column index is mirrored against the wrapped width: with 5 columns, column 1 becomes
		// 5 - 1 - 1 = 3.
		return new ColumnIterator(Layout(), Order(), wrapped.AsColumnMajor(), wrapped.Columns() - column - 1);
	}
}
