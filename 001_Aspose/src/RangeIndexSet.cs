/*
 * Presents one column of sorted row entries between rowStart and rowEnd as a sparse sequence; only
 * rows whose entry resolves to something other than ResultScope count. firstFound and lastFound
 * are row offsets from rowStart. Bit 0x100 of layoutFlags marks them final; otherwise LocateBounds
 * narrows them on first request. MoveNext, HasIndex and Reset share cursor, cursorRow and
 * currentValue, so they change what CurrentElement and CurrentRow return.
 */
#nullable disable
internal sealed class RangeIndexSet : ExpressionBase
{
	private readonly EntryList3 entries;
	private readonly int rowStart;
	private readonly int rowEnd;
	private readonly short columnIndex;
	private int cursorRow = -1;
	private int cursor;
	private int lastEntry;
	private int firstEntry;
	private int firstFound;
	private int lastFound;
	private FormulaValue2 currentValue;

	public RangeIndexSet(ValueKind6 loadOptions, ValueKind4 cultureInfo, EvalContext3 holder, EntryList3 areas, int column, int firstRow, int endRow)
		: base(loadOptions, cultureInfo, holder, areas.isMarked)
	{
		entries = areas;
		rowStart = firstRow;
		rowEnd = endRow;
		columnIndex = (short)column;
		// A negative search result is treated as -(insertion point) - 1. So -x - 1 gives the first
		// entry at or after firstRow, and -x - 2 below gives the last entry at or before endRow.
		// With entry rows 3, 7 and 12 and rows 5 to 10, the searches return -2 and -3, and both
		// indexes become 1, the row-7 entry.
		firstEntry = areas.IndexOfValue(firstRow);
		if (firstEntry < 0)
		{
			firstEntry = -firstEntry - 1;
		}
		lastEntry = areas.IndexOfValue(endRow);
		if (lastEntry < 0)
		{
			lastEntry = -lastEntry - 2;
		}
		// No entry falls inside the rows, so every bound is -1 and marked final, and MoveNext
		// returns false at once.
		if (lastEntry < firstEntry)
		{
			layoutFlags |= 256;
			firstEntry = -1;
			lastEntry = -1;
			firstFound = -1;
			lastFound = -1;
			return;
		}
		// A single entry is resolved now; if its value is ResultScope, the set ends up empty as
		// above.
		if (lastEntry == firstEntry)
		{
			layoutFlags |= 256;
			RecordBuffer record = areas.GetEntryAt(firstEntry);
			currentValue = ResolveToken(record, column);
			if (currentValue != ResultScope)
			{
				firstFound = record.GetRow() - rowStart;
				lastFound = firstFound;
				cursorRow = firstFound;
			}
			else
			{
				firstEntry = -1;
				lastEntry = -1;
				firstFound = -1;
				lastFound = -1;
			}
		}
		else
		{
			// These bounds come from the outermost entries without checking their values. The
			// 0x100 bit stays clear so LocateBounds can narrow them later. Starting cursor one
			// before firstEntry lets the first MoveNext land on it.
			firstFound = areas.GetEntryAt(firstEntry).GetRow() - rowStart;
			lastFound = areas.GetEntryAt(lastEntry).GetRow() - rowStart;
			cursor = firstEntry - 1;
		}
	}

	private RangeIndexSet(RangeIndexSet src, EvalContext3 stateHolder)
		: base(src, stateHolder)
	{
		entries = src.entries;
		rowStart = src.rowStart;
		rowEnd = src.rowEnd;
		columnIndex = src.columnIndex;
		cursorRow = src.cursorRow;
		cursor = src.cursor;
		firstEntry = src.firstEntry;
		lastEntry = src.lastEntry;
		firstFound = src.firstFound;
		lastFound = src.lastFound;
		currentValue = src.currentValue;
	}

	public override Cursor2 Transpose()
	{
		return new RangeIndexSet(this, Owner);
	}

