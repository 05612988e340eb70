/*
 * Per-worksheet load state. Column groups are half-open ranges from awij spanning awii columns,
 * and each lookup takes the first group in list order that contains the column. SplitColumnRange
 * carves out a run to be changed alone. FindCellSpan walks cellSpans with a cursor that only moves
 * forward.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells
{
	internal sealed class SheetContext2
	{
		internal SheetContext2(WorkbookContext2 context, Worksheet sheet)
		{
			this.sheet = sheet;
			this.Context = context;
			this.cellSpans = new ArrayList();
			this.spanIndex = 0;
			this.columnGroups = new ArrayList();
			this.columnBreaks = new ArrayList();
			this.entries = new EntryCollection2();
			this.conditionRules = new List<FormatConditionSet>();
			this.pendingShapes = new List<DataValidationRule>();
		}

		/// <summary>
		/// Each group is updated with value and keyed by awin, else awil, else 15 when both are -1;
		/// the key's total grows by awii. The key with the largest total above zero goes to ccvn,
		/// and ties go to Hashtable order. Example: (20, 3 cols), (-1/-1, 5), (20, 4) give 20:7,
		/// 15:5, so 20.
		/// </summary>
		internal void ApplyDominantWidth(int value)
		{
			Hashtable hashtable = new Hashtable();
			for (int i = 0; i < this.columnGroups.Count; i++)
			{
				ColumnGroup2 group = (ColumnGroup2)this.columnGroups[i];
				group.awip(this.Context, value);
				int num = ((group.awin != -1) ? group.awin : group.awil);
				if (num == -1)
				{
					num = 15;
				}
				object obj = hashtable[num];
				if (obj == null)
				{
					hashtable[num] = group.awii;
				}
				else
				{
					hashtable[num] = group.awii + (int)obj;
				}
			}
			int num2 = 0;
			object obj2 = null;
			foreach (object obj3 in hashtable.Keys)
			{
				int num3 = (int)hashtable[obj3];
				if (num3 > num2)
				{
					obj2 = obj3;
					num2 = num3;
				}
			}
			if (obj2 != null)
			{
				this.sheet.Cells.Columns.ccvz().ccvn((int)obj2);
			}
		}

		/// <summary>
		/// Returns the containing group's awin, which may be -1; 15 means no group contains the
		/// column.
		/// </summary>
		internal int GetColumnXfIndex(int column)
		{
			for (int i = 0; i < this.columnGroups.Count; i++)
			{
				ColumnGroup2 group = (ColumnGroup2)this.columnGroups[i];
				if (column >= group.awij && column < group.awij + group.awii)
				{
					return group.awin;
				}
			}
			return 15;
		}

		internal int GetColumnFallbackXf(int column)
		{
			for (int i = 0; i < this.columnGroups.Count; i++)
			{
				ColumnGroup2 group = (ColumnGroup2)this.columnGroups[i];
				if (column >= group.awij && column < group.awij + group.awii)
				{
					return group.awil;
				}
			}
			return 15;
		}

		internal ColumnGroup2 FindColumnRange(int column)
		{
			for (int i = 0; i < this.columnGroups.Count; i++)
			{
				ColumnGroup2 group = (ColumnGroup2)this.columnGroups[i];
				if (column >= group.awij && column < group.awij + group.awii)
				{
					return group;
				}
			}
			return null;
		}

		/// <summary>
		/// Example: group 10-19 and split(13, 4) leaves 10-12, returns 13-16 and adds 17-19;
		/// split(15, 10) leaves 10-14, returns 15-19 and adds 20-24 with the same settings. A group
		/// starting at column and no longer than count is returned whole. A column in no group gets
		/// a new default group appended at the end, not placed by position.
		/// </summary>
		internal ColumnGroup2 SplitColumnRange(int column, int count)
		{
			for (int i = 0; i < this.columnGroups.Count; i++)
			{
				ColumnGroup2 group = (ColumnGroup2)this.columnGroups[i];
				if (column >= group.awij && column < group.awij + group.awii)
				{
					if (group.awij == column)
					{
						if (group.awii > count)
						{
							int num = group.awij + group.awii;
							group.awii = count;
							ColumnGroup2 rest = new ColumnGroup2();
							rest.awip(group);
							rest.awij = column + count;
							rest.awii = num - rest.awij;
							this.columnGroups.Insert(i + 1, rest);
						}
						return group;
					}
					int num2 = group.awij + group.awii;
					int num3 = column + count;
					group.awii = column - group.awij;
					ColumnGroup2 middle = new ColumnGroup2();
					middle.awip(group);
					middle.awij = column;
					this.columnGroups.Insert(i + 1, middle);
					if (num2 == num3)
					{
						middle.awii = num3 - middle.awij;
						return middle;
					}
					if (num2 > num3)
					{
						int num4 = num2;
						num2 = num3;
						num3 = num4;
					}
					middle.awii = num2 - middle.awij;
					ColumnGroup2 tail = new ColumnGroup2();
					tail.awip(group);
					tail.awij = num2;
					tail.awii = num3 - num2;
					this.columnGroups.Insert(i + 2, tail);
					return middle;
				}
			}
			ColumnGroup2 added = new ColumnGroup2();
			added.awij = column;
			added.awii = count;
			this.columnGroups.Add(added);
			return added;
		}

		/// <summary>
		/// Expects sorted spans and rising columns: spans passed are skipped for good, and a column
		/// before the current span gives null. Example: with spans 0-2 and 5-7, asking for 6 moves
		/// to the second span, and then asking for 2 gives null.
		/// </summary>
		internal RangeInfo2 FindCellSpan(int column)
		{
			if (this.spanIndex >= this.cellSpans.Count)
			{
				return null;
			}
			RangeInfo2 span;
			for (;;)
			{
				span = (RangeInfo2)this.cellSpans[this.spanIndex];
				if (column >= span.StartIndex)
				{
					if (column < span.StartIndex + span.caww)
					{
						break;
					}
				}
				else
				{
					return null;
				}
				this.spanIndex++;
				if (this.spanIndex >= this.cellSpans.Count)
				{
					return null;
				}
			}
			return span;
		}

		[FieldFlag]
		internal Worksheet sheet;

		[FieldFlag]
		internal WorkbookContext2 Context;

		internal ArrayList columnGroups;

		internal ArrayList cellSpans;

		internal int spanIndex;

		internal double standardWidth;

		internal ArrayList columnBreaks;

		internal EntryCollection2 entries;

		internal List<FormatConditionSet> conditionRules;

		internal List<DataValidationRule> pendingShapes;
	}
}
