/*
 * Keeps a worksheet's formula cells in a growable slot array. A removal leaves a null hole, and
 * its index goes into freeSlots for reuse. slotCount is one past the highest occupied slot and
 * cellCount counts live cells, so the two are equal exactly when there are no holes; many loops
 * use this to skip null checks. A bit mask records which kinds of cells are present so area
 * operations can return early. Removing or replacing a cell also drops it from the lazily created
 * SharedFormulaTable and can mark the owning workbook modified. Most scans run from the top slot
 * down, so RemoveAt on the current slot never disturbs slots still to be visited.
 */
using System;
using Aspose.Cells;

internal sealed class BlockRange
{
	[FieldFlag]
	internal readonly Worksheet worksheet;

	/// <summary>
	/// Indices of null slots below slotCount; AddCell pops one of these before it appends at the
	/// end.
	/// </summary>
	internal IndexList freeSlots = new IndexList();

	internal SharedFormulaTable SharedRanges;

	internal FormulaCell[] items;

	/// <summary>
	/// Number of non-null entries in items.
	/// </summary>
	internal int cellCount;

	/// <summary>
	/// One past the highest occupied slot; loops stop here rather than at items.Length.
	/// </summary>
	internal int slotCount;

	/// <summary>
	/// Bit 1 marks primary cells, bit 2 secondary, bit 4 primary with a nonzero array type, and bit
	/// 8 tertiary, as RefreshFlags sets them.
	/// </summary>
	private int flags;

	internal BlockRange(Worksheet ws)
	{
		worksheet = ws;
		// Starts at 16 slots; AddCell doubles the array when every slot is filled.
		items = new FormulaCell[16];
	}

	/// <summary>
	/// Deep-copies the source. Each cell is cloned into the same slot so indices stay valid, the
	/// array keeps the source's capacity, and the source's free-slot indices are added so holes are
	/// reused the same way.
	/// </summary>
	internal void CopyFrom(BlockRange source)
	{
		this.cellCount = source.cellCount;
		this.slotCount = source.slotCount;
		this.items = new FormulaCell[source.items.Length];
		if (this.cellCount > 0)
		{
			for (int num = this.slotCount - 1; num >= 0; num--)
			{
				FormulaCell cell = source.items[num];
				if (cell != null)
				{
					this.items[num] = cell.Clone();
				}
			}
			if (source.freeSlots.Length() > 0)
			{
				this.freeSlots.AddSegment(source.freeSlots.GetBuffer(), 0, source.freeSlots.Length());
			}
		}
		if (source.SharedRanges != null)
		{
			this.EnsureSharedRanges();
			this.SharedRanges.CopyFrom(source.SharedRanges);
		}
		this.flags = source.flags;
	}

	internal FormulaCell this[int index]
	{
		get
		{
			return this.items[index];
		}
	}

	/// <summary>
	/// Maps a 0-based position among live cells to its slot, and without holes the position is the
	/// slot. With holes it counts live cells down from the top. For slots [A, null, B, C] with
	/// cellCount 3, position 0 becomes 3, and counting C, B, A reaches zero at slot 0; position 2
	/// becomes 1 and returns slot 3. A position at or past cellCount gives -1.
	/// </summary>
	internal int IndexOfNthCellFromEnd(int localIndex)
	{
		if (this.freeSlots.Length() < 1)
		{
			return localIndex;
		}
		FormulaCell[] array = this.items;
		localIndex = this.cellCount - localIndex;
		if (localIndex < 1)
		{
			return -1;
		}
		for (int num = this.slotCount - 1; num >= 0; num--)
		{
			if (array[num] != null && --localIndex < 1)
			{
				return num;
			}
		}
		return -1;
	}

