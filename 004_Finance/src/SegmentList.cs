/// <summary>
/// Keeps SheetRow entries sorted by RowIndex, finding or inserting them by binary search. It also
/// walks the cells of all rows as one flat sequence. SeekForward treats LoadedCount as the number
/// of cells across every row. A cursor caches the last seek: CursorIndex is the flat cell number,
/// CursorPosition the row slot, and CursorOffset the cell within that row. SeekToOffset moves
/// relative to the cursor, so any insert at or before the cursor's row must shift CursorPosition,
/// and also CursorIndex when a cell is added.
/// </summary>
internal sealed class SegmentList : System.Collections.CollectionBase {
	internal Worksheet Owner;
	internal int LoadedCount;
	/// <summary>
	/// -1 in these three fields means no cursor; IsCursorValid only looks at CursorIndex.
	/// </summary>
	internal int CursorIndex = -1;
	internal int CursorPosition = -1;
	internal int CursorOffset = -1;
	internal SegmentList(Worksheet owner, double defaultValue, int capacity)
		: base(capacity)
	{
		Owner = owner;
	}

	/// <summary>
	/// The height is cast to ushort, dropping the fraction, so 15.75 is stored as 15.
	/// </summary>
	internal void ApplyFormat(double height, bool visible)
	{
		for (int index = 0; index < InnerList.Count; index++)
		{
			SheetRow row = GetEntry(index);
			row.SetHeightRaw((ushort)height);
			row.SetVisible(visible);
		}
	}

	public SheetRow GetEntry(int index)
	{
		return (SheetRow)InnerList[index];
	}

	[System.Runtime.CompilerServices.IndexerName("Row")]
	public SheetRow this[int rowIndex] {
		get {
			if (rowIndex < 0) {
				throw new System.ArgumentException();
			}
			int index = -1;
			if (!TryFindIndex(rowIndex, out index)) {
				SheetRow row = new SheetRow(rowIndex, this, (double)Owner.GetWidthCode(), Owner.IsVisible());
				InnerList.Insert(index, (object)row);
				// The new row holds no cells, so CursorIndex stays the same. Only the row slot
				// shifts, keeping the cursor on the same row.
				if (IsCursorValid() && CursorPosition >= index) {
					CursorPosition++;
				}
				return row;
			}
			return (SheetRow)InnerList[index];
		}
	}

	/// <summary>
	/// Finds or creates a row by RowIndex. With lookupOnly set, a missing row gives null instead of
	/// a new row. The last row is checked first, so rows added in ascending order are appended
	/// without a search.
	/// </summary>
	internal SheetRow GetOrCreateEntry(int rowIndex, bool lookupOnly, bool adjustCursor)
	{
		SheetRow created = null;
		if (Count == 0) {
			if (lookupOnly) {
				return null;
			}
			created = new SheetRow(rowIndex, this, (double)Owner.GetWidthCode(), Owner.IsVisible());
			InnerList.Add((object)created);
			return created;
		}
		int middle;
		SheetRow row;
		int high;
		int low = 0;
		high = Count - 1;
		middle = 0;
		row = (SheetRow)InnerList[high];
		if (row.RowIndex == rowIndex) {
			return row;
		}
		if (row.RowIndex < rowIndex) {
			if (lookupOnly) {
				return null;
			}
			created = new SheetRow(rowIndex, this, (double)Owner.GetWidthCode(), Owner.IsVisible());
			InnerList.Add((object)created);
			return created;
		}
		while (low <= high) {
			middle = (low + high) / 2;
			row = (SheetRow)InnerList[middle];
			if (row.RowIndex == rowIndex) {
				return row;
			}
			if (row.RowIndex < rowIndex) {
				low = middle + 1;
			}
			else {
				high = middle - 1;
			}
		}
		if (lookupOnly) {
			return null;
		}
		created = new SheetRow(rowIndex, this, (double)Owner.GetWidthCode(), Owner.IsVisible());
		// After a miss, middle is the last slot probed. The new row goes after it when that row's
		// index is lower. With rows 2,5,9 and target 3, the probes end at slot 0 (row 2), so the
		// new row goes in slot 1, giving 2,3,5,9.
		if (row.RowIndex < rowIndex) {
			middle++;
		}
		InnerList.Insert(middle, (object)created);
		// Appends past the last row need no cursor shift. Inserts made with adjustCursor false
		// leave the cursor as it is.
		if (adjustCursor && IsCursorValid() && CursorPosition >= middle) {
			CursorPosition++;
		}
		return created;
	}

