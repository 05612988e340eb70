/*
 * Tracks a cell-based array-formula target: an area (bmuz) plus up to two anchor cells, a start at
 * FirstRow/FirstColumn and an end at LastRow/LastColumn. The flags byte records which anchors are
 * live. Top-anchored makes both live; otherwise bit 4 chooses the start alone or the end alone.
 * The constructors take the anchors either as A1-style text, parsed through CellsHelper, or as
 * numeric indices. Row and column shifts move the live anchors and the area, clamped to the sheet
 * limits. Clone and CopyToSheet carry the anchors and flags across unchanged.
 */
using Aspose.Cells;

internal sealed class AnchoredArea : ArrayFormulaTarget
{
	internal int FirstRow;

	internal int FirstColumn;

	internal int LastRow;

	internal int LastColumn;

	/// <summary>
	/// Bit layout read by the accessors: 1 absolute start, 4 start-versus-end choice when not
	/// top-anchored, 8 top-anchored, 0x10 row locked, 0x20 column locked.
	/// </summary>
	private byte flags;

	internal AnchoredArea(int sheetIdx, int cfIdx, CellArea ca)
		: base(sheetIdx, cfIdx, ca)
	{
	}

	internal AnchoredArea(int sheetIdx, int cfIdx, CellArea ca, Cells cells, bool boF, bool ref1Rc, string r1, string ref2, bool r1RelRow, bool r1RelCol)
		: base(sheetIdx, cfIdx, ca)
	{
		avcy = FormulaParser3.BuildRowOrColumnRequest(sheetIdx, cfIdx, !cells.cbmq.Workbook.cisy(), 2);
		SetRowLocked(r1RelRow);
		SetColumnLocked(r1RelCol);
		// When boF is set, r1 is the start and ref2 the end. Otherwise ref1Rc makes r1 the start
		// anchor and its absence makes r1 the end anchor, and ref2 is ignored.
		if (boF)
		{
			SetTopAnchored(value: true);
			SetStartAddress(r1);
			SetEndAddress(ref2);
		}
		else if (ref1Rc)
		{
			SetTopAnchored(value: false);
			SetStartAnchored(value: true);
			SetStartAddress(r1);
		}
		else
		{
			SetTopAnchored(value: false);
			SetStartAnchored(value: false);
			SetEndAddress(r1);
		}
	}

	internal AnchoredArea(int sheetIdx, int cfIdx, CellArea ca, Cells cells, bool boF, bool ref1Rc, int r1Row, int r1Column, int ref2Row, int ref2Column, bool r1RelRow, bool r1RelCol)
		: base(sheetIdx, cfIdx, ca)
	{
		avcy = FormulaParser3.BuildRowOrColumnRequest(sheetIdx, cfIdx, !cells.cbmq.Workbook.cisy(), 2);
		SetRowLocked(r1RelRow);
		SetColumnLocked(r1RelCol);
		// Same selection as the string constructor; any anchor that is not set keeps its default
		// of 0.
		if (boF)
		{
			SetTopAnchored(value: true);
			FirstRow = r1Row;
			FirstColumn = r1Column;
			LastRow = ref2Row;
			LastColumn = ref2Column;
		}
		else if (ref1Rc)
		{
			SetTopAnchored(value: false);
			SetStartAnchored(value: true);
			FirstRow = r1Row;
			FirstColumn = r1Column;
		}
		else
		{
			SetTopAnchored(value: false);
			SetStartAnchored(value: false);
			LastRow = r1Row;
			LastColumn = r1Column;
		}
	}

	internal override FormulaCell Clone()
	{
		AnchoredArea copy = new AnchoredArea(avdb, avdc, CellArea.cblr(bmuz));
		copy.avdg(this);
		copy.CopyAnchorFrom(this);
		return copy;
	}