	/// <summary>
	/// Rebuilds the mask from the live cells; an empty block returns early and keeps its old flags.
	/// </summary>
	internal void RefreshFlags()
	{
		if (this.cellCount < 1)
		{
			return;
		}
		int num = 0;
		// When there are no holes every slot is non-null, so the null test is skipped.
		bool flag = this.cellCount != this.slotCount;
		for (int num2 = this.slotCount - 1; num2 >= 0; num2--)
		{
			FormulaCell cell = this.items[num2];
			if (!flag || cell != null)
			{
				if (cell.IsPrimary())
				{
					num |= 1;
					// A primary cell with a nonzero array type sets bit 4 alongside bit 1.
					if (((ArrayFormula)cell).GetArrayType() != 0)
					{
						num |= 4;
					}
				}
				else if (cell.IsSecondary())
				{
					num |= 2;
				}
				else if (cell.IsTertiary())
				{
					num |= 8;
				}
			}
		}
		this.flags = num;
	}

	internal bool HasValueFlag()
	{
		return (this.flags & 1) != 0;
	}

	internal void SetValueFlag(bool value)
	{
		if (value)
		{
			this.flags |= 1;
		}
		else
		{
			// -2 has every bit set except bit 1, so only the primary bit is cleared.
			this.flags &= -2;
		}
	}

	internal bool HasSpecialFlag()
	{
		return (this.flags & 4) != 0;
	}

	internal void SetSpecialFlag(bool value)
	{
		if (value)
		{
			// 5 sets bits 4 and 1 together, matching RefreshFlags, where a bit-4 cell is always a
			// primary cell.
			this.flags |= 5;
		}
		else
		{
			// -5 clears bit 4 only and leaves bit 1 set.
			this.flags &= -5;
		}
	}

	internal bool HasSharedFlag()
	{
		return (this.flags & 2) != 0;
	}

	internal void SetSharedFlag(bool value)
	{
		if (value)
		{
			this.flags |= 2;
		}
		else
		{
			this.flags &= -3;
		}
	}

	internal bool HasThirdFlag()
	{
		return (this.flags & 8) != 0;
	}

	internal void SetThirdFlag(bool value)
	{
		if (value)
		{
			this.flags |= 8;
		}
		else
		{
			this.flags &= -9;
		}
	}

	/// <summary>
	/// Creates the shared formula table on first need; callers call this before using SharedRanges.
	/// </summary>
	internal void EnsureSharedRanges()
	{
		if (this.SharedRanges == null)
		{
			this.SharedRanges = new SharedFormulaTable(this);
		}
	}

	/// <summary>
	/// Sets the state of every live cell; the second loop relies on there being no holes when the
	/// counts match.
	/// </summary>
	internal void SetAllValues(byte value)
	{
		if (this.cellCount != this.slotCount)
		{
			for (int num = this.slotCount - 1; num >= 0; num--)
			{
				if (this.items[num] != null)
				{
					this.items[num].SetState(value);
				}
			}
			return;
		}
		for (int num2 = this.slotCount - 1; num2 >= 0; num2--)
		{
			this.items[num2].SetState(value);
		}
	}

