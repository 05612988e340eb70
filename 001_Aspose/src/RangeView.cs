/*
 * A chart series layout that reads values from an array view and hands grouping to an inner
 * ChartSeriesLayout over a second reference. The constructor sizes an index buffer and a flag set
 * from the given indices and order, and the base receives an offset from ComputeOffset. For each
 * group, OnGroupEmitted evaluates the inner layout, matches each inner row result to a view row by
 * its key columns, and writes the value columns into an output list or the last row result.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

internal sealed class RangeView : ChartSeriesLayout
{
	private readonly ChartSeriesLayout innerLayout;

	private readonly bool coversAllRows;

	private readonly ArrayViewBase view;

	private readonly int[] order;

	private readonly int[] indexBuffer;

	private readonly FlagSet2 selection;

	private readonly FormulaValue2[] innerValues;

	internal RangeView(RangeReference2 reference, AxisState axisState, Cursor2[] ranges, StringValue2 blank, int[] indices, RangeReference2 innerReference, ArrayViewBase view, bool innerOption, bool sharedOption, int[] order, EvalContext3 context)
		: base(reference, axisState, ranges, indices, reference.Origin, reference.IsVertical, false, sharedOption, true, false, ComputeOffset(ranges.Length, view, innerReference), context, blank)
	{
		this.view = view;
		// True when the group count plus the range count equals the view's row count. It selects
		// single-column copying in FillCells and a row step of rangeCount in OnGroupEmitted.
		coversAllRows = GroupCount + ranges.Length == view.GetRowCount();
		this.order = order;
		// indexBuffer exists whenever indices or order is given; selection exists only when both
		// are.
		if (indices != null)
		{
			indexBuffer = new int[indices.Length];
			if (order != null)
			{
				selection = FlagSet2.Create(indices.Length);
			}
			else
			{
				selection = null;
			}
		}
		else if (order != null)
		{
			indexBuffer = new int[order.Length];
			selection = null;
		}
		else
		{
			indexBuffer = null;
			selection = null;
		}
		innerLayout = new ChartSeriesLayout(innerReference, axisState, ranges, indices, false, false, innerOption, sharedOption, false, indexBuffer != null, 0, context, blank);
		innerValues = innerLayout.Values;
	}

	internal void FillCells()
	{
		if (Values == null)
		{
			return;
		}
		FormulaValue2[] values = Values;
		ArrayViewBase source = view;
		Cursor2[] ranges = DataRanges;
		// Values fill from the last slot backward, walking rows bottom-up. With several ranges and
		// coversAllRows false, 3 rows and 5 columns with 2 ranges give firstColumn 3. The result
		// is row 0 columns 3 and 4, then row 1, then row 2.
		int target = values.Length - 1;
		int lastRange = ranges.Length - 1;
		if (lastRange == 0 || coversAllRows)
		{
			int lastColumn = source.GetColumnCount() - 1;
			for (int row = source.GetRowCount() - 1; row >= 0; row--)
			{
				values[target--] = source.GetValue(row, lastColumn);
			}
			return;
		}
		int firstColumn = source.GetColumnCount() - lastRange - 1;
		for (int row = source.GetRowCount() - 1; row >= 0; row--)
		{
			for (int offset = lastRange; offset >= 0; offset--)
			{
				values[target--] = source.GetValue(row, firstColumn + offset);
			}
		}
	}

	private static bool FirstRowsEqual(ArrayViewBase source, int columns)
	{
		for (int column = columns - 1; column > -1; column--)
		{
			// Compares by reference, not by value; ComputeOffset calls this only when there are at
			// least two rows.
			if ((object)source.GetValue(0, column) != source.GetValue(1, column))
			{
				return false;
			}
		}
		return true;
	}

	private static int ComputeOffset(int rangeCount, ArrayViewBase view, RangeReference2 reference)
	{
		int rows = view.GetRowCount();
		// With one range, or when the first two rows match, the result is rows minus rangeCount;
		// otherwise it is rangeCount * (rows - 1). Example: 5 rows, 2 ranges and differing first
		// rows give 8, or -8 for a vertical reference.
		rows = ((rangeCount <= 1 || (rows >= 2 && FirstRowsEqual(view, reference.ColumnCount))) ? (rows - rangeCount) : (rangeCount * (rows - 1)));
		if (!reference.IsVertical)
		{
			return rows;
		}
		return -rows;
	}

	[SpecialName]
	internal override bool IsDeferred()
	{
		return true;
	}

	internal override void OnGroupEmitted(int start, int end, int level, ArrayList output, EvalContext3 context)
	{
		ChartSeriesLayout inner = innerLayout;
		if (indexBuffer != null)
		{
			int[] indices = Indices;
			// Below the last key level the group's indices are rebuilt in buffer from start.
			// unsorted tells EvaluateRange whether they came out ascending.
			if (level != Reference.ColumnCount)
			{
				int[] buffer = indexBuffer;
				bool unsorted;
				if (selection != null)
				{
					// Marks the group's indices, then keeps them in the sequence given by order.
					// unsorted turns true at the first kept value that is lower than the previous
					// ascending one.
					FlagSet2 flags = selection;
					flags.SetAll(false);
					for (int index = start; index < end; index++)
					{
						flags[indices[index]] = true;
					}
					int position = start;
					unsorted = false;
					int last = -1;
					foreach (int candidate in order)
					{
						if (flags[candidate])
						{
							buffer[position++] = candidate;
							if (!unsorted)
							{
								if (candidate < last)
								{
									unsorted = true;
								}
								else
								{
									last = candidate;
								}
							}
						}
					}
				}
				else if (indices != null)
				{
					Array.Copy(indices, start, buffer, start, end - start);
					Array.Sort(buffer, start, end - start);
					unsorted = false;
				}
				else
				{
					// order itself is filtered to [start, end). Example: order [4, 2, 3] with
					// start 2 and end 5 writes 4, 2, 3 into buffer[2..4] and sets unsorted at 2 <
					// 4.
					int position = start;
					int last = -1;
					unsorted = false;
					foreach (int candidate in order)
					{
						if (candidate >= start && candidate < end)
						{
							buffer[position++] = candidate;
							if (!unsorted)
							{
								if (candidate < last)
								{
									unsorted = true;
								}
								else
								{
									last = candidate;
								}
							}
						}
					}
				}
				inner.EvaluateRange(start, end, buffer, unsorted, innerValues, context);
			}
			else if (indices != null)
			{
				inner.EvaluateRange(start, end, indices, true, innerValues, context);
			}
			else
			{
				inner.EvaluateRange(start, end, null, false, innerValues, context);
			}
		}
		else
		{
			inner.EvaluateRange(start, end, null, false, innerValues, context);
		}
		ArrayViewBase source = view;
		ArrayList rows = inner.RowResults;
		StringValue2 blank = BlankValue;
		int rangeCount = DataRanges.Length;
		bool allRows = coversAllRows;
		int step = (allRows ? rangeCount : 1);
		int lastKey = inner.Reference.ColumnCount - 1;
		bool checkLevel = lastKey > level;
		FormulaValue2[] target = null;
		bool toList;
		int offset;
		// An output list gets GroupCount + rangeCount blanks appended, and writing starts at its
		// old count. Otherwise the last row result is blanked from Reference.ColumnCount on and
		// written in place.
		if (output != null)
		{
			toList = true;
			offset = output.Count;
			for (int count = GroupCount + rangeCount; count > 0; count--)
			{
				output.Add(blank);
			}
		}
		else
		{
			toList = false;
			offset = Reference.ColumnCount;
			target = (FormulaValue2[])RowResults[RowResults.Count - 1];
			ArrayUtil.FillObjects(target, offset, target.Length, blank);
		}
		int firstRow;
		int rowLimit;
		// When the inner reference has rows, the inner values after its key columns are placed
		// first. For a vertical reference they go at offset and the row scan starts at step.
		// Otherwise they fill the last rangeCount slots and the last step rows are left out of the
		// scan.
		if (inner.Reference.RowCount < 1)
		{
			firstRow = 0;
			rowLimit = source.GetRowCount();
		}
		else
		{
			int position;
			if (inner.Reference.IsVertical)
			{
				position = offset;
				firstRow = step;
				rowLimit = source.GetRowCount();
			}
			else
			{
				firstRow = 0;
				rowLimit = source.GetRowCount() - step;
				position = (toList ? output.Count : target.Length) - rangeCount;
			}
			if (rangeCount == 1)
			{
				if (toList)
				{
					output[position] = inner.Values[lastKey + 1];
				}
				else
				{
					target[position] = inner.Values[lastKey + 1];
				}
			}
			else if (toList)
			{
				FormulaValue2[] totals = inner.Values;
				int baseIndex = position - 1;
				for (int index = 1; index <= rangeCount; index++)
				{
					output[baseIndex + index] = totals[lastKey + index];
				}
			}
			else
			{
				Array.Copy(inner.Values, lastKey + 1, target, position, rangeCount);
			}
		}
		foreach (FormulaValue2[] row in rows)
		{
			bool found = false;
			int rowIndex = firstRow;
			while (rowIndex < rowLimit)
			{
				// With checkLevel, only view rows whose column level + 1 is the blank instance
				// itself are candidates. A candidate matches when every key column 0..lastKey
				// matches the inner row.
				if (!checkLevel || (object)source.GetValue(rowIndex, level + 1) == (object)blank)
				{
					found = true;
					for (int column = lastKey; column >= 0; column--)
					{
						if (!source.Matches(rowIndex, column, row[column]))
						{
							found = false;
							break;
						}
					}
					if (found)
					{
						break;
					}
				}
				rowIndex += step;
			}
			if (rangeCount == 1)
			{
				if (toList)
				{
					output[offset + rowIndex] = row[lastKey + 1];
				}
				else
				{
					target[offset + rowIndex] = row[lastKey + 1];
				}
			}
			else if (toList)
			{
				// Without allRows each view row owns rangeCount slots. Example: offset 10,
				// rowIndex 2 and rangeCount 3 give baseIndex 15, so slots 16 to 18 are written.
				int baseIndex = offset + (allRows ? rowIndex : (rowIndex * rangeCount)) - 1;
				for (int index = 1; index <= rangeCount; index++)
				{
					output[baseIndex + index] = row[lastKey + index];
				}
			}
			else
			{
				Array.Copy(row, lastKey + 1, target, offset + (allRows ? rowIndex : (rowIndex * rangeCount)), rangeCount);
			}
		}
	}
}
