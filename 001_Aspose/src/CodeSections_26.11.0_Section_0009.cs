/*
 * Holds, as public fields, the position, display settings and nesting data of one cell entry, plus
 * helpers that derive offsets from them. Row and Column are the source position; ResetPosition
 * copies them into DisplayRow and DisplayColumn, which GetEffectiveIndex reads. LoadMergedCells
 * fills MergedRange, and the column, depth and span helpers use that range's size when it is
 * larger than Depth. Each offset helper multiplies a 1-based sequence number or group start, less
 * one, by one more than a depth.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;

internal sealed class CellEntry
{
	/// <summary>
	/// DisplayRow and DisplayColumn stay 0 until ResetPosition is called.
	/// </summary>
	internal CellEntry(int row, int column)
	{
		this.Row = row;
		this.Column = column;
		this.Area = CellArea.EmptyArea;
		this.Orientation = EntryOrientation.None;
	}

	internal int ResolveColumn()
	{
		if (this.MergedRange != null)
		{
			return this.MergedRange.GetFirstColumnIndex();
		}
		return this.Column;
	}

	internal int GetEffectiveIndex(bool useColumn)
	{
		if (!useColumn)
		{
			return this.DisplayRow;
		}
		return this.DisplayColumn;
	}

	internal void LoadMergedCells(Cell cell)
	{
		// MergedRange is stored even when HasMerged is false; the table of style indexes is built
		// only when HasMerged was set beforehand.
		this.MergedRange = cell.GetMergedRange();
		if (this.MergedRange != null && this.HasMerged)
		{
			CellArea area = this.MergedRange.InternalArea;
			this.MergedIndexes = new int[this.MergedRange.RowCount][];
			for (int row = area.StartRow; row <= area.EndRow; row++)
			{
				// MergedIndexes is indexed by offset from the range's top-left cell, and any cell
				// that FindCell does not return keeps style index 0.
				this.MergedIndexes[row - area.StartRow] = new int[this.MergedRange.ColumnCount];
				for (int column = area.StartColumn; column <= area.EndColumn; column++)
				{
					Cell mergedCell = cell.OwnerCells.FindCell(row, column, true);
					if (mergedCell != null)
					{
						this.MergedIndexes[row - area.StartRow][column - area.StartColumn] = mergedCell.GetStyleIndex();
					}
				}
			}
		}
	}

	internal void SetSpan(int count, int index, int start, int end)
	{
		// The table is allocated on the first call as count pairs of -1048575, the same value
		// DefaultSpan holds. Later calls ignore count, so index must stay below the first count.
		if (this.Spans == null)
		{
			this.Spans = new int[count][];
			for (int i = 0; i < count; i++)
			{
				this.Spans[i] = new int[]
				{
					-1048575,
					-1048575
				};
			}
		}
		this.Spans[index][0] = start;
		this.Spans[index][1] = end;
	}

	internal bool HasDifferentValue(object value)
	{
		// One side empty and the other not gives false, both empty gives true, and both non-empty
		// gives the negation of Value.Equals.
		bool currentEmpty = SmartMarkerProcessor.IsNullOrEmptyValue(this.Value);
		bool otherEmpty = SmartMarkerProcessor.IsNullOrEmptyValue(value);
		if (currentEmpty != otherEmpty)
		{
			return false;
		}
		if (otherEmpty)
		{
			return true;
		}
		return !this.Value.Equals(value);
	}

	internal bool HasExplicitTarget()
	{
		// ExplicitLevel stays -1 until it is set, so a default entry only counts when Note has
		// text.
		return this.ExplicitLevel != -1 || !string.IsNullOrEmpty(this.Note);
	}

	internal void ResetPosition()
	{
		this.DisplayRow = this.Row;
		this.DisplayColumn = this.Column;
	}

	internal int ComputeRowOffset()
	{
		// Example: SequenceNumber 3 and Depth 2 give 2 * 3 + 3 = 9, and ComputeBaseOffset gives 6.
		return (this.SequenceNumber - 1) * (1 + this.Depth) + this.SequenceNumber;
	}

	internal int ComputeBaseOffset()
	{
		return (this.SequenceNumber - 1) * (1 + this.Depth);
	}

	internal int ComputeRowOffsetWithSpan()
	{
		// Uses GetMaxRowDepth, so a merged range of 4 rows with Depth 1 at SequenceNumber 2 gives
		// 1 * (1 + 3) = 4.
		return (this.SequenceNumber - 1) * (1 + this.GetMaxRowDepth());
	}

	internal int GetMaxRowDepth()
	{
		// A merged range raises the depth only when it spans more than one row, and only to
		// RowCount - 1 when that is larger than Depth.
		if (this.MergedRange != null)
		{
			if (this.MergedRange.RowCount > 1)
			{
				int depth = this.MergedRange.RowCount - 1;
				if (this.Depth > depth)
				{
					depth = this.Depth;
				}
				return depth;
			}
		}
		return this.Depth;
	}

	internal int GetMaxColumnDepth()
	{
		if (this.MergedRange != null)
		{
			if (this.MergedRange.ColumnCount > 1)
			{
				int depth = this.MergedRange.ColumnCount - 1;
				if (this.Depth > depth)
				{
					depth = this.Depth;
				}
				return depth;
			}
		}
		return this.Depth;
	}

	internal int ComputeColumnOffsetWithSpan()
	{
		return (this.SequenceNumber - 1) * (1 + this.GetMaxColumnDepth());
	}

	internal int GetGroupOffset()
	{
		// Ungrouped entries add no offset, and a negative GroupStart falls back to SequenceNumber.
		// Example: GroupStart 3 and Depth 1 give 2 * 2 = 4.
		if (!this.IsGrouped)
		{
			return 0;
		}
		if (this.GroupStart < 0)
		{
			return (this.SequenceNumber - 1) * (1 + this.Depth);
		}
		return (this.GroupStart - 1) * (1 + this.Depth);
	}

	internal MarkerAlignment Alignment = MarkerAlignment.Default;

	internal int PendingStart = -1;

	internal int Row;

	internal int Column;

	internal int DisplayRow;

	internal int DisplayColumn;

	internal int ExplicitLevel = -1;

	internal string Note;

	internal string Text;

	internal string Formula;

	internal string Label;

	internal FieldDescriptor Style;

	internal bool IsWrapped;

	internal string Hyperlink;

	internal bool IsHidden;

	internal bool IsLocked;

	internal bool IsSelected;

	internal bool IsEditable;

	internal bool HasAutoSize = true;

	internal bool IsVisible = true;

	internal CellArea Area;

	internal int Level;

	internal bool HasMerged;

	/// <summary>
	/// Style indexes of the merged cells, rows first and then columns, filled by LoadMergedCells.
	/// </summary>
	internal int[][] MergedIndexes;

	internal EntryOrientation Orientation;

	internal int ParentIndex = -1;

	internal int LastIndex = -1;

	internal int Indent;

	internal bool IsAutoFit = true;

	internal bool IsGrouped;

	internal bool IsCollapsed;

	internal int GroupStart = -1;

	internal string Tag;

	internal int Depth;

	internal string Caption;

	internal string Alias;

	internal int Index;

	internal string[] Names;

	internal string[] Values;

	/// <summary>
	/// Start and end pairs per index, filled by SetSpan.
	/// </summary>
	internal int[][] Spans;

	internal string[] Headers;

	internal string Prefix;

	internal string[] Keys;

	internal int Count;

	internal DesignerVariable Validation;

	internal FieldDescriptor Font;

	internal int Width;

	internal bool IsFrozen;

	internal List<CellEntry> Children;

	internal int MinLevel;

	internal int SequenceNumber;

	internal EntryKind Kind = EntryKind.None;

	internal object Value;

	internal string Unit;

	internal string[] Options;

	internal Hashtable Properties;

	internal bool IsDirty;

	internal int ZoomPercent = 100;

	internal int MaxZoom = 100;

	internal FormatConditionCollection Conditions;

	internal FormatConditionCollection AltConditions;

	internal Row SourceRow;

	internal string Description;

	internal bool IsReadOnly;

	internal bool IsDefault;

	internal bool IsSorted;

	internal bool IsFiltered;

	internal bool IsExpanded;

	internal CellEntry Previous;

	internal CellEntry Next;

	internal Comment CellComment;

	internal bool IsBold;

	internal bool IsItalic;

	internal bool IsUnderlined;

	internal int Rotation;

	internal bool IsShrink;

	internal int Precision;

	internal bool IsMerged;

	internal int Scale;

	internal bool IsLinked;

	internal int Padding;

	internal string[] Lines;

	internal int Weight;

	internal Range MergedRange;

	internal Range CellRange;

	internal bool IsSpill;

	/// <summary>
	/// A single static array shared by every entry, holding the same -1048575 pair that SetSpan
	/// uses for unset spans.
	/// </summary>
	internal static int[] DefaultSpan = new int[]
	{
		-1048575,
		-1048575
	};
}