	internal int FindIndex(int rowIndex)
	{
		if (Count == 0) {
			return -1;
		}
		return BinarySearchIndex(rowIndex, 0, Count - 1);
	}

	/// <summary>
	/// Returns the slot holding rowIndex within low..high, or -1. It checks both ends first, so
	/// keys outside the range are rejected without the loop. Both bounds must be valid slots.
	/// </summary>
	internal int BinarySearchIndex(int rowIndex, int low, int high)
	{
		if (Count == 0) {
			return -1;
		}
		int middle = 0;
		SheetRow row = (SheetRow)InnerList[low];
		if (row.RowIndex == rowIndex) {
			return low;
		}
		if (row.RowIndex > rowIndex) {
			return -1;
		}
		row = (SheetRow)InnerList[high];
		if (row.RowIndex == rowIndex) {
			return high;
		}
		if (row.RowIndex < rowIndex) {
			return -1;
		}
		while (low <= high) {
			middle = (low + high) / 2;
			row = (SheetRow)InnerList[middle];
			if (row.RowIndex == rowIndex) {
				return middle;
			}
			if (row.RowIndex < rowIndex) {
				low = middle + 1;
			}
			else {
				high = middle - 1;
			}
		}
		return -1;
	}

	internal void ResetCursor()
	{
		if (CursorIndex == -1) {
			return;
		}
		CursorIndex = (CursorPosition = (CursorOffset = -1));
	}

	/// <summary>
	/// Places the cursor on flat cell number position by walking rows from the start and
	/// subtracting each row's cell count. With row cell counts 2, 0 and 3, position 3 leaves 1
	/// after the first row, skips the empty row, and lands on offset 1 of the third row.
	/// CursorIndex is set even when null is returned.
	/// </summary>
	internal Cell SeekForward(int position)
	{
		if (LoadedCount == 0 || position >= LoadedCount) {
			return null;
		}
		CursorIndex = position;
		int index;
		int cellCount;
		// The last cell is found by scanning back from the final row, skipping empty rows. If no
		// row has cells, the forward walk below runs instead.
		if (position == LoadedCount - 1) {
			CursorPosition = InnerList.Count - 1;
			while (CursorPosition >= 0) {
				SheetRow lastRow = (SheetRow)InnerList[CursorPosition];
				int lastCount = lastRow.GetCellCount();
				if (lastCount != 0) {
					CursorOffset = lastCount - 1;
					return lastRow.GetCell(CursorOffset);
				}
				CursorPosition--;
			}
		}
		for (index = 0; index < InnerList.Count; index++) {
			SheetRow row = (SheetRow)InnerList[index];
			cellCount = row.GetCellCount();
			if (cellCount == 0) {
				continue;
			}
			if (position < cellCount) {
				CursorPosition = index;
				CursorOffset = position;
				return row.GetCell(CursorOffset);
			}
			position -= cellCount;
		}
		return null;
	}

	/// <summary>
	/// A cursor whose CursorIndex reaches LoadedCount is treated as invalid, so lowering
	/// LoadedCount invalidates it.
	/// </summary>
	internal bool IsCursorValid()
	{
		if (CursorIndex == -1) {
			return false;
		}
		if (CursorIndex >= LoadedCount) {
			return false;
		}
		return true;
	}

	public void ClearEntries()
	{
		InnerList.Clear();
		LoadedCount = 0;
		CursorIndex = (CursorPosition = (CursorOffset = -1));
	}

