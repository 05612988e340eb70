/*
 * A cursor over one row's cell store that finds, inserts or binds cells by column. Each lookup
 * calls SetCurrentIndex to move the cursor to the found slot, or to where the column would be
 * inserted.
 */
using Aspose.Cells;

internal abstract class RowCellCursor
{
	[FieldFlag]
	protected readonly Row CurrentRow;

	public abstract void Reset();

	public abstract Cell GetCell(int column);

	public abstract Cell FindCell(int column);

	public abstract Cell GetCellOrCreate(int column, bool lookupOnly, bool invalidate);

	public abstract int GetCount();

	public abstract void SetCurrentIndex(int index);

	public abstract void AddCell(Cell cell);

	internal RowCellCursor(Row row)
	{
		this.CurrentRow = row;
	}

	public int FindIndex(int column)
	{
		// A negative result encodes the insertion slot as -slot-1, so -3 means slot 2.
		int index = this.CurrentRow.CellStore.FindColumnIndex(column, this.GetCount());
		if (index < 0)
		{
			this.SetCurrentIndex(-index - 1);
		}
		return index;
	}

	public bool TrySetCell(Cell cell, int column, bool lookupOnly, bool invalidate)
	{
		// The cell's own StoreIndex serves as the search hint.
		int index = this.CurrentRow.CellStore.FindColumnIndex(column, cell.StoreIndex);
		if (index >= 0)
		{
			cell.StoreIndex = index;
			this.SetCurrentIndex(index);
			cell.Record = this.CurrentRow.CellStore.StoreRecord(index, cell.Record, 7);
			return true;
		}

		index = -index - 1;
		// With lookupOnly set, the cursor only moves to the slot and the missing column is
		// reported as false.
		if (lookupOnly)
		{
			this.SetCurrentIndex(index);
			return false;
		}
		if (invalidate)
		{
			this.CurrentRow.ParentCells.Invalidate();
		}
		// Raises the sheet's column bound before inserting; the new bound is passed through a
		// short cast.
		if (column > this.CurrentRow.ParentCells.MaxColumn)
		{
			this.CurrentRow.ParentCells.SetMaxColumn((short)column);
		}
		CellRecord4 record = cell.Record;
		record.SetColumn(column);
		// The record is inserted first, then stored again with argument 7 and bound to the cell.
		index = this.CurrentRow.CellStore.StoreRecord(index, record);
		this.SetCurrentIndex(index);
		cell.Record = this.CurrentRow.CellStore.StoreRecord(index, record, 7);
		cell.StoreIndex = index;
		return true;
	}

	public Cell InsertCell(int column, int hint, bool lookupOnly, bool invalidate)
	{
		// A positive hint bounds the search; otherwise the current count does. An existing column
		// yields a new Cell over its slot with no new record; null comes back only for a missing
		// column under lookupOnly.
		int index = this.CurrentRow.CellStore.FindColumnIndex(column, hint > 0 ? hint : this.GetCount());
		if (index < 0)
		{
			index = -index - 1;
			if (lookupOnly)
			{
				this.SetCurrentIndex(index);
				return null;
			}
			if (invalidate)
			{
				this.CurrentRow.ParentCells.Invalidate();
			}
			if (column > this.CurrentRow.ParentCells.MaxColumn)
			{
				this.CurrentRow.ParentCells.SetMaxColumn((short)column);
			}
			CellRecord4 record = new CellRecord4(column);
			index = this.CurrentRow.CellStore.StoreRecord(index, record);
		}
		this.SetCurrentIndex(index);
		return new Cell(this.CurrentRow, index);
	}
}
