/*
 * Holds one undo record: Flags packs the kind of shift, and the other fields carry text, level,
 * area, cell position and state. EncodeFlags builds Flags from a shift direction and the row,
 * column and whole-range choices. DecodeFlags reads Flags back into a seven-element bool array.
 * ComputeKind maps three bools to a MergeFlags value. SetCellName and GetCellName convert Row and
 * Column to and from a cell name.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Revisions;

/// <summary>
/// Undo revision.
/// </summary>
internal sealed class CellRevision : Revision
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal byte Flags;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal string Text;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal byte Level;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal CellArea Area;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int Id;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal bool IsMarked;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal bool IsHidden;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int Row;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int Column;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int Index = -1;

	internal CellRevision(RevisionCollection c) : base(c)
	{
	}

	public override RevisionType Type 
	{
		get
		{
			return RevisionType.Undo;
		}
	}

	/// <summary>
	/// ShiftUnknown sets array, ShiftToLeft sets des, ShiftUp sets vertical and des, and ShiftDown
	/// sets vertical only. Any other shift type, ShiftToRight included, leaves all three false.
	/// </summary>
	internal void EncodeFlags(bool shiftLeftTop, bool everything, bool row, bool col, MergeFlags shiftType)
	{
		byte undoType = 0;
		bool des = false;
		bool vertical = false;
		bool array = false;

		if (shiftType == MergeFlags.ShiftUnknown)
		{
			array = true;
		}
		else if (shiftType == MergeFlags.ShiftToLeft)
		{
			des = true;
		}
		else if (shiftType == MergeFlags.ShiftUp)
		{
			vertical = true;
			des = true;
		}
		else if (shiftType == MergeFlags.ShiftDown)
		{
			vertical = true;
		}
		// The first match wins: array gives 38, then col gives 60/61, then shiftLeftTop 58/59,
		// then vertical 42/43, and otherwise 36/37. In each pair, des picks the higher code.
		if (array)
		{
			undoType = 38;
		}
		else if (col)
		{
			undoType = (byte)(des ? 61 : 60);
		}
		else if (shiftLeftTop)
		{
			undoType = (byte)(des ? 59 : 58);
		}
		else if (vertical)
		{
			undoType = (byte)(des ? 43 : 42);
		}
		else
		{
			undoType = (byte)(des ? 37 : 36);
		}


		// Example: ShiftUp alone gives 43. With everything set it becomes 43 | 0x60 = 107. Codes
		// 58 to 61 already carry bit 0x20, so adding row to them gives a value that DecodeFlags
		// reads as everything.
		if (row)
		{
			undoType |= 0x40;
		}


		if (everything)
        {
            undoType |= 0x60;
        }
		this.Flags = undoType;
	}

	/// <summary>
	/// isCol takes priority and gives ShiftUnknown. Otherwise isDes gives ShiftUp for a row and
	/// ShiftDown for anything else. Without isDes, a row gives ShiftToLeft and anything else
	/// ShiftToRight.
	/// </summary>
	internal static MergeFlags ComputeKind(bool isRow, bool isDes, bool isCol)
	{
		MergeFlags type;
		if (isCol)
		{
            type = MergeFlags.ShiftUnknown;
		}
		else
            if (isDes)
		{
            if (!isRow)
                type = MergeFlags.ShiftDown;
            else
                type = MergeFlags.ShiftUp;
		}
		else
		{
            if (!isRow)
                type = MergeFlags.ShiftToRight;
            else
                type = MergeFlags.ShiftToLeft;

		}
		return type;
	}

	internal bool[] DecodeFlags()
	{
		bool row = false, col=false, des=false;
		bool ln = false, everything=false,array = false, fl=false;
		
		des = false;
		col = false;
		row = false;
		array = false;

		// When bits 0x20 and 0x40 are both set, the result is everything. When 0x40 is set alone,
		// the result is fl.
		if ((Flags&( 0x20|0x40))==( 0x20|0x40))
		{
			everything = true; 
		}
		else
		if ((Flags&0x40)==0x40)
		{
			fl = true;
		}
		// The switch compares the whole byte. A value with 0x40 set, or a code not listed here
		// such as 36, leaves ln, des, col, row and array false.
		switch (Flags)
		{
			case 37:
			{
				col = true;
				break;
			}
			case 38:
			{
				array = true;
				col = true;
				break;
			}
			case 42:
			{
				row = true;
				break;
			}
			case 43:
			{
				col = true;
				row = true;
				break;

			}
			case 58:
			{
				ln = true;
				break;
			}
			case 59:
			{
				col = true;
				ln = true;
				break;
			}
			case 60:
			{
				des = true;
				row = true; 
				break;
			}
			case 61:
			{
				col = true;
				row = true;
				des = true;
				break;
			}
		}
		// Callers read these values by position, so the order ln, everything, fl, des, col, row,
		// array must stay as it is.
		return new bool[] { ln, everything, fl, des, col, row,array};

	}

	internal string GetCellName()
	{
		return CellsHelper.CellIndexToName(Row, Column);
	}
	internal void SetCellName(string t)
	{
		int one, two;
		// The first out value is the row and the second is the column.
		CellsHelper.CellNameToIndex(t, out one, out two);
		Row = one;
		Column = two;
	}
}