	public override Cursor2 Diagonal(EvalContext3 stateHolder)
	{
		return new RangeIndexSet(this, stateHolder);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int Rows()
	{
		// Counts every row in the range, occupied or not: rows 5 to 10 give 6.
		return rowEnd - rowStart + 1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int Columns()
	{
		return 1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int Count()
	{
		return Rows();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsScalar()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsColumnVector()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsRowVector()
	{
		return true;
	}

	public override FormulaValue2 GetElement(int startRow, int endRow)
	{
		return ElementAt(startRow);
	}

	/// <summary>
	/// row is relative to rowStart. Rows outside the found bounds, or with no exact entry, give
	/// ResultScope; a single-entry set returns its cached value.
	/// </summary>
	public override FormulaValue2 ElementAt(int row)
	{
		if (row < firstFound || row > lastFound)
		{
			return ResultScope;
		}
		if (firstFound == lastFound)
		{
			return currentValue;
		}
		int num = entries.IndexOfValue(row + rowStart);
		if (num < 0)
		{
			return ResultScope;
		}
		return ResolveToken(entries.GetEntryAt(num), columnIndex);
	}

	public override void Reset()
	{
		if (firstEntry > -1)
		{
			cursor = ((firstFound == lastFound) ? 0 : (firstEntry - 1));
		}
		else
		{
			cursor = 0;
		}
	}

	public override bool HasElement(int row, int indexStatusIndex)
	{
		return HasIndex(row);
	}

	/// <summary>
	/// Moves the cursor to the first entry at or after row whose value is not ResultScope, and
	/// caches it in currentValue and cursorRow. A row before the cursor's row restarts the scan
	/// from firstEntry. The cursor's own row returns true without moving.
	/// </summary>
	public override bool HasIndex(int row)
	{
		if (row > lastFound)
		{
			return false;
		}
		if (firstFound == lastFound)
		{
			cursor = 0;
			return true;
		}
		if (cursorRow == row)
		{
			return true;
		}
		if (cursorRow > row)
		{
			cursor = firstEntry;
		}
		else
		{
			cursor++;
		}
		row += rowStart;
		while (cursor <= lastEntry)
		{
			RecordBuffer record = entries.GetEntryAt(cursor);
			if (record.GetRow() >= row)
			{
				currentValue = ResolveToken(record, columnIndex);
				if (currentValue != ResultScope)
				{
					cursorRow = record.GetRow() - rowStart;
					return true;
				}
			}
			cursor++;
		}
		return false;
	}

	/// <summary>
	/// With a single entry, cursor acts as a one-shot flag: a value of zero or more yields true
	/// once and is then set to -1, until Reset puts it back to 0. Otherwise each call steps past
	/// entries that resolve to ResultScope.
	/// </summary>
	public override bool MoveNext()
	{
		if (firstFound < 0)
		{
			return false;
		}
		if (firstFound == lastFound)
		{
			if (cursor < 0)
			{
				return false;
			}
			cursor = -1;
			return true;
		}
		if (cursor >= lastEntry)
		{
			return false;
		}
		cursor++;
		RecordBuffer record = entries.GetEntryAt(cursor);
		currentValue = ResolveToken(record, columnIndex);
		if (currentValue != ResultScope)
		{
			cursorRow = record.GetRow() - rowStart;
			return true;
		}
		cursor++;
		while (cursor <= lastEntry)
		{
			record = entries.GetEntryAt(cursor);
			currentValue = ResolveToken(record, columnIndex);
			if (currentValue != ResultScope)
			{
				cursorRow = record.GetRow() - rowStart;
				return true;
			}
			cursor++;
		}
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override FormulaValue2 CurrentElement()
	{
		return currentValue;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int CurrentRow()
	{
		return cursorRow;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int CurrentColumn()
	{
		return 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int LinearIndex()
	{
		return cursorRow;
	}

	public override Cursor2 Row(int startRow)
	{
		int num = entries.IndexOfValue(startRow + rowStart);
		if (num < 0)
		{
			return new ArrayReference(ResultScope, Layout(), Order(), detectCellType: false);
		}
		return new ArrayReference(ResolveToken(entries.GetEntryAt(num), columnIndex), Layout(), Order(), detectCellType: false);
	}

	public override Cursor2 RowRangeWith(int row, int column, int rowCount, ValueKind6 loadOptions, ValueKind4 cultureInfo)
	{
		int num = entries.IndexOfValue(row + rowStart);
		if (num < 0)
		{
			return new ArrayReference(ResultScope, loadOptions, cultureInfo, detectCellType: false);
		}
		return new ArrayReference(ResolveToken(entries.GetEntryAt(num), columnIndex), loadOptions, cultureInfo, detectCellType: false);
	}

	public override Cursor2 Column(int column)
	{
		return this;
	}

	public override Cursor2 ColumnRangeWith(int startRow, int column, int rowCount, ValueKind6 loadOptions, ValueKind4 cultureInfo)
	{
		// A request for the whole column returns this set when the layout already matches, or a
		// copy from Transpose otherwise. Anything else builds a new set over absolute rows
		// starting at rowStart plus column.
		if (column == 0 && rowCount == Rows())
		{
			if (HasLayout(loadOptions, cultureInfo))
			{
				return this;
			}
			return Transpose();
		}
		column += rowStart;
		return new RangeIndexSet(loadOptions, cultureInfo, Owner, entries, columnIndex, column, column + rowCount - 1);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool HasCurrent()
	{
		return (layoutFlags & 0x100) != 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int FirstRow()
	{
		if ((layoutFlags & 0x100) == 0)
		{
			LocateBounds();
		}
		return firstFound;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int LastRow()
	{
		if ((layoutFlags & 0x100) == 0)
		{
			LocateBounds();
		}
		return lastFound;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int FirstColumn()
	{
		if ((layoutFlags & 0x100) == 0)
		{
			LocateBounds();
		}
		if (firstFound >= 0)
		{
			return 0;
		}
		return -1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int LastColumn()
	{
		if ((layoutFlags & 0x100) == 0)
		{
			LocateBounds();
		}
		if (firstFound >= 0)
		{
			return 0;
		}
		return -1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int FirstIndex()
	{
		if ((layoutFlags & 0x100) == 0)
		{
			LocateBounds();
		}
		return firstFound;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int LastIndex()
	{
		if ((layoutFlags & 0x100) == 0)
		{
			LocateBounds();
		}
		return lastFound;
	}

	/// <summary>
	/// Sets the 0x100 bit first. It then scans forward from firstEntry for the first value that is
	/// not ResultScope, and backward from lastEntry for the last. When only one such entry exists,
	/// its value is reloaded into currentValue and both bounds point at it. When none exists, every
	/// bound becomes -1. cursor is left where the scan stopped.
	/// </summary>
	private void LocateBounds()
	{
		layoutFlags |= 256;
		for (cursor = firstEntry; cursor <= lastEntry; cursor++)
		{
			RecordBuffer record = entries.GetEntryAt(cursor);
			currentValue = ResolveToken(record, columnIndex);
			if (currentValue != ResultScope)
			{
				firstEntry = cursor;
				firstFound = record.GetRow() - rowStart;
				if (cursor < lastEntry)
				{
					cursor = lastEntry;
					while (cursor > firstEntry)
					{
						record = entries.GetEntryAt(cursor);
						currentValue = ResolveToken(record, columnIndex);
						if (currentValue != ResultScope)
						{
							lastEntry = cursor;
							lastFound = record.GetRow() - rowStart;
							return;
						}
						cursor--;
					}
				}
				currentValue = ResolveToken(entries.GetEntryAt(firstEntry), columnIndex);
				lastEntry = firstEntry;
				lastFound = firstFound;
				cursorRow = firstFound;
				return;
			}
		}
		firstEntry = -1;
		lastEntry = -1;
		firstFound = -1;
		lastFound = -1;
	}
}