	/// <summary>
	/// Returns true if any live cell has state 0 or is pending. Each pending cell is reset to state
	/// 0 and its position collected. After the scan, every collected area is removed from
	/// SharedRanges, as a single cell or as a whole area depending on its size.
	/// </summary>
	internal bool ApplyPendingAreas()
	{
		bool result = false;
		MergedRowRanges areas = new MergedRowRanges(16);
		FormulaCell[] array = this.items;
		for (int i = this.slotCount - 1; i >= 0; i--)
		{
			FormulaCell cell = array[i];
			if (cell == null)
			{
				continue;
			}
			if (cell.GetState() == 0)
			{
				result = true;
			}
			else if (cell.IsPending())
			{
				cell.SetState(0);
				areas.Add(cell.Row, (int)cell.Column, cell.Row, (int)cell.Column);
				result = true;
			}
		}
		if (result)
		{
			if (areas.GetCount() > 0)
			{
				SharedFormulaTable table = this.SharedRanges;
				foreach (CellArea area in areas)
				{
					if (area.IsSingleCell())
					{
						table.Remove(area.StartRow, area.StartColumn, null);
					}
					else
					{
						table.Remove(area, null);
					}
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Drops the shared table and resets every live cell's state to 0.
	/// </summary>
	internal void ClearSharedRanges()
	{
		this.SharedRanges = null;
		this.SetAllValues(0);
	}

	/// <summary>
	/// Does nothing when the same object is already in the slot. Otherwise the old cell leaves the
	/// shared table, the workbook is marked modified, and the new cell takes the old index.
	/// </summary>
	internal void ReplaceAt(int index, FormulaCell value)
	{
		FormulaCell cell = this.items[index];
		if (cell != value)
		{
			this.worksheet.GetCollection().Owner.State.IsModified = true;
			if (this.SharedRanges != null)
			{
				this.SharedRanges.Remove(cell);
			}
			value.Index = index;
			this.items[index] = value;
		}
	}

	/// <summary>
	/// Returns the block to a fresh 16-slot array with no free slots or shared ranges, clears the
	/// collection's calc chain, and marks the workbook modified.
	/// </summary>
	internal void Reinitialize()
	{
		this.items = new FormulaCell[16];
		this.freeSlots = new IndexList();
		this.SharedRanges = null;
		this.cellCount = 0;
		this.slotCount = 0;
		this.worksheet.GetCollection().ClearCalcChain();
		this.worksheet.GetCollection().Owner.State.IsModified = true;
	}

	/// <summary>
	/// Without holes, appends at cellCount, which then equals slotCount, and doubles a full array
	/// (16 to 32). With holes, fills the slot popped from freeSlots and raises slotCount if that
	/// slot lies above it. Returns the slot, which is also stored in cell.Index.
	/// </summary>
	internal int AddCell(FormulaCell cell)
	{
		if (this.freeSlots.Length() == 0)
		{
			int num = this.cellCount;
			if (num == this.items.Length)
			{
				FormulaCell[] destinationArray = new FormulaCell[num << 1];
				Array.Copy(this.items, destinationArray, num);
				this.items = destinationArray;
			}
			cell.Index = num;
			this.items[num] = cell;
			this.cellCount++;
			this.slotCount = num + 1;
		}
		else
		{
			int num2 = this.freeSlots.Pop();
			this.items[num2] = cell;
			cell.Index = num2;
			this.cellCount++;
			if (num2 >= this.slotCount)
			{
				this.slotCount = num2 + 1;
			}
		}
		return cell.Index;
	}

	/// <summary>
	/// Clears a slot and decrements cellCount. If it was the top slot, slotCount falls past any
	/// trailing holes and freeSlots is trimmed to match; any other slot becomes a hole in
	/// freeSlots.
	/// </summary>
	internal void RemoveAt(int index)
	{
		FormulaCell[] array = this.items;
		if (this.SharedRanges != null)
		{
			this.SharedRanges.Remove(array[index]);
		}
		if (array[index].IsTracked())
		{
			this.worksheet.GetCollection().Owner.State.IsModified = true;
		}
		array[index] = null;
		this.cellCount--;
		// Example: slots [A, null, null, B] with free slots {1, 2}. Removing 3 walks down to A at
		// 0, trims freeSlots relative to 0, and sets slotCount to 1. If no live slot is left,
		// freeSlots is cleared and slotCount becomes 0.
		if (this.slotCount == index + 1)
		{
			index--;
			if (index > -1 && array[index] == null)
			{
				do
				{
					index--;
				}
				while (index >= 0 && array[index] == null);
				if (index < 0)
				{
					this.freeSlots.Clear();
				}
				else
				{
					this.freeSlots.RemoveBelow(index, true);
				}
			}
			this.slotCount = index + 1;
			return;
		}
		this.freeSlots.Add(index);
	}

	/// <summary>
	/// Runs the visitor over each live cell's formula data from the top slot down, and over the
	/// array data of primary and secondary cells too. It stops when the interrupt monitor fires or
	/// the visitor reports data.
	/// </summary>
	internal void RecalculateCells(FormulaVisitor visitor)
	{
		if (this.cellCount < 1)
		{
			return;
		}
		bool flag = this.cellCount != this.slotCount;
		AbstractInterruptMonitor monitor = this.worksheet.GetCollection().InterruptMonitor;
		EvalContext2 context = visitor.Source();
		// In read-only visitor mode the context is moved to each cell, and a formula whose data
		// becomes null is turned into a plain value.
		bool updateContext = visitor.IsReadOnly();
		FormulaCell[] array = this.items;
		for (int num = this.slotCount - 1; num >= 0; num--)
		{
			FormulaCell cell = array[num];
			if (flag && cell == null)
			{
				continue;
			}
			if (cell.IsSkipped() || cell.FormulaData == null)
			{
				continue;
			}
			if (monitor.CheckInterrupt(100))
			{
				return;
			}
			if (updateContext)
			{
				context.Row = cell.Row;
				context.Column = cell.Column;
				context.Cell = cell;
			}
			if (visitor.Visit(cell.FormulaData, 0, -1))
			{
				cell.FormulaData = visitor.GetResult();
				// The computed value is written into the worksheet cell, with strings going
				// through the workbook's string pool, and the formula entry is removed. Walking
				// downward keeps this removal from affecting unvisited slots.
				if (updateContext && cell.FormulaData == null)
				{
					Cell target = context.Worksheet.Cells.CheckCell(cell.Row, cell.Column);
					if (target != null)
					{
						target.Record.Kind = cell.ValueType;
						if (cell.ValueType == ValueKind5.String)
						{
							target.Record.Value = context.GetWorksheets().StringPool.GetString((string)cell.Value);
						}
						else
						{
							target.Record.Value = cell.Value;
						}
						target.RowData.Entries.Update(target.Position, target.Record);
						this.RemoveAt(num);
					}
				}
			}
			if (visitor.HasData())
			{
				return;
			}
			if (cell.IsPrimary())
			{
				ArrayFormula arrayFormula = (ArrayFormula)cell;
				if (visitor.Visit(arrayFormula.GetData(), 0, -1))
				{
					arrayFormula.SetData(visitor.GetResult());
					if (updateContext && arrayFormula.GetData() == null)
					{
						arrayFormula.ApplyToCells(context.Worksheet.Cells, true);
					}
				}
				if (visitor.HasData())
				{
					return;
				}
			}
			else if (cell.IsSecondary())
			{
				// InArray is set only while the secondary cell's array data is visited.
				if (updateContext)
				{
					context.InArray = true;
				}
				ArrayFormula arrayFormula2 = (ArrayFormula)cell;
				if (visitor.Visit(arrayFormula2.GetData(), 0, -1))
				{
					arrayFormula2.SetData(visitor.GetResult());
					if (updateContext && arrayFormula2.GetData() == null)
					{
						arrayFormula2.ApplyToCells(context.Worksheet.Cells, true);
					}
				}
				if (updateContext)
				{
					context.InArray = false;
				}
				if (visitor.HasData())
				{
					return;
				}
			}
		}
	}

	/// <summary>
	/// Bits 1 and 8 (mask 9) show whether any primary or tertiary cell exists; without them nothing
	/// can intersect. A primary cell that intersects area is queued for trimming if its array type
	/// is nonzero; otherwise RejectPrimaryChange is called. An intersecting tertiary cell calls
	/// RejectTertiaryChange.
	/// </summary>
	internal void ClearFormulasInArea(CellArea area)
	{
		if (this.cellCount < 1 || (this.flags & 9) == 0)
		{
			return;
		}
		bool flag = this.cellCount != this.slotCount;
		IndexList pending = new IndexList(4);
		FormulaCell[] array = this.items;
		for (int num = this.slotCount - 1; num >= 0; num--)
		{
			FormulaCell cell = array[num];
			if (flag && cell == null)
			{
				continue;
			}
			if (cell.IsPrimary())
			{
				AreaRelation relation = area.GetRelation(((ArrayFormulaTarget)cell).GetArea());
				if (relation == AreaRelation.Within || relation == AreaRelation.Overlaps)
				{
					if (((ArrayFormula)cell).GetArrayType() != 0)
					{
						pending.Add(num);
					}
					else
					{
						FormulaCell.RejectPrimaryChange();
					}
				}
			}
			else if (cell.IsTertiary())
			{
				AreaRelation relation2 = area.GetRelation(((ArrayFormulaTarget)cell).GetArea());
				if (relation2 == AreaRelation.Within || relation2 == AreaRelation.Overlaps)
				{
					FormulaCell.RejectTertiaryChange();
				}
			}
		}
		// Slots were queued top-down, so reading the list backwards trims them in ascending slot
		// order, after the scan has finished.
		if (pending.Length() > 0)
		{
			for (int num2 = pending.Length() - 1; num2 >= 0; num2--)
			{
				((ArrayFormula)array[pending[num2]]).TrimEmptyCells(this.worksheet.Cells);
			}
		}
	}

	/// <summary>
	/// Works like ClearFormulasInArea, except that a cell also qualifies when range is non-empty
	/// and the cell's area intersects range.
	/// </summary>
	internal void ClearFormulasOutsideRange(CellArea area, CellArea range)
	{
		if (this.cellCount < 1 || (this.flags & 9) == 0)
		{
			return;
		}
		bool flag = this.cellCount != this.slotCount;
		IndexList pending = new IndexList(4);
		FormulaCell[] array = this.items;
		for (int num = this.slotCount - 1; num >= 0; num--)
		{
			FormulaCell cell = array[num];
			if ((flag && cell == null) || !(cell.IsPrimary() || cell.IsTertiary()))
			{
				continue;
			}
			CellArea cellArea = ((ArrayFormulaTarget)cell).GetArea();
			AreaRelation relation = area.GetRelation(cellArea);
			if (relation != AreaRelation.Within && relation != AreaRelation.Overlaps)
			{
				if (range.IsEmpty())
				{
					continue;
				}
				relation = range.GetRelation(cellArea);
				if (relation != AreaRelation.Within && relation != AreaRelation.Overlaps)
				{
					continue;
				}
			}
			if (cell.IsPrimary())
			{
				if (((ArrayFormula)cell).GetArrayType() != 0)
				{
					pending.Add(num);
				}
				else
				{
					FormulaCell.RejectPrimaryChange();
				}
			}
			else
			{
				FormulaCell.RejectTertiaryChange();
			}
		}
		if (pending.Length() > 0)
		{
			for (int num2 = pending.Length() - 1; num2 >= 0; num2--)
			{
				((ArrayFormula)array[pending[num2]]).TrimEmptyCells(this.worksheet.Cells);
			}
		}
	}

	/// <summary>
	/// Mask 0xB covers the primary, secondary and tertiary bits, and this scan runs upward. A
	/// secondary cell whose anchor lies inside area becomes a plain FormulaCell holding its array
	/// data, in the same slot, when area covers or equals its array area. When area only overlaps
	/// or lies within that array area, the area adjuster runs first, and the replacement happens
	/// only for an ignored cell.
	/// </summary>
	internal void AdjustForAreaChange(CellArea area)
	{
		if (this.cellCount < 1 || (this.flags & 0xB) == 0)
		{
			return;
		}
		Cells cells = this.worksheet.Cells;
		// In non-compact mode the row cell index holds the cell objects, so a replacement is also
		// written there. If the index entry does not hold the old cell, the slot is removed
		// instead.
		bool keepEntries = !cells.GetSettings().IsCompact();
		CellRecord4 key = new CellRecord4();
		int num = this.slotCount;
		bool flag = this.cellCount != num;
		IndexList pending = new IndexList(4);
		FormulaCell[] array = this.items;
		for (int num2 = 0; num2 < num; num2++)
		{
			FormulaCell cell = array[num2];
			if (flag && cell == null)
			{
				continue;
			}
			if (cell.IsPrimary())
			{
				if (((ArrayFormula)cell).GetArrayType() != 0 && area.Contains(cell.Row, (int)cell.Column))
				{
					pending.Add(num2);
				}
				else
				{
					AreaRelation relation = area.GetRelation(((ArrayFormulaTarget)cell).GetArea());
					if (relation == AreaRelation.Within || relation == AreaRelation.Overlaps)
					{
						FormulaCell.RejectPrimaryChange();
					}
				}
				continue;
			}
			if (cell.IsSecondary())
			{
				if (!area.Contains(cell.Row, (int)cell.Column))
				{
					continue;
				}
				switch (area.GetRelation(((ArrayFormulaTarget)cell).GetArea()))
				{
				case AreaRelation.Covers:
				case AreaRelation.Same:
				{
					FormulaCell plainCell = new FormulaCell(cell.Row, (int)cell.Column);
					plainCell.CopyFrom(cell);
					plainCell.FormulaData = ((ArrayFormula)cell).GetData();
					plainCell.Index = num2;
					array[num2] = plainCell;
					if (!keepEntries)
					{
						continue;
					}
					key.Column = cell.Column;
					CellRecord4 entry = cells.Rows.CellIndex.Find(cell.Row, key, 4);
					if (entry != null && entry.Value == (object)cell)
					{
						entry.Value = plainCell;
						continue;
					}
					this.RemoveAt(num2);
					continue;
				}
				case AreaRelation.Overlaps:
				case AreaRelation.Within:
				{
					FormulaTokenReader reader = this.worksheet.Workbook.GetTokenReader();
					FormulaAreaAdjuster.Adjust(cells, (ArrayFormula)cell, reader, area);
					// The adjuster can replace the slot's cell, so the slot is read again.
					cell = array[num2];
					CellRecord4 entry2 = null;
					if (!cell.IsIgnored())
					{
						reader.WriteBytes(cell.FormulaData, 0, -1);
						// Continues only when the formula starts with a range token whose anchor
						// differs from this cell, and the index entry at this position holds an
						// ignored cell inside area.
						if (reader.PeekToken() != 1)
						{
							continue;
						}
						CellRange range = reader.ReadRange();
						if (range.GetRow() == cell.Row && range.GetColumn() == cell.Column)
						{
							continue;
						}
						key.Column = cell.Column;
						entry2 = cells.Rows.CellIndex.Find(cell.Row, key, 4);
						if (entry2 == null || entry2.Kind == ValueKind5.Blank)
						{
							continue;
						}
						cell = (FormulaCell)entry2.Value;
						if (!cell.IsIgnored() || !area.Contains(cell.Row, (int)cell.Column))
						{
							continue;
						}
					}
					FormulaCell replacement = new FormulaCell(cell.Row, (int)cell.Column);
					replacement.CopyFrom(cell);
					replacement.FormulaData = ((ArrayFormula)cell).GetData();
					replacement.Index = cell.Index;
					array[cell.Index] = replacement;
					if (!keepEntries)
					{
						continue;
					}
					if (entry2 == null)
					{
						key.Column = cell.Column;
						entry2 = cells.Rows.CellIndex.Find(cell.Row, key, 4);
						if (entry2 == null || entry2.Value != (object)cell)
						{
							this.RemoveAt(cell.Index);
							continue;
						}
					}
					entry2.Value = replacement;
					continue;
				}
				default:
					continue;
				}
			}
			if (cell.IsTertiary())
			{
				AreaRelation relation2 = area.GetRelation(((ArrayFormulaTarget)cell).GetArea());
				if (relation2 == AreaRelation.Within || relation2 == AreaRelation.Overlaps)
				{
					FormulaCell.RejectTertiaryChange();
				}
			}
		}
		if (pending.Length() > 0)
		{
			for (int num3 = pending.Length() - 1; num3 >= 0; num3--)
			{
				((ArrayFormula)array[pending[num3]]).TrimEmptyCells(this.worksheet.Cells);
			}
		}
	}

	/// <summary>
	/// Shifting rows is left to each cell; slots and counts do not change.
	/// </summary>
	internal void MoveCellsBy(int first, int last, int delta, int maxRows)
	{
		if (this.cellCount < 1)
		{
			return;
		}
		FormulaCell[] array = this.items;
		for (int num = this.slotCount - 1; num >= 0; num--)
		{
			FormulaCell cell = array[num];
			if (cell != null)
			{
				cell.ShiftRows(first, last, delta, maxRows);
			}
		}
	}

	internal void ResizeCellsBy(int first, int last, int delta, int maxCols)
	{
		if (this.cellCount < 1)
		{
			return;
		}
		FormulaCell[] array = this.items;
		for (int num = this.slotCount - 1; num >= 0; num--)
		{
			FormulaCell cell = array[num];
			if (cell != null)
			{
				cell.ShiftColumns(first, last, delta, maxCols);
			}
		}
	}

	/// <summary>
	/// Removes every cell whose AdjustForRange returns true. The top-down walk keeps slotCount
	/// shrinking inside RemoveAt from skipping unvisited slots.
	/// </summary>
	internal void RemoveCellsInArea(CellArea area, bool value)
	{
		if (this.cellCount < 1)
		{
			return;
		}
		FormulaCell[] array = this.items;
		for (int num = this.slotCount - 1; num >= 0; num--)
		{
			FormulaCell cell = array[num];
			if (cell != null && cell.AdjustForRange(area, value))
			{
				this.RemoveAt(num);
			}
		}
	}

	/// <summary>
	/// For each primary cell with a nonzero array type, resets its state and adds a key built from
	/// the worksheet index and the slot to flagSet.
	/// </summary>
	internal void ResetCellStyles(BitFlagSet flagSet)
	{
		int num = this.slotCount;
		FormulaCell[] array = this.items;
		for (int i = 0; i < num; i++)
		{
			FormulaCell cell = array[i];
			if (cell != null && cell.IsPrimary() && ((ArrayFormula)cell).GetArrayType() != 0)
			{
				cell.SetState(0);
				flagSet.Add(FormulaCell.MakeKey(this.worksheet.Index, i));
			}
		}
	}

	/// <summary>
	/// Returns the array cells ordered by cell key, or null when there are none. Each key is placed
	/// by binary search, where -r - 1 turns the complemented result into the insertion point.
	/// Capacity starts at min(8, slots left) and grows to min(double, count plus slots left). With
	/// 20 slots and 8 cells found by slot 10, it grows to 16 rather than 18. A partly filled result
	/// is copied to an exact-length array.
	/// </summary>
	internal FormulaCell[] GetSortedCellArray()
	{
		FormulaCell[] array = null;
		long[] array2 = null;
		int num2 = 0;
		int num = this.slotCount;
		FormulaCell[] source = this.items;
		for (int j = 0; j < num; j++)
		{
			FormulaCell cell = source[j];
			if (cell == null || !cell.IsArray())
			{
				continue;
			}
			long key = Cell.GetCellKey(cell.Row, (int)cell.Column);
			if (num2 < 1)
			{
				array = new FormulaCell[Math.Min(8, num - j)];
				array2 = new long[array.Length];
				array[0] = cell;
				array2[0] = key;
				num2 = 1;
				continue;
			}
			int num3 = -Array.BinarySearch(array2, 0, num2, key) - 1;
			if (num2 == array.Length)
			{
				FormulaCell[] array3 = new FormulaCell[Math.Min(num2 << 1, num2 + num - j)];
				long[] array4 = new long[array3.Length];
				if (num3 > 0)
				{
					Array.Copy(array, 0, array3, 0, num3);
					Array.Copy(array2, 0, array4, 0, num3);
				}
				if (num3 < num2)
				{
					Array.Copy(array, num3, array3, num3 + 1, num2 - num3);
					Array.Copy(array2, num3, array4, num3 + 1, num2 - num3);
				}
				array = array3;
				array2 = array4;
			}
			else if (num3 < num2)
			{
				Array.Copy(array, num3, array, num3 + 1, num2 - num3);
				Array.Copy(array2, num3, array2, num3 + 1, num2 - num3);
			}
			array[num3] = cell;
			array2[num3] = key;
			num2++;
		}
		if (num2 < 1)
		{
			return null;
		}
		if (num2 == array.Length)
		{
			return array;
		}
		FormulaCell[] array5 = new FormulaCell[num2];
		Array.Copy(array, 0, array5, 0, num2);
		return array5;
	}

	/// <summary>
	/// Returns true as soon as any live cell reports NeedsRecalc.
	/// </summary>
	internal bool AnyNeedsRecalc()
	{
		FormulaCell[] array = this.items;
		for (int num = this.slotCount - 1; num >= 0; num--)
		{
			FormulaCell cell = array[num];
			if (cell != null && cell.NeedsRecalc())
			{
				return true;
			}
		}
		return false;
	}
}
