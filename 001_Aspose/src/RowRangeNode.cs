/*
 * Walks a region of rowCount × columnCount cells, reading from a source cursor for the first
 * sourceRowCount rows and yielding startValue beyond them. Flag bit 256 records whether the
 * current position is backed by the source. MoveTo and MoveNext set or clear that bit, and Current
 * reads the source only while it is set. When the source runs out, the position falls to row
 * sourceRowCount, column 0, and then advances cell by cell until rowCount is reached. The Clone
 * variants keep kind, mode and row count, replacing only the source or the start value.
 */
using System;

internal sealed class RowRangeNode : TiledRangeBase
{
    public RowRangeNode(ValueKind6 kind, ValueKind4 mode, Cursor2 source, FormulaValue2 start, int size)
        : base(kind, mode, source, start, size)
    {
    }

    public override Cursor2 Clone()
    {
        return new RowRangeNode(this.GetValueKind(), GetMode(), this.source.Clone(), startValue, rowCount);
    }

    public override Cursor2 CloneFiltered(EvalContext3 o)
    {
        return new RowRangeNode(this.GetValueKind(), GetMode(), this.source.CloneFiltered(o), startValue, rowCount);
    }

    public override Cursor2 CloneWithSource(Cursor2 o)
    {
        return new RowRangeNode(GetValueKind(), GetMode(), o, startValue, rowCount);
    }

    public override Cursor2 CloneWithRegion(FormulaValue2 start)
    {
        return new RowRangeNode(GetValueKind(), GetMode(), source, start, rowCount);
    }

	public override bool MoveTo(int row, int column)
	{
		// Rows below sourceRowCount are delegated to the source. If the source cannot move there,
		// the cursor drops to the first padded cell. Every path returns true, even for positions
		// beyond the region.
		if (row < sourceRowCount)
		{
			if (this.source.MoveTo(row, column))
			{
				this.flags |= 256;
				this.currentRow = source.GetCurrentRow();
				this.currentColumn = source.GetCurrentColumn();
			}
			else
			{
				this.flags &= (-257);
				this.currentRow = sourceRowCount;
				this.currentColumn = 0;
			}
		}
		else
		{
			this.currentRow = row;
			this.currentColumn = column;
			this.flags &= (-257);
		}
		return true;
	}

	public override bool MoveNext()
	{
		if ((flags & 256) != 0)
		{
			if (source.MoveNext())
			{
				this.currentRow = source.GetCurrentRow();
				this.currentColumn = source.GetCurrentColumn();
			}
			else
			{
				this.flags &= (-257);
				this.currentRow = sourceRowCount;
				this.currentColumn = 0;
			}
		}
		else
		{
			// Padded stepping: with columnCount 3, position (5,2) advances to (6,0). If 6 is not
			// below rowCount, the method returns false and leaves currentRow at rowCount.
			++this.currentColumn;
			if (this.currentColumn >= columnCount)
			{
				this.currentRow = this.currentRow + 1;
				if (this.currentRow >= rowCount) return false;
				this.currentColumn = 0;
			}
		}
		return true;
	}

	public override FormulaValue2 Current()
	{
		if ((flags & 256) == 0) return startValue;

		return source.Current();
	}

	public override FormulaValue2 First()
	{
		return source.First();
	}

	public override FormulaValue2 Last()
	{
		return source.Last();
	}

    public override bool IsEmpty()
    {
        return source.IsEmpty();
    }

	public override int RowIndex()
	{
		var i = source.RowIndex();
		// A negative source row means the source has no position, which is reported as the first
		// padded row.
		if (i < 0) return sourceRowCount;
		return i;
	}

	public override int LastRowIndex()
	{
		return rowCount - 1;
	}

	public override int FirstIndex()
	{
		return 0;
	}

	public override int LastColumnIndex()
	{
		return columnCount - 1;
	}

	public override int Index()
	{
		int i = source.Index();
		// This is the flat index of the first padded cell: 4 source rows × 3 columns gives 12.
		if (i < 0) return sourceRowCount * columnCount;
		return i;
	}

	public override int Length()
	{
		// This is the last flat index rather than the cell count: 4 rows × 3 columns gives 11.
		return rowCount * columnCount - 1;
	}
}