	internal void CopyAnchorFrom(AnchoredArea source)
	{
		FirstRow = source.FirstRow;
		FirstColumn = source.FirstColumn;
		LastRow = source.LastRow;
		LastColumn = source.LastColumn;
		// Copying the whole byte keeps the anchor mode and both lock bits consistent with the
		// copied coordinates.
		flags = source.flags;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	internal override bool IsCellBased()
	{
		return true;
	}

	internal override bool CanShiftRows(bool onlyCF)
	{
		return false;
	}

	internal override bool CanShiftColumns(bool onlyCF)
	{
		return true;
	}

	internal override FormulaCell CopyToSheet(int toSheet, int cfIndex, WorksheetCollection srcSheets, WorksheetCollection destSheets, CopyOptions options)
	{
		AnchoredArea obj = new AnchoredArea(toSheet, cfIndex, CellArea.CreateCellArea(toSheet, cfIndex, toSheet + bmuz.cblr() - 1, cfIndex + bmuz.cbls() - 1));
		obj.avds(this);
		obj.avde(0);
		// Anchor coordinates are copied as they are, not offset to the destination position.
		obj.FirstRow = FirstRow;
		obj.FirstColumn = FirstColumn;
		obj.LastRow = LastRow;
		obj.LastColumn = LastColumn;
		obj.avcy = FormulaRecordCopier.CopyFormulas(avcy, -1, options);
		obj.flags = flags;
		return obj;
	}

	internal byte GetFlags()
	{
		return flags;
	}

	internal void SetFlags(byte value)
	{
		flags = value;
	}

	internal bool IsAbsoluteStart()
	{
		return (flags & 1) != 0;
	}

	internal void SetAbsoluteStart(bool value)
	{
		if (value)
		{
			flags |= 1;
		}
		else
		{
			flags &= 254;
		}
	}

	internal bool IsRowLocked()
	{
		return (flags & 0x10) != 0;
	}

	internal void SetRowLocked(bool value)
	{
		if (value)
		{
			flags |= 16;
		}
		else
		{
			flags &= 239;
		}
	}

	internal bool IsColumnLocked()
	{
		return (flags & 0x20) != 0;
	}

	internal void SetColumnLocked(bool value)
	{
		if (value)
		{
			flags |= 32;
		}
		else
		{
			flags &= 223;
		}
	}

	internal bool IsTopAnchored()
	{
		return (flags & 8) != 0;
	}

	internal void SetTopAnchored(bool value)
	{
		if (value)
		{
			flags |= 8;
		}
		else
		{
			flags &= 247;
		}
	}

	internal bool IsStartAnchored()
	{
		// A top-anchored target reports both anchors as live; otherwise bit 4 set means the start
		// only and bit 4 clear means the end only, so IsEndAnchored is its complement.
		if (!IsTopAnchored())
		{
			return (flags & 4) != 0;
		}
		return true;
	}

	internal void SetStartAnchored(bool value)
	{
		if (value)
		{
			flags |= 4;
		}
		else
		{
			flags &= 251;
		}
	}

	internal bool IsEndAnchored()
	{
		return IsTopAnchored() || (flags & 4) == 0;
	}

	internal string GetStartAddress()
	{
		if (IsStartAnchored())
		{
			return CellsHelper.CellIndexToName(FirstRow, FirstColumn);
		}
		return null;
	}

	internal void SetStartAddress(string value)
	{
		// Resets to 0 first, so text that cbpb rejects (null result) leaves (0,0), and a -1
		// component also becomes 0. 1048575 and 16383 are the last row and column indices of a
		// 1048576×16384 sheet.
		FirstRow = (FirstColumn = 0);
		int[] array = CellsHelper.cbpb(value.ToCharArray(), 0, value.Length - 1, true, 1048575, 16383);
		if (array != null)
		{
			FirstRow = ((array[0] == -1) ? 0 : array[0]);
			FirstColumn = ((array[1] == -1) ? 0 : array[1]);
		}
	}

	internal string GetEndAddress()
	{
		if (IsEndAnchored())
		{
			return CellsHelper.CellIndexToName(LastRow, LastColumn);
		}
		return null;
	}

	internal void SetEndAddress(string value)
	{
		LastRow = (LastColumn = 0);
		int[] array = CellsHelper.cbpb(value.ToCharArray(), 0, value.Length - 1, true, 1048575, 16383);
		if (array != null)
		{
			LastRow = ((array[0] == -1) ? 0 : array[0]);
			LastColumn = ((array[1] == -1) ? 0 : array[1]);
		}
	}

	internal override void ShiftRows(int flag, int count, int start, int end)
	{
		base.ShiftRows(flag, count, start, end);
		// The start anchor moves only if it lies at or below the insertion row (flag) and, for a
		// bounded shift (start >= 0), its column falls inside start..end; the result is capped at
		// 1048575.
		if (IsStartAnchored() && flag <= FirstRow && (start < 0 || (start <= FirstColumn && end >= FirstColumn)))
		{
			FirstRow += count;
			if (FirstRow > 1048575)
			{
				FirstRow = 1048575;
			}
		}
		if (IsEndAnchored() && flag <= LastRow && (start < 0 || (start <= LastColumn && end >= LastColumn)))
		{
			LastRow += count;
			if (LastRow > 1048575)
			{
				LastRow = 1048575;
			}
		}
		// The area is left alone when a bounded shift doesn't span all its columns, or when the
		// shift begins below its last row.
		if ((start >= 0 && (start > bmuz.StartColumn || end < bmuz.EndColumn)) || flag > bmuz.EndRow)
		{
			return;
		}
		// A shift at or above the first row moves the whole area; one inside it only grows the
		// end. For rows 5–9 and count 2, flag 7 gives 5–11 and flag 3 gives 7–11.
		if (flag <= bmuz.StartRow)
		{
			bmuz.StartRow += count;
		}
		bmuz.EndRow += count;
		if (bmuz.EndRow > 1048575)
		{
			bmuz.EndRow = 1048575;
		}
	}

	internal override void ShiftColumns(int flag, int count, int start, int end)
	{
		base.ShiftColumns(flag, count, start, end);
		// Mirror of ShiftRows with rows and columns swapped, capping at column 16383.
		if (IsStartAnchored() && flag <= FirstColumn && (start < 0 || (start <= FirstRow && end >= FirstRow)))
		{
			FirstColumn += count;
			if (FirstColumn > 16383)
			{
				FirstColumn = 16383;
			}
		}
		if (IsEndAnchored() && flag <= LastColumn && (start < 0 || (start <= LastRow && end >= LastRow)))
		{
			LastColumn += count;
			if (LastColumn > 16383)
			{
				LastColumn = 16383;
			}
		}
		if ((start >= 0 && (start > bmuz.StartRow || end < bmuz.EndRow)) || flag > bmuz.EndColumn)
		{
			return;
		}
		if (flag <= bmuz.StartColumn)
		{
			bmuz.StartColumn += count;
		}
		bmuz.EndColumn += count;
		if (bmuz.EndColumn > 16383)
		{
			bmuz.EndColumn = 16383;
		}
	}
}