	/// <summary>
	/// Picks the chain index for a new cell in this order: the row's outline level when the row has
	/// a custom style; otherwise the owner's format entry for the cell's column; otherwise, only
	/// when no column entry exists, the owner's base line format. A column entry without a cell
	/// leaves the cell unchanged and does not fall back to the base format.
	/// </summary>
	internal void ResolveValue(Cell cell, SheetRow row)
	{
		if (row.HasCustomStyle()) {
			cell.SetChainIndex(row.GetOutlineLevel());
			return;
		}
		SortedEntryList formats = Owner.GetLineFormats();
		int column = cell.GetColumnIndex();
		int position = formats.IndexOfKey(column);
		if (position != -1) {
			TableCell entry = formats.GetByIndex(position);
			if (entry.HasCell()) {
				cell.SetChainIndex(entry.GetCellIndex());
			}
		}
		else if (Owner.BaseLineFormat.HasCell()) {
			cell.chainIndex = Owner.BaseLineFormat.GetCellIndex();
		}
	}

	/// <summary>
	/// Finds or adds the cell at a row and column. lookupOnly returns null instead of creating
	/// anything, and resolve assigns the chain index to a new cell. When LoadedCount is 0 the row
	/// may still exist, so GetOrCreateEntry is reused. Nothing there is adjusted for the cursor.
	/// </summary>
	internal Cell GetOrAddValue(int rowIndex, int column, bool lookupOnly, bool resolve, bool adjustCursor)
	{
		Cell cell = null;
		Worksheet sheet = Owner;
		if (LoadedCount == 0) {
			if (lookupOnly) {
				return null;
			}
			SheetRow first = GetOrCreateEntry(rowIndex, false, false);
			cell = first.AddCell(column);
			if (resolve) {
				ResolveValue(cell, first);
			}
			LoadedCount = 1;
			return cell;
		}
		int index = -1;
		SheetRow row = null;
		if (!TryFindIndex(rowIndex, out index)) {
			if (lookupOnly) {
				return null;
			}
			row = new SheetRow(rowIndex, this, (double)Owner.GetWidthCode(), sheet.IsVisible());
			InnerList.Insert(index, (object)row);
			cell = row.AddCell(column);
			LoadedCount++;
			if (resolve) {
				ResolveValue(cell, row);
			}
			// A new row placed at or before the cursor's row puts its one new cell before the
			// cursor cell in flat order. So both the flat number and the row slot move up by one.
			if (adjustCursor && IsCursorValid() && index <= CursorPosition) {
				CursorIndex++;
				CursorPosition++;
			}
			return cell;
		}
		row = (SheetRow)InnerList[index];
		// For an existing row, the row itself adds or finds the cell. Cursor adjustment is passed
		// on only when a cursor has been set.
		cell = row.FindOrCreateCellInSheet(this, column, lookupOnly, resolve, adjustCursor && CursorIndex >= 0, index);
		return cell;
	}

