/*
 * Stores rectangular cell areas in three parallel int arrays, holding start rows, end rows, and
 * start and end columns packed into one int. Lookups scan those arrays and return an index or a
 * negative value. The editing methods cut blocks out of the areas, or move areas after rows,
 * columns or cell blocks are inserted or deleted, and they split partly covered areas into
 * rectangles. During an edit, each new piece is written past count into a tail whose end is held
 * in a local total, and ExtendTo brings that tail into the list through AppendEntry once the scan
 * ends. The virtual flags KeepsScanning, IsSortedByRow, UsesInPlaceEdits and AllowsSplitting
 * choose among the variants of the editing loops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Aspose.Cells;

/// <summary>
/// List of cell areas. The columns of each area are packed into one int:
/// the start column in the higher 2 bytes, the end column in the lower 2 bytes.
/// </summary>
internal class CellAreaList : IEnumerable
{
	/// <summary>
	/// Starting rows of the areas.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]protected int[] startRows;
	/// <summary>
	/// Ending rows of the areas.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]protected int[] endRows;
	/// <summary>
	/// Starting column at the higher 2 bytes, ending column at the lower 2 bytes.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]protected int[] packedColumns;
	/// <summary>
	/// Number of live entries. Slots at count and above are outside the list, but during an edit
	/// the cutting and shifting methods write new pieces there, up to a local total, and take them
	/// in at the end with ExtendTo. Code that writes past count in the middle of an edit can
	/// therefore overwrite pieces that are waiting to be added.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]protected int count;

	/// <summary>
	/// The arrays get at least one slot. AppendEntry writes slot 0 on an empty list without
	/// checking the length, and GrowArrays doubles count, so a zero-length array could never grow.
	/// A listSize of 0 becomes 1, and the first growth from one full slot gives 2.
	/// </summary>
	internal CellAreaList(int listSize)
	{
		if(listSize<1) listSize=1;
		startRows=new int[listSize];
		endRows=new int[listSize];
		packedColumns=new int[listSize];
		count=0;
	}

	/// <summary>
	/// With shallow true, the new list shares this list's three arrays, so writes to shared slots
	/// show in both lists while each keeps its own count. Sharing ends as soon as either list
	/// replaces its arrays when it grows. With shallow false, only the first count entries are
	/// copied, so any pieces parked past count in the source are not carried over.
	/// </summary>
	internal CellAreaList(CellAreaList src, bool shallow)
	{
		count = src.count;
		if(shallow)
		{
			startRows = src.startRows;
			endRows = src.endRows;
			packedColumns = src.packedColumns;
		}
		else
		{
			// Deep copy: the arrays are sized to count, with at least one slot.
			startRows = new int[Math.Max(count, 1)];
			endRows = new int[Math.Max(count, 1)];
			packedColumns = new int[Math.Max(count, 1)];

			Array.Copy(src.startRows, 0, startRows, 0, count);
			Array.Copy(src.endRows, 0, endRows, 0, count);
			Array.Copy(src.packedColumns, 0, packedColumns, 0, count);
		}
	}

	/// <summary>
	/// Gets the index of the area containing the specified cell.
	/// </summary>
	/// <param name="row">Cell's row</param>
	/// <param name="col">Cell's column</param>
	/// <returns>Index of the area found, or -1.</returns>
	public virtual int FindCellIndex(int row, int col) 
	{
		int index;
		int cols, cole;
		if(count <1) return -1;

		// The scan runs from the last entry to the first, so when several areas contain the cell,
		// the one with the highest index is returned. All four bounds are inclusive: rows 2..4 and
		// columns 1..1 match the cell (4,1) but not (5,1).
		for (index = count - 1; index > -1; index--)
		{
			// Rows are tested first, and the columns are unpacked only for entries whose rows
			// already match.
			if (startRows[index] <= row && endRows[index] >= row)
			{
				cols = packedColumns[index];
				cole = EndColumnOf(cols);
				cols = StartColumnOf(cols);
				if (cols <= col && cole >= col)
					return index;
			}
		}

		return -1;
	}

	/// <summary>
	/// Gets the index of the specified area.
	/// </summary>
	/// <param name="cell">Cell area</param>
	/// <returns>Index of the area found.</returns>
	public int FindAreaIndex(CellArea cell)
	{
		// An empty list gives -1. Otherwise the result comes from FindExactAreaIndex, whose miss
		// value is -count-1 and not -1.
		if(count <1) return -1;
		return FindExactAreaIndex(cell.StartRow,cell.StartColumn, cell.EndRow, cell.EndColumn);
	}

	/// <summary>
	/// Gets the index of the specified range.
	/// </summary>
	/// <param name="startRow">Start row index</param>
	/// <param name="startCol">Start column index</param>
	/// <param name="endRow">End row index</param>
	/// <param name="endCol">End column index</param>
	/// <returns>Index of the range found.</returns>
	public virtual int FindExactAreaIndex(int startRow, int startCol, int endRow, int endCol) 
	{
		int index;
		int cols;
		if(count <1) return -1;

		// The scan runs backward, so when identical areas are stored, the one with the highest
		// index is found.
		for (index = count - 1; index > -1; index--)
		{
			if (startRows[index] == startRow && endRows[index] == endRow)
			{
				cols = packedColumns[index];
				if (StartColumnOf(cols) == startCol && EndColumnOf(cols) == endCol)
					return index;
			}
		}

		// A miss returns -count-1, which is below -1 for any non-empty list; with three entries
		// the result is -4. Callers should treat every negative value as a miss.
		return -count - 1;
	}

	/// <summary>
	/// Gets the index of the range starting at the specified row and column.
	/// </summary>
	/// <param name="startRow">Start row index</param>
	/// <param name="startCol">Start column index</param>
	/// <returns>Index of the range found.</returns>
	public virtual int FindByStartCorner(int startRow, int startCol)
	{
		int index;
		if (count <1) return -1;

		for (index = count - 1; index > -1; index--) 
		{
			// Only the start row and the start column are compared, so any area whose top-left
			// corner is the given cell matches, whatever its end row and end column. The backward
			// scan makes the highest such index win, and a miss gives -count-1 as in
			// FindExactAreaIndex.
			if (startRows[index] == startRow && StartColumnOf(packedColumns[index]) == startCol)
				return index;
		}

		return -count - 1;
	}

	/// <summary>
	/// Returns false if the scan stops at the first matching area.
	/// </summary>
	public virtual bool KeepsScanning()
	{
		// The base list keeps scanning after a hit. When an override returns false, the cutting
		// methods narrow the range still to be cut after each hit and leave the loop once nothing
		// of it is left, and ClearRowRange stops after the first area that held the cell.
		return true;
	}

	/// <summary>
	/// Returns true if the areas are ordered by their start rows.
	/// </summary>
	public virtual bool IsSortedByRow()
	{
		// When true, the cutting and shifting scans stop at the first area whose start row is
		// greater than the range's end row. New pieces are also written into the tail past count
		// instead of being appended into the part the loop is still scanning, so the scan never
		// meets them.
		return false;
	}

	/// <summary>
	/// Returns true if changed areas are moved to the end of the list.
	/// </summary>
	protected virtual bool UsesInPlaceEdits()
	{
		// When true, each area an edit changes is taken out of its slot with RemoveAt and
		// rewritten in the slot just past count, next to the new pieces, and ExtendTo adds it
		// back. Forward loops then step back one index to look at the entry that slid into the
		// freed slot. When the changed entry is already the last live one, count is lowered
		// instead and the entry is edited where it is.
		return false;
	}

	/// <summary>
	/// Determines if an area can be split into several ones.
	/// </summary>
	protected virtual bool AllowsSplitting()
	{
		// When false, SubtractRange, SubtractRangeFrom, ShiftRectangles, ShiftRowSpans and
		// ShiftAreaSpans skip every area the range only partly covers and leave it unchanged.
		// Areas lying wholly inside the range are still removed or moved.
		return true;
	}

	/// <summary>
	/// Removes each area equal to the specified one.
	/// </summary>
	/// <param name="range">Area that should be removed.</param>
	/// <returns>Index of the last removed area, or -1.</returns>
	public virtual int RemoveExactArea(CellArea range)
	{
		if (count < 1) return -1;
		
		int index, cols, cole, val;
		int deletedIndex = -1;

		// The scan runs backward because RemoveAt shifts only the entries after index, so no entry
		// that has not been visited yet changes position. Every stored copy of the area is
		// removed, not just the first.
		for (index = count - 1; index > -1; index--)
		{
			if (startRows[index] == range.StartRow && endRows[index] == range.EndRow)
			{
				val = packedColumns[index];
				cols = StartColumnOf(val);
				if (cols == range.StartColumn)
				{
					cole = EndColumnOf(val);
					if (cole == range.EndColumn)
					{
						RemoveAt(index);
						deletedIndex = index;
					}
				}
			}
		}
		// Because the scan runs backward, the value returned is the lowest position from which a
		// copy was removed. Copies at positions 1 and 4 give 1.
		return deletedIndex;
	}

	/// <summary>
	/// Gets the area that contains all areas of this list.
	/// </summary>
	internal virtual CellArea GetBoundingArea()
	{
		// An empty list returns CellArea.cblj as it stands.
		if (count < 1) return CellArea.cblj;
		int tempInt1;
		int tempInt2 = packedColumns[0];
		// A single entry needs no search; its own rows and unpacked columns are the bounding area.
		if (count == 1) return CellArea.CreateCellArea(startRows[0], StartColumnOf(tempInt2), endRows[0],
			EndColumnOf(tempInt2));
		int idx;
		// Entry 0 seeds the four extremes and the loop covers entries 1 to count-1. Rows 2..5 with
		// columns 1..3 and rows 4..9 with columns 0..2 give rows 2..9 and columns 0..3.
		int minRow = startRows[0];
		int maxRow = endRows[0];
		int minColumn = StartColumnOf(tempInt2);
		int maxColumn = EndColumnOf(tempInt2);
		//To search for the minimum and maximum rows and columns in the collection.
		for(idx = count -1; idx > 0; idx -- )
		{
			tempInt1 = startRows[idx];
			if(tempInt1 < minRow)
				minRow = tempInt1;

			tempInt1 = endRows[idx];
			if(tempInt1 > maxRow)
				maxRow = tempInt1;

			tempInt2 = packedColumns[idx];

			tempInt1 = StartColumnOf(tempInt2);
			if(tempInt1 < minColumn)
				minColumn = tempInt1;

			tempInt1 = EndColumnOf(tempInt2);
			if(tempInt1 > maxColumn)
				maxColumn = tempInt1;
		}

		return CellArea.CreateCellArea(minRow, minColumn, maxRow, maxColumn);
	}

	internal virtual bool IsFragmented()
	{
		return false;
	}

	/// <summary>
	/// Adds an entry to the end of the list.
	/// </summary>
	/// <returns>The index of the new entry.</returns>
	protected virtual int AppendEntry(int startRow, int endRow, int columns)
	{
		// The empty case writes slot 0 without a length check, which relies on the arrays never
		// having zero length. ExtendTo routes every parked piece through this virtual method, so
		// an override sees each piece that an edit produces.
		if (count < 1)
		{
			startRows[0] = startRow;
			endRows[0] = endRow;
			packedColumns[0] = columns;
			count = 1;
			return 0;
		}
		// The arrays grow only when every slot is used. Since the length is at least one, doubling
		// gives at least two slots.
		if (count == startRows.Length)
			GrowArrays();
		startRows[count] = startRow;
		endRows[count] = endRow;
		packedColumns[count] = columns;
		// The old count, which is the new entry's index, is returned, and count is raised after
		// that.
		return count++;
	}

	/// <summary>
	/// Doubles the size of the arrays.
	/// </summary>
	protected void GrowArrays() 
	{
		// The new size is twice count, not twice the length, and only count entries are copied.
		// Callers must call this only when count equals the array length, as AppendEntry,
		// AppendCell, AppendRange and AddEntry check; otherwise entries parked past count would be
		// lost.
		int n = count << 1;
		int[] newData = new int[n];
		Array.Copy(startRows, 0, newData, 0, count);
		startRows = newData;

		newData = new int[n];
		Array.Copy(endRows, 0, newData, 0, count);
		endRows = newData;

		newData = new int[n];
		Array.Copy(packedColumns, 0, newData, 0, count);
		packedColumns = newData;
	}

	/// <summary>
	/// Copies(overrides) an area of another list to the specified position.
	/// </summary>
	/// <param name="source">The source list.</param>
	/// <param name="sourceIndex">The index of the area in the source list which will be copied.</param>
	/// <param name="position">The position of the copied area in this list.</param>
	internal void CopyEntryFrom(CellAreaList source, int sourceIndex, int position) 
	{
		// Raw values are copied into the slot, and count and the array bounds are left unchanged.
		// The position must already be inside the arrays, and an entry written at or past count
		// stays outside the list until count covers it.
		startRows[position] = source.startRows[sourceIndex];
		endRows[position] = source.endRows[sourceIndex];
		packedColumns[position] = source.packedColumns[sourceIndex];
	}

	internal bool MatchesExactly(int index, CellArea area)
	{
		// The columns are compared in packed form, so a match needs PackColumns(start, end) to
		// equal the stored int exactly. The index is not checked against count.
		return area.StartRow == startRows[index] && area.EndRow == endRows[index]
			&& PackColumns(area.StartColumn, area.EndColumn) == packedColumns[index];
	}

	internal bool OverlapsArea(int index, CellArea area)
	{
		// Bounds are inclusive, so an entry and an area that share even one row and one column
		// overlap. Rows are rejected first. The column test is true when the area's end column is
		// at or after the entry's start column and its start column is at or before the entry's
		// end column.
		if (area.EndRow < startRows[index] || area.StartRow > endRows[index])
			return false;
		int columns = packedColumns[index];
		return area.EndColumn >= StartColumnOf(columns) && !(area.StartColumn > EndColumnOf(columns));
	}

	public int AddArea(CellArea area)
	{
		// The entry goes through the virtual AppendEntry, unlike AppendArea, which writes through
		// AppendRange directly.
		return AppendEntry(area.StartRow, area.EndRow, PackColumns(area.StartColumn, area.EndColumn));
	}

	public int AddRange(int startRow, int startColumn, int endRow, int endColumn)
	{
		return AppendEntry(startRow, endRow, PackColumns(startColumn, endColumn));
	}

	public void AddAll(CellAreaList source)
	{
		// Room is reserved once for all entries so the loop does not regrow the arrays several
		// times. The packed columns are copied raw, without unpacking.
		EnsureCapacity(count + source.count);
		for (int i = 0; i < source.count; i++)
		{
			AppendEntry(source.startRows[i], source.endRows[i], source.packedColumns[i]);
		}
	}

	public void AddRangeFrom(CellAreaList source, int start, int end)
	{
		// end is exclusive: start 2 with end 5 copies source entries 2, 3 and 4.
		EnsureCapacity(count + end - start);
		for (; start < end; start++)
		{
			AppendEntry(source.startRows[start], source.endRows[start], source.packedColumns[start]);
		}
	}

	internal void AddAreas(List<CellArea> areas)
	{
		// The whole list is added, from index 0 up to Count.
		AddAreaRange(areas, 0, areas.Count);
	}

	internal void AddAreaRange(List<CellArea> areas, int start, int end)
	{
		// end is exclusive here as well. Each area goes through AddArea and so through
		// AppendEntry.
		EnsureCapacity(count + end - start);
		for (; start < end; start++)
		{
			AddArea(areas[start]);
		}
	}

	/// <summary>
	/// Gets the index of the first area intersecting with the specified area
	/// and adds each intersected part to the result.
	/// </summary>
	public int SubtractArea(CellArea area, CellAreaList result)
	{
		if (count < 1) return -1;

		// When area.cblm() is true, only the cell at the area's start row and start column is
		// looked up, through FindCellIndex. That returns the highest-index area holding the cell,
		// and on a hit the whole area is added to result. This method never changes the list
		// itself.
		if (area.cblm())
		{
			int cellIndex = FindCellIndex(area.StartRow, area.StartColumn);
			if (cellIndex > -1 && result != null) result.AppendArea(area);
			return cellIndex;
		}

		int index, colStart;
		int firstMatch = -1;
		// Forward scan. With result null, the index of the first intersecting area is returned at
		// once. Otherwise every intersection is clipped to area and appended, and the lowest
		// intersecting index is returned, or -1 when there is none.
		for (index = 0; index < count; index++)
		{
			int rowStart = startRows[index];
			if (rowStart > area.EndRow)
			{
				// In a row-sorted list, every later entry starts at this row or lower down, so
				// none of them can reach area any more and the scan ends.
				if (!IsSortedByRow()) continue;
				break;
			}
			int rowEnd = endRows[index];
			if (rowEnd >= area.StartRow)
			{
				colStart = packedColumns[index];
				int colEnd = EndColumnOf(colStart);
				if (colEnd >= area.StartColumn)
				{
					colStart = StartColumnOf(colStart);
					if (colStart <= area.EndColumn)
					{
						if (firstMatch < 0)
						{
							if (result == null) return index;
							firstMatch = index;
						}
						// Each intersection is clipped to both rectangles. An entry of rows 0..9
						// and columns 2..6, cut by an area of rows 5..12 and columns 0..3, appends
						// rows 5..9 and columns 2..3.
						result.AppendRange(Math.Max(rowStart, area.StartRow), Math.Max(colStart, area.StartColumn),
							Math.Min(rowEnd, area.EndRow), Math.Min(colEnd, area.EndColumn));
					}
				}
			}
		}
		return firstMatch;
	}

	/// <summary>
	/// Cuts the specified range out of the areas. The removed parts are added to removed.
	/// </summary>
	/// <returns>Index of the first intersected area, or -1.</returns>
	public int SubtractRange(int startRow, int startColumn, int endRow, int endColumn, CellAreaList removed)
	{
		if (count < 1) return -1;

		// A one-cell range is handed to the virtual ClearRowRange, which cuts out that single
		// cell. The cell is recorded in removed only when some area contained it.
		if (startRow == endRow && startColumn == endColumn)
		{
			int cellIndex = ClearRowRange(startRow, startColumn);
			if (cellIndex > -1 && removed != null) removed.AppendCell(startRow, startColumn);
			return cellIndex;
		}

		int index, colEnd, total, colStart, rowEnd, rowStart;
		bool collect = removed != null;
		int firstMatch = -1;
		// total marks the end of the parked tail. Slots count..total-1 hold pieces cut during this
		// call that the loop must not visit. EnsureSpace(total, n) grows the arrays while keeping
		// that tail, and ExtendTo(total) adds the tail to the list at the end.
		total = count;
		// The bound count is read again on each pass: AppendRange raises it in unsorted lists, and
		// RemoveAt and DeleteAndShift lower it.
		for (index = 0; index < count; index++)
		{
			rowStart = startRows[index];
			if (rowStart > endRow)
			{
				if (!IsSortedByRow()) continue;
				break;
			}
			rowEnd = endRows[index];
			// The filters reject areas that end above the range, end left of it or start right of
			// it, in that order. Only areas sharing at least one cell with the range get past
			// them.
			if (rowEnd < startRow) continue;
			colStart = packedColumns[index];
			colEnd = EndColumnOf(colStart);
			if (colEnd < startColumn) continue;
			colStart = StartColumnOf(colStart);
			if (colStart > endColumn) continue;

			// This is the position of the first intersecting area at the moment it is found. No
			// entry before it has been changed by then, so it is still that area's position from
			// before the call.
			if (firstMatch < 0) firstMatch = index;
			// The branches sort the area by which of its sides stick out of the range: above
			// (rowStart < startRow), left, below (rowEnd > endRow) and right. Each case keeps the
			// parts outside the range as rectangles: a full-width top band, left and right strips
			// limited to the range's rows, and a full-width bottom band.
			if (rowStart < startRow)
			{
				// An area sticking out above can only be cut by splitting it, so it stays whole
				// when splitting is off.
				if (!AllowsSplitting()) continue;
				if (colStart < startColumn)
				{
					if (rowEnd > endRow)
					{
						if (colEnd > endColumn)
						{
							// The range lies strictly inside the area, so it is removed whole and
							// four pieces remain. With area rows 0..9 and columns 0..9 and range
							// rows 3..5 and columns 2..4, the pieces are the top band 0..2×0..9,
							// left strip 3..5×0..1, right strip 3..5×5..9 and bottom band
							// 6..9×0..9. That is 30+6+15+40 = 91 cells, the 100 cells less the 9
							// cut.
							if (collect) removed.AppendRange(startRow, startColumn, endRow, endColumn);
							if (UsesInPlaceEdits())
							{
								// EnsureSpace is used and not EnsureCapacity because it copies up
								// to total, so pieces already parked in the tail survive if the
								// arrays are reallocated.
								EnsureSpace(total, 3);
								SetRangeEntry(total++, startRow, colStart, endRow, startColumn - 1);
								SetRangeEntry(total++, startRow, endColumn + 1, endRow, colEnd);
								SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
								// The area is the last live entry. Lowering count turns its slot
								// into the first slot of the parked tail, the entry is shrunk to
								// the top band in place, and the loop ends because nothing live
								// follows.
								if (index + 1 == count)
								{
									count--;
									endRows[index] = startRow - 1;
									break;
								}
								// RemoveAt lowers count while total stays the same, so the freed
								// slot at the new count joins the parked tail. The top band
								// written there is added back by ExtendTo. index-- makes the loop
								// look at the entry that slid into this position.
								RemoveAt(index);
								SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
								index--;
							}
							else
							{
								// In a sorted list, the pieces start at startRow or lower down, so
								// they are parked past count; appending them live would let the
								// loop meet them out of row order.
								if (IsSortedByRow())
								{
									EnsureSpace(total, 3);
									SetRangeEntry(total++, startRow, colStart, endRow, startColumn - 1);
									SetRangeEntry(total++, startRow, endColumn + 1, endRow, colEnd);
									SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
								}
								else
								{
									// In an unsorted list, the pieces become live at once. The
									// loop will reach them, but none of them touches the range, so
									// the filters skip them.
									AppendRange(startRow, colStart, endRow, startColumn - 1);
									AppendRange(startRow, endColumn + 1, endRow, colEnd);
									AppendRange(endRow + 1, colStart, rowEnd, colEnd);
								}
								// The area keeps only its top band. Its start row does not change.
								endRows[index] = startRow - 1;
							}
							// With KeepsScanning false, the whole range lay inside this one area,
							// so nothing is left to cut.
							if (KeepsScanning()) continue;
							break;
						}
						// The area sticks out above, left and below, but not right. The cut is
						// rows startRow..endRow and columns startColumn..colEnd. The left strip
						// and the bottom band are added, and the area itself keeps the top band.
						if (collect) removed.AppendRange(startRow, startColumn, endRow, colEnd);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, 2);
							SetRangeEntry(total++, startRow, colStart, endRow, startColumn - 1);
							SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = startRow - 1;
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
							index--;
						}
						else
						{
							if (IsSortedByRow())
							{
								EnsureSpace(total, 2);
								SetRangeEntry(total++, startRow, colStart, endRow, startColumn - 1);
								SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							}
							else
							{
								AppendRange(startRow, colStart, endRow, startColumn - 1);
								AppendRange(endRow + 1, colStart, rowEnd, colEnd);
							}
							endRows[index] = startRow - 1;
						}
						// With KeepsScanning false, the range's columns up to colEnd are now fully
						// cut on all its rows. Only columns colEnd+1..endColumn remain, or nothing
						// when colEnd equals endColumn.
						if (!KeepsScanning())
						{
							if (colEnd == endColumn) break;
							startColumn = colEnd + 1;
						}
					}
					else if (colEnd > endColumn)
					{
						// The area sticks out above, left and right, but not below. The cut covers
						// the range's columns from startRow down to rowEnd. Left and right strips
						// over those rows are added, and the area keeps the top band.
						if (collect) removed.AppendRange(startRow, startColumn, rowEnd, endColumn);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, 2);
							SetRangeEntry(total++, startRow, colStart, rowEnd, startColumn - 1);
							SetRangeEntry(total++, startRow, endColumn + 1, rowEnd, colEnd);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = startRow - 1;
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
							index--;
						}
						else
						{
							endRows[index] = startRow - 1;
							if (IsSortedByRow())
							{
								EnsureSpace(total, 2);
								SetRangeEntry(total++, startRow, colStart, rowEnd, startColumn - 1);
								SetRangeEntry(total++, startRow, endColumn + 1, rowEnd, colEnd);
							}
							else
							{
								AppendRange(startRow, colStart, rowEnd, startColumn - 1);
								AppendRange(startRow, endColumn + 1, rowEnd, colEnd);
							}
						}
						// The range is fully cut down to rowEnd across all its columns, so only
						// rows rowEnd+1..endRow remain.
						if (!KeepsScanning())
						{
							if (rowEnd == endRow) break;
							startRow = rowEnd + 1;
						}
					}
					else
					{
						// The area sticks out above and left only. With area rows 0..5 and columns
						// 0..5 and range rows 3..9 and columns 2..9, the cut is 3..5×2..5, the
						// left strip 3..5×0..1 is added, and the area keeps 0..2×0..5.
						if (collect) removed.AppendRange(startRow, startColumn, rowEnd, colEnd);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, startRow, colStart, rowEnd, startColumn - 1);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = startRow - 1;
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
							index--;
						}
						else
						{
							endRows[index] = startRow - 1;
							if (IsSortedByRow())
							{
								EnsureSpace(total, 1);
								SetRangeEntry(total++, startRow, colStart, rowEnd, startColumn - 1);
							}
							else
							{
								AppendRange(startRow, colStart, rowEnd, startColumn - 1);
							}
						}
						// The cut part is the range's top-left block. The remainder is a rectangle
						// only when one edge lines up: the same last row leaves columns to the
						// right, and the same last column leaves rows below. Otherwise the range
						// is kept as it is.
						if (!KeepsScanning())
						{
							if (rowEnd == endRow)
							{
								if (colEnd == endColumn) break;
								startColumn = colEnd + 1;
							}
							else if (colEnd == endColumn)
							{
								startRow = rowEnd + 1;
							}
						}
					}
				}
				else if (rowEnd > endRow)
				{
					// The area sticks out above, below and right, and starts inside the range's
					// columns. The cut is rows startRow..endRow and columns colStart..endColumn.
					// The right strip and the bottom band are added.
					if (colEnd > endColumn)
					{
						if (collect) removed.AppendRange(startRow, colStart, endRow, endColumn);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, 2);
							SetRangeEntry(total++, startRow, endColumn + 1, endRow, colEnd);
							SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = startRow - 1;
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
							index--;
						}
						else
						{
							endRows[index] = startRow - 1;
							if (IsSortedByRow())
							{
								EnsureSpace(total, 2);
								SetRangeEntry(total++, startRow, endColumn + 1, endRow, colEnd);
								SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							}
							else
							{
								AppendRange(startRow, endColumn + 1, endRow, colEnd);
								AppendRange(endRow + 1, colStart, rowEnd, colEnd);
							}
						}
						// Columns colStart..endColumn are now cut on every row of the range, so
						// what remains is columns startColumn..colStart-1, or nothing when the
						// area started at startColumn.
						if (!KeepsScanning())
						{
							if (colStart == startColumn) break;
							endColumn = colStart - 1;
						}
					}
					else
					{
						// The area sticks out above and below only. Its columns lie within the
						// range's, so the cut spans its full width on rows startRow..endRow, and
						// only the bottom band is added.
						if (collect) removed.AppendRange(startRow, colStart, endRow, colEnd);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = startRow - 1;
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
							index--;
						}
						else
						{
							endRows[index] = startRow - 1;
							if (IsSortedByRow())
							{
								EnsureSpace(total, 1);
								SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							}
							else
							{
								AppendRange(endRow + 1, colStart, rowEnd, colEnd);
							}
						}
						// The loop stops only when the area's columns equal the range's exactly;
						// in that case the range lay wholly inside the area.
						if (!KeepsScanning() && colStart == startColumn && colEnd == endColumn)
						{
							if (colStart == startColumn)
							{
								if (colEnd == endColumn) break;
								startColumn = colEnd + 1;
							}
							else if (colEnd == endColumn)
							{
								endColumn = colStart - 1;
							}
						}
					}
				}
				else
				{
					if (colEnd > endColumn)
					{
						// The area sticks out above and right only. The right strip over rows
						// startRow..rowEnd is added, and the area keeps the top band.
						if (collect) removed.AppendRange(startRow, colStart, rowEnd, endColumn);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, startRow, endColumn + 1, rowEnd, colEnd);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = startRow - 1;
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
							index--;
						}
						else
						{
							endRows[index] = startRow - 1;
							if (IsSortedByRow())
							{
								EnsureSpace(total, 1);
								SetRangeEntry(total++, startRow, endColumn + 1, rowEnd, colEnd);
							}
							else
							{
								AppendRange(startRow, endColumn + 1, rowEnd, colEnd);
							}
						}
						// With KeepsScanning false, the loop ends once the area reaches the
						// range's last row. The range is not narrowed in this case.
						if (KeepsScanning() || rowEnd != endRow) continue;
						break;
					}
					// The area sticks out above only. Only its top band remains, and nothing is
					// added.
					if (collect) removed.AppendRange(startRow, colStart, rowEnd, colEnd);
					if (UsesInPlaceEdits())
					{
						if (index + 1 == count)
						{
							count--;
							endRows[index] = startRow - 1;
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
						index--;
					}
					else
					{
						endRows[index] = startRow - 1;
					}
					// The narrowing follows the same edge rules as above. The cut block starts at
					// colStart, so a remainder to its left is expressed by moving endColumn when
					// the block reaches the range's bottom-right corner.
					if (!KeepsScanning())
					{
						if (colStart == startColumn)
						{
							if (rowEnd == endRow)
							{
								if (colEnd == endColumn) break;
								startColumn = colEnd + 1;
							}
							else if (colEnd == endColumn)
							{
								startRow = rowEnd + 1;
							}
						}
						else if (rowEnd == endRow && colEnd == endColumn)
						{
							endColumn = colStart - 1;
						}
					}
				}
			}
			else if (colStart < startColumn)
			{
				// From here on the area starts at or below startRow, so the entry keeps its start
				// row in each of the left-sided cases.
				if (!AllowsSplitting()) continue;
				if (rowEnd > endRow)
				{
					if (colEnd > endColumn)
					{
						// The area sticks out left, below and right. The entry becomes the left
						// strip rowStart..endRow, and the right strip over the same rows and the
						// full-width bottom band are added. The cut is rows rowStart..endRow
						// across the range's columns.
						if (collect) removed.AppendRange(rowStart, startColumn, endRow, endColumn);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, 2);
							SetRangeEntry(total++, rowStart, endColumn + 1, endRow, colEnd);
							SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							if (index + 1 == count)
							{
								count--;
								// When this is the last live entry, the end row and the columns
								// are both rewritten in place, because the entry becomes the left
								// strip.
								endRows[index] = endRow;
								packedColumns[index] = PackColumns(colStart, startColumn - 1);
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, endRow, startColumn - 1);
							index--;
						}
						else
						{
							endRows[index] = endRow;
							packedColumns[index] = PackColumns(colStart, startColumn - 1);
							if (IsSortedByRow())
							{
								EnsureSpace(total, 2);
								SetRangeEntry(total++, rowStart, endColumn + 1, endRow, colEnd);
								SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							}
							else
							{
								AppendRange(rowStart, endColumn + 1, endRow, colEnd);
								AppendRange(endRow + 1, colStart, rowEnd, colEnd);
							}
						}
						// Rows rowStart..endRow are now cut across all the range's columns, so
						// only rows startRow..rowStart-1 can remain.
						if (!KeepsScanning())
						{
							if (rowStart == startRow) break;
							endRow = rowStart - 1;
						}
					}
					else
					{
						// The area sticks out left and below. The entry shrinks to the left strip
						// down to endRow, and the full-width bottom band is added.
						if (collect) removed.AppendRange(rowStart, startColumn, endRow, colEnd);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = endRow;
								packedColumns[index] = PackColumns(colStart, startColumn - 1);
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, endRow, startColumn - 1);
							index--;
						}
						else
						{
							endRows[index] = endRow;
							packedColumns[index] = PackColumns(colStart, startColumn - 1);
							if (IsSortedByRow())
							{
								EnsureSpace(total, 1);
								SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							}
							else
							{
								AppendRange(endRow + 1, colStart, rowEnd, colEnd);
							}
						}
						if (!KeepsScanning())
						{
							if (rowStart == startRow)
							{
								if (colEnd == endColumn) break;
								startColumn = colEnd + 1;
							}
							else if (colEnd == endColumn)
							{
								endRow = rowStart - 1;
							}
						}
					}
				}
				else if (colEnd > endColumn)
				{
					// The area sticks out left and right but not below. The entry keeps its rows
					// and becomes the left strip, and the right strip is added.
					if (collect) removed.AppendRange(rowStart, startColumn, rowEnd, endColumn);
					if (UsesInPlaceEdits())
					{
						EnsureSpace(total, 1);
						SetRangeEntry(total++, rowStart, endColumn + 1, rowEnd, colEnd);
						if (index + 1 == count)
						{
							count--;
							packedColumns[index] = PackColumns(colStart, startColumn - 1);
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, rowStart, colStart, rowEnd, startColumn - 1);
						index--;
					}
					else
					{
						packedColumns[index] = PackColumns(colStart, startColumn - 1);
						if (IsSortedByRow())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, rowStart, endColumn + 1, rowEnd, colEnd);
						}
						else
						{
							AppendRange(rowStart, endColumn + 1, rowEnd, colEnd);
						}
					}
					if (!KeepsScanning())
					{
						if (rowStart == startRow)
						{
							if (rowEnd == endRow) break;
							startRow = rowEnd + 1;
						}
						else if (rowEnd == endRow)
						{
							endRow = rowStart - 1;
						}
					}
				}
				else
				{
					// The area sticks out left only, so the entry shrinks to columns
					// colStart..startColumn-1 and nothing is added.
					if (collect) removed.AppendRange(rowStart, startColumn, rowEnd, colEnd);
					if (UsesInPlaceEdits())
					{
						if (index + 1 == count)
						{
							count--;
							packedColumns[index] = PackColumns(colStart, startColumn - 1);
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, rowStart, colStart, rowEnd, startColumn - 1);
						index--;
					}
					else
					{
						packedColumns[index] = PackColumns(colStart, startColumn - 1);
					}
					if (!KeepsScanning())
					{
						if (rowStart == startRow)
						{
							if (rowEnd == endRow)
							{
								if (colEnd == endColumn) break;
								startColumn = colEnd + 1;
							}
							else if (colEnd == endColumn)
							{
								startRow = rowEnd + 1;
							}
						}
						else if (rowEnd == endRow && colEnd == endColumn)
						{
							endRow = rowStart - 1;
						}
					}
				}
			}
			else if (rowEnd > endRow)
			{
				// The area sticks out below and maybe right, but not above or left.
				if (!AllowsSplitting()) continue;
				if (colEnd > endColumn)
				{
					if (collect) removed.AppendRange(rowStart, colStart, endRow, endColumn);
					// A sorted list takes the same path as UsesInPlaceEdits here, so the bottom
					// band is parked instead of appended live, and the changed entry moves to the
					// tail.
					if (IsSortedByRow() || UsesInPlaceEdits())
					{
						EnsureSpace(total, 1);
						SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
						if (index + 1 == count)
						{
							count--;
							endRows[index] = endRow;
							// When this is the last live entry, it becomes the right strip
							// rowStart..endRow and endColumn+1..colEnd, and the bottom band is
							// already parked.
							packedColumns[index] = PackColumns(endColumn + 1, colEnd);
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, rowStart, endColumn + 1, endRow, colEnd);
						index--;
					}
					else
					{
						endRows[index] = endRow;
						packedColumns[index] = PackColumns(endColumn + 1, colEnd);
						AppendRange(endRow + 1, colStart, rowEnd, colEnd);
					}
					if (rowStart == startRow)
					{
						if (colStart == startColumn) break;
						endColumn = colStart - 1;
					}
					else if (colStart == startColumn)
					{
						endRow = rowStart - 1;
					}
				}
				else
				{
					// The area sticks out below only. Its start row moves to endRow+1, and in a
					// sorted list that change of start row is why the entry is moved to the tail.
					if (collect) removed.AppendRange(rowStart, colStart, endRow, colEnd);
					if (IsSortedByRow() || UsesInPlaceEdits())
					{
						if (index + 1 == count)
						{
							count--;
							startRows[index] = endRow + 1;
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, endRow + 1, colStart, rowEnd, colEnd);
						index--;
					}
					else
					{
						startRows[index] = endRow + 1;
					}
					if (!KeepsScanning())
					{
						if (rowStart == startRow)
						{
							if (colStart == startColumn)
							{
								// The range's rows are fully cut from startColumn to colEnd. The
								// loop stops when that reaches endColumn, and otherwise goes on
								// without narrowing.
								if (colEnd != endColumn) continue;
								break;
							}
							if (colEnd == endColumn)
							{
								endColumn = colStart - 1;
							}
						}
						else if (colStart == startColumn && colEnd == endColumn)
						{
							endRow = rowStart - 1;
						}
					}
				}
			}
			else if (colEnd > endColumn)
			{
				if (!AllowsSplitting()) continue;
				// The area sticks out right only. The entry keeps columns endColumn+1..colEnd over
				// its own rows.
				if (collect) removed.AppendRange(rowStart, colStart, rowEnd, endColumn);
				if (IsSortedByRow() || UsesInPlaceEdits())
				{
					if (index + 1 == count)
					{
						count--;
						packedColumns[index] = PackColumns(endColumn + 1, colEnd);
						break;
					}
					RemoveAt(index);
					SetRangeEntry(count, rowStart, endColumn + 1, rowEnd, colEnd);
					index--;
				}
				else
				{
					packedColumns[index] = PackColumns(endColumn + 1, colEnd);
				}
				if (!KeepsScanning())
				{
					if (rowStart == startRow)
					{
						if (colStart == startColumn)
						{
							if (rowEnd == endRow) break;
							startRow = rowEnd + 1;
						}
						else if (rowEnd == endRow)
						{
							endColumn = colStart - 1;
						}
					}
					else if (colStart == startColumn && rowEnd == endRow)
					{
						endRow = rowStart - 1;
					}
				}
			}
			else
			{
				// The area lies wholly inside the range, so all of it is recorded and it is
				// removed.
				if (collect) removed.AppendRange(rowStart, colStart, rowEnd, colEnd);
				// total drops first because DeleteAndShift also moves the parked tail down one
				// slot. index-- revisits the entry that now sits at index.
				total--;
				DeleteAndShift(index, total);
				index--;
				if (!KeepsScanning())
				{
					if (rowStart == startRow)
					{
						if (colStart == startColumn)
						{
							if (rowEnd == endRow)
							{
								if (colEnd == endColumn) break;
								startColumn = colEnd + 1;
							}
							else if (colEnd == endColumn)
							{
								startRow = rowEnd + 1;
							}
						}
						else if (rowEnd == endRow && colEnd == endColumn)
						{
							endColumn = colStart - 1;
						}
					}
					else if (colStart == startColumn && rowEnd == endRow && colEnd == endColumn)
					{
						endRow = rowStart - 1;
					}
				}
			}
		}
		// No area intersected the range, so nothing changed and nothing is parked.
		if (firstMatch < 0) return firstMatch;
		// ExtendTo brings every parked piece into the list through AppendEntry, so count ends at
		// total in the base class.
		if (total > count) ExtendTo(total);
		return firstMatch;
	}

	/// <summary>
	/// Splits the areas so that the specified range becomes separate areas. The separated parts
	/// are moved to removed, or kept in this list if removed is null or this list.
	/// </summary>
	/// <returns>Index of the first intersected area, or -1.</returns>
	public int SubtractRangeFrom(int startRow, int startColumn, int endRow, int endColumn, CellAreaList removed)
	{
		if (count < 1) return -1;

		// A single cell is cut by ClearRowRange and then added back as its own entry: to removed
		// when it is given, which may be this list, and otherwise to this list. So with removed
		// null, the cell stays covered as a separate one-cell area.
		if (startRow == endRow && startColumn == endColumn)
		{
			int cellIndex = ClearRowRange(startRow, startColumn);
			if (cellIndex > -1)
			{
				if (removed != null)
				{
					removed.AppendCell(startRow, startColumn);
					return cellIndex;
				}
				AppendCell(startRow, startColumn);
			}
			return cellIndex;
		}

		int total, colEnd, index, colStart, rowEnd;
		// collect is false when removed is null or is this list. In that case the part inside the
		// range is kept in this list as its own piece, so areas are split along the range's edges
		// rather than cut.
		bool collect = removed != null && !ReferenceEquals(removed, this);
		int rowStart;
		int firstMatch = -1;
		total = count;
		for (index = 0; index < count; index++)
		{
			rowStart = startRows[index];
			if (rowStart > endRow)
			{
				if (!IsSortedByRow()) continue;
				break;
			}
			rowEnd = endRows[index];
			if (rowEnd < startRow) continue;
			colStart = packedColumns[index];
			colEnd = EndColumnOf(colStart);
			if (colEnd < startColumn) continue;
			colStart = StartColumnOf(colStart);
			if (colStart > endColumn) continue;

			if (firstMatch < 0) firstMatch = index;
			if (rowStart < startRow)
			{
				if (!AllowsSplitting()) continue;
				if (colStart < startColumn)
				{
					if (rowEnd > endRow)
					{
						if (colEnd > endColumn)
						{
							if (collect) removed.AppendRange(startRow, startColumn, endRow, endColumn);
							if (UsesInPlaceEdits())
							{
								// One more slot is reserved when the inner piece stays in this
								// list. With area 0..9×0..9, range 3..5×2..4 and no removed list,
								// five pieces result: top, left, inner 3..5×2..4, right and
								// bottom, covering all 100 cells.
								EnsureSpace(total, collect ? 3 : 4);
								SetRangeEntry(total++, startRow, colStart, endRow, startColumn - 1);
								if (!collect) SetRangeEntry(total++, startRow, startColumn, endRow, endColumn);
								SetRangeEntry(total++, startRow, endColumn + 1, endRow, colEnd);
								SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
								if (index + 1 == count)
								{
									count--;
									endRows[index] = startRow - 1;
									break;
								}
								RemoveAt(index);
								SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
								index--;
							}
							else
							{
								if (IsSortedByRow())
								{
									EnsureSpace(total, collect ? 3 : 4);
									SetRangeEntry(total++, startRow, colStart, endRow, startColumn - 1);
									if (!collect) SetRangeEntry(total++, startRow, startColumn, endRow, endColumn);
									SetRangeEntry(total++, startRow, endColumn + 1, endRow, colEnd);
									SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
								}
								else
								{
									AppendRange(startRow, colStart, endRow, startColumn - 1);
									if (!collect) AppendRange(startRow, startColumn, endRow, endColumn);
									AppendRange(startRow, endColumn + 1, endRow, colEnd);
									AppendRange(endRow + 1, colStart, rowEnd, colEnd);
								}
								endRows[index] = startRow - 1;
							}
							// With KeepsScanning false, the range lay inside this area, so the
							// loop ends.
							if (KeepsScanning()) continue;
							break;
						}
						// The area sticks out above, left and below. The inner piece is rows
						// startRow..endRow and columns startColumn..colEnd, and it goes to removed
						// or stays here.
						if (collect) removed.AppendRange(startRow, startColumn, endRow, colEnd);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, collect ? 2 : 3);
							SetRangeEntry(total++, startRow, colStart, endRow, startColumn - 1);
							if (!collect) SetRangeEntry(total++, startRow, startColumn, endRow, colEnd);
							SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = startRow - 1;
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
							index--;
						}
						else
						{
							if (IsSortedByRow())
							{
								EnsureSpace(total, collect ? 2 : 3);
								SetRangeEntry(total++, startRow, colStart, endRow, startColumn - 1);
								if (!collect) SetRangeEntry(total++, startRow, startColumn, endRow, colEnd);
								SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							}
							else
							{
								AppendRange(startRow, colStart, endRow, startColumn - 1);
								if (!collect) AppendRange(startRow, startColumn, endRow, colEnd);
								AppendRange(endRow + 1, colStart, rowEnd, colEnd);
							}
							endRows[index] = startRow - 1;
						}
						if (!KeepsScanning())
						{
							if (colEnd == endColumn) break;
							startColumn = colEnd + 1;
						}
					}
					else if (colEnd > endColumn)
					{
						// The area sticks out above, left and right. The inner piece spans the
						// range's columns from startRow down to rowEnd.
						if (collect) removed.AppendRange(startRow, startColumn, rowEnd, endColumn);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, collect ? 2 : 3);
							SetRangeEntry(total++, startRow, colStart, rowEnd, startColumn - 1);
							if (!collect) SetRangeEntry(total++, startRow, startColumn, rowEnd, endColumn);
							SetRangeEntry(total++, startRow, endColumn + 1, rowEnd, colEnd);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = startRow - 1;
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
							index--;
						}
						else
						{
							endRows[index] = startRow - 1;
							if (IsSortedByRow())
							{
								EnsureSpace(total, collect ? 2 : 3);
								SetRangeEntry(total++, startRow, colStart, rowEnd, startColumn - 1);
								if (!collect) SetRangeEntry(total++, startRow, startColumn, rowEnd, endColumn);
								SetRangeEntry(total++, startRow, endColumn + 1, rowEnd, colEnd);
							}
							else
							{
								AppendRange(startRow, colStart, rowEnd, startColumn - 1);
								if (!collect) AppendRange(startRow, startColumn, rowEnd, endColumn);
								AppendRange(startRow, endColumn + 1, rowEnd, colEnd);
							}
						}
						if (!KeepsScanning())
						{
							if (rowEnd == endRow) break;
							startRow = rowEnd + 1;
						}
					}
					else
					{
						// The area sticks out above and left only. The inner piece is
						// startRow..rowEnd by startColumn..colEnd.
						if (collect) removed.AppendRange(startRow, startColumn, rowEnd, colEnd);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, collect ? 1 : 2);
							SetRangeEntry(total++, startRow, colStart, rowEnd, startColumn - 1);
							if (!collect) SetRangeEntry(total++, startRow, startColumn, rowEnd, colEnd);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = startRow - 1;
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
							index--;
						}
						else
						{
							endRows[index] = startRow - 1;
							if (IsSortedByRow())
							{
								EnsureSpace(total, collect ? 1 : 2);
								SetRangeEntry(total++, startRow, colStart, rowEnd, startColumn - 1);
								if (!collect) SetRangeEntry(total++, startRow, startColumn, rowEnd, colEnd);
							}
							else
							{
								AppendRange(startRow, colStart, rowEnd, startColumn - 1);
								if (!collect) AppendRange(startRow, startColumn, rowEnd, colEnd);
							}
						}
						if (!KeepsScanning())
						{
							if (rowEnd == endRow)
							{
								if (colEnd == endColumn) break;
								startColumn = colEnd + 1;
							}
							else if (colEnd == endColumn)
							{
								startRow = rowEnd + 1;
							}
						}
					}
				}
				else if (rowEnd > endRow)
				{
					if (colEnd > endColumn)
					{
						// The area sticks out above, below and right. The inner piece is
						// startRow..endRow by colStart..endColumn.
						if (collect) removed.AppendRange(startRow, colStart, endRow, endColumn);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, collect ? 2 : 3);
							if (!collect) SetRangeEntry(total++, startRow, colStart, endRow, endColumn);
							SetRangeEntry(total++, startRow, endColumn + 1, endRow, colEnd);
							SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = startRow - 1;
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
							index--;
						}
						else
						{
							endRows[index] = startRow - 1;
							if (IsSortedByRow())
							{
								EnsureSpace(total, collect ? 2 : 3);
								if (!collect) SetRangeEntry(total++, startRow, colStart, endRow, endColumn);
								SetRangeEntry(total++, startRow, endColumn + 1, endRow, colEnd);
								SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							}
							else
							{
								if (!collect) AppendRange(startRow, colStart, endRow, endColumn);
								AppendRange(startRow, endColumn + 1, endRow, colEnd);
								AppendRange(endRow + 1, colStart, rowEnd, colEnd);
							}
						}
						if (!KeepsScanning())
						{
							if (colStart == startColumn) break;
							endColumn = colStart - 1;
						}
					}
					else
					{
						// The area sticks out above and below only. The inner piece spans the
						// area's full width on rows startRow..endRow.
						if (collect) removed.AppendRange(startRow, colStart, endRow, colEnd);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, collect ? 1 : 2);
							if (!collect) SetRangeEntry(total++, startRow, colStart, endRow, colEnd);
							SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = startRow - 1;
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
							index--;
						}
						else
						{
							endRows[index] = startRow - 1;
							if (IsSortedByRow())
							{
								EnsureSpace(total, collect ? 1 : 2);
								if (!collect) SetRangeEntry(total++, startRow, colStart, endRow, colEnd);
								SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							}
							else
							{
								if (!collect) AppendRange(startRow, colStart, endRow, colEnd);
								AppendRange(endRow + 1, colStart, rowEnd, colEnd);
							}
						}
						if (!KeepsScanning() && colStart == startColumn && colEnd == endColumn)
						{
							if (colStart == startColumn)
							{
								if (colEnd == endColumn) break;
								startColumn = colEnd + 1;
							}
							else if (colEnd == endColumn)
							{
								endColumn = colStart - 1;
							}
						}
					}
				}
				else
				{
					if (colEnd > endColumn)
					{
						// The area sticks out above and right only. The inner piece is
						// startRow..rowEnd by colStart..endColumn.
						if (collect) removed.AppendRange(startRow, colStart, rowEnd, endColumn);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, collect ? 1 : 2);
							if (!collect) SetRangeEntry(total++, startRow, colStart, rowEnd, endColumn);
							SetRangeEntry(total++, startRow, endColumn + 1, rowEnd, colEnd);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = startRow - 1;
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
							index--;
						}
						else
						{
							endRows[index] = startRow - 1;
							if (IsSortedByRow())
							{
								EnsureSpace(total, collect ? 1 : 2);
								if (!collect) SetRangeEntry(total++, startRow, colStart, rowEnd, endColumn);
								SetRangeEntry(total++, startRow, endColumn + 1, rowEnd, colEnd);
							}
							else
							{
								if (!collect) AppendRange(startRow, colStart, rowEnd, endColumn);
								AppendRange(startRow, endColumn + 1, rowEnd, colEnd);
							}
						}
						if (KeepsScanning() || rowEnd != endRow) continue;
						break;
					}
					// The area sticks out above only. The inner piece is its rows from startRow
					// down, and the entry keeps the top band.
					if (collect) removed.AppendRange(startRow, colStart, rowEnd, colEnd);
					if (UsesInPlaceEdits())
					{
						if (!collect)
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, startRow, colStart, rowEnd, colEnd);
						}
						if (index + 1 == count)
						{
							count--;
							endRows[index] = startRow - 1;
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, rowStart, colStart, startRow - 1, colEnd);
						index--;
					}
					else
					{
						endRows[index] = startRow - 1;
						if (!collect)
						{
							if (IsSortedByRow())
							{
								EnsureSpace(total, 1);
								SetRangeEntry(total++, startRow, colStart, rowEnd, colEnd);
							}
							else
							{
								AppendRange(startRow, colStart, rowEnd, colEnd);
							}
						}
					}
					if (!KeepsScanning())
					{
						if (colStart == startColumn)
						{
							if (rowEnd == endRow)
							{
								if (colEnd == endColumn) break;
								startColumn = colEnd + 1;
							}
							else if (colEnd == endColumn)
							{
								startRow = rowEnd + 1;
							}
						}
						else if (rowEnd == endRow && colEnd == endColumn)
						{
							endColumn = colStart - 1;
						}
					}
				}
			}
			else if (colStart < startColumn)
			{
				if (!AllowsSplitting()) continue;
				if (rowEnd > endRow)
				{
					if (colEnd > endColumn)
					{
						// The area sticks out left, below and right. The entry becomes the left
						// strip, and the inner piece is rowStart..endRow across the range's
						// columns.
						if (collect) removed.AppendRange(rowStart, startColumn, endRow, endColumn);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, collect ? 2 : 3);
							if (!collect) SetRangeEntry(total++, rowStart, startColumn, endRow, endColumn);
							SetRangeEntry(total++, rowStart, endColumn + 1, endRow, colEnd);
							SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = endRow;
								packedColumns[index] = PackColumns(colStart, startColumn - 1);
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, endRow, startColumn - 1);
							index--;
						}
						else
						{
							endRows[index] = endRow;
							packedColumns[index] = PackColumns(colStart, startColumn - 1);
							if (IsSortedByRow())
							{
								EnsureSpace(total, collect ? 2 : 3);
								if (!collect) SetRangeEntry(total++, rowStart, startColumn, endRow, endColumn);
								SetRangeEntry(total++, rowStart, endColumn + 1, endRow, colEnd);
								SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							}
							else
							{
								if (!collect) AppendRange(rowStart, startColumn, endRow, endColumn);
								AppendRange(rowStart, endColumn + 1, endRow, colEnd);
								AppendRange(endRow + 1, colStart, rowEnd, colEnd);
							}
						}
						if (!KeepsScanning())
						{
							if (rowStart == startRow) break;
							endRow = rowStart - 1;
						}
					}
					else
					{
						// The area sticks out left and below. The inner piece is rowStart..endRow
						// by startColumn..colEnd.
						if (collect) removed.AppendRange(rowStart, startColumn, endRow, colEnd);
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, collect ? 1 : 2);
							if (!collect) SetRangeEntry(total++, rowStart, startColumn, endRow, colEnd);
							SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = endRow;
								packedColumns[index] = PackColumns(colStart, startColumn - 1);
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, endRow, startColumn - 1);
							index--;
						}
						else
						{
							endRows[index] = endRow;
							packedColumns[index] = PackColumns(colStart, startColumn - 1);
							if (IsSortedByRow())
							{
								EnsureSpace(total, collect ? 1 : 2);
								if (!collect) SetRangeEntry(total++, rowStart, startColumn, endRow, colEnd);
								SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
							}
							else
							{
								if (!collect) AppendRange(rowStart, startColumn, endRow, colEnd);
								AppendRange(endRow + 1, colStart, rowEnd, colEnd);
							}
						}
						if (!KeepsScanning())
						{
							if (rowStart == startRow)
							{
								if (colEnd == endColumn) break;
								startColumn = colEnd + 1;
							}
							else if (colEnd == endColumn)
							{
								endRow = rowStart - 1;
							}
						}
					}
				}
				else if (colEnd > endColumn)
				{
					// The area sticks out left and right. The inner piece spans the range's
					// columns over all the area's rows.
					if (collect) removed.AppendRange(rowStart, startColumn, rowEnd, endColumn);
					if (UsesInPlaceEdits())
					{
						EnsureSpace(total, collect ? 1 : 2);
						if (!collect) SetRangeEntry(total++, rowStart, startColumn, rowEnd, endColumn);
						SetRangeEntry(total++, rowStart, endColumn + 1, rowEnd, colEnd);
						if (index + 1 == count)
						{
							count--;
							packedColumns[index] = PackColumns(colStart, startColumn - 1);
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, rowStart, colStart, rowEnd, startColumn - 1);
						index--;
					}
					else
					{
						packedColumns[index] = PackColumns(colStart, startColumn - 1);
						if (IsSortedByRow())
						{
							EnsureSpace(total, collect ? 1 : 2);
							if (!collect) SetRangeEntry(total++, rowStart, startColumn, rowEnd, endColumn);
							SetRangeEntry(total++, rowStart, endColumn + 1, rowEnd, colEnd);
						}
						else
						{
							if (!collect) AppendRange(rowStart, startColumn, rowEnd, endColumn);
							AppendRange(rowStart, endColumn + 1, rowEnd, colEnd);
						}
					}
					if (!KeepsScanning())
					{
						if (rowStart == startRow)
						{
							if (rowEnd == endRow) break;
							startRow = rowEnd + 1;
						}
						else if (rowEnd == endRow)
						{
							endRow = rowStart - 1;
						}
					}
				}
				else
				{
					// The area sticks out left only. The inner piece is startColumn..colEnd over
					// its rows, and the entry keeps the left strip.
					if (collect) removed.AppendRange(rowStart, startColumn, rowEnd, colEnd);
					if (UsesInPlaceEdits())
					{
						if (!collect)
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, rowStart, startColumn, rowEnd, colEnd);
						}
						if (index + 1 == count)
						{
							count--;
							packedColumns[index] = PackColumns(colStart, startColumn - 1);
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, rowStart, colStart, rowEnd, startColumn - 1);
						index--;
					}
					else
					{
						if (!collect)
						{
							if (IsSortedByRow())
							{
								EnsureSpace(total, 1);
								SetRangeEntry(total++, rowStart, startColumn, rowEnd, colEnd);
							}
							else
							{
								AppendRange(rowStart, startColumn, rowEnd, colEnd);
							}
						}
						packedColumns[index] = PackColumns(colStart, startColumn - 1);
					}
					if (!KeepsScanning())
					{
						if (rowStart == startRow)
						{
							if (rowEnd == endRow)
							{
								if (colEnd == endColumn) break;
								startColumn = colEnd + 1;
							}
							else if (colEnd == endColumn)
							{
								startRow = rowEnd + 1;
							}
						}
						else if (rowEnd == endRow && colEnd == endColumn)
						{
							endRow = rowStart - 1;
						}
					}
				}
			}
			else if (rowEnd > endRow)
			{
				if (!AllowsSplitting()) continue;
				if (colEnd > endColumn)
				{
					// The area sticks out below and right. The inner piece is rowStart..endRow by
					// colStart..endColumn, the entry becomes the right strip, and the bottom band
					// is added.
					if (collect) removed.AppendRange(rowStart, colStart, endRow, endColumn);
					if (IsSortedByRow() || UsesInPlaceEdits())
					{
						EnsureSpace(total, collect ? 1 : 2);
						if (!collect) SetRangeEntry(total++, rowStart, colStart, endRow, endColumn);
						SetRangeEntry(total++, endRow + 1, colStart, rowEnd, colEnd);
						if (index + 1 == count)
						{
							count--;
							endRows[index] = endRow;
							packedColumns[index] = PackColumns(endColumn + 1, colEnd);
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, rowStart, endColumn + 1, endRow, colEnd);
						index--;
					}
					else
					{
						if (!collect) AppendRange(rowStart, colStart, endRow, endColumn);
						endRows[index] = endRow;
						packedColumns[index] = PackColumns(endColumn + 1, colEnd);
						AppendRange(endRow + 1, colStart, rowEnd, colEnd);
					}
					if (rowStart == startRow)
					{
						if (colStart == startColumn) break;
						endColumn = colStart - 1;
					}
					else if (colStart == startColumn)
					{
						endRow = rowStart - 1;
					}
				}
				else
				{
					// The area sticks out below only. The inner piece is its rows down to endRow,
					// and the entry then starts at endRow+1.
					if (collect) removed.AppendRange(rowStart, colStart, endRow, colEnd);
					if (IsSortedByRow() || UsesInPlaceEdits())
					{
						if (!collect)
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, rowStart, colStart, endRow, colEnd);
						}
						if (index + 1 == count)
						{
							count--;
							startRows[index] = endRow + 1;
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, endRow + 1, colStart, rowEnd, colEnd);
						index--;
					}
					else
					{
						if (!collect) AppendRange(rowStart, colStart, endRow, colEnd);
						startRows[index] = endRow + 1;
					}
					if (!KeepsScanning())
					{
						if (rowStart == startRow)
						{
							if (colStart == startColumn)
							{
								if (colEnd != endColumn) continue;
								break;
							}
							if (colEnd == endColumn)
							{
								endColumn = colStart - 1;
							}
						}
						else if (colStart == startColumn && colEnd == endColumn)
						{
							endRow = rowStart - 1;
						}
					}
				}
			}
			else if (colEnd > endColumn)
			{
				if (!AllowsSplitting()) continue;
				// The area sticks out right only. The inner piece is colStart..endColumn, and the
				// entry keeps the columns to its right.
				if (collect) removed.AppendRange(rowStart, colStart, rowEnd, endColumn);
				if (IsSortedByRow() || UsesInPlaceEdits())
				{
					if (!collect)
					{
						EnsureSpace(total, 1);
						SetRangeEntry(total++, rowStart, colStart, rowEnd, endColumn);
					}
					if (index + 1 == count)
					{
						count--;
						packedColumns[index] = PackColumns(endColumn + 1, colEnd);
						break;
					}
					RemoveAt(index);
					SetRangeEntry(count, rowStart, endColumn + 1, rowEnd, colEnd);
					index--;
				}
				else
				{
					if (!collect) AppendRange(rowStart, colStart, rowEnd, endColumn);
					packedColumns[index] = PackColumns(endColumn + 1, colEnd);
				}
				if (!KeepsScanning())
				{
					if (rowStart == startRow)
					{
						if (colStart == startColumn)
						{
							if (rowEnd == endRow) break;
							startRow = rowEnd + 1;
						}
						else if (rowEnd == endRow)
						{
							endColumn = colStart - 1;
						}
					}
					else if (colStart == startColumn && rowEnd == endRow)
					{
						endRow = rowStart - 1;
					}
				}
			}
			else
			{
				// A wholly contained area is taken out only when collecting. Otherwise it already
				// lies inside the range and stays as it is, and the same holds for inner pieces
				// appended earlier in this call that the loop reaches again.
				if (collect)
				{
					removed.AppendRange(rowStart, colStart, rowEnd, colEnd);
					total--;
					DeleteAndShift(index, total);
					index--;
				}
				if (!KeepsScanning())
				{
					if (rowStart == startRow)
					{
						if (colStart == startColumn)
						{
							if (rowEnd == endRow)
							{
								if (colEnd == endColumn) break;
								startColumn = colEnd + 1;
							}
							else if (colEnd == endColumn)
							{
								startRow = rowEnd + 1;
							}
						}
						else if (rowEnd == endRow && colEnd == endColumn)
						{
							endColumn = colStart - 1;
						}
					}
					else if (colStart == startColumn && rowEnd == endRow && colEnd == endColumn)
					{
						endRow = rowStart - 1;
					}
				}
			}
		}
		if (firstMatch < 0) return firstMatch;
		if (total > count) ExtendTo(total);
		return firstMatch;
	}

	/// <summary>
	/// Adds the parts of the areas between the specified rows to the result.
	/// </summary>
	public int CollectRowIntersection(int startRow, int endRow, CellAreaList result)
	{
		if (count < 1) return -1;
		int firstMatch = -1;
		// The list is only read. Each area overlapping the rows is clipped to them and added to
		// result with its packed columns unchanged, so result must not be null whenever any area
		// overlaps.
		for (int index = 0; index < count; index++)
		{
			int rowStart = startRows[index];
			if (rowStart > endRow)
			{
				if (!IsSortedByRow()) continue;
				break;
			}
			int rowEnd = endRows[index];
			if (rowEnd >= startRow)
			{
				if (firstMatch < 0) firstMatch = index;
				// With areas of rows 2..9 and rows startRow..endRow = 5..12, the row span 5..9 is
				// added. The index returned is that of the first overlapping area.
				result.AddEntry(Math.Max(rowStart, startRow), Math.Min(rowEnd, endRow), packedColumns[index]);
			}
		}
		return firstMatch;
	}

	/// <summary>
	/// Cuts the specified rows out of the areas. The removed parts are added to extracted.
	/// </summary>
	public int ExtractRowRange(int startRow, int endRow, CellAreaList extracted)
	{
		if (count < 1) return -1;
		int index, total, rowEnd, rowStart, firstMatch, columns;
		bool collect = extracted != null;
		firstMatch = -1;
		total = count;
		for (index = 0; index < count; index++)
		{
			rowStart = startRows[index];
			if (rowStart > endRow)
			{
				if (!IsSortedByRow()) continue;
				break;
			}
			rowEnd = endRows[index];
			if (rowEnd < startRow) continue;
			if (firstMatch < 0) firstMatch = index;
			// Rows startRow..endRow are cut from each area across its full width, so the columns
			// never change and raw packed values are reused.
			if (rowStart < startRow)
			{
				if (rowEnd > endRow)
				{
					columns = packedColumns[index];
					// The area spans the cut rows on both sides. The middle band goes to
					// extracted, the entry keeps the rows above, and the rows below are added as a
					// new entry.
					if (collect) extracted.AddEntry(startRow, endRow, columns);
					if (UsesInPlaceEdits())
					{
						EnsureSpace(total, 1);
						SetRawEntry(total++, endRow + 1, rowEnd, columns);
						if (index + 1 == count)
						{
							count--;
							endRows[index] = startRow - 1;
							break;
						}
						RemoveAt(index);
						SetRawEntry(count, rowStart, startRow - 1, columns);
						index--;
					}
					else
					{
						endRows[index] = startRow - 1;
						if (IsSortedByRow())
						{
							EnsureSpace(total, 1);
							SetRawEntry(total++, endRow + 1, rowEnd, columns);
						}
						else
						{
							// In an unsorted list, the lower band becomes live at once. It starts
							// below endRow, so the row filter skips it when the loop reaches it.
							AddEntry(endRow + 1, rowEnd, columns);
						}
					}
				}
				else
				{
					// The area starts above the cut and ends inside it, so only its end row
					// changes, to startRow-1.
					if (collect) extracted.AddEntry(startRow, rowEnd, packedColumns[index]);
					if (UsesInPlaceEdits())
					{
						if (index + 1 == count)
						{
							count--;
							endRows[index] = startRow - 1;
							break;
						}
						// The columns are read before RemoveAt, because RemoveAt slides the next
						// entry into this index.
						columns = packedColumns[index];
						RemoveAt(index);
						SetRawEntry(count, rowStart, startRow - 1, columns);
						index--;
					}
					else
					{
						endRows[index] = startRow - 1;
					}
				}
			}
			else if (rowEnd > endRow)
			{
				// The area starts inside the cut and ends below it, so its start row moves to
				// endRow+1. In a sorted list that change of start row is why the entry moves to
				// the tail.
				if (collect) extracted.AddEntry(rowStart, endRow, packedColumns[index]);
				if (IsSortedByRow() || UsesInPlaceEdits())
				{
					if (index + 1 == count)
					{
						count--;
						startRows[index] = endRow + 1;
						break;
					}
					columns = packedColumns[index];
					RemoveAt(index);
					SetRawEntry(count, endRow + 1, rowEnd, columns);
					index--;
				}
				else
				{
					startRows[index] = endRow + 1;
				}
			}
			else
			{
				// The area lies inside the cut rows, so it is extracted whole and deleted, and the
				// parked tail shifts down with it.
				if (collect) extracted.AddEntry(rowStart, rowEnd, packedColumns[index]);
				total--;
				DeleteAndShift(index, total);
				index--;
			}
		}
		if (firstMatch < 0) return firstMatch;
		if (total > count) ExtendTo(total);
		return firstMatch;
	}

	/// <summary>
	/// Adds the parts of the areas between the specified columns to the result.
	/// </summary>
	public int CollectColumnIntersection(int startColumn, int endColumn, CellAreaList result)
	{
		if (count < 1) return -1;
		int lastMatch = -1;
		// The scan runs backward, so results are appended from the highest index down, and the
		// value returned is the highest intersecting index.
		for (int index = count - 1; index > -1; index--)
		{
			int colStart = packedColumns[index];
			int colEnd = EndColumnOf(colStart);
			if (colEnd >= startColumn)
			{
				colStart = StartColumnOf(colStart);
				if (colStart <= endColumn)
				{
					if (lastMatch < 0) lastMatch = index;
					// Rows are kept and columns are clipped. An area of columns 2..9 with a span
					// of 5..12 gives columns 5..9.
					result.AppendRange(startRows[index], Math.Max(colStart, startColumn), endRows[index], Math.Min(colEnd, endColumn));
				}
			}
		}
		return lastMatch;
	}

	/// <summary>
	/// Cuts the specified columns out of the areas. The removed parts are added to extracted.
	/// </summary>
	public int ExtractColumnRange(int startColumn, int endColumn, CellAreaList extracted)
	{
		if (count < 1) return -1;
		int index, colStart, total, colEnd, lastMatch, rowStart, rowEnd;
		bool collect = extracted != null;
		lastMatch = -1;
		total = count;
		// Backward scan. RemoveAt shifts only entries that have already been visited, so no
		// index-- is needed, and the value returned is the highest intersecting index.
		for (index = count - 1; index > -1; index--)
		{
			colStart = packedColumns[index];
			colEnd = EndColumnOf(colStart);
			if (colEnd < startColumn) continue;
			colStart = StartColumnOf(colStart);
			if (colStart > endColumn) continue;
			if (lastMatch < 0) lastMatch = index;
			// Columns startColumn..endColumn are cut from each area over all its rows. An area
			// sticking out on both sides keeps its left part, and its right part is added as a new
			// entry.
			if (colStart < startColumn)
			{
				if (colEnd > endColumn)
				{
					rowStart = startRows[index];
					rowEnd = endRows[index];
					if (collect) extracted.AppendRange(rowStart, startColumn, rowEnd, endColumn);
					if (UsesInPlaceEdits())
					{
						EnsureSpace(total, 1);
						SetRangeEntry(total++, rowStart, endColumn + 1, rowEnd, colEnd);
						if (index + 1 == count)
						{
							count--;
							packedColumns[index] = PackColumns(colStart, startColumn - 1);
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, rowStart, colStart, rowEnd, startColumn - 1);
					}
					else
					{
						packedColumns[index] = PackColumns(colStart, startColumn - 1);
						if (IsSortedByRow())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, rowStart, endColumn + 1, rowEnd, colEnd);
						}
						else
						{
							AppendRange(rowStart, endColumn + 1, rowEnd, colEnd);
						}
					}
				}
				else
				{
					// The area sticks out left only, so it keeps columns colStart..startColumn-1.
					if (collect) extracted.AppendRange(startRows[index], startColumn, endRows[index], colEnd);
					if (UsesInPlaceEdits())
					{
						if (index + 1 == count)
						{
							count--;
							packedColumns[index] = PackColumns(colStart, startColumn - 1);
							break;
						}
						// The rows are read before RemoveAt, because RemoveAt moves the next entry
						// into this index.
						rowStart = startRows[index];
						rowEnd = endRows[index];
						RemoveAt(index);
						SetRangeEntry(count, rowStart, colStart, rowEnd, startColumn - 1);
					}
					else
					{
						packedColumns[index] = PackColumns(colStart, startColumn - 1);
					}
				}
			}
			else if (colEnd > endColumn)
			{
				// The area sticks out right only, so it keeps columns endColumn+1..colEnd.
				if (collect) extracted.AppendRange(startRows[index], colStart, endRows[index], endColumn);
				if (IsSortedByRow() || UsesInPlaceEdits())
				{
					if (index + 1 == count)
					{
						count--;
						packedColumns[index] = PackColumns(endColumn + 1, colEnd);
						break;
					}
					rowStart = startRows[index];
					rowEnd = endRows[index];
					RemoveAt(index);
					SetRangeEntry(count, rowStart, endColumn + 1, rowEnd, colEnd);
				}
				else
				{
					packedColumns[index] = PackColumns(endColumn + 1, colEnd);
				}
			}
			else
			{
				// The area lies within the cut columns, so it goes to extracted whole, with its
				// packed columns unchanged, and is deleted.
				if (collect) extracted.AddEntry(startRows[index], endRows[index], packedColumns[index]);
				total--;
				DeleteAndShift(index, total);
			}
		}
		if (lastMatch < 0) return lastMatch;
		if (total > count) ExtendTo(total);
		return lastMatch;
	}

	/// <summary>
	/// Cuts the specified cell out of the areas.
	/// </summary>
	/// <returns>Index of the first area containing the cell, or -1.</returns>
	public virtual int ClearRowRange(int row, int column)
	{
		if (count < 1) return -1;
		int index, total, colEnd, colStart, rowEnd, rowStart;
		int firstMatch = -1;
		total = count;
		for (index = 0; index < count; index++)
		{
			rowStart = startRows[index];
			if (rowStart > row)
			{
				if (!IsSortedByRow()) continue;
				break;
			}
			rowEnd = endRows[index];
			if (rowEnd < row) continue;
			colStart = packedColumns[index];
			colEnd = EndColumnOf(colStart);
			if (colEnd < column) continue;
			colStart = StartColumnOf(colStart);
			if (colStart > column) continue;

			if (firstMatch < 0) firstMatch = index;
			// The cell's position inside the area picks the case: on the top row or not, on the
			// left column, on the bottom row, on the right column. Each case keeps the rest of the
			// area as at most one reshaped entry and up to three new pieces.
			if (rowStart == row)
			{
				if (colStart == column)
				{
					if (rowEnd == row)
					{
						// The area is exactly the cell, so it is deleted, together with a shift of
						// the parked tail.
						if (colEnd == column)
						{
							total--;
							DeleteAndShift(index, total);
							index--;
						}
						else if (IsSortedByRow() || UsesInPlaceEdits())
						{
							if (index + 1 == count)
							{
								count--;
								packedColumns[index] = PackColumns(column + 1, colEnd);
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, row, column + 1, row, colEnd);
							index--;
						}
						else
						{
							packedColumns[index] = PackColumns(column + 1, colEnd);
						}
					}
					else if (colEnd == column)
					{
						// A one-column area with the cell on its top row starts one row lower, at
						// row+1.
						if (IsSortedByRow() || UsesInPlaceEdits())
						{
							if (index + 1 == count)
							{
								count--;
								startRows[index] = row + 1;
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, row + 1, column, rowEnd, colEnd);
							index--;
						}
						else
						{
							startRows[index] = row + 1;
						}
					}
					else if (IsSortedByRow() || UsesInPlaceEdits())
					{
						// The cell is the top-left corner of a larger area. The entry becomes the
						// rest of the top row, row × column+1..colEnd, and the rows below are
						// added at full width.
						EnsureSpace(total, 1);
						SetRangeEntry(total++, row + 1, colStart, rowEnd, colEnd);
						if (index + 1 == count)
						{
							count--;
							endRows[index] = row;
							packedColumns[index] = PackColumns(column + 1, colEnd);
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, row, column + 1, row, colEnd);
						index--;
					}
					else
					{
						endRows[index] = row;
						packedColumns[index] = PackColumns(column + 1, colEnd);
						AppendRange(row + 1, colStart, rowEnd, colEnd);
					}
				}
				else if (rowEnd == row)
				{
					// A one-row area with the cell at its right end keeps columns
					// colStart..column-1.
					if (colEnd == column)
					{
						if (UsesInPlaceEdits())
						{
							if (index + 1 == count)
							{
								count--;
								packedColumns[index] = PackColumns(colStart, column - 1);
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, row, colStart, row, column - 1);
							index--;
						}
						else
						{
							packedColumns[index] = PackColumns(colStart, column - 1);
						}
					}
					else if (UsesInPlaceEdits())
					{
						// The cell lies inside a one-row area. The entry keeps the part to the
						// left of the cell, and the part to the right is added.
						EnsureSpace(total, 1);
						SetRangeEntry(total++, row, column + 1, row, colEnd);
						if (index + 1 == count)
						{
							count--;
							packedColumns[index] = PackColumns(colStart, column - 1);
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, row, colStart, row, column - 1);
						index--;
					}
					else
					{
						packedColumns[index] = PackColumns(colStart, column - 1);
						if (IsSortedByRow())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, row, column + 1, row, colEnd);
						}
						else
						{
							AppendRange(row, column + 1, row, colEnd);
						}
					}
				}
				else if (colEnd == column)
				{
					// The cell is the top-right corner. The entry becomes row ×
					// colStart..column-1, and rows row+1..rowEnd are added at full width.
					if (UsesInPlaceEdits())
					{
						EnsureSpace(total, 1);
						SetRangeEntry(total++, row + 1, colStart, rowEnd, colEnd);
						if (index + 1 == count)
						{
							count--;
							endRows[index] = row;
							packedColumns[index] = PackColumns(colStart, column - 1);
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, row, colStart, row, column - 1);
						index--;
					}
					else
					{
						endRows[index] = row;
						packedColumns[index] = PackColumns(colStart, column - 1);
						if (IsSortedByRow())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, row + 1, colStart, rowEnd, colEnd);
						}
						else
						{
							AppendRange(row + 1, colStart, rowEnd, colEnd);
						}
					}
				}
				else if (UsesInPlaceEdits())
				{
					// The cell lies inside the top row. The entry keeps the part of that row left
					// of the cell, and the part right of the cell and the full-width rows below
					// are added.
					EnsureSpace(total, 2);
					SetRangeEntry(total++, row, column + 1, row, colEnd);
					SetRangeEntry(total++, row + 1, colStart, rowEnd, colEnd);
					if (index + 1 == count)
					{
						count--;
						endRows[index] = row;
						packedColumns[index] = PackColumns(colStart, column - 1);
						break;
					}
					RemoveAt(index);
					SetRangeEntry(count, row, colStart, row, column - 1);
					index--;
				}
				else
				{
					endRows[index] = row;
					packedColumns[index] = PackColumns(colStart, column - 1);
					if (IsSortedByRow())
					{
						EnsureSpace(total, 2);
						SetRangeEntry(total++, row, column + 1, row, colEnd);
						SetRangeEntry(total++, row + 1, colStart, rowEnd, colEnd);
					}
					else
					{
						AppendRange(row, column + 1, row, colEnd);
						AppendRange(row + 1, colStart, rowEnd, colEnd);
					}
				}
			}
			else if (rowEnd == row)
			{
				// From here on the cell is below the area's top row, so the entry always keeps
				// rows rowStart..row-1 at full width.
				if (colStart == column)
				{
					if (colEnd == column)
					{
						// A one-column area with the cell on its bottom row simply ends one row
						// higher.
						if (UsesInPlaceEdits())
						{
							if (index + 1 == count)
							{
								count--;
								endRows[index] = row - 1;
								break;
							}
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, row - 1, colEnd);
							index--;
						}
						else
						{
							endRows[index] = row - 1;
						}
					}
					else if (UsesInPlaceEdits())
					{
						// The cell is the bottom-left corner. The rest of the bottom row, row ×
						// column+1..colEnd, is added.
						EnsureSpace(total, 1);
						SetRangeEntry(total++, row, column + 1, row, colEnd);
						if (index + 1 == count)
						{
							count--;
							endRows[index] = row - 1;
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, rowStart, colStart, row - 1, colEnd);
						index--;
					}
					else
					{
						endRows[index] = row - 1;
						if (IsSortedByRow())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, row, column + 1, row, colEnd);
						}
						else
						{
							AppendRange(row, column + 1, row, colEnd);
						}
					}
				}
				else if (colEnd == column)
				{
					if (UsesInPlaceEdits())
					{
						// The cell is the bottom-right corner. The bottom row left of the cell is
						// added.
						EnsureSpace(total, 1);
						SetRangeEntry(total++, row, colStart, row, column - 1);
						if (index + 1 == count)
						{
							count--;
							endRows[index] = row - 1;
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, rowStart, colStart, row - 1, colEnd);
						index--;
					}
					else
					{
						endRows[index] = row - 1;
						if (IsSortedByRow())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, row, colStart, row, column - 1);
						}
						else
						{
							AppendRange(row, colStart, row, column - 1);
						}
					}
				}
				else if (UsesInPlaceEdits())
				{
					// The cell lies inside the bottom row. The parts of that row on both sides of
					// the cell are added.
					EnsureSpace(total, 2);
					SetRangeEntry(total++, row, colStart, row, column - 1);
					SetRangeEntry(total++, row, column + 1, row, colEnd);
					if (index + 1 == count)
					{
						count--;
						endRows[index] = row - 1;
						break;
					}
					RemoveAt(index);
					SetRangeEntry(count, rowStart, colStart, row - 1, colEnd);
					index--;
				}
				else
				{
					endRows[index] = row - 1;
					if (IsSortedByRow())
					{
						EnsureSpace(total, 2);
						SetRangeEntry(total++, row, colStart, row, column - 1);
						SetRangeEntry(total++, row, column + 1, row, colEnd);
					}
					else
					{
						AppendRange(row, colStart, row, column - 1);
						AppendRange(row, column + 1, row, colEnd);
					}
				}
			}
			else if (colStart == column)
			{
				if (colEnd == column)
				{
					// A one-column area with the cell in a middle row. The entry keeps the rows
					// above and the rows below are added.
					if (UsesInPlaceEdits())
					{
						EnsureSpace(total, 1);
						SetRangeEntry(total++, row + 1, colStart, rowEnd, colEnd);
						if (index + 1 == count)
						{
							count--;
							endRows[index] = row - 1;
							break;
						}
						RemoveAt(index);
						SetRangeEntry(count, rowStart, colStart, row - 1, colEnd);
						index--;
					}
					else
					{
						endRows[index] = row - 1;
						if (IsSortedByRow())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, row + 1, colStart, rowEnd, colEnd);
						}
						else
						{
							AppendRange(row + 1, colStart, rowEnd, colEnd);
						}
					}
				}
				else if (UsesInPlaceEdits())
				{
					EnsureSpace(total, 2);
					// The cell is on the left edge in a middle row. The rest of its row and the
					// full-width rows below are added.
					SetRangeEntry(total++, row, column + 1, row, colEnd);
					SetRangeEntry(total++, row + 1, colStart, rowEnd, colEnd);
					if (index + 1 == count)
					{
						count--;
						endRows[index] = row - 1;
						break;
					}
					RemoveAt(index);
					SetRangeEntry(count, rowStart, colStart, row - 1, colEnd);
					index--;
				}
				else
				{
					endRows[index] = row - 1;
					if (IsSortedByRow())
					{
						EnsureSpace(total, 2);
						SetRangeEntry(total++, row, column + 1, row, colEnd);
						SetRangeEntry(total++, row + 1, colStart, rowEnd, colEnd);
					}
					else
					{
						AppendRange(row, column + 1, row, colEnd);
						AppendRange(row + 1, colStart, rowEnd, colEnd);
					}
				}
			}
			else if (colEnd == column)
			{
				if (UsesInPlaceEdits())
				{
					// The cell is on the right edge in a middle row. The row part left of the cell
					// and the rows below are added.
					EnsureSpace(total, 2);
					SetRangeEntry(total++, row, colStart, row, column - 1);
					SetRangeEntry(total++, row + 1, colStart, rowEnd, colEnd);
					if (index + 1 == count)
					{
						count--;
						endRows[index] = row - 1;
						break;
					}
					RemoveAt(index);
					SetRangeEntry(count, rowStart, colStart, row - 1, colEnd);
					index--;
				}
				else
				{
					endRows[index] = row - 1;
					if (IsSortedByRow())
					{
						EnsureSpace(total, 2);
						SetRangeEntry(total++, row, colStart, row, column - 1);
						SetRangeEntry(total++, row + 1, colStart, rowEnd, colEnd);
					}
					else
					{
						AppendRange(row, colStart, row, column - 1);
						AppendRange(row + 1, colStart, rowEnd, colEnd);
					}
				}
			}
			else if (UsesInPlaceEdits())
			{
				// The cell is inside the area. With area 0..4×0..4 and cell (2,2), the entry keeps
				// 0..1×0..4, and 2×0..1, 2×3..4 and 3..4×0..4 are added: 10+2+2+10 = 24 cells, the
				// 25 less the one cut.
				EnsureSpace(total, 3);
				SetRangeEntry(total++, row, colStart, row, column - 1);
				SetRangeEntry(total++, row, column + 1, row, colEnd);
				SetRangeEntry(total++, row + 1, colStart, rowEnd, colEnd);
				if (index + 1 == count)
				{
					count--;
					endRows[index] = row - 1;
					break;
				}
				RemoveAt(index);
				SetRangeEntry(count, rowStart, colStart, row - 1, colEnd);
				index--;
			}
			else
			{
				endRows[index] = row - 1;
				if (IsSortedByRow())
				{
					EnsureSpace(total, 3);
					SetRangeEntry(total++, row, colStart, row, column - 1);
					SetRangeEntry(total++, row, column + 1, row, colEnd);
					SetRangeEntry(total++, row + 1, colStart, rowEnd, colEnd);
				}
				else
				{
					AppendRange(row, colStart, row, column - 1);
					AppendRange(row, column + 1, row, colEnd);
					AppendRange(row + 1, colStart, rowEnd, colEnd);
				}
			}
			// This line is reached only after an area held the cell, so with KeepsScanning false
			// only the first such area is cut.
			if (!KeepsScanning()) break;
		}
		if (firstMatch < 0) return firstMatch;
		if (total > count) ExtendTo(total);
		return firstMatch;
	}

	/// <summary>
	/// Moves the areas down after rows are inserted.
	/// </summary>
	/// <param name="startRow">The first inserted row.</param>
	/// <param name="offset">The number of inserted rows.</param>
	/// <param name="maxRow">The maximum row index.</param>
	public bool ShiftRows(int startRow, int offset, int maxRow)
	{
		if (count < 1) return false;
		int index, rowStart, rowEnd;
		bool changed = false;
		// When startRow is 0 or less, every area moves except one spanning row 0 to maxRow or
		// beyond. With offset 3 and maxRow 100, rows 5..99 become 8..100 and rows 0..50 become
		// 3..53, while rows 98..99 would start at 101 and are removed.
		if (startRow < 1)
		{
			// Backward scan, so RemoveAt only shifts entries already handled.
			for (index = count - 1; index > -1; index--)
			{
				rowStart = startRows[index];
				rowEnd = endRows[index];
				if (rowStart != 0 || rowEnd < maxRow)
				{
					changed = true;
					rowStart += offset;
					if (rowStart > maxRow)
					{
						RemoveAt(index);
					}
					else
					{
						startRows[index] = rowStart;
						endRows[index] = Math.Min(rowEnd + offset, maxRow);
					}
				}
			}
			return changed;
		}
		for (index = count - 1; index > -1; index--)
		{
			rowStart = startRows[index];
			// Areas starting at or after startRow move down by offset, and ends are clamped at
			// maxRow. With startRow 10, offset 3 and maxRow 20, rows 12..15 become 15..18, rows
			// 12..19 become 15..20, and rows 18..20 would start at 21 and are removed.
			if (rowStart >= startRow)
			{
				changed = true;
				rowStart += offset;
				if (rowStart > maxRow)
				{
					RemoveAt(index);
				}
				else
				{
					startRows[index] = rowStart;
					rowEnd = endRows[index];
					// An end already at maxRow stays there; only ends below maxRow grow.
					if (rowEnd < maxRow)
						endRows[index] = Math.Min(rowEnd + offset, maxRow);
				}
			}
			else
			{
				rowEnd = endRows[index];
				// An area starting above startRow grows when it ends at startRow-1 or lower down.
				// With startRow 10 and offset 3, rows 5..9 become 5..12, while rows 5..8 do not
				// change.
				if (rowEnd + 1 >= startRow && rowEnd < maxRow)
					endRows[index] = Math.Min(rowEnd + offset, maxRow);
			}
		}
		return changed;
	}

	/// <summary>
	/// Moves the areas down after cells are inserted into the specified columns.
	/// </summary>
	public bool ShiftRectangles(int startRow, int offset, int startColumn, int endColumn, int maxRow)
	{
		if (count < 1) return false;
		int rowEnd, total, rowStart, index, colEnd;
		bool changed = false;
		total = count;
		// Cells in columns startColumn..endColumn move down by offset from startRow on. The
		// backward scan lets RemoveAt and the moves to the tail touch only entries already
		// handled, so no index-- is needed.
		for (index = total - 1; index > -1; index--)
		{
			int colStart;
			int columns = packedColumns[index];
			colEnd = EndColumnOf(columns);
			if (colEnd < startColumn) continue;
			colStart = StartColumnOf(columns);
			if (colStart > endColumn) continue;
			rowStart = startRows[index];
			rowEnd = endRows[index];
			// The area's columns lie inside the shifted span, so the whole area moves or grows.
			// With startRow 5, offset 2 and span 3..6, rows 5..8 in columns 4..5 become 7..10, and
			// rows 1..5 in columns 3..6 end at 7 instead.
			if (colStart >= startColumn)
			{
				if (colEnd <= endColumn)
				{
					if (rowStart >= startRow)
					{
						rowStart += offset;
						// A start pushed past maxRow drops the area. DeleteAndShift also moves the
						// parked tail, and total follows it.
						if (rowStart > maxRow)
						{
							changed = true;
							total--;
							DeleteAndShift(index, total);
							continue;
						}
						changed = true;
						if (IsSortedByRow() || UsesInPlaceEdits())
						{
							if (index + 1 < count)
							{
								RemoveAt(index);
								SetRawEntry(count, rowStart, Math.Min(rowEnd + offset, maxRow), columns);
								continue;
							}
							// For the last live entry, count is lowered and the code falls through
							// to edit it in place; it then sits at the head of the parked tail.
							count--;
						}
						startRows[index] = rowStart;
					}
					else
					{
						// An area above the insertion grows only when it ends at startRow-1 or
						// lower down and below maxRow.
						if (rowEnd + 1 < startRow || rowEnd >= maxRow) continue;
						if (UsesInPlaceEdits())
						{
							changed = true;
							RemoveAt(index);
							SetRawEntry(count, rowStart, Math.Min(rowEnd + offset, maxRow), columns);
							continue;
						}
					}
					changed = true;
					endRows[index] = Math.Min(rowEnd + offset, maxRow);
				}
				else if (AllowsSplitting())
				{
					// The area sticks out to the right of the span. The part inside the span moves
					// down as a new piece, if it still starts within maxRow, and the entry keeps
					// columns endColumn+1..colEnd on its old rows. Rows 6..8 in columns 3..9, with
					// span 3..6 and offset 2, give rows 8..10 in columns 3..6, and the entry keeps
					// rows 6..8 in columns 7..9.
					if (rowStart >= startRow)
					{
						changed = true;
						if (rowStart + offset <= maxRow)
						{
							if (IsSortedByRow() || UsesInPlaceEdits())
							{
								EnsureSpace(total, 1);
								SetRangeEntry(total++, rowStart + offset, colStart, Math.Min(rowEnd + offset, maxRow), endColumn);
								if (index + 1 < count)
								{
									RemoveAt(index);
									SetRangeEntry(count, rowStart, endColumn + 1, rowEnd, colEnd);
									continue;
								}
								count--;
							}
							else
							{
								AppendRange(rowStart + offset, colStart, Math.Min(rowEnd + offset, maxRow), endColumn);
							}
						}
						else if (IsSortedByRow() || UsesInPlaceEdits())
						{
							if (index + 1 < count)
							{
								RemoveAt(index);
								SetRangeEntry(count, rowStart, endColumn + 1, rowEnd, colEnd);
								continue;
							}
							count--;
						}
						packedColumns[index] = PackColumns(endColumn + 1, colEnd);
					}
					else if (rowEnd >= startRow && rowEnd < maxRow)
					{
						changed = true;
						if (IsSortedByRow() || UsesInPlaceEdits())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, rowEnd + 1, colStart, Math.Min(rowEnd + offset, maxRow), endColumn);
						}
						else
						{
							AppendRange(rowEnd + 1, colStart, Math.Min(rowEnd + offset, maxRow), endColumn);
						}
					}
				}
			}
			else if (AllowsSplitting())
			{
				if (colEnd > endColumn)
				{
					if (rowStart >= startRow)
					{
						changed = true;
						// The area covers the whole span and more on both sides, and starts at or
						// after startRow. The right part stays on its rows, the middle part moves
						// down, and the entry keeps the left part, colStart..startColumn-1.
						if (rowStart + offset <= maxRow)
						{
							if (IsSortedByRow() || UsesInPlaceEdits())
							{
								EnsureSpace(total, 2);
								SetRangeEntry(total++, rowStart, endColumn + 1, rowEnd, colEnd);
								SetRangeEntry(total++, rowStart + offset, startColumn, Math.Min(rowEnd + offset, maxRow), endColumn);
							}
							else
							{
								AppendRange(rowStart, endColumn + 1, rowEnd, colEnd);
								AppendRange(rowStart + offset, startColumn, Math.Min(rowEnd + offset, maxRow), endColumn);
							}
						}
						if (UsesInPlaceEdits())
						{
							if (index + 1 < count)
							{
								RemoveAt(index);
								SetRangeEntry(count, rowStart, colStart, rowEnd, startColumn - 1);
								continue;
							}
							count--;
						}
						packedColumns[index] = PackColumns(colStart, startColumn - 1);
					}
					else if (rowEnd >= startRow && rowEnd < maxRow)
					{
						changed = true;
						if (IsSortedByRow() || UsesInPlaceEdits())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, rowEnd + 1, startColumn, Math.Min(rowEnd + offset, maxRow), endColumn);
						}
						else
						{
							AppendRange(rowEnd + 1, startColumn, Math.Min(rowEnd + offset, maxRow), endColumn);
						}
					}
				}
				else if (rowStart >= startRow)
				{
					// The area sticks out left only. Columns startColumn..colEnd move down as a
					// new piece, and the entry keeps the left part.
					changed = true;
					if (rowStart + offset <= maxRow)
					{
						if (IsSortedByRow() || UsesInPlaceEdits())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, rowStart + offset, startColumn, Math.Min(rowEnd + offset, maxRow), colEnd);
						}
						else
						{
							AppendRange(rowStart + offset, startColumn, Math.Min(rowEnd + offset, maxRow), colEnd);
						}
					}
					if (UsesInPlaceEdits())
					{
						if (index + 1 < count)
						{
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, rowEnd, startColumn - 1);
							continue;
						}
						count--;
					}
					packedColumns[index] = PackColumns(colStart, startColumn - 1);
				}
				else if (rowEnd >= startRow && rowEnd < maxRow)
				{
					changed = true;
					if (IsSortedByRow() || UsesInPlaceEdits())
					{
						EnsureSpace(total, 1);
						SetRangeEntry(total++, rowEnd + 1, startColumn, Math.Min(rowEnd + offset, maxRow), colEnd);
					}
					else
					{
						AppendRange(rowEnd + 1, startColumn, Math.Min(rowEnd + offset, maxRow), colEnd);
					}
				}
			}
		}
		if (!changed) return false;
		if (total > count) ExtendTo(total);
		return true;
	}

	/// <summary>
	/// Moves the areas right after columns are inserted.
	/// </summary>
	/// <param name="startColumn">The first inserted column.</param>
	/// <param name="offset">The number of inserted columns.</param>
	/// <param name="maxColumn">The maximum column index.</param>
	public bool ShiftColumns(int startColumn, int offset, int maxColumn)
	{
		if (count < 1) return false;
		int index, colStart, colEnd;
		bool changed = false;
		// When startColumn is 0 or less, every area moves right, except one spanning column 0 to
		// maxColumn or beyond. Start columns past maxColumn drop the area, and end columns are
		// clamped.
		if (startColumn < 1)
		{
			for (index = count - 1; index > -1; index--)
			{
				colStart = packedColumns[index];
				colEnd = EndColumnOf(colStart);
				colStart = StartColumnOf(colStart);
				if (colStart != 0 || colEnd < maxColumn)
				{
					changed = true;
					colStart += offset;
					if (colStart > maxColumn)
					{
						RemoveAt(index);
					}
					else
					{
						packedColumns[index] = PackColumns(colStart, Math.Min(colEnd + offset, maxColumn));
					}
				}
			}
			return changed;
		}
		for (index = count - 1; index > -1; index--)
		{
			colStart = packedColumns[index];
			colEnd = EndColumnOf(colStart);
			colStart = StartColumnOf(colStart);
			// With startColumn 4, offset 2 and maxColumn 10, columns 5..7 become 7..9, columns
			// 5..9 become 7..10, and columns 9..10 would start at 11 and are removed. An area
			// ending at column 3 grows to end at 5.
			if (colStart >= startColumn)
			{
				colStart += offset;
				if (colStart > maxColumn)
				{
					RemoveAt(index);
					changed = true;
					continue;
				}
			}
			else if (colEnd + 1 < startColumn || colEnd >= maxColumn)
			{
				continue;
			}
			changed = true;
			packedColumns[index] = PackColumns(colStart, Math.Min(colEnd + offset, maxColumn));
		}
		return changed;
	}

	/// <summary>
	/// Moves the areas right after cells are inserted into the specified rows.
	/// </summary>
	public bool ShiftRowSpans(int startColumn, int offset, int startRow, int endRow, int maxColumn)
	{
		if (count < 1) return false;
		int index, colEnd, total, colStart, rowEnd;
		bool changed = false;
		total = count;
		for (index = 0; index < count; index++)
		{
			int rowStart = startRows[index];
			if (rowStart > endRow)
			{
				if (!IsSortedByRow()) continue;
				break;
			}
			rowEnd = endRows[index];
			if (rowEnd < startRow) continue;
			int columns = packedColumns[index];
			colEnd = EndColumnOf(columns);
			colStart = StartColumnOf(columns);
			// Cells in rows startRow..endRow move right by offset from startColumn on. With span
			// rows 0..5, startColumn 4 and offset 2, rows 1..3 in columns 4..6 become columns
			// 6..8.
			if (rowStart >= startRow)
			{
				if (rowEnd <= endRow)
				{
					// Only the columns change here. A sorted list still moves an area that shifted
					// right to the tail, and UsesInPlaceEdits moves any changed one.
					bool moveToEnd = false;
					if (colStart >= startColumn)
					{
						colStart += offset;
						// A start pushed past maxColumn deletes the area. index-- revisits the
						// slot, because the forward scan would otherwise skip the entry shifted
						// into it.
						if (colStart > maxColumn)
						{
							changed = true;
							total--;
							DeleteAndShift(index, total);
							index--;
							continue;
						}
						moveToEnd = IsSortedByRow();
					}
					else if (colEnd + 1 < startColumn || colEnd >= maxColumn)
					{
						continue;
					}
					changed = true;
					if (moveToEnd || UsesInPlaceEdits())
					{
						if (index + 1 < count)
						{
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, rowEnd, Math.Min(colEnd + offset, maxColumn));
							index--;
							continue;
						}
						count--;
					}
					packedColumns[index] = PackColumns(colStart, Math.Min(colEnd + offset, maxColumn));
				}
				else if (AllowsSplitting())
				{
					// The area extends below the row span. The part on rows rowStart..endRow moves
					// right as a new piece, and the entry keeps rows endRow+1..rowEnd with its old
					// columns. Rows 1..9 in columns 4..6 give rows 1..5 in columns 6..8 and rows
					// 6..9 in columns 4..6.
					if (colStart >= startColumn)
					{
						changed = true;
						if (colStart + offset <= maxColumn)
						{
							if (IsSortedByRow() || UsesInPlaceEdits())
							{
								EnsureSpace(total, 1);
								SetRangeEntry(total++, rowStart, colStart + offset, endRow, Math.Min(colEnd + offset, maxColumn));
								if (index + 1 < count)
								{
									RemoveAt(index);
									SetRawEntry(count, endRow + 1, rowEnd, columns);
									index--;
									continue;
								}
								count--;
							}
							else
							{
								AppendRange(rowStart, colStart + offset, endRow, Math.Min(colEnd + offset, maxColumn));
							}
						}
						else if (IsSortedByRow() || UsesInPlaceEdits())
						{
							if (index + 1 < count)
							{
								RemoveAt(index);
								SetRawEntry(count, endRow + 1, rowEnd, columns);
								index--;
								continue;
							}
							count--;
						}
						startRows[index] = endRow + 1;
					}
					else if (colEnd >= startColumn && colEnd < maxColumn)
					{
						changed = true;
						if (IsSortedByRow() || UsesInPlaceEdits())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, rowStart, colEnd + 1, endRow, Math.Min(colEnd + offset, maxColumn));
						}
						else
						{
							AppendRange(rowStart, colEnd + 1, endRow, Math.Min(colEnd + offset, maxColumn));
						}
					}
				}
			}
			else if (AllowsSplitting())
			{
				if (rowEnd > endRow)
				{
					// The area sticks out above and below the span. The moved middle and the
					// unchanged bottom rows are added, and the entry keeps rows
					// rowStart..startRow-1.
					if (colStart >= startColumn)
					{
						changed = true;
						if (colStart + offset <= maxColumn)
						{
							if (IsSortedByRow() || UsesInPlaceEdits())
							{
								EnsureSpace(total, 2);
								SetRangeEntry(total++, startRow, colStart + offset, endRow, Math.Min(colEnd + offset, maxColumn));
								SetRawEntry(total++, endRow + 1, rowEnd, columns);
							}
							else
							{
								AppendRange(startRow, colStart + offset, endRow, Math.Min(colEnd + offset, maxColumn));
								AddEntry(endRow + 1, rowEnd, columns);
							}
						}
						if (UsesInPlaceEdits())
						{
							if (index + 1 < count)
							{
								RemoveAt(index);
								SetRawEntry(count, rowStart, startRow - 1, columns);
								index--;
								continue;
							}
							count--;
						}
						endRows[index] = startRow - 1;
					}
					else if (colEnd >= startColumn && colEnd < maxColumn)
					{
						changed = true;
						if (IsSortedByRow() || UsesInPlaceEdits())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, startRow, colEnd + 1, endRow, Math.Min(colEnd + offset, maxColumn));
						}
						else
						{
							AppendRange(startRow, colEnd + 1, endRow, Math.Min(colEnd + offset, maxColumn));
						}
					}
				}
				else if (colStart >= startColumn)
				{
					// The area sticks out above only. Rows startRow..rowEnd move right as a new
					// piece, and the entry keeps the rows above.
					changed = true;
					if (colStart + offset <= maxColumn)
					{
						if (IsSortedByRow() || UsesInPlaceEdits())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, startRow, colStart + offset, rowEnd, Math.Min(colEnd + offset, maxColumn));
						}
						else
						{
							AppendRange(startRow, colStart + offset, rowEnd, Math.Min(colEnd + offset, maxColumn));
						}
					}
					if (UsesInPlaceEdits())
					{
						if (index + 1 < count)
						{
							RemoveAt(index);
							SetRawEntry(count, rowStart, startRow - 1, columns);
							index--;
							continue;
						}
						count--;
					}
					endRows[index] = startRow - 1;
				}
				else if (colEnd >= startColumn && colEnd < maxColumn)
				{
					changed = true;
					if (IsSortedByRow() || UsesInPlaceEdits())
					{
						EnsureSpace(total, 1);
						SetRangeEntry(total++, startRow, colEnd + 1, rowEnd, Math.Min(colEnd + offset, maxColumn));
					}
					else
					{
						AppendRange(startRow, colEnd + 1, rowEnd, Math.Min(colEnd + offset, maxColumn));
					}
				}
			}
		}
		if (!changed) return false;
		if (total > count) ExtendTo(total);
		return true;
	}

	/// <summary>
	/// Moves the areas up after rows are deleted.
	/// </summary>
	/// <param name="startRow">The first deleted row.</param>
	/// <param name="rowCount">The number of deleted rows.</param>
	/// <param name="maxRow">The maximum row index.</param>
	public bool ShiftEndRows(int startRow, int rowCount, int maxRow)
	{
		if (count < 1) return false;
		int index, rowEnd, total, deletedEnd, rowStart;
		bool changed = false;
		total = count;
		// deletedEnd is startRow + rowCount. Areas starting after it move up by rowCount. With
		// startRow 10 and rowCount 5, rows 20..30 become 15..25, rows 12..20 become 10..15, rows
		// 8..20 become 8..15, and rows 12..13 are removed.
		deletedEnd = startRow + rowCount;
		for (index = total - 1; index > -1; index--)
		{
			rowEnd = endRows[index];
			if (rowEnd < startRow) continue;
			rowStart = startRows[index];
			// An area running from row 0 to maxRow or beyond is left unchanged by deletions.
			if (rowStart == 0 && rowEnd >= maxRow) continue;
			changed = true;
			if (rowStart > deletedEnd)
			{
				startRows[index] = rowStart - rowCount;
				endRows[index] = rowEnd - rowCount;
			}
			else if (rowStart > startRow)
			{
				// Starting inside the deleted rows, the area either lies inside them and is
				// deleted, or it continues below them and then starts at startRow.
				if (rowEnd < deletedEnd)
				{
					total--;
					DeleteAndShift(index, total);
				}
				else if (IsSortedByRow() || UsesInPlaceEdits())
				{
					if (index + 1 == count)
					{
						count--;
						startRows[index] = startRow;
						endRows[index] = rowEnd - rowCount;
					}
					else
					{
						// The columns are saved before RemoveAt moves the next entry into this
						// index.
						int columns = packedColumns[index];
						RemoveAt(index);
						SetRawEntry(count, startRow, rowEnd - rowCount, columns);
					}
				}
				else
				{
					startRows[index] = startRow;
					endRows[index] = rowEnd - rowCount;
				}
			}
			else if (rowStart == startRow && rowEnd < deletedEnd)
			{
				total--;
				DeleteAndShift(index, total);
			}
			else if (UsesInPlaceEdits())
			{
				if (index + 1 == count)
				{
					count--;
					endRows[index] = rowEnd > deletedEnd ? rowEnd - rowCount : startRow;
				}
				else
				{
					int columns = packedColumns[index];
					RemoveAt(index);
					SetRawEntry(count, rowStart, rowEnd > deletedEnd ? rowEnd - rowCount : startRow, columns);
				}
			}
			else
			{
				endRows[index] = rowEnd > deletedEnd ? rowEnd - rowCount : startRow;
			}
		}
		if (!changed) return false;
		if (total > count) ExtendTo(total);
		return true;
	}

	/// <summary>
	/// Moves the areas up after cells of the specified columns are deleted.
	/// </summary>
	public bool ShiftColumnSpans(int startRow, int rowCount, int startColumn, int endColumn, int maxRow)
	{
		if (count < 1) return false;
		int index, total, rowEnd, rowStart, colStart, colEnd, deletedEnd, newStart, newEnd, columns;
		bool changed = false;
		// Rows from startRow are deleted only in columns startColumn..endColumn, and cells below
		// move up. Areas within those columns are handled as in ShiftEndRows, and areas crossing
		// their edges are split at the span's borders.
		deletedEnd = startRow + rowCount;
		total = count;
		for (index = total - 1; index > -1; index--)
		{
			rowEnd = endRows[index];
			if (rowEnd < startRow) continue;
			columns = packedColumns[index];
			colEnd = EndColumnOf(columns);
			if (colEnd < startColumn) continue;
			colStart = StartColumnOf(columns);
			if (colStart > endColumn) continue;
			rowStart = startRows[index];
			changed = true;
			if (colStart >= startColumn)
			{
				if (colEnd <= endColumn)
				{
					if (rowStart > startRow)
					{
						if (rowEnd < deletedEnd)
						{
							total--;
							DeleteAndShift(index, total);
						}
						else if (IsSortedByRow() || UsesInPlaceEdits())
						{
							// For the last live entry, lowering count leaves its packed columns in
							// place. Otherwise RemoveAt has slid another entry into this slot, so
							// the columns are restored at the new count before the rows are
							// written there.
							if (index + 1 == count)
							{
								count--;
							}
							else
							{
								RemoveAt(index);
								packedColumns[count] = columns;
							}
							startRows[count] = rowStart > deletedEnd ? rowStart - rowCount : startRow;
							endRows[count] = rowEnd - rowCount;
						}
						else
						{
							startRows[index] = rowStart > deletedEnd ? rowStart - rowCount : startRow;
							endRows[index] = rowEnd - rowCount;
						}
					}
					else if (rowStart == startRow && rowEnd < deletedEnd)
					{
						total--;
						DeleteAndShift(index, total);
					}
					else if (UsesInPlaceEdits())
					{
						if (index + 1 == count)
						{
							count--;
						}
						else
						{
							RemoveAt(index);
							packedColumns[count] = columns;
						}
						endRows[count] = rowEnd > deletedEnd ? rowEnd - rowCount : startRow;
					}
					else
					{
						endRows[index] = rowEnd > deletedEnd ? rowEnd - rowCount : startRow;
					}
				}
				else if (rowStart < startRow)
				{
					if (UsesInPlaceEdits())
					{
						RemoveAt(index);
						endRows[count] = rowEnd < deletedEnd ? startRow - 1 : rowEnd - rowCount;
						packedColumns[count] = PackColumns(colStart, endColumn);
						// index equals count when the entry was the last live one; RemoveAt then
						// moved nothing and the slot still holds rowStart, so only a slot that
						// another entry slid into is rewritten.
						if (index < count)
						{
							startRows[count] = rowStart;
						}
						EnsureSpace(total, 1);
						SetRangeEntry(total++, rowStart, endColumn + 1, rowEnd, colEnd);
					}
					else if (IsSortedByRow())
					{
						endRows[index] = rowEnd < deletedEnd ? startRow - 1 : rowEnd - rowCount;
						packedColumns[index] = PackColumns(colStart, endColumn);
						EnsureSpace(total, 1);
						SetRangeEntry(total++, rowStart, endColumn + 1, rowEnd, colEnd);
					}
					else
					{
						AppendRange(rowStart, colStart, rowEnd < deletedEnd ? startRow - 1 : rowEnd - rowCount, endColumn);
						packedColumns[index] = PackColumns(endColumn + 1, colEnd);
					}
				}
				else if (rowEnd >= deletedEnd)
				{
					if (IsSortedByRow() || UsesInPlaceEdits())
					{
						RemoveAt(index);
						SetRangeEntry(count, rowStart >= deletedEnd ? rowStart - rowCount : startRow, colStart, rowEnd - rowCount, endColumn);
						EnsureSpace(total, 1);
						SetRangeEntry(total++, rowStart, endColumn + 1, rowEnd, colEnd);
					}
					else
					{
						AppendRange(rowStart >= deletedEnd ? rowStart - rowCount : startRow, colStart, rowEnd - rowCount, endColumn);
						packedColumns[index] = PackColumns(endColumn + 1, colEnd);
					}
				}
				else if (IsSortedByRow() || UsesInPlaceEdits())
				{
					// The inside part lies wholly in the deleted rows and vanishes, so the entry
					// keeps only columns endColumn+1..colEnd.
					RemoveAt(index);
					packedColumns[count] = PackColumns(endColumn + 1, colEnd);
					if (index < count)
					{
						startRows[count] = rowStart;
						endRows[count] = rowEnd;
					}
				}
				else
				{
					packedColumns[index] = PackColumns(endColumn + 1, colEnd);
				}
			}
			else
			{
				// newStart and newEnd are the rows the in-span part has after the deletion, or -1
				// when it vanishes. With startRow 10 and rowCount 5, rows 5..20 give 5..15, rows
				// 5..12 give 5..9, rows 12..20 give 10..15, rows 20..30 give 15..25, and rows
				// 12..13 give -1.
				newStart = -1;
				newEnd = -1;
				if (rowStart < startRow)
				{
					newStart = rowStart;
					newEnd = rowEnd < deletedEnd ? startRow - 1 : rowEnd - rowCount;
				}
				else if (rowStart >= deletedEnd)
				{
					newStart = rowStart - rowCount;
					newEnd = rowEnd - rowCount;
				}
				else if (rowEnd >= deletedEnd)
				{
					newStart = startRow;
					newEnd = rowEnd - rowCount;
				}
				// The area covers the whole span and sticks out on both sides. The left part keeps
				// its rows, the shifted middle piece and the right part are added, and the middle
				// is dropped when newStart is -1.
				if (colEnd > endColumn)
				{
					if (newStart > -1)
					{
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, 2);
							// When the middle piece moves up, it takes the moved entry's slot and
							// the left part is parked; otherwise the left part is written first.
							// Either way all three pieces reach the list.
							if (newStart < rowStart)
							{
								RemoveAt(index);
								SetRangeEntry(count, newStart, startColumn, newEnd, endColumn);
								SetRangeEntry(total++, rowStart, colStart, rowEnd, startColumn - 1);
							}
							else
							{
								if (index + 1 == count)
								{
									count--;
									packedColumns[index] = PackColumns(colStart, startColumn - 1);
								}
								else
								{
									RemoveAt(index);
									SetRangeEntry(count, rowStart, colStart, rowEnd, startColumn - 1);
								}
								SetRangeEntry(total++, newStart, startColumn, newEnd, endColumn);
							}
							SetRangeEntry(total++, rowStart, endColumn + 1, rowEnd, colEnd);
						}
						else
						{
							packedColumns[index] = PackColumns(colStart, startColumn - 1);
							if (IsSortedByRow())
							{
								EnsureSpace(total, 2);
								SetRangeEntry(total++, newStart, startColumn, newEnd, endColumn);
								SetRangeEntry(total++, rowStart, endColumn + 1, rowEnd, colEnd);
							}
							else
							{
								AppendRange(newStart, startColumn, newEnd, endColumn);
								AppendRange(rowStart, endColumn + 1, rowEnd, colEnd);
							}
						}
					}
					else if (UsesInPlaceEdits())
					{
						if (index + 1 == count)
						{
							count--;
							packedColumns[index] = PackColumns(colStart, startColumn - 1);
						}
						else
						{
							RemoveAt(index);
							SetRangeEntry(count, rowStart, colStart, rowEnd, startColumn - 1);
						}
					}
					else
					{
						packedColumns[index] = PackColumns(colStart, startColumn - 1);
					}
				}
				else if (newStart > -1)
				{
					if (UsesInPlaceEdits())
					{
						if (newStart < rowStart)
						{
							RemoveAt(index);
							SetRangeEntry(count, newStart, startColumn, newEnd, colEnd);
							EnsureSpace(total, 1);
							SetRangeEntry(total++, rowStart, colStart, rowEnd, startColumn - 1);
						}
						else
						{
							if (index + 1 == count)
							{
								count--;
								packedColumns[index] = PackColumns(colStart, startColumn - 1);
							}
							else
							{
								RemoveAt(index);
								SetRangeEntry(count, rowStart, colStart, rowEnd, startColumn - 1);
							}
							EnsureSpace(total, 1);
							SetRangeEntry(total++, newStart, startColumn, newEnd, colEnd);
						}
					}
					else
					{
						if (IsSortedByRow())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, newStart, startColumn, newEnd, colEnd);
						}
						else
						{
							AppendRange(newStart, startColumn, newEnd, colEnd);
						}
						packedColumns[index] = PackColumns(colStart, startColumn - 1);
					}
				}
				else if (UsesInPlaceEdits())
				{
					if (index + 1 == count)
					{
						count--;
						packedColumns[index] = PackColumns(colStart, startColumn - 1);
					}
					else
					{
						RemoveAt(index);
						SetRangeEntry(count, rowStart, colStart, rowEnd, startColumn - 1);
					}
				}
				else
				{
					packedColumns[index] = PackColumns(colStart, startColumn - 1);
				}
			}
		}
		if (!changed) return false;
		if (total > count) ExtendTo(total);
		return true;
	}

	/// <summary>
	/// Moves the areas left after columns are deleted.
	/// </summary>
	/// <param name="startColumn">The first deleted column.</param>
	/// <param name="columnCount">The number of deleted columns.</param>
	/// <param name="maxColumn">The maximum column index.</param>
	public bool ShiftStartColumns(int startColumn, int columnCount, int maxColumn)
	{
		if (count < 1) return false;
		int index, colEnd, colStart, total, deletedEnd;
		bool changed = false;
		total = count;
		// Columns are deleted as in ShiftEndRows. With startColumn 2 and columnCount 3, deletedEnd
		// is 5; columns 7..9 become 4..6, 3..8 become 2..5, 0..9 become 0..6, and 3..4 are
		// removed.
		deletedEnd = startColumn + columnCount;
		for (index = total - 1; index > -1; index--)
		{
			colStart = packedColumns[index];
			colEnd = EndColumnOf(colStart);
			if (colEnd < startColumn) continue;
			colStart = StartColumnOf(colStart);
			// An area spanning column 0 to maxColumn or beyond is left as it is.
			if (colStart == 0 && colEnd >= maxColumn) continue;
			changed = true;
			if (colStart > deletedEnd)
			{
				packedColumns[index] = PackColumns(colStart - columnCount, colEnd - columnCount);
			}
			else if (colStart > startColumn)
			{
				if (colEnd < deletedEnd)
				{
					total--;
					DeleteAndShift(index, total);
				}
				else if (IsSortedByRow() || UsesInPlaceEdits())
				{
					if (index + 1 == count)
					{
						count--;
						packedColumns[index] = PackColumns(startColumn, colEnd - columnCount);
					}
					else
					{
						// The rows are saved before RemoveAt moves the next entry into this index.
						int rowStart = startRows[index];
						int rowEnd = endRows[index];
						RemoveAt(index);
						SetRangeEntry(count, rowStart, startColumn, rowEnd, colEnd - columnCount);
					}
				}
				else
				{
					packedColumns[index] = PackColumns(startColumn, colEnd - columnCount);
				}
			}
			else if (colStart == startColumn && colEnd < deletedEnd)
			{
				total--;
				DeleteAndShift(index, total);
			}
			else if (UsesInPlaceEdits())
			{
				if (index + 1 == count)
				{
					count--;
					packedColumns[index] = PackColumns(colStart, colEnd > deletedEnd ? colEnd - columnCount : startColumn);
				}
				else
				{
					int rowStart = startRows[index];
					int rowEnd = endRows[index];
					RemoveAt(index);
					SetRangeEntry(count, rowStart, colStart, rowEnd, colEnd > deletedEnd ? colEnd - columnCount : startColumn);
				}
			}
			else
			{
				packedColumns[index] = PackColumns(colStart, colEnd > deletedEnd ? colEnd - columnCount : startColumn);
			}
		}
		if (!changed) return false;
		if (total > count) ExtendTo(total);
		return true;
	}

	/// <summary>
	/// Moves the areas left after cells of the specified rows are deleted.
	/// </summary>
	public bool ShiftAreaSpans(int startColumn, int columnCount, int startRow, int endRow, int maxColumn)
	{
		if (count < 1) return false;
		int index, total, colEnd, colStart, deletedEnd, rowEnd, columns, rowStart, newStart, newEnd;
		bool changed = false;
		// Cells in rows startRow..endRow are deleted from startColumn for columnCount columns, and
		// cells to their right move left. Areas wholly within the rows follow ShiftStartColumns,
		// and areas crossing the row span are split at its top and bottom.
		deletedEnd = startColumn + columnCount;
		total = count;
		for (index = 0; index < count; index++)
		{
			rowStart = startRows[index];
			if (rowStart > endRow)
			{
				if (!IsSortedByRow()) continue;
				break;
			}
			rowEnd = endRows[index];
			if (rowEnd < startRow) continue;
			columns = packedColumns[index];
			colEnd = EndColumnOf(columns);
			if (colEnd < startColumn) continue;
			colStart = StartColumnOf(columns);
			// Areas spanning column 0 to maxColumn or beyond are skipped, as in ShiftStartColumns.
			if (colStart == 0 && colEnd >= maxColumn) continue;
			changed = true;
			if (rowStart >= startRow)
			{
				if (rowEnd <= endRow)
				{
					if (colStart > deletedEnd)
					{
						packedColumns[index] = PackColumns(colStart - columnCount, colEnd - columnCount);
					}
					else if (colStart > startColumn)
					{
						if (colEnd < deletedEnd)
						{
							total--;
							DeleteAndShift(index, total);
							// The area lies in the deleted cells and is deleted. index-- revisits
							// the slot the forward scan would otherwise pass.
							index--;
						}
						else if (IsSortedByRow() || UsesInPlaceEdits())
						{
							if (index + 1 == count)
							{
								count--;
								packedColumns[index] = PackColumns(startColumn, colEnd - columnCount);
								break;
							}
							RemoveAt(index);
							index--;
							SetRangeEntry(count, rowStart, startColumn, rowEnd, colEnd - columnCount);
						}
						else
						{
							packedColumns[index] = PackColumns(startColumn, colEnd - columnCount);
						}
					}
					else if (colStart == startColumn && colEnd < deletedEnd)
					{
						total--;
						DeleteAndShift(index, total);
						index--;
					}
					else if (UsesInPlaceEdits())
					{
						if (index + 1 == count)
						{
							count--;
							packedColumns[index] = PackColumns(colStart, colEnd > deletedEnd ? colEnd - columnCount : startColumn);
							break;
						}
						RemoveAt(index);
						index--;
						SetRangeEntry(count, rowStart, colStart, rowEnd, colEnd > deletedEnd ? colEnd - columnCount : startColumn);
					}
					else
					{
						packedColumns[index] = PackColumns(colStart, colEnd > deletedEnd ? colEnd - columnCount : startColumn);
					}
				}
				else if (AllowsSplitting())
				{
					// The area extends below the span. Its rows rowStart..endRow get the new
					// columns, and rows endRow+1..rowEnd keep the old packed columns as a separate
					// entry.
					if (colStart < startColumn)
					{
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, 1);
							SetRawEntry(total++, endRow + 1, rowEnd, columns);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = endRow;
								packedColumns[index] = PackColumns(colStart, colEnd < deletedEnd ? startColumn - 1 : colEnd - columnCount);
								break;
							}
							RemoveAt(index);
							index--;
							SetRangeEntry(count, rowStart, colStart, endRow, colEnd < deletedEnd ? startColumn - 1 : colEnd - columnCount);
						}
						else if (IsSortedByRow())
						{
							endRows[index] = endRow;
							packedColumns[index] = PackColumns(colStart, colEnd < deletedEnd ? startColumn - 1 : colEnd - columnCount);
							EnsureSpace(total, 1);
							SetRawEntry(total++, endRow + 1, rowEnd, columns);
						}
						else
						{
							AppendRange(rowStart, colStart, endRow, colEnd < deletedEnd ? startColumn - 1 : colEnd - columnCount);
							startRows[index] = endRow + 1;
						}
					}
					else if (colEnd >= deletedEnd)
					{
						if (IsSortedByRow() || UsesInPlaceEdits())
						{
							EnsureSpace(total, 1);
							SetRawEntry(total++, endRow + 1, rowEnd, packedColumns[index]);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = endRow;
								packedColumns[index] = PackColumns(colStart >= deletedEnd ? colStart - columnCount : startColumn, colEnd - columnCount);
								break;
							}
							RemoveAt(index);
							index--;
							SetRangeEntry(count, rowStart, colStart >= deletedEnd ? colStart - columnCount : startColumn, endRow, colEnd - columnCount);
						}
						else
						{
							AppendRange(rowStart, colStart >= deletedEnd ? colStart - columnCount : startColumn, endRow, colEnd - columnCount);
							startRows[index] = endRow + 1;
						}
					}
					else if (IsSortedByRow() || UsesInPlaceEdits())
					{
						if (index + 1 == count)
						{
							count--;
							startRows[index] = endRow + 1;
							break;
						}
						RemoveAt(index);
						index--;
						SetRawEntry(count, endRow + 1, rowEnd, columns);
					}
					else
					{
						startRows[index] = endRow + 1;
					}
				}
			}
			else if (AllowsSplitting())
			{
				// newStart and newEnd are the columns the in-span rows have after the deletion, or
				// -1 when those columns vanish. With startColumn 2 and columnCount 3, columns 0..9
				// give 0..6, columns 0..3 give 0..1, and columns 3..4 give -1.
				newStart = -1;
				newEnd = -1;
				if (colStart < startColumn)
				{
					newStart = colStart;
					newEnd = colEnd < deletedEnd ? startColumn - 1 : colEnd - columnCount;
				}
				else if (colStart >= deletedEnd)
				{
					newStart = colStart - columnCount;
					newEnd = colEnd - columnCount;
				}
				else if (colEnd >= deletedEnd)
				{
					newStart = startColumn;
					newEnd = colEnd - columnCount;
				}
				// The area sticks out above and below the span. The entry keeps rows
				// rowStart..startRow-1, the shifted middle rows are added unless newStart is -1,
				// and rows endRow+1..rowEnd keep the old columns.
				if (rowEnd > endRow)
				{
					if (newStart > -1)
					{
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, 2);
							SetRangeEntry(total++, startRow, newStart, endRow, newEnd);
							SetRawEntry(total++, endRow + 1, rowEnd, columns);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = startRow - 1;
								break;
							}
							RemoveAt(index);
							index--;
							SetRawEntry(count, rowStart, startRow - 1, columns);
							// continue skips the shared end-row update below, since this slot now
							// holds a different entry.
							continue;
						}
						if (IsSortedByRow())
						{
							EnsureSpace(total, 2);
							SetRangeEntry(total++, startRow, newStart, endRow, newEnd);
							SetRawEntry(total++, endRow + 1, rowEnd, columns);
						}
						else
						{
							AppendRange(startRow, newStart, endRow, newEnd);
							AddEntry(endRow + 1, rowEnd, columns);
						}
					}
					else
					{
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, 1);
							SetRawEntry(total++, endRow + 1, rowEnd, columns);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = startRow - 1;
								break;
							}
							RemoveAt(index);
							index--;
							SetRawEntry(count, rowStart, startRow - 1, columns);
							continue;
						}
						if (IsSortedByRow())
						{
							EnsureSpace(total, 1);
							SetRawEntry(total++, endRow + 1, rowEnd, columns);
						}
						else
						{
							AddEntry(endRow + 1, rowEnd, columns);
						}
					}
					endRows[index] = startRow - 1;
				}
				else
				{
					// The area sticks out above only. The entry keeps the rows above startRow, and
					// rows startRow..rowEnd with the new columns are added unless they vanish.
					if (newStart > -1)
					{
						if (UsesInPlaceEdits())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, startRow, newStart, rowEnd, newEnd);
							if (index + 1 == count)
							{
								count--;
								endRows[index] = startRow - 1;
								break;
							}
							RemoveAt(index);
							index--;
							SetRawEntry(count, rowStart, startRow - 1, columns);
							continue;
						}
						if (IsSortedByRow())
						{
							EnsureSpace(total, 1);
							SetRangeEntry(total++, startRow, newStart, rowEnd, newEnd);
						}
						else
						{
							AppendRange(startRow, newStart, rowEnd, newEnd);
						}
					}
					else if (UsesInPlaceEdits())
					{
						if (index + 1 == count)
						{
							count--;
							endRows[index] = startRow - 1;
							break;
						}
						RemoveAt(index);
						index--;
						SetRawEntry(count, rowStart, startRow - 1, columns);
						continue;
					}
					endRows[index] = startRow - 1;
				}
			}
		}
		if (!changed) return false;
		if (total > count) ExtendTo(total);
		return true;
	}

	/// <summary>
	/// Adds a cell area to the end of the list.
	/// </summary>
	public void AppendArea(CellArea area)
	{
		// Unlike AddArea, this writes directly and does not go through the virtual AppendEntry.
		AppendRange(area.StartRow, area.StartColumn, area.EndRow, area.EndColumn);
	}

	/// <summary>
	/// Adds a cell to the end of the list.
	/// </summary>
	/// <param name="row">The cell's row</param>
	/// <param name="col">The cell's column</param>
	public void AppendCell(int row, int col)
	{
		// The arrays grow only when full, so this must not be called while pieces are parked past
		// count, because GrowArrays copies only count entries.
		if (count == startRows.Length)
			GrowArrays();
		SetCellEntry(count, row, col);
		count++;
	}

	/// <summary>
	/// Adds a range to the end of the list.
	/// </summary>
	public void AppendRange(int startRow, int startColumn, int endRow, int endColumn)
	{
		if (count == startRows.Length)
			GrowArrays();
		SetRangeEntry(count, startRow, startColumn, endRow, endColumn);
		count++;
	}

	/// <summary>
	/// Clears the list and reallocates it to use a new size.
	/// </summary>
	/// <param name="size">The new size of the arrays.</param>
	public void ResetWithCapacity(int size) 
	{
		// count is reset in every case. A size of 0 or less, or a size equal to the current
		// length, keeps the old arrays with their old contents. Any other size allocates fresh
		// zeroed arrays, which may be smaller than before.
		this.count = 0;
		if (size <= 0 || size == startRows.Length)
			return;

		//Assigns a new memory.
		startRows = new int[size];
		endRows = new int[size];
		packedColumns = new int[size];
	}

	public int GetCount()
	{
		return count;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public CellArea this[int index] 
	{
		get
		{
			// The columns are unpacked exactly as StartColumnOf and EndColumnOf do: start = packed
			// >> 16, end = packed & 65535.
			int col = packedColumns[index];
			return CellArea.CreateCellArea(startRows[index], col>>16, endRows[index], col&65535);
		}
		set
		{
			// The value is written raw at index and count is not changed, so an index at or past
			// count writes outside the list.
			SetAreaEntry(index, value);
		}
	}

	/// <summary>
	/// Inserts a CellArea at the index position.
	/// </summary>
	/// <param name="index">The index position</param>
	/// <param name="area">The CellArea that should be inserted at index position</param>
	public void ReplaceAreaAt(int index, CellArea area)
	{
		// This inserts and overwrites nothing: entries from index on move up one place and count
		// grows by one.
		InsertEntry(index, area.StartRow, area.EndRow, PackColumns(area.StartColumn, area.EndColumn));
	}

	/// <summary>
	/// Inserts a range at the index position.
	/// </summary>
	public void ReplaceRangeAt(int index, int startRow, int startColumn, int endRow, int endColumn)
	{
		InsertEntry(index, startRow, endRow, PackColumns(startColumn, endColumn));
	}

	/// <summary>
	/// Removes the range at the specified index.
	/// </summary>
	/// <param name="index">The zero-based index of the range to remove.</param>
	public void RemoveAt(int index) 
	{
		// count drops first, so removing the last entry moves nothing. Otherwise the entries after
		// index slide down one place, leaving a stale copy of the old last entry at the new count,
		// which the editing methods then overwrite with the changed area. The parked tail beyond
		// the old count is not moved.
		count--;
		if (index == count)
			return;

		Array.Copy(startRows, index + 1, startRows, index, count - index);
		Array.Copy(endRows, index + 1, endRows, index, count - index);
		Array.Copy(packedColumns, index + 1, packedColumns, index, count - index);
	}

	public void RemoveRange(int index, int count) 
	{
		// An index at or past count removes nothing.
		if (index >= this.count) 
			return;
		int end = index + count;
		// A run reaching the end only truncates. With this.count 10, RemoveRange(7, 5) leaves 7
		// entries.
		if (end >= this.count) 
		{
			this.count = index;
			return;
		}

		// With this.count 10, RemoveRange(3, 4) gives end 7 and count 6, and entries 7..9 slide to
		// 3..5.
		this.count -= count;
		Array.Copy(startRows, end, startRows, index, this.count - index);
		Array.Copy(endRows, end, endRows, index, this.count - index);
		Array.Copy(packedColumns, end, packedColumns, index, this.count - index);
	}

	/// <summary>
	/// Makes sure the arrays can hold the specified number of entries.
	/// </summary>
	public void EnsureCapacity(int capacity)
	{
		if (capacity <= startRows.Length)
			return;
		// The new size is the larger of twice count and the request: count 4 with capacity 5 gives
		// 8, and count 4 with capacity 20 gives 20. Only count entries are copied, so entries
		// parked past count are dropped; the edits use EnsureSpace for that reason.
		int size = Math.Max(count << 1, capacity);
		int[] newData = new int[size];
		Array.Copy(startRows, 0, newData, 0, count);
		startRows = newData;

		newData = new int[size];
		Array.Copy(endRows, 0, newData, 0, count);
		endRows = newData;

		newData = new int[size];
		Array.Copy(packedColumns, 0, newData, 0, count);
		packedColumns = newData;
	}

	public bool ContentEquals(CellAreaList range) 
	{
		if (count != range.count) return false;
		// Order matters: the same areas stored in a different order compare unequal. Columns are
		// compared in packed form.
		for(int i = count -1; i >-1; i--)
			if(startRows[i] != range.startRows[i] || endRows[i] != range.endRows[i] || packedColumns[i] != range.packedColumns[i])
				return false;
		return true;
	}

	/// <summary>
	/// Shrinks the area at the index to its intersection with the specified area
	/// and adds the parts outside of it to the end of the list.
	/// </summary>
	/// <returns>True if the area was split.</returns>
	internal bool ExcludeArea(int index, CellArea area)
	{
		int rowStart = startRows[index];
		// An area that does not touch the entry leaves it unchanged and returns false, and so does
		// an area that contains the entry completely.
		if (area.EndRow < rowStart) return false;
		int rowEnd = endRows[index];
		if (area.StartRow > rowEnd) return false;
		int colStart = packedColumns[index];
		int colEnd = EndColumnOf(colStart);
		if (area.StartColumn > colEnd) return false;
		colStart = StartColumnOf(colStart);
		if (area.EndColumn < colStart) return false;
		bool split = false;
		// Entry rows 0..9 and columns 0..9 cut to area rows 2..5 and columns 3..4 append
		// 0..1×0..9, 6..9×0..9, 2..5×0..2 and 2..5×5..9, and the entry becomes 2..5×3..4. The
		// bands above and below are taken first at full width, so the side strips cover only the
		// remaining rows.
		if (area.StartRow > rowStart)
		{
			split = true;
			AppendRange(rowStart, colStart, area.StartRow - 1, colEnd);
			startRows[index] = area.StartRow;
			rowStart = area.StartRow;
		}
		if (area.EndRow < rowEnd)
		{
			split = true;
			AppendRange(area.EndRow + 1, colStart, rowEnd, colEnd);
			endRows[index] = area.EndRow;
			rowEnd = area.EndRow;
		}
		if (area.StartColumn > colStart)
		{
			split = true;
			AppendRange(rowStart, colStart, rowEnd, area.StartColumn - 1);
			if (area.EndColumn < colEnd)
			{
				AppendRange(rowStart, area.EndColumn + 1, rowEnd, colEnd);
				packedColumns[index] = PackColumns(area.StartColumn, area.EndColumn);
			}
			else
			{
				packedColumns[index] = PackColumns(area.StartColumn, colEnd);
			}
		}
		else if (area.EndColumn < colEnd)
		{
			split = true;
			AppendArea(CellArea.CreateCellArea(rowStart, area.EndColumn + 1, rowEnd, colEnd));
			packedColumns[index] = PackColumns(colStart, area.EndColumn);
		}
		return split;
	}

	/// <summary>
	/// Adds a range of data to the end of the list.
	/// </summary>
	protected void AddEntry(int startRow, int endRow, int rangeVal)
	{
		// The packed columns are stored as given, which lets callers copy entries without
		// unpacking. Like AppendRange, this writes directly and does not go through AppendEntry.
		if (count == startRows.Length)
			GrowArrays();
		SetRawEntry(count, startRow, endRow, rangeVal);
		count ++;
	}

	/// <summary>
	/// Inserts an entry at the specified position.
	/// </summary>
	protected void InsertEntry(int index, int startRow, int endRow, int columns)
	{
		// A full list gets doubled arrays, copied in two parts around a one-slot gap at index.
		// With four full slots and index 1, slot 0 is copied, slots 1..3 go to 2..4, and slot 1
		// takes the new entry.
		if (count == startRows.Length)
		{
			int size = count << 1;
			int[] newStarts = new int[size];
			int[] newEnds = new int[size];
			int[] newColumns = new int[size];
			if (index > 0)
			{
				Array.Copy(startRows, 0, newStarts, 0, index);
				Array.Copy(endRows, 0, newEnds, 0, index);
				Array.Copy(packedColumns, 0, newColumns, 0, index);
			}
			if (index < count)
			{
				size = count - index;
				Array.Copy(startRows, index, newStarts, index + 1, size);
				Array.Copy(endRows, index, newEnds, index + 1, size);
				Array.Copy(packedColumns, index, newColumns, index + 1, size);
			}
			startRows = newStarts;
			endRows = newEnds;
			packedColumns = newColumns;
		}
		else if (index < count)
		{
			int moveLen = count - index;
			Array.Copy(startRows, index, startRows, index + 1, moveLen);
			Array.Copy(endRows, index, endRows, index + 1, moveLen);
			Array.Copy(packedColumns, index, packedColumns, index + 1, moveLen);
		}
		count++;
		SetRawEntry(index, startRow, endRow, columns);
	}

	protected void SwapEntries(int position1, int position2) 
	{
		int value = startRows[position2];
		startRows[position2] = startRows[position1];
		startRows[position1] = value;

		value = endRows[position2];
		endRows[position2] = endRows[position1];
		endRows[position1] = value;

		value = packedColumns[position2];
		packedColumns[position2] = packedColumns[position1];
		packedColumns[position1] = value;
	}

	/// <summary>
	/// Makes sure there is room for additional entries after the used ones.
	/// </summary>
	/// <param name="used">The number of used entries that are kept.</param>
	/// <param name="additional">The number of entries to add.</param>
	protected void EnsureSpace(int used, int additional)
	{
		// The size needed is used + additional, where used is the local total of an edit and not
		// count, so every parked piece fits after the call. Growth picks the larger of twice count
		// and that need: count 3, total 5 and length 5 needing 2 more give 7. Copying used entries
		// keeps the parked tail that EnsureCapacity would drop.
		additional += used;
		if (additional <= startRows.Length)
			return;
		additional = Math.Max(count << 1, additional);
		int[] newData = new int[additional];
		Array.Copy(startRows, 0, newData, 0, used);
		startRows = newData;

		newData = new int[additional];
		Array.Copy(endRows, 0, newData, 0, used);
		endRows = newData;

		newData = new int[additional];
		Array.Copy(packedColumns, 0, newData, 0, used);
		packedColumns = newData;
	}

	protected void SetAreaEntry(int index, CellArea area)
	{
		startRows[index] = area.StartRow;
		endRows[index] = area.EndRow;
		// The columns are packed as in PackColumns, so the same ranges apply.
		packedColumns[index] = area.StartColumn << 16 | area.EndColumn;
	}

	protected void SetCellEntry(int index, int row, int col)
	{
		startRows[index] = row;
		endRows[index] = row;
		// The same column fills both halves, giving a one-cell area.
		packedColumns[index] = col << 16 | col;
	}

	protected void SetRangeEntry(int index, int startRow, int startColumn, int endRow, int endColumn)
	{
		startRows[index] = startRow;
		endRows[index] = endRow;
		packedColumns[index] = PackColumns(startColumn, endColumn);
	}

	/// <summary>
	/// Sets the entry at the specified index.
	/// </summary>
	/// <param name="index">ranges array index</param>
	protected void SetRawEntry(int index, int startRow, int endRow, int columns)
	{
		startRows[index] = startRow;
		endRows[index] = endRow;
		packedColumns[index] = columns;
	}

	/// <summary>
	/// Decreases the count and moves the entries after the index up to the end position.
	/// </summary>
	protected void DeleteAndShift(int index, int end)
	{
		// end is the index of the last slot still in use after the deletion, normally the local
		// total after it was lowered, so the parked tail moves down as well. With count 5 and
		// total 7 lowered to 6, DeleteAndShift(2, 6) moves slots 3..6 to 2..5, and count becomes
		// 4.
		count--;
		if (index == end)
			return;
		Array.Copy(startRows, index + 1, startRows, index, end - index);
		Array.Copy(endRows, index + 1, endRows, index, end - index);
		Array.Copy(packedColumns, index + 1, packedColumns, index, end - index);
	}

	/// <summary>
	/// Takes the entries stored after the count into the list.
	/// </summary>
	protected void ExtendTo(int total)
	{
		// With the base AppendEntry, each call writes slot i onto itself and raises count, so the
		// loop ends with count equal to total. An override of AppendEntry receives each parked
		// piece in order.
		for (int i = count; i < total; i++)
		{
			AppendEntry(startRows[i], endRows[i], packedColumns[i]);
		}
	}

	protected static int PackColumns(int startColumn, int endColumn)
	{
		// Start 3 and end 10 pack to 0x0003000A. The end column must lie in 0..65535, or its bits
		// spill into the start half. Start columns round-trip through StartColumnOf only for
		// 0..32767, because it shifts arithmetically.
		return startColumn << 16 | endColumn;
	}

	protected static int PackSingleColumn(int column)
	{
		// Column 7 packs to 0x00070007.
		return column << 16 | column;
	}

	protected static int PackSwapped(int endColumn, int startColumn)
	{
		// The arguments come in reverse order. The end is masked to its low 16 bits, so even a
		// negative or oversized end cannot change the start half: PackSwapped(10, 3) equals
		// PackColumns(3, 10).
		return startColumn << 16 | endColumn & 65535;
	}

	protected static int ReplaceEndColumn(int columns, int endColumn)
	{
		// The start half is kept and a new end is ORed in. Columns 3..10 with a new end of 12
		// become 3..12. The end is not masked, so it must lie in 0..65535.
		return columns & -65536 | endColumn;
	}

	protected static int StartColumnOf(int columns)
	{
		// The shift is arithmetic, so a start column with bit 15 set comes back negative.
		return columns >> 16;
	}

	protected static int EndColumnOf(int columns)
	{
		// The end column is read from the low 16 bits, so it always lies in 0..65535.
		return columns & 65535;
	}

	public IEnumerator GetEnumerator() 
	{
		// The iterator keeps a reference to this list, not a copy, so changes to the list show
		// through it.
		return new WrappedEnumerator(new AllAreasIterator(this));
	}

	public IEnumerator GetAreaEnumerator(CellArea area)
	{
		// The area is stored with the iterator alongside the list reference.
		return new WrappedEnumerator(new AreaFilterIterator(this, area));
	}

	private sealed class AllAreasIterator : EnumeratorBase
	{
		private readonly CellAreaList list;
		/// <summary>
		/// The position starts at -1, before the first entry.
		/// </summary>
		private int index = -1;

		internal AllAreasIterator(CellAreaList list)
		{
			this.list = list;
		}
	}

	private sealed class AreaFilterIterator : EnumeratorBase
	{
		private readonly CellAreaList list;
		private readonly CellArea area;
		/// <summary>
		/// The position starts at -1, before the first entry.
		/// </summary>
		private int index = -1;

		internal AreaFilterIterator(CellAreaList list, CellArea area)
		{
			this.list = list;
			this.area = area;
		}
	}
}
