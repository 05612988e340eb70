/// <summary>
/// Walks a fixed rows-by-columns grid in row-major order, keeping the current cell as a row and
/// column pair that Reset, MoveNext, HasElement and HasIndex all update. Dimensions are fixed at
/// construction, and both copy constructors set bit 128 of the layout flags, which IsReversed
/// reads. Bounds are zero-based, so FirstRow and FirstColumn are 0 and LastRow and LastColumn are
/// one less than the counts.
/// </summary>
internal abstract class GridCursorBase : ArrayView
{
	internal GridCursorBase(ValueKind6 c, ValueKind4 e, int g, int i) : base(c, e)
	{
		this.rows = g;
		this.columns = i;
	}

	/// <summary>
	/// Copies only the dimensions; the new cursor starts before its first cell, not at the source's
	/// position.
	/// </summary>
	protected GridCursorBase(GridCursorBase c) : base(c.layoutFlags | 128)
	{
		this.rows = c.rows;
		this.columns = c.columns;
	}

	protected GridCursorBase(GridCursorBase c, int e, int g) : base(c.layoutFlags | 128)
	{
		this.rows = e;
		this.columns = g;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override bool IsReversed()
	{
		return (this.layoutFlags & 128) != 0;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override void IsReversed(bool c)
	{
		base.SetFlag(128, c);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int Rows()
	{
		return this.rows;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int Columns()
	{
		return this.columns;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int Count()
	{
		return this.rows * this.columns;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override bool IsScalar()
	{
		return this.rows == 1 && this.columns == 1;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override bool IsColumnVector()
	{
		return this.rows == 1;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override bool IsRowVector()
	{
		return this.columns == 1;
	}

	public override void Reset()
	{
		// Puts the cursor before the first cell so the next MoveNext lands on row 0, column 0.
		this.currentRow = 0;
		this.currentColumn = -1;
	}

	public override bool HasElement(int c, int e)
	{
		// A column at or past the width wraps to column 0 of the next row, e.g. with 3 columns
		// HasElement(0, 3) moves to row 1, column 0; it fails only when the resulting row is past
		// the last.
		if (e >= this.columns)
		{
			c++;
			if (c >= this.rows)
			{
				return false;
			}
			this.currentRow = c;
			this.currentColumn = 0;
			return true;
		}
		else
		{
			if (c >= this.rows)
			{
				return false;
			}
			this.currentRow = c;
			this.currentColumn = e;
			return true;
		}
	}

	public override bool HasIndex(int c)
	{
		// Splits a linear index row-major: with 3 columns, index 7 gives row 2, column 1; an
		// out-of-range row leaves the cursor unchanged.
		int num = c / this.columns;
		if (num >= this.rows)
		{
			return false;
		}
		this.currentRow = num;
		this.currentColumn = c % this.columns;
		return true;
	}

	public override bool MoveNext()
	{
		if (this.currentRow >= this.rows)
		{
			return false;
		}
		// On a 2x2 grid successive calls visit (0,0), (0,1), (1,0), (1,1) and then return false
		// with currentRow equal to rows, so every later call also returns false.
		this.currentColumn++;
		if (this.currentColumn >= this.columns)
		{
			this.currentRow++;
			if (this.currentRow >= this.rows)
			{
				return false;
			}
			this.currentColumn = 0;
		}
		return true;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int CurrentRow()
	{
		return this.currentRow;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int CurrentColumn()
	{
		return this.currentColumn;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int LinearIndex()
	{
		return this.currentRow * this.columns + this.currentColumn;
	}

	public override void Prepare(EvalContext3 c)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override bool HasCurrent()
	{
		return true;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int LastRow()
	{
		return this.rows - 1;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int FirstRow()
	{
		return 0;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int LastColumn()
	{
		return this.columns - 1;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int FirstColumn()
	{
		return 0;
	}

	protected readonly int rows;

	protected readonly int columns;

	protected int currentRow;

	protected int currentColumn = -1;
}