	/// <summary>
	/// Reaches flat cell number position by moving from the cursor. A position of 0 or an invalid
	/// cursor uses SeekForward instead. Out-of-range positions return null.
	/// </summary>
	internal Cell SeekToOffset(int position)
	{
		if (position < 0 || position >= LoadedCount) {
			return null;
		}
		if (!IsCursorValid() || position == 0) {
			return SeekForward(position);
		}
		int delta = position - CursorIndex;
		if (delta == 0) {
			return ((SheetRow)InnerList[CursorPosition]).GetCell(CursorOffset);
		}
		if (delta < 0) {
			CursorIndex = position;
			SheetRow row = (SheetRow)InnerList[CursorPosition];
			if (CursorOffset + delta >= 0) {
				CursorOffset += delta;
				return row.GetCell(CursorOffset);
			}
			// Converts delta into the steps still needed before the current row's first cell, then
			// adds earlier rows' counts until the result turns positive. Cursor at CursorIndex 10
			// on offset 1 with target 7 gives delta -3, then -1. An earlier row of 4 cells gives
			// 3, so CursorOffset becomes 2.
			delta += CursorOffset + 1;
			CursorPosition--;
			while (CursorPosition >= 0) {
				row = (SheetRow)InnerList[CursorPosition];
				delta += row.GetCellCount();
				if (delta > 0) {
					CursorOffset = delta - 1;
					return row.GetCell(CursorOffset);
				}
				CursorPosition--;
			}
		}
		else {
			CursorIndex = position;
			SheetRow current = (SheetRow)InnerList[CursorPosition];
			// remaining counts the cells after the cursor in its row. With 3 cells at offset 1,
			// CursorIndex 10 and target 13, delta 3 drops to 2. An empty row is skipped, and a
			// 4-cell row gives CursorOffset 1.
			int remaining = current.GetCellCount() - CursorOffset - 1;
			if (remaining >= delta) {
				CursorOffset += delta;
				return current.GetCell(CursorOffset);
			}
			delta -= remaining;
			CursorPosition++;
			while (CursorPosition < InnerList.Count) {
				current = (SheetRow)InnerList[CursorPosition];
				if (current.GetCellCount() != 0) {
					if (delta <= current.GetCellCount()) {
						CursorOffset = delta - 1;
						return current.GetCell(CursorOffset);
					}
					delta -= current.GetCellCount();
				}
				CursorPosition++;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns true with the row's slot when found. Otherwise returns false with the slot where
	/// inserting keeps the order: 0 for an empty list, or Count when the key is beyond the last
	/// row.
	/// </summary>
	internal bool TryFindIndex(int rowIndex, out int index)
	{
		if (InnerList.Count == 0) {
			index = 0;
			return false;
		}
		int middle = 0;
		int high;
		SheetRow row;
		int low = 0;
		high = InnerList.Count - 1;
		row = (SheetRow)InnerList[high];
		if (row.RowIndex == rowIndex) {
			index = high;
			return true;
		}
		if (row.RowIndex < rowIndex) {
			index = high + 1;
			return false;
		}
		// The cursor's row splits the search so only one side of it is searched.
		if (IsCursorValid()) {
			row = (SheetRow)InnerList[CursorPosition];
			if (row.RowIndex == rowIndex) {
				index = CursorPosition;
				return true;
			}
			if (row.RowIndex > rowIndex) {
				high = CursorPosition;
			}
			else {
				low = CursorPosition;
			}
		}
		while (low <= high) {
			middle = (low + high) / 2;
			int difference = rowIndex - ((SheetRow)InnerList[middle]).RowIndex;
			if (difference == 0) {
				index = middle;
				return true;
			}
			if (difference < 0) {
				high = middle - 1;
			}
			else {
				low = middle + 1;
			}
		}
		// After a miss, the row at middle is the last one probed. With rows 2,5,9 and target 7,
		// the probes end on row 9, which is not below 7, so the insertion slot is 2.
		index = (((SheetRow)InnerList[middle]).RowIndex >= rowIndex) ? middle : (middle + 1);
		return false;
	}

	/// <summary>
	/// Returns the RowIndex of the last row holding a non-Empty cell, scanning rows and cells from
	/// the end, or -1 if none does.
	/// </summary>
	internal int FindLastPositionWithData()
	{
		for (int index = Count - 1; index >= 0; index--) {
			SheetRow row = GetEntry(index);
			System.Collections.ArrayList list = row.GetCells();
			for (int cellIndex = list.Count - 1; cellIndex >= 0; cellIndex--) {
				Cell cell = (Cell)list[cellIndex];
				if (cell.GetValueType() != CellValueType.Empty) {
					return row.RowIndex;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Unlike the method above, any cell counts here, whatever its value type.
	/// </summary>
	internal int FindLastKeyOr(int defaultValue)
	{
		for (int index = Count - 1; index >= 0; index--) {
			SheetRow row = GetEntry(index);
			if (row.HasCells()) {
				return row.RowIndex;
			}
		}
		return defaultValue;
	}

	/// <summary>
	/// Gives the highest column index holding a non-Empty cell across all rows, or -1. Each row is
	/// scanned from its last listed cell, and the scan stops once a column below the current best
	/// is reached.
	/// </summary>
	internal int MaxValueKey()
	{
		int result = -1;
		for (int index = 0; index < Count; index++) {
			System.Collections.ArrayList list = GetEntry(index).GetCells();
			for (int cellIndex = list.Count - 1; cellIndex >= 0; cellIndex--) {
				Cell cell = (Cell)list[cellIndex];
				if (cell.GetColumnIndex() < result) {
					break;
				}
				if (cell.GetValueType() != CellValueType.Empty) {
					result = cell.GetColumnIndex();
					break;
				}
			}
		}
		return result;
	}
}
